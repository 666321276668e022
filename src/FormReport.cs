/*
 * Lets the user view, edit, save and generate a report for a set of records, using only the first
 * record's ID. The constructor builds the controls, swaps in localized captions, creates the
 * Report manager and fills the text boxes from its stored section. loadSection and getSection map
 * the same fields in opposite directions between the text boxes and a ReportSection. The three
 * buttons clear the fields, save them, or save them and then generate the report.
 */
namespace ThermoMaster
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using static ThermoMaster.Database.DbType;

    public class FormReport : Form
    {
        private List<int> mRecordIds;
        /// <summary>
        /// Created from the first record ID and shared by the constructor, both save handlers and
        /// loadSection's capture-date fallback, so it must be assigned before any loadSection call.
        /// </summary>
        private Report mReportManager;
        private IContainer components;
        private Label labelCompany;
        private TextBox editCompany;
        private Label labelDevType;
        private TextBox editDevType;
        private Label labelDevName;
        private TextBox editDevName;
        private Label labelInstrument;
        private Label labelPart;
        private TextBox editInstrument;
        private TextBox editPart;
        private Label labelDate;
        private TextBox editDate;
        private Label labelDistance;
        private Label labelEnvTemp;
        private TextBox editDistance;
        private TextBox editEnvTemp;
        private Label labelAnalysis;
        private TextBox editAnalysis;
        private Label labelResult;
        private TextBox editResult;
        private Label labelOperator;
        private Label labelReportDate;
        private TextBox editReporter;
        private TextBox editReportDate;
        private Label labelRH;
        private TextBox editRH;
        private Button buttonOK;
        private Button buttonSave;
        private Button buttonClear;
        private Label labelTitle;
        private TextBox editTitle;

        /// <summary>
        /// Order matters here: the controls must exist before initUi sets their captions, and
        /// mReportManager must be assigned before loadSection, which may call getRecord. An empty
        /// list throws ArgumentOutOfRangeException at recordIds[0].
        /// </summary>
        public FormReport(List<int> recordIds)
        {
            this.InitializeComponent();
            this.initUi();
            this.mRecordIds = recordIds;
            this.mReportManager = new Report(recordIds[0]);
            this.loadSection(this.mReportManager.getReportSection());
        }

        /// <summary>
        /// Passing null resets every field, but the report date becomes the current time and the
        /// capture date falls back to the record's value, so those two are not left blank.
        /// </summary>
        private void buttonClear_Click(object sender, EventArgs e)
        {
            this.loadSection(null);
        }

        /// <summary>
        /// Saves first and then generates; if saving throws, report1 is never called and the
        /// exception text is shown under the localized failure caption.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                this.mReportManager.saveReportSection(this.getSection());
                this.mReportManager.report1(true, true);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Global.gLocalRes.GetString("failToReport"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// On failure the message is the localized text followed by the exception message in
        /// parentheses, so an exception message X shows as the failure text then "(X)".
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            try
            {
                this.mReportManager.saveReportSection(this.getSection());
            }
            catch (Exception exception)
            {
                MessageBox.Show(Global.gLocalRes.GetString("failToSaveParameter") + "(" + exception.Message + ")");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Inverse of loadSection: editAnalysis goes to FaultDescription, editResult to
        /// FaultHandling and editDate to CaptureTime. Values are copied as raw text with no
        /// validation or parsing.
        /// </summary>
        private ReportSection getSection()
        {
            return new ReportSection { 
                Title = this.editTitle.Text, Company = this.editCompany.Text, DevType = this.editDevType.Text, DevName = this.editDevName.Text, Instrument = this.editInstrument.Text, Part = this.editPart.Text, CaptureTime = this.editDate.Text, Distance = this.editDistance.Text, EnvTemp = this.editEnvTemp.Text, RH = this.editRH.Text, FaultDescription = this.editAnalysis.Text, 
                FaultHandling = this.editResult.Text, Reporter = this.editReporter.Text, ReportTime = this.editReportDate.Text
             };
        }

        /// <summary>
        /// Overwrites the designer's hard-coded captions with strings from Global.gLocalRes, so it
        /// only has an effect when run after InitializeComponent.
        /// </summary>
        private void initUi()
        {
            this.labelTitle.Text = Global.gLocalRes.GetString("reportTitle");
            this.labelCompany.Text = Global.gLocalRes.GetString("reportCompany");
            this.labelDevType.Text = Global.gLocalRes.GetString("reportDeviceType");
            this.labelDevName.Text = Global.gLocalRes.GetString("reportDeviceName");
            this.labelInstrument.Text = Global.gLocalRes.GetString("reportInstrument");
            this.labelPart.Text = Global.gLocalRes.GetString("reportPart");
            this.labelDistance.Text = Global.gLocalRes.GetString("reportDistance");
            this.labelEnvTemp.Text = Global.gLocalRes.GetString("reportEnvTemp");
            this.labelRH.Text = Global.gLocalRes.GetString("reportHumidity");
            this.labelDate.Text = Global.gLocalRes.GetString("reportCaptureTime");
            this.labelAnalysis.Text = Global.gLocalRes.GetString("reportAnalysis");
            this.labelResult.Text = Global.gLocalRes.GetString("reportResult");
            this.labelOperator.Text = Global.gLocalRes.GetString("reporter");
            this.labelReportDate.Text = Global.gLocalRes.GetString("reportDatetime");
            this.buttonClear.Text = Global.gLocalRes.GetString("clear");
            this.buttonSave.Text = Global.gLocalRes.GetString("save");
            this.buttonOK.Text = Global.gLocalRes.GetString("generate");
            this.Text = Global.gLocalRes.GetString("reportContent");
        }

        /// <summary>
        /// Labels all share TabIndex 0, while the text boxes run from 1 to 13 and the Clear, Save
        /// and Generate buttons take 14 to 16; editTitle and editCompany both use 1. The
        /// fixed-single border stops the user resizing the absolutely positioned layout.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormReport));
            this.labelCompany = new Label();
            this.editCompany = new TextBox();
            this.labelDevType = new Label();
            this.editDevType = new TextBox();
            this.labelDevName = new Label();
            this.editDevName = new TextBox();
            this.labelInstrument = new Label();
            this.labelPart = new Label();
            this.editInstrument = new TextBox();
            this.editPart = new TextBox();
            this.labelDate = new Label();
            this.editDate = new TextBox();
            this.labelDistance = new Label();
            this.labelEnvTemp = new Label();
            this.editDistance = new TextBox();
            this.editEnvTemp = new TextBox();
            this.labelAnalysis = new Label();
            this.editAnalysis = new TextBox();
            this.labelResult = new Label();
            this.editResult = new TextBox();
            this.labelOperator = new Label();
            this.labelReportDate = new Label();
            this.editReporter = new TextBox();
            this.editReportDate = new TextBox();
            this.labelRH = new Label();
            this.editRH = new TextBox();
            this.buttonOK = new Button();
            this.buttonSave = new Button();
            this.buttonClear = new Button();
            this.labelTitle = new Label();
            this.editTitle = new TextBox();
            base.SuspendLayout();
            this.labelCompany.AutoSize = true;
            this.labelCompany.Location = new Point(0x1c, 0x39);
            this.labelCompany.Name = "labelCompany";
            this.labelCompany.Size = new Size(0x23, 0x13);
            this.labelCompany.TabIndex = 0;
            this.labelCompany.Text = "公司";
            this.editCompany.Location = new Point(0x62, 0x36);
            this.editCompany.Name = "editCompany";
            this.editCompany.Size = new Size(0x1ea, 0x19);
            this.editCompany.TabIndex = 1;
            this.labelDevType.AutoSize = true;
            this.labelDevType.Location = new Point(0x1c, 90);
            this.labelDevType.Name = "labelDevType";
            this.labelDevType.Size = new Size(0x3d, 0x13);
            this.labelDevType.TabIndex = 0;
            this.labelDevType.Text = "设备类型";
            this.editDevType.Location = new Point(0x62, 0x57);
            this.editDevType.Name = "editDevType";
            this.editDevType.Size = new Size(0xc6, 0x19);
            this.editDevType.TabIndex = 2;
            this.labelDevName.AutoSize = true;
            this.labelDevName.Location = new Point(0x13d, 0x5b);
            this.labelDevName.Name = "labelDevName";
            this.labelDevName.Size = new Size(0x3d, 0x13);
            this.labelDevName.TabIndex = 0;
            this.labelDevName.Text = "设备名称";
            this.editDevName.Location = new Point(0x186, 0x58);
            this.editDevName.Name = "editDevName";
            this.editDevName.Size = new Size(0xc6, 0x19);
            this.editDevName.TabIndex = 3;
            this.labelInstrument.AutoSize = true;
            this.labelInstrument.Location = new Point(0x1c, 0x7c);
            this.labelInstrument.Name = "labelInstrument";
            this.labelInstrument.Size = new Size(0x3d, 0x13);
            this.labelInstrument.TabIndex = 0;
            this.labelInstrument.Text = "检测仪器";
            this.labelPart.AutoSize = true;
            this.labelPart.Location = new Point(0x13d, 0x7c);
            this.labelPart.Name = "labelPart";
            this.labelPart.Size = new Size(0x3d, 0x13);
            this.labelPart.TabIndex = 0;
            this.labelPart.Text = "拍摄部位";
            this.editInstrument.Location = new Point(0x62, 0x79);
            this.editInstrument.Name = "editInstrument";
            this.editInstrument.Size = new Size(0xc6, 0x19);
            this.editInstrument.TabIndex = 4;
            this.editPart.Location = new Point(0x186, 0x79);
            this.editPart.Name = "editPart";
            this.editPart.Size = new Size(0xc6, 0x19);
            this.editPart.TabIndex = 5;
            this.labelDate.AutoSize = true;
            this.labelDate.Location = new Point(0x13d, 190);
            this.labelDate.Name = "labelDate";
            this.labelDate.Size = new Size(0x3d, 0x13);
            this.labelDate.TabIndex = 0;
            this.labelDate.Text = "拍摄日期";
            this.editDate.Location = new Point(0x186, 0xbb);
            this.editDate.Name = "editDate";
            this.editDate.Size = new Size(0xc6, 0x19);
            this.editDate.TabIndex = 9;
            this.labelDistance.AutoSize = true;
            this.labelDistance.Location = new Point(0x1c, 0x9d);
            this.labelDistance.Name = "labelDistance";
            this.labelDistance.Size = new Size(0x3d, 0x13);
            this.labelDistance.TabIndex = 0;
            this.labelDistance.Text = "拍摄距离";
            this.labelEnvTemp.AutoSize = true;
            this.labelEnvTemp.Location = new Point(0x13d, 0x9d);
            this.labelEnvTemp.Name = "labelEnvTemp";
            this.labelEnvTemp.Size = new Size(0x3d, 0x13);
            this.labelEnvTemp.TabIndex = 0;
            this.labelEnvTemp.Text = "环境温度";
            this.editDistance.Location = new Point(0x62, 0x9a);
            this.editDistance.Name = "editDistance";
            this.editDistance.Size = new Size(0xc6, 0x19);
            this.editDistance.TabIndex = 6;
            this.editEnvTemp.Location = new Point(0x186, 0x9a);
            this.editEnvTemp.Name = "editEnvTemp";
            this.editEnvTemp.Size = new Size(0xc6, 0x19);
            this.editEnvTemp.TabIndex = 7;
            this.labelAnalysis.AutoSize = true;
            this.labelAnalysis.Location = new Point(0x1c, 0xe7);
            this.labelAnalysis.Name = "labelAnalysis";
            this.labelAnalysis.Size = new Size(0x7e, 0x13);
            this.labelAnalysis.TabIndex = 0;
            this.labelAnalysis.Text = "诊断分析和缺陷性质";
            this.editAnalysis.Location = new Point(0x62, 0x102);
            this.editAnalysis.Multiline = true;
            this.editAnalysis.Name = "editAnalysis";
            this.editAnalysis.Size = new Size(490, 0x65);
            this.editAnalysis.TabIndex = 10;
            this.labelResult.AutoSize = true;
            this.labelResult.Location = new Point(0x1c, 370);
            this.labelResult.Name = "labelResult";
            this.labelResult.Size = new Size(100, 0x13);
            this.labelResult.TabIndex = 0;
            this.labelResult.Text = "结论及处理意见";
            this.editResult.Location = new Point(0x62, 0x18d);
            this.editResult.Multiline = true;
            this.editResult.Name = "editResult";
            this.editResult.Size = new Size(490, 0x65);
            this.editResult.TabIndex = 11;
            this.labelOperator.AutoSize = true;
            this.labelOperator.Location = new Point(0x1c, 520);
            this.labelOperator.Name = "labelOperator";
            this.labelOperator.Size = new Size(0x3d, 0x13);
            this.labelOperator.TabIndex = 0;
            this.labelOperator.Text = "报告人员";
            this.labelReportDate.AutoSize = true;
            this.labelReportDate.Location = new Point(0x13d, 520);
            this.labelReportDate.Name = "labelReportDate";
            this.labelReportDate.Size = new Size(0x3d, 0x13);
            this.labelReportDate.TabIndex = 0;
            this.labelReportDate.Text = "报告日期";
            this.editReporter.Location = new Point(0x62, 0x205);
            this.editReporter.Name = "editReporter";
            this.editReporter.Size = new Size(0xc6, 0x19);
            this.editReporter.TabIndex = 12;
            this.editReportDate.Location = new Point(0x186, 0x205);
            this.editReportDate.Name = "editReportDate";
            this.editReportDate.Size = new Size(0xc6, 0x19);
            this.editReportDate.TabIndex = 13;
            this.labelRH.AutoSize = true;
            this.labelRH.Location = new Point(0x1c, 190);
            this.labelRH.Name = "labelRH";
            this.labelRH.Size = new Size(0x3d, 0x13);
            this.labelRH.TabIndex = 0;
            this.labelRH.Text = "相对湿度";
            this.editRH.Location = new Point(0x62, 0xbb);
            this.editRH.Name = "editRH";
            this.editRH.Size = new Size(0xc6, 0x19);
            this.editRH.TabIndex = 8;
            this.buttonOK.Location = new Point(0x210, 0x228);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(80, 0x22);
            this.buttonOK.TabIndex = 0x10;
            this.buttonOK.Text = "生成";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonSave.Location = new Point(0x1ba, 0x228);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new Size(80, 0x22);
            this.buttonSave.TabIndex = 15;
            this.buttonSave.Text = "保存";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
            this.buttonClear.Location = new Point(0x164, 0x228);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new Size(80, 0x22);
            this.buttonClear.TabIndex = 14;
            this.buttonClear.Text = "清除";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new EventHandler(this.buttonClear_Click);
            this.labelTitle.AutoSize = true;
            this.labelTitle.Location = new Point(0x1c, 0x17);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new Size(0x23, 0x13);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "标题";
            this.editTitle.Location = new Point(0x62, 20);
            this.editTitle.Name = "editTitle";
            this.editTitle.Size = new Size(0x1ea, 0x19);
            this.editTitle.TabIndex = 1;
            base.AutoScaleDimensions = new SizeF(8f, 19f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x268, 0x255);
            base.Controls.Add(this.buttonClear);
            base.Controls.Add(this.buttonSave);
            base.Controls.Add(this.buttonOK);
            base.Controls.Add(this.editReportDate);
            base.Controls.Add(this.editEnvTemp);
            base.Controls.Add(this.editPart);
            base.Controls.Add(this.editDevName);
            base.Controls.Add(this.editReporter);
            base.Controls.Add(this.labelReportDate);
            base.Controls.Add(this.editRH);
            base.Controls.Add(this.editDistance);
            base.Controls.Add(this.labelEnvTemp);
            base.Controls.Add(this.editDate);
            base.Controls.Add(this.editInstrument);
            base.Controls.Add(this.labelOperator);
            base.Controls.Add(this.labelRH);
            base.Controls.Add(this.labelPart);
            base.Controls.Add(this.labelDistance);
            base.Controls.Add(this.editDevType);
            base.Controls.Add(this.labelDate);
            base.Controls.Add(this.labelDevName);
            base.Controls.Add(this.labelInstrument);
            base.Controls.Add(this.editResult);
            base.Controls.Add(this.editAnalysis);
            base.Controls.Add(this.labelResult);
            base.Controls.Add(this.editTitle);
            base.Controls.Add(this.editCompany);
            base.Controls.Add(this.labelAnalysis);
            base.Controls.Add(this.labelTitle);
            base.Controls.Add(this.labelDevType);
            base.Controls.Add(this.labelCompany);
            this.Font = new Font("Microsoft YaHei", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.KeyPreview = true;
            base.Margin = new Padding(4, 5, 4, 5);
            base.Name = "FormReport";
            base.ShowInTaskbar = false;
            this.Text = "报告内容";
            base.KeyPress += new KeyPressEventHandler(this.FormReport_KeyPress);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// A null section, as from Clear, empties the text fields and stamps the report date with
        /// DateTime.Now in "yyyy-MM-dd HH:mm:ss" form, so five past two in the afternoon ends in
        /// 14:05:00.
        /// </summary>
        private void loadSection(ReportSection section)
        {
            this.editTitle.Text = (section == null) ? "" : section.Title;
            this.editCompany.Text = (section == null) ? "" : section.Company;
            this.editDevType.Text = (section == null) ? "" : section.DevType;
            this.editDevName.Text = (section == null) ? "" : section.DevName;
            this.editInstrument.Text = (section == null) ? "" : section.Instrument;
            this.editPart.Text = (section == null) ? "" : section.Part;
            this.editDistance.Text = (section == null) ? "" : section.Distance;
            this.editEnvTemp.Text = (section == null) ? "" : section.EnvTemp;
            this.editRH.Text = (section == null) ? "" : section.RH;
            this.editAnalysis.Text = (section == null) ? "" : section.FaultDescription;
            this.editResult.Text = (section == null) ? "" : section.FaultHandling;
            this.editReporter.Text = (section == null) ? "" : section.Reporter;
            this.editReportDate.Text = (section == null) ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") : section.ReportTime;
            // The capture time comes from the section only when it is non-empty; otherwise it is
            // read from the record held by mReportManager, and it stays empty if getRecord returns
            // null.
            if ((section != null) && !string.IsNullOrEmpty(section.CaptureTime))
            {
                this.editDate.Text = section.CaptureTime;
            }
            else
            {
                DbRecord record = this.mReportManager.getRecord();
                if (record != null)
                {
                    this.editDate.Text = record.CaptureTime.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    this.editDate.Text = "";
                }
            }
        }

        private void FormReport_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Escape closes the window. KeyPreview lets the form see it even while a text
            // box has focus.
            if (e.KeyChar == (char)Keys.Escape)
            {
                this.Close();
            }
        }
    }
}
