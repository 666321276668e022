/*
 * Tests that drive the program's windows. One test copies the built program into a temporary bin
 * folder beside a store folder holding a record database, starts it under mono, and polls xdotool
 * until a visible window titled ThermoMaster appears. The other tests build FormMain inside a
 * TestStore, read its private child forms, panels and buttons by reflection, click buttons and
 * check which views are visible. Changes made to Global settings (OEM rank, panel style) are set
 * back before the test ends.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ThermoMaster.Database;
using Xunit;

namespace ThermoMaster.Tests
{
    public class AppTests
    {
        /// <summary>
        /// Reads a private instance field by name; a wrong name fails with a NullReferenceException
        /// and a wrong type with an InvalidCastException, so renaming a designer control breaks
        /// these tests.
        /// </summary>
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        static void Click(object o, string button)
        {
            // PerformClick raises Click only when the button can be selected (visible and
            // enabled); DoEvents then runs the queued messages before the asserts look at
            // visibility.
            Field<Button>(o, button).PerformClick();
            Application.DoEvents();
        }

        [Fact]
        public void StartsOnItsStorageAndShowsTheMainWindow()
        {
            // The program's folder and the storage beside it, as start.sh lays them out.
            string root = Path.Combine(Path.GetTempPath(), "tm-start-" + Guid.NewGuid().ToString("N"));
            string prog = Path.Combine(root, "bin");
            Directory.CreateDirectory(prog);
            foreach (string f in Directory.GetFiles(Application.StartupPath))
            {
                File.Copy(f, Path.Combine(prog, Path.GetFileName(f)));
            }
            Directory.CreateDirectory(Path.Combine(root, "store", "Data"));
            var db = new RecordDbSqliteImpl();
            // Opening and closing the database here prepares data.db at the path that the command
            // line below gives relative to the working directory.
            db.open(Path.Combine(root, "store", "Data", "data.db"), -1, "", "");
            db.close();

            // The database path is relative to WorkingDirectory, which is why the program is
            // copied into bin with store beside it.
            var psi = new ProcessStartInfo("mono", "ThermoMaster.exe 0 store/Data/data.db 0 0 1")
            {
                WorkingDirectory = prog,
                UseShellExecute = false
            };
            // MONO_IOMAP=all makes Mono match file paths case-insensitively and accept backslash
            // separators.
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process p = Process.Start(psi))
            {
                try
                {
                    bool shown = false;
                    // Polls every 500 ms for up to 60 tries, about 30 seconds, stopping early once
                    // a window is found or the program has exited.
                    for (int i = 0; i < 60 && !shown && !p.HasExited; i++)
                    {
                        System.Threading.Thread.Sleep(500);
                        // xdotool prints one window id per match; the anchored pattern matches
                        // only that exact title, and --onlyvisible skips windows that are not
                        // shown.
                        var search = Process.Start(new ProcessStartInfo("xdotool", "search --onlyvisible --name ^ThermoMaster$")
                        {
                            UseShellExecute = false,
                            RedirectStandardOutput = true
                        });
                        shown = search.StandardOutput.ReadToEnd().Trim().Length > 0;
                        search.WaitForExit();
                    }
                    Assert.True(shown, "the main window did not come up");
                }
                finally
                {
                    // The program is killed only if still running, and WaitForExit lets it release
                    // the files in root before the folder is deleted.
                    if (!p.HasExited)
                    {
                        p.Kill();
                    }
                    p.WaitForExit();
                    Directory.Delete(root, true);
                }
            }
        }

        [Fact]
        public void ToolbarShowsListGraphAndSettingViewsAndTheLogoByRank()
        {
            using (new TestStore())
            {
                var main = new FormMain();
                main.Show();
                // DoEvents processes the messages raised by Show, so the first layout and
                // visibility settle before fields are read.
                Application.DoEvents();
                var home = Field<FormHome>(main, "mFormHome");
                var setting = Field<FormSetting>(main, "mFormSetting");
                var list = Field<FormDataList>(home, "mFormDataList");
                var graph = Field<FormGraph>(home, "mFormGraph");

                Click(main, "buttonChart");
                Assert.True(home.Visible && graph.Visible && !list.Visible && !setting.Visible);
                Click(main, "buttonSetting");
                Assert.True(setting.Visible && !home.Visible);
                Click(main, "buttonHome");
                Assert.True(home.Visible && list.Visible && !graph.Visible && !setting.Visible);
                // The logo is the maker's own rank's alone.
                Assert.True(Field<PictureBox>(main, "pictureBoxLogo").Visible);
                // Closing FormMain closes the record store, so the next one comes after a Hide.
                main.Hide();

                // A second FormMain is built after the rank changes, and the rank is set back to
                // OEM_NONE once it is closed.
                Global.gOEMRank = OEMRank.OEM_H;
                main = new FormMain();
                main.Show();
                Application.DoEvents();
                Assert.False(Field<PictureBox>(main, "pictureBoxLogo").Visible);
                main.Close();
                Global.gOEMRank = OEMRank.OEM_NONE;
            }
        }

        [Fact]
        public void PanelStylesLayOutTheMainWindow()
        {
            using (new TestStore())
            {
                try
                {
                    // Panel style 1 (List): no toolbar and no tree, the list with the detail pane.
                    Global.gPanelStyle = 1;
                    var main = new FormMain();
                    main.Show();
                    Application.DoEvents();
                    var home = Field<FormHome>(main, "mFormHome");
                    Assert.False(Field<Panel>(main, "panelToolBar").Visible);
                    Assert.False(Field<Panel>(home, "panelTree").Visible);
                    Assert.True(Field<Panel>(home, "panelRecordDetail").Visible);
                    Assert.True(Field<FormDataList>(home, "mFormDataList").Visible);
                    main.Hide();

                    // Panel style 2 (Graph): the graph alone, without the detail pane.
                    Global.gPanelStyle = 2;
                    main = new FormMain();
                    main.Show();
                    Application.DoEvents();
                    home = Field<FormHome>(main, "mFormHome");
                    Assert.False(Field<Panel>(main, "panelToolBar").Visible);
                    Assert.False(Field<Panel>(home, "panelRecordDetail").Visible);
                    Assert.True(Field<FormGraph>(home, "mFormGraph").Visible);
                    main.Close();
                }
                finally
                {
                    // Set back in finally so that a failing assert does not leave later tests on
                    // panel style 1 or 2.
                    Global.gPanelStyle = 0;
                }
            }
        }
    }
}
