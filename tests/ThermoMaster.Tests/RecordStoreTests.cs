/*
 * Check the SQLite record store through the forms that read it: the device tree in FormHome, the
 * MagDataSet table, filtering, cascading deletes, rollback, the record detail text and the About
 * box. Each test sets up rows through TestStore and sets the Global selection, filter and unit
 * values. It then opens a form or data set, which reads those values at that moment. Private
 * members are reached through member. Deletes run through the real tree menu, with a timer
 * answering the confirmation box, and table counts are read back with plain SQL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ThermoMaster.Database;
using Xunit;

namespace ThermoMaster.Tests
{
    public class RecordStoreTests
    {
        /// <summary>
        /// Receives the data set's output. It keeps only the table and a copy of the ROI column
        /// names; the row ids and the column flag are ignored.
        /// </summary>
        class Observer : IDataSetObserver
        {
            public DataTable Table;
            public List<string> Cols;
            public void update(DataTable dataTable, List<int> rowRecordIds, List<string> colRoiNames, bool isColumnEnough)
            {
                Table = dataTable;
                // The copy keeps Cols independent of the list object the data set passed in.
                Cols = new List<string>(colRoiNames);
            }
        }

        static object member(object o, string name, params object[] args)
        {
            // Looks for a private method first and invokes it with args. If no method has that
            // name, it reads a private field instead and ignores args.
            var m = o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic);
            return m != null ? m.Invoke(o, args) : o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        // The tree as shown, "Cam[Preset[Roi,Roi]]".
        static string tree(FormHome home)
        {
            // Declared as null first so the lambda can call itself. Levels 0 and 1, camera and
            // preset, wrap their children in brackets; level 2 nodes, the ROIs, print bare text.
            Func<TreeNodeCollection, string> text = null;
            text = nodes => string.Join(",", nodes.Cast<TreeNode>().Select(n => n.Text + (n.Level < 2 ? "[" + text(n.Nodes) + "]" : "")));
            return text(((TreeView)member(home, "treeViewDevice")).Nodes);
        }

        // Selects the node at the path and deletes it through the tree menu, answering Yes.
        static void deleteNode(FormHome home, params int[] path)
        {
            var treeView = (TreeView)member(home, "treeViewDevice");
            // The first index picks a top node and each later index descends one level, so (0, 0,
            // 0) is the first ROI of the first preset of the first camera.
            treeView.SelectedNode = path.Skip(1).Aggregate(treeView.Nodes[path[0]], (n, i) => n.Nodes[i]);
            // The delete handler waits in a modal box. This timer ticks inside that box's message
            // loop, finds it by type name and sets DialogResult to Yes, which closes it and lets
            // the handler continue.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        timer.Stop();
                        f.DialogResult = DialogResult.Yes;
                    }
                }
            };
            timer.Start();
            member(home, "menuDelete_Click", null, EventArgs.Empty);
            // Disposed only after menuDelete_Click has returned.
            timer.Dispose();
        }

        static FormHome showHome()
        {
            var home = new FormHome();
            home.Show();
            // The start-up selection would otherwise fire inside a later modal loop.
            ((Timer)member(home, "mDelayTimer")).Stop();
            return home;
        }

        static int count(TestStore s, string table)
        {
            // The table name goes straight into the SQL text, so callers pass only fixed names.
            return Convert.ToInt32(s.Scalar("SELECT COUNT(*) FROM " + table));
        }

        [Fact]
        public void Tree_ListsNormalCamerasPresetsInOrderAndRoiNamesWithCaptures()
        {
            using (var s = new TestStore())
            {
                int cam = s.AddDevice("Cam1", "S1");
                // P2 is added before P1, yet P1, which has both the lower name and the lower
                // number, is listed first.
                s.AddPreset(cam, "P2", 2);
                int p1 = s.AddPreset(cam, "P1", 1);
                // A preset with status 1, a device with status 2 and the ROI with no captured
                // temperature stay out of the tree. A and B are listed as A,B although the capture
                // stores B's value first.
                s.AddPreset(cam, "Off", 3, status: 1);
                int a = s.AddRoi(cam, p1, "A");
                int b = s.AddRoi(cam, p1, "B");
                s.AddRoi(cam, p1, "NoCapture");
                s.AddRecord(cam, p1, DateTime.Today, 0, "d", "ir.jpg", "vis.jpg", (b, 1000), (a, 2000));
                s.AddDevice("Gone", "S2", status: 2);
                using (var home = showHome())
                {
                    // P2 has no ROIs with captures, so it shows empty brackets.
                    Assert.Equal("Cam1[P1[A,B],P2[]]", tree(home));
                }
            }
        }

        [Fact]
        public void NewStore_OpensFromWindowsPathAndShowsEmptyTree()
        {
            using (var s = new TestStore())
            {
                var db = new RecordDbSqliteImpl();
                // A path written with backslashes under the store root opens, and the file is
                // created there.
                Assert.True(db.open(s.Root + "\\Data\\new.db", -1, "", ""));
                Assert.True(File.Exists(Path.Combine(s.Root, "Data", "new.db")));
                // The old store is closed before the global is swapped, so FormHome reads the new,
                // empty database.
                Global.gRecordDb.close();
                Global.gRecordDb = db;
                using (var home = showHome())
                {
                    Assert.Equal("", tree(home));
                }
                // A new store holds no version value, so the version comes back as an empty
                // string.
                Assert.Equal("", db.getDbVersion());
            }
        }

        // MagDataSet as FormHome drives it, for the current selection and filter.
        static Observer dataSet()
        {
            // Each call builds a fresh data set, so each result reflects the Global selection,
            // filter and unit current at that call.
            var set = new MagDataSet();
            var observer = new Observer();
            set.attach(observer);
            set.update();
            return observer;
        }

        static string row(DataRow r)
        {
            // Skips the first item and joins the next two, the values in the A and B columns.
            return string.Join("|", r.ItemArray.Skip(1).Take(2));
        }

        [Fact]
        public void PresetCaptures_ReachDataSetInRoiColumns_InCelsiusAndFahrenheit()
        {
            using (var s = new TestStore())
            {
                int cam = s.AddDevice("Cam1", "S1");
                int p = s.AddPreset(cam, "P1", 1);
                int other = s.AddPreset(cam, "P2", 2);
                int a = s.AddRoi(cam, p, "A");
                int b = s.AddRoi(cam, p, "B");
                int c = s.AddRoi(cam, other, "C");
                // This capture is inserted first but listed second, because rows run by capture
                // time. The 8:00 capture, which has no A value, comes first as "|31.0".
                s.AddRecord(cam, p, DateTime.Today.AddHours(9), 0, "d", "1.jpg", "", (b, 30000), (a, 25340));
                s.AddRecord(cam, p, DateTime.Today.AddHours(8), 0, "d", "2.jpg", "", (b, 31000));
                // A capture of the other preset; its ROI C gets no column.
                s.AddRecord(cam, other, DateTime.Today, 0, "d", "3.jpg", "", (c, 40000));
                Global.gCurrentSelect.DeviceId = cam;
                Global.gCurrentSelect.PresetId = p;

                var o = dataSet();
                Assert.Equal(new[] { "A", "B" }, o.Cols);
                Assert.Equal(new[] { "|31.0", "25.3|30.0" }, o.Table.Rows.Cast<DataRow>().Select(row));

                // Unit 1 gives Fahrenheit: 25.34 times 1.8 plus 32 is 77.612, shown as 77.6, and
                // 31.0 becomes 87.8.
                Global.gLocalPara.tempUnit = 1;
                Assert.Equal(new[] { "|87.8", "77.6|86.0" }, dataSet().Table.Rows.Cast<DataRow>().Select(row));
            }
        }

        [Fact]
        public void Filter_KeepsOutCapturesOutsideTheDaysAndOfOtherLevels()
        {
            using (var s = new TestStore())
            {
                int cam = s.AddDevice("Cam1", "S1");
                int p = s.AddPreset(cam, "P1", 1);
                int a = s.AddRoi(cam, p, "A");
                DateTime begin = new DateTime(2024, 3, 10), end = new DateTime(2024, 3, 12);
                // The captures fall one second before the begin day, at its start, on the day
                // after, late on the end day and one day after that. Every capture is level 1
                // except the third, which is level 2.
                s.AddRecord(cam, p, begin.AddSeconds(-1), 1, "d", "before.jpg", "", (a, 1000));
                s.AddRecord(cam, p, begin, 1, "d", "first.jpg", "", (a, 2000));
                s.AddRecord(cam, p, begin.AddDays(1), 2, "d", "level2.jpg", "", (a, 3000));
                s.AddRecord(cam, p, end.AddHours(23).AddMinutes(59), 1, "d", "late.jpg", "", (a, 4000));
                s.AddRecord(cam, p, end.AddDays(1), 1, "d", "after.jpg", "", (a, 5000));
                Global.gCurrentSelect.DeviceId = cam;
                Global.gCurrentSelect.PresetId = p;
                // The pickers' times of day do not narrow the days.
                var filter = Global.gLocalPara.filterPara;
                // Begin at 15:00 and end at 01:00 still keep the 00:00 capture on the begin day
                // and the 23:59 capture on the end day, so whole days count.
                filter.beginTime = begin.AddHours(15);
                filter.endTime = end.AddHours(1);

                // -1 takes every level, and the data set and queryRecordCount must both give the
                // three in-range captures.
                filter.alarmLevel = -1;
                Assert.Equal(new[] { "2.0", "3.0", "4.0" }, dataSet().Table.Rows.Cast<DataRow>().Select(r => r[1]));
                Assert.Equal(3, Global.gRecordDb.queryRecordCount(cam, p, filter));

                // Level 1 drops the level 2 capture and leaves the first and late ones.
                filter.alarmLevel = 1;
                Assert.Equal(new[] { "2.0", "4.0" }, dataSet().Table.Rows.Cast<DataRow>().Select(r => r[1]));
                Assert.Equal(2, Global.gRecordDb.queryRecordCount(cam, p, filter));
            }
        }

        [Fact]
        public void Delete_RoiNamePresetAndCamera_RemoveTheirRowsAndTreeNodes()
        {
            using (var s = new TestStore())
            {
                int cam1 = s.AddDevice("Cam1", "S1");
                int p1 = s.AddPreset(cam1, "P1", 1);
                int p2 = s.AddPreset(cam1, "P2", 2);
                // A status 1 ROI shares the name A with an active one, and deleting by name
                // reaches both.
                int oldA = s.AddRoi(cam1, p1, "A", status: 1);
                int a = s.AddRoi(cam1, p1, "A");
                int b = s.AddRoi(cam1, p1, "B");
                int c = s.AddRoi(cam1, p2, "C");
                s.AddRecord(cam1, p1, DateTime.Today, 0, "d", "1.jpg", "", (oldA, 1000));
                s.AddRecord(cam1, p1, DateTime.Today, 0, "d", "2.jpg", "", (a, 1000), (b, 2000));
                s.AddRecord(cam1, p2, DateTime.Today, 0, "d", "3.jpg", "", (c, 1000));
                int cam2 = s.AddDevice("Cam2", "S2");
                int p3 = s.AddPreset(cam2, "P3", 1);
                int d = s.AddRoi(cam2, p3, "D");
                s.AddRecord(cam2, p3, DateTime.Today, 0, "d", "4.jpg", "", (d, 1000));
                using (var home = showHome())
                {
                    Assert.Equal("Cam1[P1[A,B],P2[C]],Cam2[P3[D]]", tree(home));

                    // The ROI name's temperatures go; the retired ROI goes, the active one stays at 0.
                    deleteNode(home, 0, 0, 0);
                    Assert.Equal("Cam1[P1[B],P2[C]],Cam2[P3[D]]", tree(home));
                    Assert.Equal(3, count(s, "base_magtemperature"));
                    Assert.Null(s.Scalar("SELECT id FROM base_magroi WHERE id = @p0", oldA));
                    // Scalar returns these integers as long, hence 0L and 1L. The active A keeps
                    // its row, with ref_count now 0.
                    Assert.Equal(0L, s.Scalar("SELECT ref_count FROM base_magroi WHERE id = @p0", a));
                    Assert.Equal(1L, s.Scalar("SELECT ref_count FROM base_magroi WHERE id = @p0", b));

                    // Deleting P1 removes its two captures, B's temperature and its ROIs A and B.
                    // With oldA already gone, only C and D remain as ROIs.
                    deleteNode(home, 0, 0);
                    Assert.Equal("Cam1[P2[C]],Cam2[P3[D]]", tree(home));
                    Assert.Equal(2, count(s, "base_magrecord"));
                    Assert.Equal(2, count(s, "base_magtemperature"));
                    Assert.Equal(2, count(s, "base_magroi"));

                    // Index 1 at the top level is Cam2. Removing it leaves one row in each table,
                    // all belonging to Cam1 and P2.
                    deleteNode(home, 1);
                    Assert.Equal("Cam1[P2[C]]", tree(home));
                    Assert.Equal("1,1,1,1,1", string.Join(",", new[] { "device", "preset", "roi", "record", "temperature" }.Select(t => count(s, "base_mag" + t))));
                }
            }
        }

        [Fact]
        public void Delete_RolledBack_LeavesStoreAsItWas()
        {
            using (var s = new TestStore())
            {
                int cam = s.AddDevice("Cam1", "S1");
                int p = s.AddPreset(cam, "P1", 1);
                int a = s.AddRoi(cam, p, "A");
                s.AddRecord(cam, p, DateTime.Today, 0, "d", "1.jpg", "", (a, 1000));
                // Both deletes run inside one transaction, which rollback undoes.
                var trans = Global.gRecordDb.beginTransAction();
                Global.gRecordDb.deleteRoiRelatedExceptRoi(p, "A");
                Global.gRecordDb.deleteDeviceAndRelated(cam);
                Global.gRecordDb.rollback(trans);
                using (var home = showHome())
                {
                    Assert.Equal("Cam1[P1[A]]", tree(home));
                }
                // ref_count still at 1 shows that the ROI counter change was rolled back too.
                Assert.Equal(1L, s.Scalar("SELECT ref_count FROM base_magroi"));
                Assert.Equal(1, count(s, "base_magrecord"));
            }
        }

        [Fact]
        public void RecordDetail_ShowsEachRoiWithTemperaturesAlarmRangesAndLevel()
        {
            using (var s = new TestStore())
            {
                int cam = s.AddDevice("Cam1", "S1");
                int p = s.AddPreset(cam, "P1", 1);
                int a = s.AddRoi(cam, p, "A"); // emissivity 95, ranges 30-40 and 40-50
                int rec = s.AddRecord(cam, p, DateTime.Today, 2, "d", "1.jpg", "", (a, 25300));
                using (var detail = new FormRecordDetail())
                {
                    detail.updateImage(rec, -1);
                    // Drops carriage returns so each expectation can use \n alone.
                    string text = ((RichTextBox)member(detail, "editRoi")).Text.Replace("\r", "");
                    // Level 2 prints with the rank2 resource text. That line starts the text, and
                    // it also ends it, followed by an empty line.
                    string level = "Alarm level: " + Global.gLocalRes.GetString("rank2") + "\n";
                    Assert.StartsWith(level, text);
                    Assert.Contains("Name: A\nType: ", text);
                    // Max 25.3 comes from 25300; the expected Min and Ave are 2.0 and 1.0 below
                    // it.
                    Assert.Contains("Emissivity: 0.95\nMax: 25.3\nMin: 23.3\nAve: 24.3\n", text);
                    Assert.Contains("Alarm upper: 30.0 - 40.0\nAlarm lower: 40.0 - 50.0\n", text);
                    Assert.EndsWith(level + "\n", text);
                }
            }
        }

        [Fact]
        public void About_ShowsDatabaseVersion()
        {
            using (var s = new TestStore())
            {
                // The About box shows the db_version value stored in base_magsetting.
                s.Exec("INSERT INTO base_magsetting (name, value) VALUES ('db_version', '1.2.3')");
                using (var about = new FormAbout())
                {
                    Assert.Equal("1.2.3", ((Control)member(about, "editDbVersion")).Text);
                }
            }
        }
    }
}
