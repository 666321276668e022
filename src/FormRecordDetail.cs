/*
 * Shows one stored record: an infrared picture and a visible-light picture loaded from disk, plus
 * a read-only text summary of the alarm level and of each region's temperatures and alarm ranges.
 * Callers pass a record id and a region id to updateImage, which takes the record, its image
 * paths, temperatures and regions from the global record database. The report button builds a
 * report for the record id stored by the last update. After reorderUis, the form switches to a
 * larger layout where both pictures fill the same area, and a context menu or a double-click flips
 * between them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using static ThermoMaster.Database.DbType;
using ThermoMaster.Common;
using System.Resources;

namespace ThermoMaster
{
	/// <summary>
	/// 记录详情
	/// </summary>
	public class FormRecordDetail : System.Windows.Forms.Form
	{
		/// <summary>
		/// 当前选中的记录ID
		/// </summary>
		private int mCurSelectedRecordId;
		/// <summary>
		/// Set only by reorderUis; the double-click handlers toggle pictures only when it is true,
		/// because in the default layout both pictures are stacked top to bottom and both are
		/// shown.
		/// </summary>
		private bool mIsReorded;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.RichTextBox editRoi;
		private System.Windows.Forms.PictureBox pictureBoxIr;
		private System.Windows.Forms.Button buttonReport;
		private System.Windows.Forms.PictureBox pictureBoxVis;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem menuChange;

		public FormRecordDetail()
		{
			//
			// Required for Windows Form Designer support
			InitializeComponent();

			buttonReport.Text = Global.gLocalRes.GetString("report");
		}

		/// <summary>
		/// 重新输出界面
		/// </summary>
		public void reorderUis()
		{
			mIsReorded = true;
			this.Width = 640;
			this.Height = 700;
			editRoi.Height = 153;
			buttonReport.Height = 40;
			// Both pictures docked Fill overlap in the space left by the bottom-docked text and
			// button; bringing the infrared one to front and hiding the visible one leaves
			// infrared showing.
			pictureBoxIr.Dock = DockStyle.Fill;
			pictureBoxVis.Dock = DockStyle.Fill;
			editRoi.Dock = DockStyle.Bottom;
			pictureBoxIr.BringToFront();
			buttonReport.Dock = DockStyle.Bottom;
			pictureBoxVis.Hide();
			// The flip menu is attached only here, so menuChange can only be reached in the
			// reordered layout.
			this.ContextMenuStrip = contextMenuStrip1;
		}

		/// <summary>
		/// 更新当前显示记录（图片、文字说明）
		/// </summary>
		/// <param name="recordId"></param>
		/// <param name="roiId"></param>
		public void updateImage(int recordId, int roiId)
		{
			// Old images are cleared and released first, so a failed or empty lookup never leaves
			// the previous record's pictures on screen.
			Image oldIr = pictureBoxIr.Image;
			Image oldVis = pictureBoxVis.Image;
			pictureBoxIr.Image = null;
			pictureBoxVis.Image = null;
			oldIr?.Dispose();
			oldVis?.Dispose();

			// The id is stored before validation; every early return below disables the report
			// button, so a report is only offered for a record that was found.
			mCurSelectedRecordId = recordId;
			if (recordId <= 0)
			{
				editRoi.Text = "";
				buttonReport.Enabled = false;
				return;
			}

			//1. 获取记录信息
			DbRecord record = Global.gRecordDb.queryRecord(recordId);
			if (record == null)
			{
				editRoi.Text = "";
				buttonReport.Enabled = false;
				return;
			}

			//2. 根据记录信息获取“红外图片”和“可见光图片”的路径
			//record1_20150303_115812.jpg
			string[] imgPathNames = Global.getStoragePathNames(record);
			if (imgPathNames == null)
			{
				editRoi.Text = "";
				buttonReport.Enabled = false;
				return;
			}
			buttonReport.Enabled = true;
			// 设置窗口标题为“记录名”
			int index = imgPathNames[0].LastIndexOf("\\");
			if (index < 0)
			{
				index = imgPathNames[0].LastIndexOf("/");
			}
			if (index >= 0)
			{
				this.Text = imgPathNames[0].Substring(index + 1);
			}

			//3. 在窗口中显示“红外图片”和“可见光图片”
			try
			{
                if (System.IO.File.Exists(imgPathNames[0]))
                {
                    // Read only, and shared with a writer; the copy no longer needs the stream.
                    using (System.IO.Stream stream = System.IO.File.Open(imgPathNames[0], System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    using (System.Drawing.Image image = System.Drawing.Image.FromStream(stream))
                    {
                        // The Bitmap copy holds its own pixel data, so the file stream and decoded
                        // image can be closed at once; the copy is released at the start of the
                        // next update.
                        pictureBoxIr.Image = new Bitmap(image);
                    }
                }
                if (System.IO.File.Exists(imgPathNames[1]))
                {
                    using (System.IO.Stream stream = System.IO.File.Open(imgPathNames[1], System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    using (System.Drawing.Image image = System.Drawing.Image.FromStream(stream))
                    {
                        pictureBoxVis.Image = new Bitmap(image);
                    }
                    pictureBoxVis.Show();
                }
                else
                {
                    // A missing visible-light file hides its box, but a missing infrared file only
                    // leaves the infrared box empty.
                    pictureBoxVis.Hide();
                }

			}
			catch (Exception)
			{
				// Any open or decode failure shows one message; if the infrared file fails, the
				// visible file is not tried, but the text summary is still filled in below.
				MessageBox.Show(Global.gLocalRes.GetString("failToParseImage"), "");
			}
			//4. 显示“温度分析片段”ROI的信息

			editRoi.Text = getRoiDetailed(record, roiId);
		}

		/// <summary>
		/// 所谓的“温度分析片段”ROI 是一个矩形区域
		/// </summary>
		/// <param name="record"></param>
		/// <returns></returns>
		string getRoiDetailed(DbRecord record, int roiId)
		{
			// Builds the text in this order: the record alarm level, then one block per region. If
			// the temperature query returns null, the whole result is empty, dropping the header
			// too. A roiId of zero or less includes all regions, and a positive id includes only
			// that region.
			string temp = "";

			//1. 报警级别
			temp += Global.gLocalRes.GetString("alarmLevel");
			temp += ": ";
			temp += convertAlarmRank(record.AlarmLevel);
			temp += "\r\n\r\n";
			
			//2. 温度分析片段和报警温度
			var lsTemp = Global.gRecordDb.queryTemperatures(record.Id);
			if (lsTemp == null)
			{
				return "";
			}

			int i;
			foreach (var v in lsTemp)
			{
				DbRoi roi = Global.gRecordDb.queryRoi(v.RoiId);
				if (roi == null)
				{
					// Temperatures whose region is no longer found are skipped.
					continue;
				}
				if (roiId > 0 && roi.Id != roiId)
				{
					continue;
				}

				temp += Global.gLocalRes.GetString("name");
				temp += ": ";
				temp += roi.Name;
				temp += "\r\n";

				//类型
				temp += Global.gLocalRes.GetString("type");
				temp += ": ";
				temp += convertShape(roi.Shape);
				temp += "\r\n";

				//发射率
				temp += Global.gLocalRes.GetString("emissivity");
				temp += ": ";
				// Emissivity is kept in hundredths: 95 prints as "0.95".
				temp += (roi.Emissivity * 0.01).ToString("0.00");
				temp += "\r\n";

				//最大
				temp += Global.gLocalRes.GetString("maxTemp");
				temp += ": ";
				// The converted temperature is treated as thousandths: 36500 prints as "36.5".
				temp += (Global.getConvertedTemp(v.MaxFixedTemp) * 0.001).ToString("0.0");
				temp += "\r\n";

				//最小
				temp += Global.gLocalRes.GetString("minTemp");
				temp += ": ";
				temp += (Global.getConvertedTemp(v.MinFixedTemp) * 0.001).ToString("0.0");
				temp += "\r\n";

				//平均
				temp += Global.gLocalRes.GetString("aveTemp");
				temp += ": ";
				temp += (Global.getConvertedTemp(v.AveFixedTemp) * 0.001).ToString("0.0");
				temp += "\r\n";

				//报警温度范围
				string[] alarms = roi.AlarmTemp.Split(';');
				i = 1;
				foreach (var alarm in alarms)
				{
					string[] alarmTemp = alarm.Split(',');
					if (alarmTemp != null && alarmTemp.Length == 2)
					{
						temp += Global.gLocalRes.GetString("alarmRange" + (i++).ToString());
						temp += ": ";
						temp += (Global.getConvertedTemp(Int32.Parse(alarmTemp[0])) * 0.001).ToString("0.0");
						temp += " - ";
						temp += (Global.getConvertedTemp(Int32.Parse(alarmTemp[1])) * 0.001).ToString("0.0");
						temp += "\r\n";
					}
				}

				//报警类型
				temp += Global.gLocalRes.GetString("alarmType");
				temp += ": ";
				temp += convertAlarmType(roi.AlarmType);
				temp += "\r\n";

				//报警级别
				temp += Global.gLocalRes.GetString("alarmLevel");
				temp += ": ";
				temp += convertAlarmRank(v.AlarmLevel);
				temp += "\r\n";

				temp += "\r\n";
			}
			return temp;
		}

		/// <summary>
		/// 任务形状
		/// </summary>
		/// <param name="shape"></param>
		/// <returns></returns>
		string convertShape(int shape)
		{
			// Values 0 to 5 map to shape labels, and any other value falls back to the point
			// label.
			switch (shape)
			{
				case 0:
					return Global.gLocalRes.GetString("point");
				case 1:
					return Global.gLocalRes.GetString("line");
				case 2:
					return Global.gLocalRes.GetString("rectangle");
				case 3:
					return Global.gLocalRes.GetString("circle");
				case 4:
					return Global.gLocalRes.GetString("eclipse");
				case 5:
					return Global.gLocalRes.GetString("polygon");
				default:
					return Global.gLocalRes.GetString("point");
			}
		}

		/// <summary>
		/// 报警等级
		/// </summary>
		/// <param name="alarmLevel"></param>
		/// <returns></returns>
		string convertAlarmRank(int alarmLevel)
		{
			// Levels 1 to 4 have labels; any other level, including 0, reads as none.
			switch (alarmLevel)
			{
				case 1:
					return Global.gLocalRes.GetString("rank1");
				case 2:
					return Global.gLocalRes.GetString("rank2");
				case 3:
					return Global.gLocalRes.GetString("rank3");
				case 4:
					return Global.gLocalRes.GetString("rank4");
				default:
					return Global.gLocalRes.GetString("none");
			}
		}

		/// <summary>
		/// 报警类型
		/// </summary>
		/// <param name="alarmType"></param>
		/// <returns></returns>
		string convertAlarmType(int alarmType)
		{
			// An unknown alarm type yields an empty string, so the line keeps its label with no
			// value.
			switch (alarmType)
			{
				case (int)Const.AlarmType.MaxTemp:
					return Global.gLocalRes.GetString("maxTemp");
				case (int)Const.AlarmType.MinTemp:
					return Global.gLocalRes.GetString("minTemp");
				case (int)Const.AlarmType.AveTemp:
					return Global.gLocalRes.GetString("aveTemp");
				case (int)Const.AlarmType.SubTemp:
					return Global.gLocalRes.GetString("subTemp");
				default:
					return "";
			}
		}

		private void buttonReport_Click(object sender, System.EventArgs e)
		{
			// The report covers only the record shown, using the id stored by updateImage.
			FormReport frmReport = new FormReport(new System.Collections.Generic.List<int> { this.mCurSelectedRecordId });
			frmReport.StartPosition = FormStartPosition.CenterParent;
			frmReport.ShowDialog();
			frmReport.Dispose();
		}

		private void FormRecordDetail_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Escape closes the window; KeyPreview lets the form see it before child controls
			// do.
			if (e.KeyChar == (char)Keys.Escape)
			{
				Close();
				return;
			}
		}

		void changeDisp()
		{
			// Which picture to show is decided from the infrared box's visibility; BringToFront
			// keeps the shown picture on top of the overlapping Fill-docked one.
			if (pictureBoxIr.Visible)
			{
				pictureBoxVis.BringToFront();
				pictureBoxIr.Hide();
				pictureBoxVis.Show();
			}
			else
			{
				pictureBoxIr.BringToFront();
				pictureBoxIr.Show();
				pictureBoxVis.Hide();
			}
		}

		private void menuChange_Click(object sender, EventArgs e)
		{
			changeDisp();
		}

		private void pictureBoxIr_DoubleClick(object sender, EventArgs e)
		{
			if (mIsReorded)
			{
				changeDisp();
			}
		}

		private void pictureBoxVis_DoubleClick(object sender, EventArgs e)
		{
			if (mIsReorded)
			{
				changeDisp();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRecordDetail));
			this.editRoi = new System.Windows.Forms.RichTextBox();
			this.buttonReport = new System.Windows.Forms.Button();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuChange = new System.Windows.Forms.ToolStripMenuItem();
			this.pictureBoxVis = new System.Windows.Forms.PictureBox();
			this.pictureBoxIr = new System.Windows.Forms.PictureBox();
			this.contextMenuStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxVis)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxIr)).BeginInit();
			this.SuspendLayout();
			// 
			// editRoi
			// 
			this.editRoi.BackColor = System.Drawing.Color.White;
			this.editRoi.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.editRoi.Dock = System.Windows.Forms.DockStyle.Fill;
			this.editRoi.Font = new System.Drawing.Font("NSimSun", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.editRoi.Location = new System.Drawing.Point(0, 406);
			this.editRoi.Name = "editRoi";
			this.editRoi.ReadOnly = true;
			this.editRoi.Size = new System.Drawing.Size(272, 157);
			this.editRoi.TabIndex = 5;
			this.editRoi.Text = "";
			// 
			// buttonReport
			// 
			this.buttonReport.BackColor = System.Drawing.Color.Thistle;
			this.buttonReport.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonReport.Enabled = false;
			this.buttonReport.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.buttonReport.FlatAppearance.BorderSize = 2;
			this.buttonReport.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.buttonReport.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this.buttonReport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonReport.Font = new System.Drawing.Font("Microsoft YaHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.buttonReport.Location = new System.Drawing.Point(0, 563);
			this.buttonReport.Name = "buttonReport";
			this.buttonReport.Size = new System.Drawing.Size(272, 40);
			this.buttonReport.TabIndex = 7;
			this.buttonReport.TabStop = false;
			this.buttonReport.Text = "生成报告";
			this.buttonReport.UseVisualStyleBackColor = false;
			this.buttonReport.Click += new System.EventHandler(this.buttonReport_Click);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuChange});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(166, 26);
			// 
			// menuChange
			// 
			this.menuChange.Image = global::ThermoMaster.Properties.Resources.change;
			this.menuChange.Name = "menuChange";
			this.menuChange.Size = new System.Drawing.Size(165, 22);
			this.menuChange.Text = "切换红外/可见光";
			this.menuChange.Click += new System.EventHandler(this.menuChange_Click);
			// 
			// pictureBoxVis
			// 
			this.pictureBoxVis.BackColor = System.Drawing.Color.WhiteSmoke;
			this.pictureBoxVis.Dock = System.Windows.Forms.DockStyle.Top;
			this.pictureBoxVis.Location = new System.Drawing.Point(0, 203);
			this.pictureBoxVis.Name = "pictureBoxVis";
			this.pictureBoxVis.Size = new System.Drawing.Size(272, 203);
			this.pictureBoxVis.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBoxVis.TabIndex = 3;
			this.pictureBoxVis.TabStop = false;
			this.pictureBoxVis.DoubleClick += new System.EventHandler(this.pictureBoxVis_DoubleClick);
			// 
			// pictureBoxIr
			// 
			this.pictureBoxIr.BackColor = System.Drawing.Color.WhiteSmoke;
			this.pictureBoxIr.Dock = System.Windows.Forms.DockStyle.Top;
			this.pictureBoxIr.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxIr.Name = "pictureBoxIr";
			this.pictureBoxIr.Size = new System.Drawing.Size(272, 203);
			this.pictureBoxIr.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBoxIr.TabIndex = 4;
			this.pictureBoxIr.TabStop = false;
			this.pictureBoxIr.DoubleClick += new System.EventHandler(this.pictureBoxIr_DoubleClick);
			// 
			// FormRecordDetail
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(272, 603);
			this.Controls.Add(this.editRoi);
			this.Controls.Add(this.buttonReport);
			this.Controls.Add(this.pictureBoxVis);
			this.Controls.Add(this.pictureBoxIr);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MinimizeBox = false;
			this.Name = "FormRecordDetail";
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormRecordDetail_KeyPress);
			this.contextMenuStrip1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxVis)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxIr)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
