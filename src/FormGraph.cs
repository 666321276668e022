using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace ThermoMaster
{
    /// <summary>
    /// Line graph of each ROI's temperature over capture time. MS Chart throws under Mono, so the
    /// graph is drawn with System.Drawing.
    /// </summary>
    public partial class FormGraph : UserControl, IDataSetObserver
    {
        // One colour per ROI column; the data set has at most eight.
        private static readonly Color[] LINE_COLORS = {
            Color.Red, Color.Blue, Color.Green, Color.Orange, Color.Purple, Color.Brown, Color.Magenta, Color.Teal
        };
        // A click this close to a point (in pixels) selects it.
        private const int HIT_DISTANCE = 6;
        private const int MARGIN_LEFT = 70;
        private const int MARGIN_TOP = 40;
        private const int MARGIN_RIGHT = 130;
        private const int MARGIN_BOTTOM = 60;

        private FormHome.UpdateImageCallback mUpdateImageCallback;
        private FormHome.OpenOrCloseRecordDetailForm mOpenOrCloseCallback;
        // Every ROI's line from the last update, and the ones the ROI selection shows.
        internal List<GraphLine> mLines = new List<GraphLine>();
        internal List<GraphLine> mShownLines = new List<GraphLine>();
        // Scales of the shown points, set by roiSelChanged.
        private bool mHasPoints;
        private DateTime mMinTime;
        private DateTime mMaxTime;
        private float mMinTemp;
        private float mMaxTemp;
        private float mTempStep;

        internal class GraphPoint
        {
            public DateTime Time;
            public float Temp;
            public int RecordId;
        }

        internal class GraphLine
        {
            public string RoiName;
            public Color Color;
            public List<GraphPoint> Points = new List<GraphPoint>();
        }

        public FormGraph(FormHome.UpdateImageCallback updateImage, FormHome.OpenOrCloseRecordDetailForm openOrClose)
        {
            mUpdateImageCallback = updateImage;
            mOpenOrCloseCallback = openOrClose;
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
            this.BackColor = Color.White;
            this.Paint += new PaintEventHandler(FormGraph_Paint);
            this.MouseClick += new MouseEventHandler(FormGraph_MouseClick);
            this.MouseDoubleClick += new MouseEventHandler(FormGraph_MouseDoubleClick);
        }

        void IDataSetObserver.update(DataTable dataTable, List<int> rowRecordIds, List<string> colRoiNames, bool isColumnEnough)
        {
            mLines.Clear();
            for (int i = 0; i < colRoiNames.Count; i++)
            {
                GraphLine line = new GraphLine();
                line.RoiName = colRoiNames[i];
                line.Color = LINE_COLORS[i % LINE_COLORS.Length];
                for (int row = 0; row < dataTable.Rows.Count; row++)
                {
                    // An empty cell means the capture has no value for this ROI.
                    string value = Convert.ToString(dataTable.Rows[row][colRoiNames[i]]);
                    if (string.IsNullOrEmpty(value))
                    {
                        continue;
                    }
                    GraphPoint point = new GraphPoint();
                    // Column 0 holds the capture time, as DateTime or as text.
                    point.Time = Convert.ToDateTime(dataTable.Rows[row][0]);
                    point.Temp = float.Parse(value);
                    point.RecordId = rowRecordIds[row];
                    line.Points.Add(point);
                }
                line.Points = line.Points.OrderBy(p => p.Time).ToList();
                mLines.Add(line);
            }

            // The ROI selection may still be set, for example after a filter change.
            roiSelChanged();
        }

        public void roiSelChanged()
        {
            string roiName = Global.gCurrentSelect.RoiName;
            mShownLines = mLines.Where(l => roiName == null || l.RoiName == roiName).ToList();
            updateScales();
            this.Invalidate();
        }

        private void updateScales()
        {
            List<GraphPoint> points = mShownLines.SelectMany(l => l.Points).ToList();
            mHasPoints = points.Count > 0;
            if (!mHasPoints)
            {
                return;
            }
            mMinTime = points.Min(p => p.Time);
            mMaxTime = points.Max(p => p.Time);
            float min = points.Min(p => p.Temp);
            float max = points.Max(p => p.Temp);
            // A flat line still gets a scale one degree high.
            if (max - min < 1)
            {
                min -= 0.5f;
                max += 0.5f;
            }
            // About five ticks on a step of 1, 2 or 5 times a power of ten.
            double raw = (max - min) / 5;
            double mag = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double n = raw / mag;
            mTempStep = (float)((n <= 1 ? 1 : n <= 2 ? 2 : n <= 5 ? 5 : 10) * mag);
            mMinTemp = (float)Math.Floor(min / mTempStep) * mTempStep;
            mMaxTemp = (float)Math.Ceiling(max / mTempStep) * mTempStep;
        }

        private Rectangle getPlotRect()
        {
            return new Rectangle(MARGIN_LEFT, MARGIN_TOP,
                                 Math.Max(1, this.ClientSize.Width - MARGIN_LEFT - MARGIN_RIGHT),
                                 Math.Max(1, this.ClientSize.Height - MARGIN_TOP - MARGIN_BOTTOM));
        }

        private float timeToX(DateTime time)
        {
            Rectangle rect = getPlotRect();
            double span = (mMaxTime - mMinTime).TotalSeconds;
            // A single capture time sits in the middle.
            if (span <= 0)
            {
                return rect.Left + rect.Width / 2f;
            }
            return rect.Left + (float)((time - mMinTime).TotalSeconds / span * rect.Width);
        }

        private float tempToY(float temp)
        {
            Rectangle rect = getPlotRect();
            return rect.Bottom - (temp - mMinTemp) / (mMaxTemp - mMinTemp) * rect.Height;
        }

        private void FormGraph_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle rect = getPlotRect();
            StringFormat center = new StringFormat { Alignment = StringAlignment.Center };

            using (Font titleFont = new Font(this.Font.FontFamily, this.Font.Size + 3, FontStyle.Bold))
            {
                g.DrawString(Global.gLocalRes.GetString("temperatureLineGraph"), titleFont, Brushes.Black,
                             rect.Left + rect.Width / 2f, 10, center);
            }
            // Axes, the time label under the x axis and the temperature label above the y axis.
            g.DrawLine(Pens.Black, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
            g.DrawLine(Pens.Black, rect.Left, rect.Top, rect.Left, rect.Bottom);
            g.DrawString(Global.gLocalRes.GetString("time"), this.Font, Brushes.Black,
                         rect.Left + rect.Width / 2f, rect.Bottom + 38, center);
            g.DrawString(Global.gLocalRes.GetString("temperature"), this.Font, Brushes.Black, 5, rect.Top - 18);

            // An empty graph keeps only the title and axes.
            if (!mHasPoints)
            {
                return;
            }

            // Temperature ticks on every step, with light grid lines.
            for (float t = mMinTemp; t <= mMaxTemp + mTempStep / 2; t += mTempStep)
            {
                float y = tempToY(t);
                g.DrawLine(Pens.Gainsboro, rect.Left + 1, y, rect.Right, y);
                g.DrawLine(Pens.Black, rect.Left - 4, y, rect.Left, y);
                g.DrawString(t.ToString("0.#"), this.Font, Brushes.Black,
                             new RectangleF(0, y - 8, rect.Left - 6, 16), new StringFormat { Alignment = StringAlignment.Far });
            }
            // Five time ticks across the span, or one for a single capture time.
            int tickCount = mMaxTime > mMinTime ? 5 : 1;
            for (int i = 0; i < tickCount; i++)
            {
                DateTime time = tickCount == 1 ? mMinTime : mMinTime.AddTicks((mMaxTime - mMinTime).Ticks * i / (tickCount - 1));
                float x = timeToX(time);
                g.DrawLine(Pens.Black, x, rect.Bottom, x, rect.Bottom + 4);
                g.DrawString(time.ToString("yyyy-MM-dd\nHH:mm:ss"), this.Font, Brushes.Black, x, rect.Bottom + 6, center);
            }

            int legendY = rect.Top;
            foreach (GraphLine line in mShownLines)
            {
                using (Pen pen = new Pen(line.Color, 2))
                using (Brush brush = new SolidBrush(line.Color))
                {
                    PointF[] points = line.Points.Select(p => new PointF(timeToX(p.Time), tempToY(p.Temp))).ToArray();
                    if (points.Length > 1)
                    {
                        g.DrawLines(pen, points);
                    }
                    foreach (PointF p in points)
                    {
                        g.FillEllipse(brush, p.X - 3, p.Y - 3, 6, 6);
                    }

                    // Legend entry: a short line with a marker, then the ROI name.
                    int legendX = rect.Right + 15;
                    g.DrawLine(pen, legendX, legendY + 7, legendX + 20, legendY + 7);
                    g.FillEllipse(brush, legendX + 7, legendY + 4, 6, 6);
                    g.DrawString(line.RoiName, this.Font, Brushes.Black, legendX + 25, legendY);
                    legendY += 20;
                }
            }
        }

        // Record id of the shown point nearest to the location within HIT_DISTANCE, or -1.
        private int findRecordIdAt(Point location)
        {
            int recordId = -1;
            double best = HIT_DISTANCE * HIT_DISTANCE;
            foreach (GraphLine line in mShownLines)
            {
                foreach (GraphPoint point in line.Points)
                {
                    double dx = timeToX(point.Time) - location.X;
                    double dy = tempToY(point.Temp) - location.Y;
                    if (dx * dx + dy * dy <= best)
                    {
                        best = dx * dx + dy * dy;
                        recordId = point.RecordId;
                    }
                }
            }
            return recordId;
        }

        private void FormGraph_MouseClick(object sender, MouseEventArgs e)
        {
            int recordId = findRecordIdAt(e.Location);
            if (recordId != -1 && mUpdateImageCallback != null)
            {
                mUpdateImageCallback(recordId, -1);
            }
        }

        private void FormGraph_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            int recordId = findRecordIdAt(e.Location);
            if (recordId != -1 && mOpenOrCloseCallback != null)
            {
                mOpenOrCloseCallback(true, recordId);
            }
        }
    }
}
