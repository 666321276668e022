using System;

namespace ThermoMaster.Entity
{
    class FilterPara
    {
        // -1 shows every alarm level.
        public int alarmLevel;
        public DateTime beginTime;
        public DateTime endTime;
    }
}
