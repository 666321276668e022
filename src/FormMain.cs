/*
 * Runs a main window with a top toolbar and a content panel that hosts two embedded child forms,
 * showing one at a time. The constructor builds both children once, docks them into panel1 and
 * hides them. Each toolbar handler clears every button highlight, marks the pressed button, hides
 * the other child and shows the chosen one. The Home and Chart buttons share one child and differ
 * only in the display type they set. On load, a global panel-style setting picks the first view,
 * and closing the window closes the global record database.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using static ThermoMaster.Database.DbType;
using ThermoMaster.Common;

namespace ThermoMaster
{
	public class FormMain : System.Windows.Forms.Form
	{
		#region user defined
			FormHome mFormHome;
			FormSetting mFormSetting;
		#endregion

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel panelToolBar;
		private System.Windows.Forms.Button buttonAbout;
		private System.Windows.Forms.PictureBox pictureBoxLogo;
		private System.Windows.Forms.Button buttonChart;
		private System.Windows.Forms.Button buttonHome;
		private System.Windows.Forms.Button buttonSetting;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;

		public FormMain()
		{
			/// Required for Windows Form Designer support
			InitializeComponent();

			// This must follow InitializeComponent, because the child forms are parented to
			// panel1, which only exists after that call.
			initForms();

			initToolButtons();

			// The logo stays visible only when the OEM rank is System; any other rank hides it.
			if (Global.gOEMRank != Const.OemRank.System)
			{
				pictureBoxLogo.Hide();
			}
		}

		private void initToolButtons()
		{
			buttonHome.Text = Global.gLocalRes.GetString("homePage");
			buttonChart.Text = Global.gLocalRes.GetString("chart");
			buttonSetting.Text = Global.gLocalRes.GetString("setting");
			buttonAbout.Text = Global.gLocalRes.GetString("about");
		}

		/// <summary>
		/// 初始化各子窗口
		/// </summary>
		private void initForms()
		{
			//1. 主视图
			mFormHome = new FormHome();
			// A Form must stop being top-level before it can be given a parent control; setting
			// Parent on a top-level form throws.
			mFormHome.TopLevel = false;
			mFormHome.Dock = DockStyle.Fill;
			mFormHome.Parent = panel1;
			mFormHome.Hide();

			//2. 系统设置视图
			mFormSetting = new FormSetting();
			mFormSetting.TopLevel = false;
			mFormSetting.Dock = DockStyle.Fill;
			mFormSetting.Parent = panel1;
			mFormSetting.Hide();
		}

		/// <summary>
		/// Compares by reference, so passing null hides both children.
		/// </summary>
		private void hideAllFormsBut(Form f)
		{
			//1. 主视图
			if (mFormHome != f)
			{
				mFormHome.Hide();
			}

			//2. 系统设置视图
			if (mFormSetting != f)
			{
				mFormSetting.Hide();
			}
		}

		private void setToolButtonNotSelected()
		{
			buttonHome.BackColor = System.Drawing.Color.Transparent;
			buttonChart.BackColor = System.Drawing.Color.Transparent;
			buttonSetting.BackColor = System.Drawing.Color.Transparent;
			buttonAbout.BackColor = System.Drawing.Color.Transparent;
		}

		private void buttonHome_Click(object sender, System.EventArgs e)
		{
			setToolButtonNotSelected();
			buttonHome.BackColor = System.Drawing.SystemColors.GradientActiveCaption;

			//显示主界面
			mFormHome.setDataShowType(FormHome.DataShowType.List);
			hideAllFormsBut(mFormHome);
			mFormHome.Show();
		}

		private void buttonChart_Click(object sender, System.EventArgs e)
		{
			setToolButtonNotSelected();
			buttonChart.BackColor = System.Drawing.SystemColors.GradientActiveCaption;

			//显示曲线界面
			mFormHome.setDataShowType(FormHome.DataShowType.Chart);
			// The chart view is the same child form as the home view; only the display type set
			// just above differs.
			hideAllFormsBut(mFormHome);
			mFormHome.Show();
			
		}

		private void buttonSetting_Click(object sender, System.EventArgs e)
		{
			setToolButtonNotSelected();
			buttonSetting.BackColor = System.Drawing.SystemColors.GradientActiveCaption;

			//显示系统格式设置界面
			hideAllFormsBut(mFormSetting);
			mFormSetting.Show();
		}

		private void buttonAbout_Click(object sender, System.EventArgs e)
		{
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed
			// explicitly once the dialog returns.
			FormAbout frmAbout = new FormAbout();
			frmAbout.StartPosition = FormStartPosition.CenterParent;
			frmAbout.ShowDialog();
			frmAbout.Dispose();
		}

		private void FormMain_Load(object sender, System.EventArgs e)
		{
			///根据当前的界面显示设置进行显示
			if (Global.gPanelStyle == (int)Const.PanelType.Graph)
			{
				this.WindowState = FormWindowState.Normal;
				this.StartPosition = FormStartPosition.CenterScreen;
				// PerformClick reuses the click handler, so the highlight and view selection live
				// in one place; hiding the toolbar afterwards fixes the user in that view.
				buttonChart.PerformClick();
				panelToolBar.Hide();

			}
			else if (Global.gPanelStyle == (int)Const.PanelType.List)
			{
				this.WindowState = FormWindowState.Normal;
				this.StartPosition = FormStartPosition.CenterScreen;
				buttonHome.PerformClick();
				panelToolBar.Hide();

			}
			else
			{
				// Any other panel style keeps the toolbar and the designer's maximized window, and
				// starts on the list view.
				buttonHome.PerformClick();
			}
		}

		/// <summary>
		/// 主界面关闭
		/// </summary>
		private void FormMain_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			Global.gRecordDb.close();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
			this.panelToolBar = new System.Windows.Forms.Panel();
			this.buttonAbout = new System.Windows.Forms.Button();
			this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
			this.buttonSetting = new System.Windows.Forms.Button();
			this.buttonChart = new System.Windows.Forms.Button();
			this.buttonHome = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.panelToolBar.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelToolBar
			// 
			this.panelToolBar.BackColor = System.Drawing.SystemColors.Control;
			this.panelToolBar.Controls.Add(this.buttonAbout);
			this.panelToolBar.Controls.Add(this.pictureBoxLogo);
			this.panelToolBar.Controls.Add(this.buttonSetting);
			this.panelToolBar.Controls.Add(this.buttonChart);
			this.panelToolBar.Controls.Add(this.buttonHome);
			this.panelToolBar.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelToolBar.Location = new System.Drawing.Point(0, 0);
			this.panelToolBar.Name = "panelToolBar";
			this.panelToolBar.Size = new System.Drawing.Size(1149, 80);
			this.panelToolBar.TabIndex = 2;
			// 
			// buttonAbout
			// 
			this.buttonAbout.BackColor = System.Drawing.Color.Transparent;
			this.buttonAbout.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.buttonAbout.FlatAppearance.BorderSize = 0;
			this.buttonAbout.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.buttonAbout.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this.buttonAbout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonAbout.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.buttonAbout.Image = global::ThermoMaster.Properties.Resources.about;
			this.buttonAbout.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.buttonAbout.Location = new System.Drawing.Point(330, 0);
			this.buttonAbout.Name = "buttonAbout";
			this.buttonAbout.Size = new System.Drawing.Size(110, 80);
			this.buttonAbout.TabIndex = 5;
			this.buttonAbout.TabStop = false;
			this.buttonAbout.Text = "关于";
			this.buttonAbout.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.buttonAbout.UseVisualStyleBackColor = false;
			this.buttonAbout.Click += new System.EventHandler(this.buttonAbout_Click);
			// 
			// pictureBoxLogo
			// 
			this.pictureBoxLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBoxLogo.Image = global::ThermoMaster.Properties.Resources.logo;
			this.pictureBoxLogo.Location = new System.Drawing.Point(950, 21);
			this.pictureBoxLogo.Name = "pictureBoxLogo";
			this.pictureBoxLogo.Size = new System.Drawing.Size(190, 43);
			this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxLogo.TabIndex = 6;
			this.pictureBoxLogo.TabStop = false;
			// 
			// buttonSetting
			// 
			this.buttonSetting.BackColor = System.Drawing.Color.Transparent;
			this.buttonSetting.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.buttonSetting.FlatAppearance.BorderSize = 0;
			this.buttonSetting.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.buttonSetting.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this.buttonSetting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonSetting.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.buttonSetting.Image = global::ThermoMaster.Properties.Resources.settings;
			this.buttonSetting.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.buttonSetting.Location = new System.Drawing.Point(220, 0);
			this.buttonSetting.Name = "buttonSetting";
			this.buttonSetting.Size = new System.Drawing.Size(110, 80);
			this.buttonSetting.TabIndex = 2;
			this.buttonSetting.TabStop = false;
			this.buttonSetting.Text = "设置";
			this.buttonSetting.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.buttonSetting.UseVisualStyleBackColor = false;
			this.buttonSetting.Click += new System.EventHandler(this.buttonSetting_Click);
			// 
			// buttonChart
			// 
			this.buttonChart.BackColor = System.Drawing.Color.Transparent;
			this.buttonChart.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.buttonChart.FlatAppearance.BorderSize = 0;
			this.buttonChart.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.buttonChart.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this.buttonChart.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonChart.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.buttonChart.Image = global::ThermoMaster.Properties.Resources.chart;
			this.buttonChart.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.buttonChart.Location = new System.Drawing.Point(110, 0);
			this.buttonChart.Name = "buttonChart";
			this.buttonChart.Size = new System.Drawing.Size(110, 80);
			this.buttonChart.TabIndex = 1;
			this.buttonChart.TabStop = false;
			this.buttonChart.Text = "曲线图";
			this.buttonChart.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.buttonChart.UseVisualStyleBackColor = false;
			this.buttonChart.Click += new System.EventHandler(this.buttonChart_Click);
			// 
			// buttonHome
			// 
			this.buttonHome.BackColor = System.Drawing.Color.Transparent;
			this.buttonHome.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.buttonHome.FlatAppearance.BorderSize = 0;
			this.buttonHome.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.buttonHome.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this.buttonHome.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonHome.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.buttonHome.Image = global::ThermoMaster.Properties.Resources.home;
			this.buttonHome.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.buttonHome.Location = new System.Drawing.Point(0, 0);
			this.buttonHome.Name = "buttonHome";
			this.buttonHome.Size = new System.Drawing.Size(110, 80);
			this.buttonHome.TabIndex = 0;
			this.buttonHome.TabStop = false;
			this.buttonHome.Text = "主界面";
			this.buttonHome.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.buttonHome.UseVisualStyleBackColor = false;
			this.buttonHome.Click += new System.EventHandler(this.buttonHome_Click);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Control;
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 80);
			this.panel1.MinimumSize = new System.Drawing.Size(720, 576);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1149, 576);
			this.panel1.TabIndex = 3;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.White;
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(1149, 1);
			this.label1.TabIndex = 0;
			// 
			// FormMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1149, 646);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panelToolBar);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(720, 480);
			this.Name = "FormMain";
			this.Text = "ThermoMaster";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.panelToolBar.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
