using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ThermoMaster
{
    /// <summary>
    /// 记录列表：一页采集记录（时间和各ROI温度）及翻页
    /// </summary>
    public partial class FormDataList : UserControl, IDataSetObserver
    {
        // MagDataSet reads this many records a page.
        internal const int PAGE_SIZE = 500;
        private static readonly Color ROI_SELECTED_COLOR = SystemColors.GradientActiveCaption;

        private FormHome.UpdateImageCallback mUpdateImageCallback;
        private FormHome.UpdateDataSetCallback mUpdateDataSetCallback;
        private FormHome.OpenOrCloseRecordDetailForm mOpenOrCloseCallback;
        private List<int> mRowRecordIds = new List<int>();
        private int mRecordCount;

        public FormDataList(FormHome.UpdateImageCallback updateImage, FormHome.UpdateDataSetCallback updateDataSet, FormHome.OpenOrCloseRecordDetailForm openOrClose)
        {
            InitializeComponent();
            mUpdateImageCallback = updateImage;
            mUpdateDataSetCallback = updateDataSet;
            mOpenOrCloseCallback = openOrClose;

            dataGridView.DoubleBuffered(true);
        }

        void IDataSetObserver.update(DataTable dataTable, List<int> rowRecordIds, List<string> colRoiNames, bool isColumnEnough)
        {
            mRowRecordIds = rowRecordIds;
            // The data set refills the same table, so the grid is bound again to rebuild its columns.
            dataGridView.DataSource = null;
            dataGridView.DataSource = dataTable;

            foreach (DataGridViewColumn column in dataGridView.Columns)
            {
                // Row indexes must stay those of rowRecordIds, so no column sorts.
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                // Column 0 is the time; the others show only when they carry an ROI name.
                if (column.Index == 0)
                {
                    column.DefaultCellStyle.Format = "yyyy-MM-dd HH:mm:ss";
                    column.MinimumWidth = column.Width = 140;
                }
                else
                {
                    column.Visible = colRoiNames.Contains(column.Name);
                }
            }

            labelRoiTooMany.Text = isColumnEnough ? "" : Global.gLocalRes.GetString("roiTooMany").Replace("%d", "8");

            mRecordCount = Global.gRecordDb.queryRecordCount(Global.gCurrentSelect.DeviceId, Global.gCurrentSelect.PresetId, Global.gLocalPara.filterPara);
            labelTotal.Text = Global.gLocalRes.GetString("totalItems") + ": " + mRecordCount;
            labelPage.Text = (Global.gCurrentSelect.pageIndex + 1) + "/" + Math.Max(getPageCount(), 1);

            roiSelChanged();
        }

        /// <summary>
        /// 标记选中ROI所在的列
        /// </summary>
        public void roiSelChanged()
        {
            foreach (DataGridViewColumn column in dataGridView.Columns)
            {
                // A null RoiName (device or preset selected) matches no column.
                column.DefaultCellStyle.BackColor = (column.Index > 0 && column.Name == Global.gCurrentSelect.RoiName) ? ROI_SELECTED_COLOR : Color.Empty;
            }
            // A changed column style does not repaint the grid by itself.
            dataGridView.Invalidate();
        }

        private int getPageCount()
        {
            return (mRecordCount + PAGE_SIZE - 1) / PAGE_SIZE;
        }

        private void buttonPage_Click(object sender, EventArgs e)
        {
            int pageIndex = Global.gCurrentSelect.pageIndex;
            if (sender == buttonFirst)
            {
                pageIndex = 0;
            }
            else if (sender == buttonPrev)
            {
                pageIndex--;
            }
            else if (sender == buttonNext)
            {
                pageIndex++;
            }
            else if (sender == buttonLast)
            {
                pageIndex = getPageCount() - 1;
            }

            // The page stays inside the pages that exist; with no records that is page 0.
            pageIndex = Math.Min(pageIndex, getPageCount() - 1);
            pageIndex = Math.Max(pageIndex, 0);
            Global.gCurrentSelect.pageIndex = pageIndex;

            if (mUpdateDataSetCallback != null)
            {
                mUpdateDataSetCallback(false);
            }
        }

        private void dataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A click on the header row has index -1.
            if (e.RowIndex < 0)
            {
                return;
            }
            mUpdateImageCallback(mRowRecordIds[e.RowIndex], -1);
        }

        private void dataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            mOpenOrCloseCallback(true, mRowRecordIds[e.RowIndex]);
        }
    }
}
