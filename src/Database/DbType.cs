/*
 * Collects the database table and column names as string constants, a set of shared integer status
 * codes, and plain row classes for devices, presets, ROIs, records, temperatures and report
 * sections. The row classes hold data only and have no behaviour. Their constructors set ids and
 * linking ids to -1, so an object that has not been filled from a stored row can be told apart
 * from one that has. They set Status to 0, which is STATUS_NORMAL. Presets, ROIs, records and
 * temperatures carry a DeviceId, and temperatures also carry a RoiId and a RecordId.
 */
using System;

namespace ThermoMaster.Database
{
    public class DbType
    {
        /// <summary>
        /// Each value must match the stored table or column name character for character, because a
        /// mismatch would point at a table or column that does not exist.
        /// </summary>
        public const string
            // Tables
            DEVICE_TBL = "base_magdevice",
            RECORD_TBL = "base_magrecord",
            TEMPERATURE_TBL = "base_magtemperature",
            ROI_TBL = "base_magroi",
            PRESET_TBL = "base_magpreset",
            SETTING_TBL = "base_magsetting",

            // Columns
            ID_COL = "id",
            SN_COL = "serial_number",
            NAME_COL = "name",
            STATUS_COL = "status",
            INDEX_COL = "index",
            ORDER_COL = "order",
            DEVICE_ID_COL = "device_id",
            DESCRIPTION_COL = "decsription",
            SHAPE_COL = "shape",
            POINTS_COL = "points",
            ALARM_TEMP = "alarm_temp",
            ALARM_TYPE_COL = "alarm_type",
            EMISSIVITY_COL = "emissivity",
            REF_COUNT_COL = "ref_count",
            PRESET_ID_COL = "preset_id",
            TIME_COL = "capture_time",
            ALARM_LEVEL_COL = "alarm_level",
            ROI_COUNT_COL = "roi_count",
            ENVS_COL = "envs",
            DIRNAME_COL = "dir_name",
            IR_FILENAME_COL = "ir_filename",
            VIDEO_FILENAME_COL = "video_filename",
            VIS_FILENAME_COL = "vis_filename",
            IS_SIBLING_ALARM_COL = "is_sibling_alarm",
            TARGET_TEMP_COL = "target_temp",
            MAX_TEMP_COL = "max_temp",
            MAX_FIXED_TEMP_COL = "max_fixed_temp",
            MIN_TEMP_COL = "min_temp",
            MIN_FIXED_TEMP_COL = "min_fixed_temp",
            AVE_TEMP_COL = "ave_temp",
            AVE_FIXED_TEMP_COL = "ave_fixed_temp",
            ROI_ID_COL = "roi_id",
            RECORD_ID_COL = "record_id",
            VALUE_COL = "value";

        /// <summary>
        /// A row's Status holds one of these codes, and every row constructor starts Status at 0,
        /// which is STATUS_NORMAL. STATUS_IGNORED is -1, below every other code, and STATUS_DELETED
        /// is the highest at 2.
        /// </summary>
        public const int
            STATUS_IGNORED = -1,
            STATUS_NORMAL = 0,
            STATUS_NOTACTIVATED = 1,
            STATUS_DELETED = 2;

        // 1号报告
        public const string REPORT1_TBL = "base_magreport1";

        /// <summary>
        /// These columns belong to REPORT1_TBL. CAPTURE_TIME_COL has the same value as TIME_COL, so
        /// either constant names a column called capture_time.
        /// </summary>
        public const string
            COMPANY_COL = "company",
            DEVTYPE_COL = "dev_type",
            DEVNAME_COL = "dev_name",
            INSTRUMENT_COL = "instrument",
            PART_COL = "part",
            CAPTURE_TIME_COL = "capture_time",
            DISTANCE_COL = "distance",
            ENVTEMP_COL = "env_temperature",
            RH_COL = "rh",
            FAULT_DESCRIPTION_COL = "fault_description",
            FAULT_HANDLING_COL = "fault_handling",
            OPERATOR_COL = "operator",
            REPORTER_COL = "reporter",
            REPORT_TIME_COL = "report_time",
            TITLE_COL = "title";

        /// <summary>
        /// Id starts at -1 until a stored id is assigned, and Status starts at 0. SerialNumber and
        /// Name stay null until they are set.
        /// </summary>
        public class DbDevice
        {
            public int Id { get; set; }
            public int Status { get; set; }
            public string SerialNumber { get; set; }
            public string Name { get; set; }
            public DbDevice()
            {
                Id = -1;
                Status = 0;
            }
        }

        /// <summary>
        /// Index, Order and DeviceId start at -1 along with Id, so each reads as unset until it is
        /// filled. Name and Description stay null.
        /// </summary>
        public class DbPreset
        {
            public int Id { get; set; }
            public int Index { get; set; }
            public int Order { get; set; }
            public int Status { get; set; }
            public int DeviceId { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
            public DbPreset()
            {
                Id = -1;
                Index = -1;
                Order = -1;
                Status = 0;
                DeviceId = -1;
            }
        }

        public class DbRoi
        {
            public int Id { get; set; }
            public int Shape { get; set; }
            public int AlarmType { get; set; }
            public int Emissivity { get; set; }
            public int Status { get; set; }
            public int RefCount { get; set; }
            public int PresetId { get; set; }
            public int DeviceId { get; set; }
            public string Name { get; set; }
            public string Points { get; set; }
            public string AlarmTemp { get; set; }
            /// <summary>
            /// Emissivity is an int that starts at 1, not 0. Name starts as an empty string rather
            /// than null. Points and AlarmTemp stay null and are kept as plain strings, and
            /// AlarmType and RefCount keep the int default of 0.
            /// </summary>
            public DbRoi()
            {
                Id = -1;
                Shape = -1;
                Emissivity = 1;
                Name = "";
                Status = 0;
                DeviceId = -1;
                PresetId = -1;
            }
        }

        public class DbRecord
        {
            public int Id { get; set; }
            public int AlarmLevel { get; set; }
            public int RoiCount { get; set; }
            public int Status { get; set; }
            public int PresetId { get; set; }
            public int DeviceId { get; set; }
            public DateTime CaptureTime { get; set; }
            public string Envs { get; set; }
            public string dirName { get; set; }
            public string IrFileName { get; set; }
            public string VideoFileName { get; set; }
            public string VisFileName { get; set; }
            /// <summary>
            /// CaptureTime is not assigned here, so it holds DateTime.MinValue until it is set.
            /// dirName and the three file-name strings stay null.
            /// </summary>
            public DbRecord()
            {
                Id = -1;
                AlarmLevel = 0;
                RoiCount = 0;
                Status = 0;
                PresetId = -1;
                DeviceId = -1;
            }
        }

        public class DbTemperature
        {
            public int Id { get; set; }
            public int IsSiblingAlarm { get; set; }
            public int TargetTemp { get; set; }
            public int MaxTemp { get; set; }
            public int MaxFixedTemp { get; set; }
            public int MinTemp { get; set; }
            public int MinFixedTemp { get; set; }
            public int AveTemp { get; set; }
            public int AveFixedTemp { get; set; }
            public int AlarmLevel { get; set; }
            public int Status { get; set; }
            public int RoiId { get; set; }
            public int RecordId { get; set; }
            public int PresetId { get; set; }
            public int DeviceId { get; set; }
            public DateTime CaptureTime { get; set; }
            /// <summary>
            /// Every temperature value is an int and starts at 0, whether or not it is assigned
            /// here. This includes TargetTemp and the three fixed values. RoiId, RecordId, PresetId
            /// and DeviceId start at -1, and IsSiblingAlarm is an int flag that starts at 0.
            /// </summary>
            public DbTemperature()
            {
                Id = -1;
                IsSiblingAlarm = 0;
                MaxTemp = 0;
                MinTemp = 0;
                AveTemp = 0;
                AlarmLevel = 0;
                Status = 0;
                RoiId = -1;
                RecordId = -1;
                PresetId = -1;
                DeviceId = -1;
            }
        }

        /// <summary>
        /// Unlike the other row classes it has no constructor, so every property starts as null.
        /// CaptureTime and ReportTime are strings here, while DbRecord and DbTemperature hold
        /// CaptureTime as a DateTime.
        /// </summary>
        public class ReportSection
        {
            // 表格标题
            public string Title { get; set; }
            // 单位名称
            public string Company { get; set; }
            // 设备类型
            public string DevType { get; set; }
            // 设备名称
            public string DevName { get; set; }
            // 仪器仪表
            public string Instrument { get; set; }
            // 二次设备部件
            public string Part { get; set; }
            // 拍摄日期
            public string CaptureTime { get; set; }
            // 测试距离、角度
            public string Distance { get; set; }
            // 环境温度
            public string EnvTemp { get; set; }
            // 环境湿度
            public string RH { get; set; }
            // 故障记录描述
            public string FaultDescription { get; set; }
            // 故障处理
            public string FaultHandling { get; set; }
            // 编制人
            public string Operator { get; set; }
            // 审核人
            public string Reporter { get; set; }
            // 填报日期
            public string ReportTime { get; set; }
        }
    }
}
