namespace ThermoMaster.Config
{
    /// <summary>
    /// The tree selection and the list page shown for it.
    /// </summary>
    class CurrentSelect
    {
        private int mPresetId = -1;

        public int DeviceId { get; set; } = -1;

        // Another preset starts again on the first page.
        public int PresetId
        {
            get { return mPresetId; }
            set
            {
                if (mPresetId != value)
                {
                    pageIndex = 0;
                }
                mPresetId = value;
            }
        }

        public string RoiName { get; set; }

        public int pageIndex = 0;
    }
}
