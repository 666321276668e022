/*
 * Run FormReport and Report on one prepared capture, then check the saved fields, clearing, and
 * the RTF text written to a .doc file. addCapture makes the store rows and blank PNG images. The
 * form is driven by setting its private text boxes and invoking its button handlers through
 * reflection. generate reads the document back from the Report folder, under a path built from
 * camera, preset and capture time. Any box shown during a click fails the test through click.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ThermoMaster.Config;
using static ThermoMaster.Database.DbType;
using Xunit;

namespace ThermoMaster.Tests
{
    public class ReportTests
    {
        /// <summary>
        /// The fixed capture time also names the report file, in the yyyyMMddHHmmss pattern.
        /// </summary>
        static readonly DateTime Time = new DateTime(2024, 3, 5, 14, 7, 9);

        // A camera "cam(SN1)", preset "pre(1)", ROIs R1 (30.0) and R2 (45.5), 64x48 PNGs in Data/cam1.
        static int addCapture(TestStore store, string visFile, int alarmLevel)
        {
            int dev = store.AddDevice("cam", "SN1");
            int pre = store.AddPreset(dev, "pre", 1);
            int r1 = store.AddRoi(dev, pre, "R1");
            int r2 = store.AddRoi(dev, pre, "R2");
            // The images go under the storage data dir, in the folder named by the record's cam1
            // directory value.
            string dir = Path.Combine(Global.gStorageDataDir, "cam1");
            Directory.CreateDirectory(dir);
            foreach (var f in new[] { "ir.png", "vis.png" })
            {
                using (var bmp = new Bitmap(64, 48))
                {
                    bmp.Save(Path.Combine(dir, f), ImageFormat.Png);
                }
            }
            // 30000 and 45500 thousandths give R1 30.0 and R2 45.5. An empty visFile records a
            // capture without a visible image.
            return store.AddRecord(dev, pre, Time, alarmLevel, "cam1", "ir.png", visFile, (r1, 30000), (r2, 45500));
        }

        static TextBox box(FormReport form, string name)
        {
            return (TextBox)typeof(FormReport).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        // Clicks a button; a MessageBox it shows (an error) is closed by a timer and fails the test.
        static void click(FormReport form, string handler)
        {
            string shown = null;
            // The timer can only tick while a handler runs a message loop, as a modal box does. It
            // closes every form other than the report form and keeps the last title, which the
            // Assert then rejects.
            var timer = new Timer { Interval = 3000 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != form).ToArray())
                {
                    shown = f.Text;
                    f.Close();
                }
            };
            timer.Start();
            typeof(FormReport).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
            timer.Stop();
            Assert.Null(shown);
        }

        static string generate(TestStore store, int recordId)
        {
            using (var form = new FormReport(new List<int> { recordId }))
            {
                box(form, "editTitle").Text = "Inspection 7";
                // A non-ASCII company name, braces and a CRLF exercise the RTF escaping checked in
                // GenerateWritesFieldsRoiLinesAndBothImages.
                box(form, "editCompany").Text = "Acme \u5382";
                box(form, "editAnalysis").Text = "hot {joint}\r\nline two";
                click(form, "buttonOK_Click");
            }
            // The path is the camera name with its serial, then the preset name with its number,
            // then the capture time as the file name.
            return File.ReadAllText(Path.Combine(store.Root, "Report", "cam(SN1)", "pre(1)", "20240305140709.doc"));
        }

        [Fact]
        public void SaveStoresTheFields()
        {
            using (var store = new TestStore())
            {
                int id = addCapture(store, "vis.png", 0);
                using (var form = new FormReport(new List<int> { id }))
                {
                    box(form, "editTitle").Text = "Inspection 7";
                    box(form, "editReporter").Text = "Li";
                    click(form, "buttonSave_Click");
                }
                // A new Report for the same id reads the section back from the store. CaptureTime
                // is filled from the record's time in the yyyy-MM-dd HH:mm:ss pattern.
                var section = new Report(id).getReportSection();
                Assert.Equal("Inspection 7", section.Title);
                Assert.Equal("Li", section.Reporter);
                Assert.Equal("2024-03-05 14:07:09", section.CaptureTime);
            }
        }

        [Fact]
        public void ClearTakesTheCaptureTimeFromTheRecord()
        {
            using (var store = new TestStore())
            {
                int id = addCapture(store, "vis.png", 0);
                new Report(id).saveReportSection(new ReportSection { Title = "Old", CaptureTime = "yesterday" });
                using (var form = new FormReport(new List<int> { id }))
                {
                    // The saved section is loaded into the form, so editDate shows its text until
                    // Clear takes the record's own time.
                    Assert.Equal("yesterday", box(form, "editDate").Text);
                    click(form, "buttonClear_Click");
                    Assert.Equal("2024-03-05 14:07:09", box(form, "editDate").Text);
                    Assert.Equal("", box(form, "editTitle").Text);
                }
            }
        }

        [Fact]
        public void GenerateWritesFieldsRoiLinesAndBothImages()
        {
            using (var store = new TestStore())
            {
                string doc = generate(store, addCapture(store, "vis.png", 2));
                Assert.Contains("Inspection 7", doc);
                Assert.Contains("Acme \\u21378?", doc);
                // Braces are escaped with backslashes, and the line break becomes \par.
                Assert.Contains("hot \\{joint\\}\\par line two", doc);
                // Min and Ave come out 2.0 and 1.0 below Max, and alarm level 2 reads Level 2.
                Assert.Contains("Name: R1    Max: 30.0    Min: 28.0    Ave: 29.0    Alarm level: Level 2\\par Name: R2    Max: 45.5", doc);
                // 64x48 px fitted into the 240x180 pt box, in twips
                Assert.Equal(2, Regex.Matches(doc, @"\\pngblip\\picw64\\pich48\\picwgoal4800\\pichgoal3600 89504E47").Count);
            }
        }

        [Fact]
        public void GenerateForAMissingRecordReturnsWithoutADocument()
        {
            using (var store = new TestStore())
            {
                // No record has id 99, so report1 returns without writing. The check searches
                // every folder under Report for a .doc file.
                new Report(99).report1(false, false);
                Assert.Empty(Directory.GetFiles(Path.Combine(store.Root, "Report"), "*.doc", SearchOption.AllDirectories));
            }
        }

        [Fact]
        public void GenerateWithoutVisibleImageGivesOnePictureAndFahrenheit()
        {
            using (var store = new TestStore())
            {
                // In Fahrenheit 30.0 becomes 86.0, 28.0 becomes 82.4 and 29.0 becomes 84.2; alarm
                // level 0 reads None.
                Global.gLocalPara.tempUnit = (int)ThermoUnit.THERMO_UNIT_F;
                string doc = generate(store, addCapture(store, "", 0));
                Assert.Contains("Name: R1    Max: 86.0    Min: 82.4    Ave: 84.2    Alarm level: None", doc);
                // With no visible file, only the IR picture is embedded.
                Assert.Single(Regex.Matches(doc, @"\\pngblip"));
            }
        }
    }
}
