namespace ThermoMaster
{
    partial class FormAbout
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAbout));
            this.labelSWVersion = new System.Windows.Forms.Label();
            this.editSWVersion = new System.Windows.Forms.TextBox();
            this.labelCompile = new System.Windows.Forms.Label();
            this.editCompile = new System.Windows.Forms.TextBox();
            this.labelCopyright = new System.Windows.Forms.Label();
            this.editCopyright = new System.Windows.Forms.TextBox();
            this.labelHomePage = new System.Windows.Forms.Label();
            this.linkLabelCompany = new System.Windows.Forms.LinkLabel();
            this.labelDbVersion = new System.Windows.Forms.Label();
            this.editDbVersion = new System.Windows.Forms.TextBox();
            this.buttonMore = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelSWVersion
            // 
            this.labelSWVersion.AutoSize = true;
            this.labelSWVersion.Location = new System.Drawing.Point(32, 28);
            this.labelSWVersion.Name = "labelSWVersion";
            this.labelSWVersion.Size = new System.Drawing.Size(61, 19);
            this.labelSWVersion.TabIndex = 0;
            this.labelSWVersion.Text = "软件版本";
            // 
            // editSWVersion
            // 
            this.editSWVersion.BackColor = System.Drawing.SystemColors.Control;
            this.editSWVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.editSWVersion.Enabled = false;
            this.editSWVersion.Font = new System.Drawing.Font("Microsoft YaHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.editSWVersion.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.editSWVersion.Location = new System.Drawing.Point(115, 28);
            this.editSWVersion.Name = "editSWVersion";
            this.editSWVersion.ReadOnly = true;
            this.editSWVersion.Size = new System.Drawing.Size(180, 18);
            this.editSWVersion.TabIndex = 12;
            this.editSWVersion.TabStop = false;
            // 
            // labelCompile
            // 
            this.labelCompile.AutoSize = true;
            this.labelCompile.Location = new System.Drawing.Point(32, 92);
            this.labelCompile.Name = "labelCompile";
            this.labelCompile.Size = new System.Drawing.Size(61, 19);
            this.labelCompile.TabIndex = 0;
            this.labelCompile.Text = "编译时间";
            // 
            // editCompile
            // 
            this.editCompile.BackColor = System.Drawing.SystemColors.Control;
            this.editCompile.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.editCompile.Enabled = false;
            this.editCompile.Font = new System.Drawing.Font("Microsoft YaHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.editCompile.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.editCompile.Location = new System.Drawing.Point(115, 92);
            this.editCompile.Name = "editCompile";
            this.editCompile.ReadOnly = true;
            this.editCompile.Size = new System.Drawing.Size(180, 18);
            this.editCompile.TabIndex = 12;
            this.editCompile.TabStop = false;
            // 
            // labelCopyright
            // 
            this.labelCopyright.AutoSize = true;
            this.labelCopyright.Location = new System.Drawing.Point(32, 125);
            this.labelCopyright.Name = "labelCopyright";
            this.labelCopyright.Size = new System.Drawing.Size(61, 19);
            this.labelCopyright.TabIndex = 0;
            this.labelCopyright.Text = "版权所有";
            // 
            // editCopyright
            // 
            this.editCopyright.BackColor = System.Drawing.SystemColors.Control;
            this.editCopyright.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.editCopyright.Enabled = false;
            this.editCopyright.Font = new System.Drawing.Font("Microsoft YaHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.editCopyright.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.editCopyright.Location = new System.Drawing.Point(115, 125);
            this.editCopyright.Name = "editCopyright";
            this.editCopyright.ReadOnly = true;
            this.editCopyright.Size = new System.Drawing.Size(180, 18);
            this.editCopyright.TabIndex = 12;
            this.editCopyright.TabStop = false;
            // 
            // labelHomePage
            // 
            this.labelHomePage.AutoSize = true;
            this.labelHomePage.Location = new System.Drawing.Point(32, 159);
            this.labelHomePage.Name = "labelHomePage";
            this.labelHomePage.Size = new System.Drawing.Size(61, 19);
            this.labelHomePage.TabIndex = 0;
            this.labelHomePage.Text = "主页地址";
            // 
            // linkLabelCompany
            // 
            this.linkLabelCompany.AutoSize = true;
            this.linkLabelCompany.Location = new System.Drawing.Point(115, 159);
            this.linkLabelCompany.Name = "linkLabelCompany";
            this.linkLabelCompany.Size = new System.Drawing.Size(70, 19);
            this.linkLabelCompany.TabIndex = 13;
            this.linkLabelCompany.TabStop = true;
            this.linkLabelCompany.Text = "linkLabel1";
            this.linkLabelCompany.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelCompany_LinkClicked);
            // 
            // labelDbVersion
            // 
            this.labelDbVersion.AutoSize = true;
            this.labelDbVersion.Location = new System.Drawing.Point(32, 59);
            this.labelDbVersion.Name = "labelDbVersion";
            this.labelDbVersion.Size = new System.Drawing.Size(74, 19);
            this.labelDbVersion.TabIndex = 0;
            this.labelDbVersion.Text = "数据库版本";
            // 
            // editDbVersion
            // 
            this.editDbVersion.BackColor = System.Drawing.SystemColors.Control;
            this.editDbVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.editDbVersion.Enabled = false;
            this.editDbVersion.Font = new System.Drawing.Font("Microsoft YaHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.editDbVersion.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.editDbVersion.Location = new System.Drawing.Point(115, 59);
            this.editDbVersion.Name = "editDbVersion";
            this.editDbVersion.ReadOnly = true;
            this.editDbVersion.Size = new System.Drawing.Size(180, 18);
            this.editDbVersion.TabIndex = 12;
            this.editDbVersion.TabStop = false;
            // 
            // buttonMore
            // 
            this.buttonMore.Location = new System.Drawing.Point(130, 155);
            this.buttonMore.Name = "buttonMore";
            this.buttonMore.Size = new System.Drawing.Size(75, 31);
            this.buttonMore.TabIndex = 14;
            this.buttonMore.Text = "更多信息";
            this.buttonMore.UseVisualStyleBackColor = true;
            this.buttonMore.Visible = false;
            this.buttonMore.Click += new System.EventHandler(this.buttonMore_Click);
            // 
            // FormAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(320, 198);
            this.Controls.Add(this.buttonMore);
            this.Controls.Add(this.linkLabelCompany);
            this.Controls.Add(this.labelHomePage);
            this.Controls.Add(this.editCopyright);
            this.Controls.Add(this.labelCopyright);
            this.Controls.Add(this.editCompile);
            this.Controls.Add(this.labelCompile);
            this.Controls.Add(this.editDbVersion);
            this.Controls.Add(this.editSWVersion);
            this.Controls.Add(this.labelDbVersion);
            this.Controls.Add(this.labelSWVersion);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAbout";
            this.ShowInTaskbar = false;
            this.Text = "关于";
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormAbout_KeyPress);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private System.Windows.Forms.Label labelSWVersion;
        private System.Windows.Forms.TextBox editSWVersion;
        private System.Windows.Forms.Label labelCompile;
        private System.Windows.Forms.TextBox editCompile;
        private System.Windows.Forms.Label labelCopyright;
        private System.Windows.Forms.TextBox editCopyright;
        private System.Windows.Forms.Label labelHomePage;
        private System.Windows.Forms.LinkLabel linkLabelCompany;
        private System.Windows.Forms.Label labelDbVersion;
        private System.Windows.Forms.TextBox editDbVersion;
        private System.Windows.Forms.Button buttonMore;
    }
}
