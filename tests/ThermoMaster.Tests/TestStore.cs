/*
 * Builds a throwaway storage folder for each test and points the shared Global settings, texts,
 * selection and both stores at it, so every test starts from empty databases. The static Global
 * fields are shared by all tests, which is why test parallelization is disabled for the assembly.
 * Tests seed devices, presets, ROIs and captures through a second, raw SQLite connection to the
 * record database, then drive the code under test against Global.gRecordDb. Dispose undoes the
 * setup and removes the folder.
 */
using System;
using System.IO;
using System.Resources;
using Mono.Data.Sqlite;
using ThermoMaster.Config;
using ThermoMaster.Database;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ThermoMaster.Tests
{
    /// <summary>
    /// A storage folder made for one test: the record store opened through Global as Program
    /// opens it, the report store, English texts, default local settings and a fresh selection.
    /// Rows are written with plain SQL, as the capture service writes them.
    /// </summary>
    class TestStore : IDisposable
    {
        public readonly string Root;
        private readonly SqliteConnection mConn;

        public TestStore()
        {
            // The GUID in "N" form (32 hex digits, no hyphens) keeps folders from separate
            // instances apart.
            Root = Path.Combine(Path.GetTempPath(), "tm-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Root, "Data"));
            Directory.CreateDirectory(Path.Combine(Root, "Report"));
            Global.gLocalRes = new ResourceManager("ThermoMaster.Resources.ResourceEN", typeof(Global).Assembly);
            Global.gLocalPara = new LocalPara();
            Global.gCurrentSelect = new CurrentSelect();
            Global.gStorageDataDir = Path.Combine(Root, "Data");
            Global.gStorageReportDir = Path.Combine(Root, "Report");
            Global.gRecordDb = new RecordDbSqliteImpl();
            Global.gRecordDb.open(Path.Combine(Root, "Data", "data.db"), -1, "", "");
            Global.gReportDb = new ReportDbSqliteImpl();
            Global.gReportDb.open(Path.Combine(Root, "Report", "report.db"), -1, "", "");
            // Opens a second connection to the same data.db that gRecordDb opened, so seeded rows
            // are visible to the code under test.
            mConn = new SqliteConnection("Data Source=" + Path.Combine(Root, "Data", "data.db"));
            mConn.Open();
        }

        /// <summary>Runs one statement with @p0, @p1... bound to args; returns the last row id.</summary>
        public int Exec(string sql, params object[] args)
        {
            // Both the statement and the rowid query run on mConn, because last_insert_rowid is
            // tracked per connection.
            using (var cmd = mConn.CreateCommand())
            {
                cmd.CommandText = sql;
                for (int i = 0; i < args.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@p" + i, args[i]);
                }
                cmd.ExecuteNonQuery();
                // After an UPDATE this still returns the id of the connection's most recent
                // INSERT, not a count of changed rows.
                cmd.CommandText = "SELECT last_insert_rowid()";
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        public object Scalar(string sql, params object[] args)
        {
            using (var cmd = mConn.CreateCommand())
            {
                cmd.CommandText = sql;
                for (int i = 0; i < args.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@p" + i, args[i]);
                }
                // Gives the first column of the first row; with no rows ADO.NET returns null, and
                // a NULL column comes back as DBNull.
                return cmd.ExecuteScalar();
            }
        }

        public int AddDevice(string name, string serial, int status = 0)
        {
            return Exec("INSERT INTO base_magdevice (name, serial_number, status) VALUES (@p0, @p1, @p2)", name, serial, status);
        }

        public int AddPreset(int deviceId, string name, int index, int status = 0)
        {
            // @p2 is bound twice, so order starts equal to index; both names are quoted because
            // they are SQL keywords.
            return Exec("INSERT INTO base_magpreset (device_id, name, \"index\", \"order\", status) VALUES (@p0, @p1, @p2, @p2, @p3)", deviceId, name, index, status);
        }

        /// <summary>alarmTemp is "low,high;low,high" in millidegrees; emissivity in hundredths.</summary>
        public int AddRoi(int deviceId, int presetId, string name, int shape = 2, int alarmType = 0, int emissivity = 95, string alarmTemp = "30000,40000;40000,50000", int status = 0)
        {
            return Exec("INSERT INTO base_magroi (device_id, preset_id, name, shape, alarm_type, emissivity, alarm_temp, status, ref_count, points) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, 0, '')",
                deviceId, presetId, name, shape, alarmType, emissivity, alarmTemp, status);
        }

        /// <summary>A capture with the given ROI temperatures (millidegrees C, used as target, max, min and average).</summary>
        public int AddRecord(int deviceId, int presetId, DateTime time, int alarmLevel, string dirName, string irFile, string visFile, params (int roiId, int mc)[] temps)
        {
            // roi_count is the number of temps entries; the time is stored as text with whole
            // seconds only.
            int recordId = Exec("INSERT INTO base_magrecord (device_id, preset_id, capture_time, alarm_level, roi_count, status, dir_name, ir_filename, vis_filename, video_filename) VALUES (@p0, @p1, @p2, @p3, @p4, 0, @p5, @p6, @p7, '')",
                deviceId, presetId, time.ToString("yyyy-MM-dd HH:mm:ss"), alarmLevel, temps.Length, dirName, irFile, visFile);
            foreach (var t in temps)
            {
                // Each ROI gets target, max and max_fixed equal to mc, min two degrees lower and
                // average one degree lower: mc 35000 stores 35000, 33000 and 34000.
                Exec("INSERT INTO base_magtemperature (record_id, roi_id, device_id, preset_id, capture_time, target_temp, max_temp, max_fixed_temp, min_temp, min_fixed_temp, ave_temp, ave_fixed_temp, alarm_level, status, is_sibling_alarm) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p5, @p5, @p6, @p6, @p7, @p7, @p8, 0, 0)",
                    recordId, t.roiId, deviceId, presetId, time.ToString("yyyy-MM-dd HH:mm:ss"), t.mc, t.mc - 2000, t.mc - 1000, alarmLevel);
                // Each temperature row adds one to its ROI's ref_count, so a roiId listed twice
                // counts twice.
                Exec("UPDATE base_magroi SET ref_count = ref_count + 1 WHERE id = @p0", t.roiId);
            }
            return recordId;
        }

        public void Dispose()
        {
            // The raw connection and the record store are closed before the folder is deleted,
            // releasing their handles on data.db.
            mConn.Dispose();
            Global.gRecordDb.close();
            Directory.Delete(Root, true);
        }
    }
}
