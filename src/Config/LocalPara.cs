using System;
using ThermoMaster.Entity;

namespace ThermoMaster.Config
{
    /// <summary>
    /// Local settings read from master_cfg.json; a missing file or field keeps these defaults.
    /// </summary>
    class LocalPara
    {
        public int tempUnit = (int)ThermoUnit.THERMO_UNIT_C;

        // By default the last month's captures at all alarm levels.
        public FilterPara filterPara = new FilterPara
        {
            alarmLevel = -1,
            beginTime = DateTime.Today.AddMonths(-1),
            endTime = DateTime.Today
        };
    }

    enum ThermoUnit
    {
        THERMO_UNIT_C = 0,
        THERMO_UNIT_F = 1
    }
}
