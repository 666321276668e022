/*
 * Entry point. It parses positional arguments into the OEM rank, database path, panel style,
 * initial device and language, then sets the thread and application culture and picks the resource
 * set. Next it opens the record database, derives the storage directories from its queries, loads
 * local settings from JSON, opens the report database, runs FormMain and closes the record
 * database on exit. The order matters: the directories come from the opened record database, the
 * settings file lives in the local directory, and report.db lives in the report directory.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ThermoMaster;
using ThermoMaster.Config;
using System.Threading;
using ThermoMaster.Database;
using System.Globalization;
using Newtonsoft.Json;
using System.IO;

namespace ThermoMaster
{
    /// <summary>
    /// The first argument is cast straight to this enum, so any integer is accepted, including
    /// values with no named member.
    /// </summary>
    enum OEMRank
    {
        OEM_NONE = -1,
        OEM_D = 0,
        OEM_What_L,
        OEM_What_M,
        OEM_H
    }

    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] arg)//args[0]=0 ,1, 2, 修改后添加了 args[3]=deviceId, args[1]=D:/temperature, args[4] language  0==chinese  1==English;
        {
            Global.gOEMRank = OEMRank.OEM_NONE;//默认值

            //databasefile name.it will be replace by new version
            string databaseFilePath = "..\\storage\\Data\\data.db";
            //language.it will be replace by new version//default==-1 //chinese = 0  //english = 1; 
            int language = -1;
            // If a conversion throws, the fields assigned before it keep their new values and the
            // rest keep their defaults. Startup then continues.
            try
            {
                // The argument count decides how much of the same positional order is read: rank,
                // database path, panel style, device ID, language. With zero arguments or more
                // than five, nothing is read.
                switch (arg.GetLength(0))
                {
                    case 1:
                        Global.gOEMRank = (OEMRank)(System.Convert.ToInt32(arg[0]));//兼容老的版本
                        break;
                    case 2:
                        Global.gOEMRank = (OEMRank)(System.Convert.ToInt32(arg[0]));//兼容老的版本
                        // The path is taken relative to the parent folder: "storage/Data/data.db"
                        // becomes "..\storage\Data\data.db".
                        databaseFilePath = ("..\\" + arg[1]).Replace('/', '\\');
                        break;
                    case 3:
                        Global.gOEMRank = (OEMRank)(Convert.ToInt32(arg[0]));
                        databaseFilePath = ("..\\" + arg[1]).Replace('/', '\\');
                        Global.gPanelStyle = Convert.ToInt32(arg[2]);
                        break;
                    case 4:
                        Global.gOEMRank = (OEMRank)(Convert.ToInt32(arg[0]));
                        databaseFilePath = ("..\\" + arg[1]).Replace('/', '\\');
                        Global.gPanelStyle = Convert.ToInt32(arg[2]);
                        Global.gInitialSelDeviceId = Convert.ToInt32(arg[3]);
                        break;
                    case 5:
                        Global.gOEMRank = (OEMRank)(Convert.ToInt32(arg[0]));
                        databaseFilePath = ("..\\" + arg[1]).Replace('/', '\\');
                        Global.gPanelStyle = Convert.ToInt32(arg[2]);
                        Global.gInitialSelDeviceId = Convert.ToInt32(arg[3]);
                        language = Convert.ToInt32(arg[4]);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
            }

            CultureInfo ci = null;
            // With no language argument, English is chosen whatever the system culture is, and so
            // it is for a value other than -1, 0 or 1.
            switch (language)
            {
                case -1:
                    if (Thread.CurrentThread.CurrentCulture.Name.ToUpper().Contains("ZH") || Thread.CurrentThread.CurrentUICulture.Name.ToUpper().Contains("ZH"))
                    {
                        ci = new CultureInfo("en-US");
                        Global.gLocalRes = new System.Resources.ResourceManager("ThermoMaster.Resources.ResourceEN",
                                                                       typeof(ThermoMaster.Resources.ResourceEN).Assembly);
                    }
                    else
                    {
                        //更新的程序都传0进来，用户点开我们的原始程序没有前两个参数，所以step into this
                        ci = new CultureInfo("en-US");
                        Global.gLocalRes = new System.Resources.ResourceManager("ThermoMaster.Resources.ResourceEN",
                                                                       typeof(ThermoMaster.Resources.ResourceEN).Assembly);
                    }

                    break;
                case 0:
                    ci = new CultureInfo("zh-CN");
                    Global.gLocalRes = new System.Resources.ResourceManager("ThermoMaster.Resources.ResourceZH",
                                                                    typeof(ThermoMaster.Resources.ResourceZH).Assembly);
                    break;
                case 1:
                    ci = new CultureInfo("en-US");
                    Global.gLocalRes = new System.Resources.ResourceManager("ThermoMaster.Resources.ResourceEN",
                                                                    typeof(ThermoMaster.Resources.ResourceEN).Assembly);
                    break;
                default:
                    goto case -1;
            }

            // The culture is set on the thread and the application before any form is created, so
            // dates, numbers and UI text follow the chosen language.
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
            Application.CurrentCulture = ci;
            

            // The record database must be opened here because the three storage blocks below read
            // their folders from it.
            Global.gRecordDb.open(Util.convert2AbsPath(false, databaseFilePath), -1, "", "");
            {//service 下保存的最新的数据文件夹
                // An empty result falls back to the default data folder. Otherwise the stored path
                // is made relative to the parent folder.
                string strDataDir = Global.gRecordDb.queryStorageDataDir();
                if (string.IsNullOrEmpty(strDataDir))
                {
                    Global.gStorageDataDir = "..\\storage\\Data";
                }
                else
                {
                    Global.gStorageDataDir = "..\\" + strDataDir;
                }
                Global.gStorageDataDir = Global.gStorageDataDir.Replace('/', '\\');
            }

            {//service 下保存的最新的本地设置文件夹
                // This follows the same fallback rule as the data folder. The settings file read
                // below is located in this folder.
                string strLocalDir = Global.gRecordDb.queryStorageLocalDir();
                if (string.IsNullOrEmpty(strLocalDir))
                {
                    Global.gStorageLocalDir = "..\\storage\\Local";
                }
                else
                {
                    Global.gStorageLocalDir = "..\\" + strLocalDir;
                }
                Global.gStorageLocalDir = Global.gStorageLocalDir.Replace('/', '\\');
            }

            {
                string strRootDir = Global.gRecordDb.queryStorageRootDir();
                if (string.IsNullOrEmpty(strRootDir))
                {
                    Global.gStorageReportDir = "..\\storage\\Report";
                }
                else
                {
                    // The report folder sits under the stored root: a root of "store" gives
                    // "..\store\Report".
                    Global.gStorageReportDir = "..\\" + strRootDir + "\\Report";
                }
                Global.gStorageReportDir = Global.gStorageReportDir.Replace('/', '\\');

                try
                {
                    // Creates the report folder so that report.db can be opened in it below. If
                    // creation fails, the error is ignored and startup continues.
                    Directory.CreateDirectory(Util.convert2AbsPath(true, Global.gStorageReportDir));
                }
                catch (System.Exception e1)
                {

                }
                
            }

            string abslocaldir = Util.convert2AbsPath(true, Global.gStorageLocalDir);
            try
            {
                // Any exception while reading or parsing master_cfg.json, such as a missing file
                // or invalid JSON, replaces the settings with a default LocalPara.
                Global.gLocalPara = JsonConvert.DeserializeObject<LocalPara>(File.ReadAllText(Util.combinePath(abslocaldir, "master_cfg.json")));
            }
            catch (Exception e)
            {
                Global.gLocalPara = new LocalPara();
            }

            // The report database is opened inside the report folder that was prepared above.
            Global.gReportDb.open(Util.convert2AbsPath(false, Global.gStorageReportDir + "\\report.db"), -1, "", "");

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Application.Run blocks until the main form closes. Only after that is the record
            // database closed.
            Application.Run(new FormMain());
            Global.gRecordDb.close(); 
        }
    }
}
