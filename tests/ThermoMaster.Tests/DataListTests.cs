/*
 * Drive the data list inside a shown FormHome against a TestStore and check the grid, the paging
 * labels, the ROI notice, row clicks and ROI column marks. The list's private controls are reached
 * by reflection. Each test fills the store before it builds FormHome, because the list is loaded
 * by the form's start-up selection while showHome runs. The helpers chain: showHome pumps
 * messages, then grid and label read controls of the private mFormDataList field.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ThermoMaster.Tests
{
    public class DataListTests
    {
        /// <summary>
        /// Capture times are built from this value, computed once from today's date when the class
        /// loads, so the expected cells come from the same base.
        /// </summary>
        private static readonly DateTime T0 = DateTime.Today.AddDays(-2);

        /// <summary>
        /// Reads a private instance field by name. A wrong name makes GetField return null and the
        /// GetValue call throw, so a renamed form field fails these tests at once.
        /// </summary>
        private static object field(object obj, string name)
        {
            return obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);
        }

        /// <summary>Shows FormHome and waits for its delay timer to select the first preset.</summary>
        private static FormHome showHome()
        {
            var home = new FormHome();
            home.Show();
            // Pumps the message queue for 800 ms, sleeping 10 ms between passes, so WinForms timer
            // ticks and the selections they trigger run on this thread before the test reads the
            // grid.
            DateTime end = DateTime.Now.AddMilliseconds(800);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return home;
        }

        private static DataGridView grid(FormHome home)
        {
            return (DataGridView)field(field(home, "mFormDataList"), "dataGridView");
        }

        private static string label(FormHome home, string name)
        {
            return ((Label)field(field(home, "mFormDataList"), name)).Text;
        }

        [Fact]
        public void ListShowsTimeAndRoiValuesWithoutPlaceholderColumns()
        {
            using (var store = new TestStore())
            {
                int dev = store.AddDevice("cam", "SN1");
                int pre = store.AddPreset(dev, "p1", 1);
                int a = store.AddRoi(dev, pre, "roiA");
                int b = store.AddRoi(dev, pre, "roiB");
                // Stored temperatures are thousandths of a degree: 25340 shows as 25.3 and 31000
                // as 31.0. The second capture has no roiB value, so its roiB cell stays empty.
                store.AddRecord(dev, pre, T0, 0, "d", "ir1.jpg", "vis1.jpg", (a, 25340), (b, 31000));
                store.AddRecord(dev, pre, T0.AddHours(1), 0, "d", "ir2.jpg", "vis2.jpg", (a, 26000));

                using (FormHome home = showHome())
                {
                    DataGridView g = grid(home);
                    // Only visible columns are compared; besides the time and one column per ROI,
                    // the list may hold hidden columns.
                    var shown = g.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.HeaderText);
                    Assert.Equal(new[] { "Capture Time", "roiA", "roiB" }, shown);
                    Assert.Equal(2, g.Rows.Count);
                    // FormattedValue is the shown text in the yyyy-MM-dd HH:mm:ss pattern, while
                    // Cells[0].Value in the paging test holds the DateTime itself.
                    Assert.Equal(T0.ToString("yyyy-MM-dd HH:mm:ss"), g.Rows[0].Cells[0].FormattedValue);
                    Assert.Equal(new object[] { "25.3", "31.0", "26.0", "" },
                        new[] { g.Rows[0].Cells[1].FormattedValue, g.Rows[0].Cells[2].FormattedValue, g.Rows[1].Cells[1].FormattedValue, g.Rows[1].Cells[2].FormattedValue });
                    // With only two ROIs the notice stays empty.
                    Assert.Equal("", label(home, "labelRoiTooMany"));
                }
            }
        }

        [Fact]
        public void NinthRoiShowsTheTooManyNotice()
        {
            using (var store = new TestStore())
            {
                int dev = store.AddDevice("cam", "SN1");
                int pre = store.AddPreset(dev, "p1", 1);
                // Nine ROIs, each with a temperature in the one capture, go one past the
                // eight-column limit.
                var temps = Enumerable.Range(1, 9).Select(i => (store.AddRoi(dev, pre, "r" + i), 20000 + i)).ToArray();
                store.AddRecord(dev, pre, T0, 0, "d", "ir.jpg", "vis.jpg", temps);

                using (FormHome home = showHome())
                {
                    Assert.Equal("Too many ROI（8 at most)", label(home, "labelRoiTooMany"));
                }
            }
        }

        [Fact]
        public void PageButtonsReachTheRightCapturesAndStayInsideThePages()
        {
            using (var store = new TestStore())
            {
                int dev = store.AddDevice("cam", "SN1");
                int pre = store.AddPreset(dev, "p1", 1);
                int a = store.AddRoi(dev, pre, "roiA");
                store.Exec("BEGIN");
                // Adds 1001 captures one minute apart inside one transaction. At 500 rows a page
                // that gives pages of 500, 500 and 1, so page 2 starts at minute 500 and page 3
                // holds only minute 1000.
                for (int i = 0; i < 1001; i++)
                {
                    store.AddRecord(dev, pre, T0.AddMinutes(i), 0, "d", "ir.jpg", "vis.jpg", (a, 20000 + i));
                }
                store.Exec("COMMIT");

                using (FormHome home = showHome())
                {
                    var list = field(home, "mFormDataList");
                    // Clicks a paging button, then checks the row count, the first row's capture
                    // time and the page label.
                    Action<string, int, int, string> click = (button, rows, firstMinute, page) =>
                    {
                        ((Button)field(list, button)).PerformClick();
                        Assert.Equal(rows, grid(home).Rows.Count);
                        Assert.Equal(T0.AddMinutes(firstMinute), grid(home).Rows[0].Cells[0].Value);
                        Assert.Equal(page, label(home, "labelPage"));
                    };
                    Assert.Equal("Total items: 1001", label(home, "labelTotal"));
                    Assert.Equal("1/3", label(home, "labelPage"));
                    click("buttonNext", 500, 500, "2/3");
                    click("buttonLast", 1, 1000, "3/3");
                    // Next on the last page, and Prev on the first page below, leave the page
                    // unchanged.
                    click("buttonNext", 1, 1000, "3/3");
                    click("buttonPrev", 500, 500, "2/3");
                    click("buttonFirst", 500, 0, "1/3");
                    click("buttonPrev", 500, 0, "1/3");
                }
            }
        }

        [Fact]
        public void ChangedFilterStartsAgainOnTheFirstPage()
        {
            using (var store = new TestStore())
            {
                int dev = store.AddDevice("cam", "SN1");
                int pre = store.AddPreset(dev, "p1", 1);
                int a = store.AddRoi(dev, pre, "roiA");
                store.Exec("BEGIN");
                // i % 5 spreads alarm levels 0 to 4. Level 2 matches i = 2, 7, ..., 502, which is
                // 101 captures starting at minute 2, and the 503 captures make two pages.
                for (int i = 0; i < 503; i++)
                {
                    store.AddRecord(dev, pre, T0.AddMinutes(i), i % 5, "d", "ir.jpg", "vis.jpg", (a, 20000 + i));
                }
                store.Exec("COMMIT");

                using (FormHome home = showHome())
                {
                    ((Button)field(field(home, "mFormDataList"), "buttonNext")).PerformClick();
                    // The Next click moved to the last page, so the filter change below must bring
                    // the list back to page 1.
                    Assert.Equal("2/2", label(home, "labelPage"));
                    ((Button)field(field(home, "mFormFilter"), "buttonStatusLevel2")).PerformClick();
                    // The level 2 filter button reloads the list. The 101 rows fit on one page, so
                    // the label reads 1/1 and the first row is minute 2.
                    Assert.Equal(101, grid(home).Rows.Count);
                    Assert.Equal(T0.AddMinutes(2), grid(home).Rows[0].Cells[0].Value);
                    Assert.Equal("1/1", label(home, "labelPage"));
                }
            }
        }

        [Fact]
        public void ClickShowsTheRowsCaptureAndDoubleClickOpensIt()
        {
            using (var store = new TestStore())
            {
                int dev = store.AddDevice("cam", "SN1");
                int pre = store.AddPreset(dev, "p1", 1);
                int a = store.AddRoi(dev, pre, "roiA");
                store.AddRecord(dev, pre, T0, 0, "d", "ir1.jpg", "vis1.jpg", (a, 25000));
                int second = store.AddRecord(dev, pre, T0.AddHours(1), 0, "d", "ir2.jpg", "vis2.jpg", (a, 26000));

                using (FormHome home = showHome())
                {
                    DataGridView g = grid(home);
                    // Invokes the protected OnCellClick for column 1, row 1, the second capture,
                    // which raises CellClick as a user click would.
                    typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(g, new object[] { new DataGridViewCellEventArgs(1, 1) });
                    Assert.Equal(second, field(home, "mCurSelectedRecordId"));
                    Assert.Equal("ir2.jpg", ((Form)field(home, "mFormRecordDetail")).Text);

                    typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(g, new object[] { new DataGridViewCellEventArgs(1, 1) });
                    // The double click creates mFormRecordDetailSingle, titled with the same IR
                    // file; the using disposes it after the check.
                    using (var single = (Form)field(home, "mFormRecordDetailSingle"))
                    {
                        Assert.Equal("ir2.jpg", single.Text);
                    }
                }
            }
        }

        [Fact]
        public void SelectedRoiColumnIsMarkedAndPresetMarksNone()
        {
            using (var store = new TestStore())
            {
                int dev = store.AddDevice("cam", "SN1");
                int pre = store.AddPreset(dev, "p1", 1);
                int a = store.AddRoi(dev, pre, "roiA");
                int b = store.AddRoi(dev, pre, "roiB");
                store.AddRecord(dev, pre, T0, 0, "d", "ir.jpg", "vis.jpg", (a, 25000), (b, 26000));

                using (FormHome home = showHome())
                {
                    var tree = (TreeView)field(home, "treeViewDevice");
                    TreeNode presetNode = tree.Nodes[0].Nodes[0];
                    // A column counts as marked when its default cell style has a back color;
                    // column names are the ROI names.
                    Func<string[]> marked = () => grid(home).Columns.Cast<DataGridViewColumn>()
                        .Where(c => !c.DefaultCellStyle.BackColor.IsEmpty).Select(c => c.Name).ToArray();
                    // The preset node's children are its ROIs in order, so index 1 is roiB.
                    // Selecting the preset itself then clears every mark.
                    tree.SelectedNode = presetNode.Nodes[1];
                    Assert.Equal(new[] { "roiB" }, marked());
                    tree.SelectedNode = presetNode;
                    Assert.Empty(marked());
                }
            }
        }
    }
}
