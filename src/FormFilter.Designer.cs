namespace ThermoMaster
{
    partial class FormFilter
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelFilterAlarmLevel;
        private System.Windows.Forms.Label labelFilterTime;
        private System.Windows.Forms.DateTimePicker dateTimePickerStart;
        private System.Windows.Forms.DateTimePicker dateTimePickerEnd;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonStatusAll;
        private System.Windows.Forms.Button buttonStatusNormal;
        private System.Windows.Forms.Button buttonStatusLevel1;
        private System.Windows.Forms.Button buttonStatusLevel2;
        private System.Windows.Forms.Button buttonStatusLevel3;
        private System.Windows.Forms.Button buttonStatusLevel4;

        
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.labelFilterAlarmLevel = new System.Windows.Forms.Label();
            this.labelFilterTime = new System.Windows.Forms.Label();
            this.dateTimePickerStart = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerEnd = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonStatusAll = new System.Windows.Forms.Button();
            this.buttonStatusNormal = new System.Windows.Forms.Button();
            this.buttonStatusLevel1 = new System.Windows.Forms.Button();
            this.buttonStatusLevel2 = new System.Windows.Forms.Button();
            this.buttonStatusLevel3 = new System.Windows.Forms.Button();
            this.buttonStatusLevel4 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelFilterAlarmLevel
            // 
            this.labelFilterAlarmLevel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.labelFilterAlarmLevel.AutoSize = true;
            this.labelFilterAlarmLevel.Font = new System.Drawing.Font("微软雅黑", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelFilterAlarmLevel.ForeColor = System.Drawing.Color.DimGray;
            this.labelFilterAlarmLevel.Location = new System.Drawing.Point(20, 57);
            this.labelFilterAlarmLevel.Name = "labelFilterAlarmLevel";
            this.labelFilterAlarmLevel.Size = new System.Drawing.Size(84, 20);
            this.labelFilterAlarmLevel.TabIndex = 1;
            this.labelFilterAlarmLevel.Text = "设备状态：";
            // 
            // labelFilterTime
            // 
            this.labelFilterTime.AutoSize = true;
            this.labelFilterTime.Font = new System.Drawing.Font("微软雅黑", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelFilterTime.ForeColor = System.Drawing.Color.DimGray;
            this.labelFilterTime.Location = new System.Drawing.Point(20, 15);
            this.labelFilterTime.Name = "labelFilterTime";
            this.labelFilterTime.Size = new System.Drawing.Size(84, 20);
            this.labelFilterTime.TabIndex = 2;
            this.labelFilterTime.Text = "检测时间：";
            // 
            // dateTimePickerStart
            //
            this.dateTimePickerStart.CustomFormat = "";
            this.dateTimePickerStart.Font = new System.Drawing.Font("微软雅黑", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dateTimePickerStart.Location = new System.Drawing.Point(112, 12);
            this.dateTimePickerStart.Name = "dateTimePickerStart";
            this.dateTimePickerStart.Size = new System.Drawing.Size(252, 27);
            this.dateTimePickerStart.TabIndex = 7;
            this.dateTimePickerStart.TabStop = false;
            this.dateTimePickerStart.ValueChanged += new System.EventHandler(this.dateTimePickerStart_ValueChanged);
            // 
            // dateTimePickerEnd
            //
            this.dateTimePickerEnd.CustomFormat = "";
            this.dateTimePickerEnd.Font = new System.Drawing.Font("微软雅黑", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dateTimePickerEnd.Location = new System.Drawing.Point(387, 12);
            this.dateTimePickerEnd.Name = "dateTimePickerEnd";
            this.dateTimePickerEnd.Size = new System.Drawing.Size(252, 27);
            this.dateTimePickerEnd.TabIndex = 8;
            this.dateTimePickerEnd.TabStop = false;
            this.dateTimePickerEnd.ValueChanged += new System.EventHandler(this.dateTimePickerEnd_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(370, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(11, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "-";

            // buttonStatusAll
            // 
            this.buttonStatusAll.BackColor = System.Drawing.Color.Transparent;
            this.buttonStatusAll.FlatAppearance.BorderSize = 0;
            this.buttonStatusAll.FlatAppearance.MouseDownBackColor = System.Drawing.Color.PaleVioletRed;
            this.buttonStatusAll.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightPink;
            this.buttonStatusAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonStatusAll.Font = new System.Drawing.Font("微软雅黑", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonStatusAll.ForeColor = System.Drawing.Color.Black;
            this.buttonStatusAll.Location = new System.Drawing.Point(112, 52);
            this.buttonStatusAll.Name = "buttonStatusAll";
            this.buttonStatusAll.Size = new System.Drawing.Size(90, 28);
            this.buttonStatusAll.TabIndex = 1;
            this.buttonStatusAll.TabStop = false;
            this.buttonStatusAll.Tag = "0,0";
            this.buttonStatusAll.Text = "全部";
            this.buttonStatusAll.UseVisualStyleBackColor = false;
            this.buttonStatusAll.Click += new System.EventHandler(this.button_click);
            // 
            // buttonStatusNormal
            // 
            this.buttonStatusNormal.BackColor = System.Drawing.Color.Transparent;
            this.buttonStatusNormal.FlatAppearance.BorderSize = 0;
            this.buttonStatusNormal.FlatAppearance.MouseDownBackColor = System.Drawing.Color.PaleVioletRed;
            this.buttonStatusNormal.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightPink;
            this.buttonStatusNormal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonStatusNormal.Font = new System.Drawing.Font("微软雅黑", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonStatusNormal.ForeColor = System.Drawing.Color.Black;
            this.buttonStatusNormal.Location = new System.Drawing.Point(202, 52);
            this.buttonStatusNormal.Name = "buttonStatusNormal";
            this.buttonStatusNormal.Size = new System.Drawing.Size(90, 28);
            this.buttonStatusNormal.TabIndex = 2;
            this.buttonStatusNormal.TabStop = false;
            this.buttonStatusNormal.Tag = "0,1";
            this.buttonStatusNormal.Text = "正常";
            this.buttonStatusNormal.UseVisualStyleBackColor = false;
            this.buttonStatusNormal.Click += new System.EventHandler(this.button_click);
            //
            // buttonStatusLevel1
            // 
            this.buttonStatusLevel1.BackColor = System.Drawing.Color.Transparent;
            this.buttonStatusLevel1.FlatAppearance.BorderSize = 0;
            this.buttonStatusLevel1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.PaleVioletRed;
            this.buttonStatusLevel1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightPink;
            this.buttonStatusLevel1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonStatusLevel1.Font = new System.Drawing.Font("微软雅黑", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonStatusLevel1.ForeColor = System.Drawing.Color.Black;
            this.buttonStatusLevel1.Location = new System.Drawing.Point(292, 52);
            this.buttonStatusLevel1.Name = "buttonStatusLevel1";
            this.buttonStatusLevel1.Size = new System.Drawing.Size(90, 28);
            this.buttonStatusLevel1.TabIndex = 3;
            this.buttonStatusLevel1.TabStop = false;
            this.buttonStatusLevel1.Tag = "0,2";
            this.buttonStatusLevel1.Text = "一般";
            this.buttonStatusLevel1.UseVisualStyleBackColor = false;
            this.buttonStatusLevel1.Click += new System.EventHandler(this.button_click);
            // 
            // buttonStatusLevel2
            // 
            this.buttonStatusLevel2.BackColor = System.Drawing.Color.Transparent;
            this.buttonStatusLevel2.FlatAppearance.BorderSize = 0;
            this.buttonStatusLevel2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.PaleVioletRed;
            this.buttonStatusLevel2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightPink;
            this.buttonStatusLevel2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonStatusLevel2.Font = new System.Drawing.Font("微软雅黑", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonStatusLevel2.ForeColor = System.Drawing.Color.Black;
            this.buttonStatusLevel2.Location = new System.Drawing.Point(382, 52);
            this.buttonStatusLevel2.Name = "buttonStatusLevel2";
            this.buttonStatusLevel2.Size = new System.Drawing.Size(90, 28);
            this.buttonStatusLevel2.TabIndex = 4;
            this.buttonStatusLevel2.TabStop = false;
            this.buttonStatusLevel2.Tag = "0,3";
            this.buttonStatusLevel2.Text = "关注";
            this.buttonStatusLevel2.UseVisualStyleBackColor = false;
            this.buttonStatusLevel2.Click += new System.EventHandler(this.button_click);
            //
            // buttonStatusLevel3
            // 
            this.buttonStatusLevel3.BackColor = System.Drawing.Color.Transparent;
            this.buttonStatusLevel3.FlatAppearance.BorderSize = 0;
            this.buttonStatusLevel3.FlatAppearance.MouseDownBackColor = System.Drawing.Color.PaleVioletRed;
            this.buttonStatusLevel3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightPink;
            this.buttonStatusLevel3.Enabled = false;
            this.buttonStatusLevel3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonStatusLevel3.Font = new System.Drawing.Font("微软雅黑", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonStatusLevel3.ForeColor = System.Drawing.Color.Black;
            this.buttonStatusLevel3.Location = new System.Drawing.Point(472, 52);
            this.buttonStatusLevel3.Name = "buttonStatusLevel3";
            this.buttonStatusLevel3.Size = new System.Drawing.Size(90, 28);
            this.buttonStatusLevel3.TabIndex = 5;
            this.buttonStatusLevel3.TabStop = false;
            this.buttonStatusLevel3.Tag = "0,4";
            this.buttonStatusLevel3.Text = "严重";
            this.buttonStatusLevel3.UseVisualStyleBackColor = false;
            this.buttonStatusLevel3.Click += new System.EventHandler(this.button_click);
            //
            // buttonStatusLevel4
            // 
            this.buttonStatusLevel4.BackColor = System.Drawing.Color.Transparent;
            this.buttonStatusLevel4.FlatAppearance.BorderSize = 0;
            this.buttonStatusLevel4.FlatAppearance.MouseDownBackColor = System.Drawing.Color.PaleVioletRed;
            this.buttonStatusLevel4.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightPink;
            this.buttonStatusLevel4.Enabled = false;
            this.buttonStatusLevel4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonStatusLevel4.Font = new System.Drawing.Font("微软雅黑", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonStatusLevel4.ForeColor = System.Drawing.Color.Black;
            this.buttonStatusLevel4.Location = new System.Drawing.Point(562, 52);
            this.buttonStatusLevel4.Name = "buttonStatusLevel4";
            this.buttonStatusLevel4.Size = new System.Drawing.Size(90, 28);
            this.buttonStatusLevel4.TabIndex = 6;
            this.buttonStatusLevel4.TabStop = false;
            this.buttonStatusLevel4.Tag = "0,5";
            this.buttonStatusLevel4.Text = "危急";
            this.buttonStatusLevel4.UseVisualStyleBackColor = false;
            this.buttonStatusLevel4.Click += new System.EventHandler(this.button_click);

            // 
            // FormFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.buttonStatusLevel4);
            this.Controls.Add(this.buttonStatusLevel3);
            this.Controls.Add(this.buttonStatusLevel2);
            this.Controls.Add(this.buttonStatusLevel1);
            this.Controls.Add(this.buttonStatusNormal);
            this.Controls.Add(this.buttonStatusAll);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dateTimePickerEnd);
            this.Controls.Add(this.dateTimePickerStart);
            this.Controls.Add(this.labelFilterAlarmLevel);
            this.Controls.Add(this.labelFilterTime);
            this.Name = "FormFilter";
            this.Size = new System.Drawing.Size(818, 90);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormFilter_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormFilter_MouseDown);
            this.Resize += new System.EventHandler(this.FormFilter_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
