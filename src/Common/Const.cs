namespace ThermoMaster.Common
{
    class Const
    {
        public static class OemRank
        {
            // The maker's own build.
            public const OEMRank System = OEMRank.OEM_NONE;
        }

        // Values of the panel style argument.
        public enum PanelType
        {
            List = 1,
            Graph = 2
        }

        // Codes stored in an ROI's alarm_type.
        public enum AlarmType
        {
            MaxTemp = 0,
            MinTemp = 1,
            AveTemp = 2,
            SubTemp = 3
        }
    }
}
