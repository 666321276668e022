/*
 * Holds the state that the whole process shares: the OEM rank, the localized resources, the record
 * and report databases, the loaded local settings, the storage directories and the current
 * selection. It also has two helpers that depend on that state. Program.Main fills most of these
 * fields before the main form runs. getConvertedTemp needs gLocalPara to be set first, and
 * getStoragePathNames needs gStorageDataDir and an opened gRecordDb.
 */
using System;
using System.Resources;
using ThermoMaster.Database;
using ThermoMaster.Config;
using static ThermoMaster.Database.DbType;

namespace ThermoMaster
{
    class Global
    {
        public static OEMRank gOEMRank = OEMRank.OEM_NONE;

        public static ResourceManager gLocalRes = null;  

        /// <summary>
        /// Both database objects are created when the type first loads but stay unusable until Main
        /// calls open on them.
        /// </summary>
        public static IRecordDB gRecordDb = new RecordDbSqliteImpl();

        public static IReportDB gReportDb = new ReportDbSqliteImpl();

        public static LocalPara gLocalPara = null;

        /// <summary>
        /// These stay empty until Main sets them to relative paths that start with "..\\" and use
        /// backslashes.
        /// </summary>
        public static string gStorageDataDir = "";
        public static string gStorageLocalDir = "";
        public static string gStorageReportDir = "";

        public static int gPanelStyle = 0;

        public static int gInitialSelDeviceId = 0;//兼容老的版本

        public static CurrentSelect gCurrentSelect = new CurrentSelect();

        /// <summary>
        /// 根据单位配置，将毫摄氏度转换成用户配置的单位的温度值
        /// </summary>
        public static int getConvertedTemp(int mc)
        {
            // The input is in milli-degrees Celsius, so a Celsius setting returns it unchanged
            // (36500 stays 36500); callers scale by 0.001 themselves.
            if (Global.gLocalPara.tempUnit == (int)ThermoUnit.THERMO_UNIT_C)
            {
                return mc;
            }
            else
            {
                return Util.mc2mf(mc);
            }
        }

        /// <summary>
        /// Returns the infrared, visible and video paths, in that order. Returns null for a null
        /// record, or for an old-style record whose device can no longer be found.
        /// </summary>
        public static string[] getStoragePathNames(DbRecord record)
        {
            if (record == null)
            {
                return null;
            }
            string dataDir = Global.gStorageDataDir + "\\";
            // Records with no dirName use a folder named after the device: name "A" and serial
            // "123" give "<data dir>\A(123)".
            if (string.IsNullOrEmpty(record.dirName))//兼容老的
            {
                DbDevice device = gRecordDb.queryDevice(record.DeviceId);
                if (device == null)
                {
                    return null;
                }
                dataDir += (device.Name + "(" + device.SerialNumber + ")");
            }
            else
            {
                dataDir += record.dirName;
            }
            string[] pathNames = new string[3];
            pathNames[0] = Util.convert2AbsPath(false, dataDir, new string[] { record.IrFileName });
            // Forward slashes are replaced so that each path uses only Windows separators.
            pathNames[0] = pathNames[0].Replace('/', '\\');
            pathNames[1] = Util.convert2AbsPath(false, dataDir, new string[] { record.VisFileName });
            pathNames[1] = pathNames[1].Replace('/', '\\');
            pathNames[2] = Util.convert2AbsPath(false, dataDir, new string[] { record.VideoFileName });
            pathNames[2] = pathNames[2].Replace('/', '\\');

            return pathNames;
        }
    }
}
