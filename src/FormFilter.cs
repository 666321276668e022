/*
 * Shows a filter strip with localized labels, restores the saved time range and alarm level from
 * Global.gLocalPara.filterPara, and lets the user pick one device-status button per filter group.
 * Each button's Tag of the form "group,index" drives selection. A click or a date change writes
 * the new value back into the shared filter parameters, resets Global.gCurrentSelect.pageIndex to
 * 0 and calls the home form's update callback with false.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace ThermoMaster
{
    public partial class FormFilter : UserControl
    {
        private FormHome.UpdateDataSetCallback mUpdateDataSetCallback;
        private Pen mDashPen;
        /// <summary>
        /// Buttons of each filter group in list order; a button's position must equal the second
        /// number of its Tag (All is 0, Level4 is 5).
        /// </summary>
        private Dictionary<FilterTitle, List<Button>> mMap = new Dictionary<FilterTitle, List<Button>>();
        /// <summary>
        /// Selected button index per group; button_click reads this entry by key, so initUi must
        /// have stored it.
        /// </summary>
        private Dictionary<FilterTitle, int> mSelectedMap = new Dictionary<FilterTitle, int>();

        private enum FilterTitle
        {
            DeviceStatus = 0
        }

        public FormFilter(FormHome.UpdateDataSetCallback callback)
        {
            InitializeComponent();    
            mUpdateDataSetCallback = callback;
            mDashPen = new Pen(Config.FormFilter.BORDER_BRUSH);
            mDashPen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;

            this.initUi();
        }

        private void initUi()
        {
            this.labelFilterTime.Text = Global.gLocalRes.GetString("detectTime");
            this.labelFilterAlarmLevel.Text = Global.gLocalRes.GetString("status");

            this.buttonStatusAll.Text = Global.gLocalRes.GetString("allLevel");
            this.buttonStatusNormal.Text = Global.gLocalRes.GetString("level0");
            this.buttonStatusLevel1.Text = Global.gLocalRes.GetString("level1");
            this.buttonStatusLevel2.Text = Global.gLocalRes.GetString("level2");
            this.buttonStatusLevel3.Text = Global.gLocalRes.GetString("level3");
            this.buttonStatusLevel4.Text = Global.gLocalRes.GetString("level4");
            // Assigning Value after InitializeComponent can raise the ValueChanged handlers wired
            // there, which store the same time back, reset the page and call the callback.
            this.dateTimePickerStart.Value = Global.gLocalPara.filterPara.beginTime;
            this.dateTimePickerEnd.Value = Global.gLocalPara.filterPara.endTime;

            mMap.Add(FilterTitle.DeviceStatus, new List<Button>() {
                buttonStatusAll, buttonStatusNormal, buttonStatusLevel1, buttonStatusLevel2, buttonStatusLevel3, buttonStatusLevel4
            });

            try
            {
                // The stored alarm level is one lower than the button index: -1 selects All (0), 0
                // selects Normal (1), 4 selects Level4 (5). An out-of-range level throws in the
                // indexer and is swallowed, leaving no button highlighted and no mSelectedMap
                // entry.
                int index = Global.gLocalPara.filterPara.alarmLevel+1;
                mMap[FilterTitle.DeviceStatus][index].BackColor = Config.FormFilter.BUTTON_SELECTED_COLOR;
                mSelectedMap[FilterTitle.DeviceStatus] = index;
            }
            catch (Exception)
            {

            }
        }

        private void FormFilter_Paint(object sender, PaintEventArgs e)
        { 
            Graphics graphics = e.Graphics;
            graphics.DrawRectangle(Config.FormFilter.BORDER_PEN, 5,5, this.Width - 5 - 5, this.Height-5-5);
            drawDashedLines(graphics);
        }

        private void drawDashedLines(Graphics graphic)
        {
            int count = 2;
            // With Height 90, step is (90-10)/2 = 40 and the loop runs once, drawing one dashed
            // line at y = 45 between the time row and the status row.
            int step = (this.Height - 5 - 5) / count;
            int pos = 5;
            for (int i = count - 1; i != 0; i--)
            {
                pos += step;
                graphic.DrawLine(mDashPen, 5, pos, this.Width - 5, pos);
            }
        }

        private void button_click(object sender, EventArgs e)
        {
            Button bt = (Button)sender;

            // A Tag of "0,3" gives group 0 (DeviceStatus) and index 3; a Tag without exactly two
            // parts is ignored.
            string[] strArray = ((string)bt.Tag).Split(',');
            if (strArray.Length != 2)
            {
                return;
            }

            FilterTitle selectedTitle = (FilterTitle)Convert.ToInt32(strArray[0]);
            int selectedIndex = Convert.ToInt32(strArray[1]);

            // Clicking the button that is already selected returns early, so no refresh is
            // requested.
            if (mSelectedMap[selectedTitle] == selectedIndex)
            {
                return;
            }
            else
            {
                mSelectedMap[selectedTitle] = selectedIndex;
            }

            foreach (Button button in mMap[selectedTitle])
            {
                // Tags are compared as object references; the clicked button matches its own Tag,
                // and the other buttons hold different strings.
                if (button.Tag == bt.Tag)
                {
                    button.BackColor = Config.FormFilter.BUTTON_SELECTED_COLOR;
                }
                else
                {
                    button.BackColor = System.Drawing.Color.Transparent;
                }
            }

            if (selectedTitle == FilterTitle.DeviceStatus)
            {
                // Turns the button index back into the stored level, for example index 3 becomes
                // alarmLevel 2.
                Global.gLocalPara.filterPara.alarmLevel = selectedIndex - 1;
                // Another filter starts again on the first page, as another preset does.
                Global.gCurrentSelect.pageIndex = 0;
            }

            if (mUpdateDataSetCallback != null)
            {
                mUpdateDataSetCallback(false);
            }
        }

        private void FormFilter_Resize(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        private void FormFilter_MouseDown(object sender, MouseEventArgs e)
        {
            // A press on the control's background moves focus to the All button.
            buttonStatusAll.Focus();
        }

        private void dateTimePickerStart_ValueChanged(object sender, EventArgs e)
        {
            // Each picker stores only its own bound; the code does not compare the begin time with
            // the end time.
            Global.gLocalPara.filterPara.beginTime = dateTimePickerStart.Value;
            Global.gCurrentSelect.pageIndex = 0;
            if (mUpdateDataSetCallback != null)
            {
                mUpdateDataSetCallback(false);
            }
        }

        private void dateTimePickerEnd_ValueChanged(object sender, EventArgs e)
        {
            Global.gLocalPara.filterPara.endTime = dateTimePickerEnd.Value;
            Global.gCurrentSelect.pageIndex = 0;
            if (mUpdateDataSetCallback != null)
            {
                mUpdateDataSetCallback(false);
            }
        }
    }
}
