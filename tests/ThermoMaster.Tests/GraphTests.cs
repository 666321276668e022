/*
 * Build a FormGraph fed by a MagDataSet over TestStore captures, then check its lines, point hit
 * tests, ROI filtering and drawing with no data. loadGraph fills the store, attaches the graph,
 * sets the global selection and calls update, in that order, so the graph is attached before any
 * data is loaded. The click and open callbacks given to the constructor append to mClicked and
 * mOpened, which the tests compare. Private methods such as timeToX and the mouse handlers are
 * reached by reflection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ThermoMaster.Tests
{
    public class GraphTests
    {
        /// <summary>
        /// Each entry is what the click callback received: a record id and a ROI id.
        /// </summary>
        private readonly List<(int recordId, int roiId)> mClicked = new List<(int, int)>();
        private readonly List<(bool isOpen, int recordId)> mOpened = new List<(bool, int)>();
        /// <summary>
        /// Record ids of the 10:00, 9:00 and 11:00 captures, set by loadGraph.
        /// </summary>
        private int mR1, mR2, mR3;

        // Captures of ROIs A and B fed to the graph as FormHome does: the data set it is attached
        // to loads the selected preset. The 09:00 capture is added last and has no B value.
        private FormGraph loadGraph(TestStore store, MagDataSet dataSet)
        {
            int dev = store.AddDevice("cam", "SN1");
            int preset = store.AddPreset(dev, "p1", 1);
            int a = store.AddRoi(dev, preset, "A");
            int b = store.AddRoi(dev, preset, "B");
            DateTime day = DateTime.Today.AddDays(-3);
            mR1 = store.AddRecord(dev, preset, day.AddHours(10), 0, "d", "ir.jpg", "vis.jpg", (a, 25300), (b, 30000));
            mR3 = store.AddRecord(dev, preset, day.AddHours(11), 0, "d", "ir.jpg", "vis.jpg", (a, 26000), (b, 31500));
            // This capture is inserted last but is earliest in time, so ordering by time puts mR2
            // first.
            mR2 = store.AddRecord(dev, preset, day.AddHours(9), 0, "d", "ir.jpg", "vis.jpg", (a, 24000));
            FormGraph graph = new FormGraph((r, i) => mClicked.Add((r, i)), (o, r) => mOpened.Add((o, r)));
            graph.Size = new Size(600, 400);
            dataSet.attach(graph);
            // The data set loads the preset named in the global selection, so the selection is set
            // before update.
            Global.gCurrentSelect.DeviceId = dev;
            Global.gCurrentSelect.PresetId = preset;
            dataSet.update();
            return graph;
        }

        private static object call(FormGraph graph, string name, params object[] args)
        {
            return typeof(FormGraph).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(graph, args);
        }

        private static void mouse(FormGraph graph, string name, float x, float y)
        {
            // MouseEventArgs takes whole pixels, so the coordinates are rounded; the shift of at
            // most half a pixel stays inside the hit radius.
            call(graph, name, new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(x), (int)Math.Round(y), 0));
        }

        [Fact]
        public void PointsFollowCaptureTimeWithEachRoisValues()
        {
            using (var store = new TestStore())
            {
                FormGraph graph = loadGraph(store, new MagDataSet());

                FormGraph.GraphLine a = graph.mLines.Single(l => l.RoiName == "A");
                FormGraph.GraphLine b = graph.mLines.Single(l => l.RoiName == "B");
                Assert.Equal(new[] { mR2, mR1, mR3 }, a.Points.Select(p => p.RecordId));
                // 24000, 25300 and 26000 thousandths become 24, 25.3 and 26 degrees.
                Assert.Equal(new[] { 24f, 25.3f, 26f }, a.Points.Select(p => p.Temp));
                Assert.Equal(new[] { 9, 10, 11 }, a.Points.Select(p => p.Time.Hour));
                // The capture without a B value leaves no B point.
                Assert.Equal(new[] { mR1, mR3 }, b.Points.Select(p => p.RecordId));
                Assert.Equal(new[] { 30f, 31.5f }, b.Points.Select(p => p.Temp));
                Assert.Equal(2, graph.mShownLines.Count);
            }
        }

        [Fact]
        public void ClickNearPointShowsItsRecordAndDoubleClickOpensIt()
        {
            using (var store = new TestStore())
            {
                FormGraph graph = loadGraph(store, new MagDataSet());
                FormGraph.GraphPoint point = graph.mLines.Single(l => l.RoiName == "A").Points[1];
                // Uses the graph's own mapping from time and temperature to pixels, so the test
                // follows any change of axis scaling.
                float x = (float)call(graph, "timeToX", point.Time);
                float y = (float)call(graph, "tempToY", point.Temp);

                // Within 6 px hits the point, 10 px below it hits nothing.
                mouse(graph, "OnMouseClick", x + 4, y);
                mouse(graph, "OnMouseClick", x, y + 10);
                mouse(graph, "OnMouseDoubleClick", x, y);
                mouse(graph, "OnMouseDoubleClick", x, y + 10);

                // For this hit the click passes -1 as the ROI id.
                Assert.Equal(new[] { (mR1, -1) }, mClicked);
                Assert.Equal(new[] { (true, mR1) }, mOpened);
            }
        }

        [Fact]
        public void RoiSelectionShowsOnlyItsLineAlsoAfterReload()
        {
            using (var store = new TestStore())
            {
                MagDataSet dataSet = new MagDataSet();
                FormGraph graph = loadGraph(store, dataSet);

                Global.gCurrentSelect.RoiName = "B";
                // roiSelChanged reads the RoiName just set in the global selection and keeps only
                // the line with that name.
                graph.roiSelChanged();
                Assert.Equal(new[] { "B" }, graph.mShownLines.Select(l => l.RoiName));

                // A filter change reloads the data set without a tree selection.
                dataSet.update();
                // The shown line must be the same instance as the reloaded one, so the ROI filter
                // is applied again to the new lines and no old line object is kept.
                Assert.Same(graph.mLines.Single(l => l.RoiName == "B"), graph.mShownLines.Single());

                // A null ROI name shows every line again.
                Global.gCurrentSelect.RoiName = null;
                graph.roiSelChanged();
                Assert.Equal(2, graph.mShownLines.Count);
            }
        }

        [Fact]
        public void EmptyDataSetDrawsWithoutPoints()
        {
            using (var store = new TestStore())
            {
                MagDataSet dataSet = new MagDataSet();
                FormGraph graph = loadGraph(store, dataSet);

                // updateEmpty clears the lines; drawing to a bitmap then runs the paint code with
                // nothing to plot, and the test expects no exception.
                dataSet.updateEmpty();
                using (Bitmap bitmap = new Bitmap(600, 400))
                {
                    graph.DrawToBitmap(bitmap, new Rectangle(0, 0, 600, 400));
                }
                Assert.Empty(graph.mLines);
            }
        }
    }
}
