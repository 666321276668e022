using System.Windows.Forms;

namespace ThermoMaster
{
    partial class FormHome
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelContent;
        private System.Windows.Forms.Panel panelFilter;
        private System.Windows.Forms.TreeView treeViewDevice;
        private System.Windows.Forms.Panel panelTree;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuDelete;
        private System.Windows.Forms.ToolStripMenuItem menuRefresh;
        private System.Windows.Forms.Panel panelRecordDetail;
        private System.Windows.Forms.ToolStripMenuItem menuDeleteAll;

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
            this.components = new System.ComponentModel.Container();
            this.panelContent = new System.Windows.Forms.Panel();
            this.panelFilter = new System.Windows.Forms.Panel();
            this.treeViewDevice = new System.Windows.Forms.TreeView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDeleteAll = new System.Windows.Forms.ToolStripMenuItem();
            this.panelTree = new System.Windows.Forms.Panel();
            this.panelRecordDetail = new System.Windows.Forms.Panel();
            this.contextMenuStrip1.SuspendLayout();
            this.panelTree.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelContent.BackColor = System.Drawing.SystemColors.Control;
            this.panelContent.Location = new System.Drawing.Point(240, 99);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new System.Drawing.Size(639, 482);
            this.panelContent.TabIndex = 14;
            // 
            // panelFilter
            // 
            this.panelFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelFilter.BackColor = System.Drawing.SystemColors.Control;
            this.panelFilter.Location = new System.Drawing.Point(240, 3);
            this.panelFilter.Name = "panelFilter";
            this.panelFilter.Size = new System.Drawing.Size(639, 90);
            this.panelFilter.TabIndex = 12;
            // 
            // treeViewDevice
            // 
            this.treeViewDevice.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewDevice.ContextMenuStrip = this.contextMenuStrip1;
            this.treeViewDevice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewDevice.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.treeViewDevice.Font = new System.Drawing.Font("微软雅黑", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.treeViewDevice.HideSelection = false;
            this.treeViewDevice.Indent = 22;
            this.treeViewDevice.ItemHeight = 28;
            this.treeViewDevice.LineColor = System.Drawing.Color.White;
            this.treeViewDevice.Location = new System.Drawing.Point(0, 0);
            this.treeViewDevice.Name = "treeViewDevice";
            this.treeViewDevice.Size = new System.Drawing.Size(232, 576);
            this.treeViewDevice.TabIndex = 11;
            this.treeViewDevice.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewDevice_AfterSelect);
            this.treeViewDevice.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeViewDevice_MouseDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuRefresh,
            this.menuDelete,
            this.menuDeleteAll});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(125, 70);
            // 
            // menuRefresh
            // 
            this.menuRefresh.Image = global::ThermoMaster.Properties.Resources.refresh;
            this.menuRefresh.Name = "menuRefresh";
            this.menuRefresh.Size = new System.Drawing.Size(124, 22);
            this.menuRefresh.Text = "刷新";
            this.menuRefresh.Click += new System.EventHandler(this.menuRefresh_Click);
            // 
            // menuDelete
            // 
            this.menuDelete.Image = global::ThermoMaster.Properties.Resources.delete;
            this.menuDelete.Name = "menuDelete";
            this.menuDelete.Size = new System.Drawing.Size(124, 22);
            this.menuDelete.Text = "删除";
            this.menuDelete.Click += new System.EventHandler(this.menuDelete_Click);
            // 
            // menuDeleteAll
            // 
            this.menuDeleteAll.Image = global::ThermoMaster.Properties.Resources.deleteall;
            this.menuDeleteAll.Name = "menuDeleteAll";
            this.menuDeleteAll.Size = new System.Drawing.Size(124, 22);
            this.menuDeleteAll.Text = "删除所有";
            this.menuDeleteAll.Click += new System.EventHandler(this.menuDeleteAll_Click);
            // 
            // panelTree
            // 
            this.panelTree.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panelTree.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelTree.Controls.Add(this.treeViewDevice);
            this.panelTree.Location = new System.Drawing.Point(0, 3);
            this.panelTree.Name = "panelTree";
            this.panelTree.Size = new System.Drawing.Size(234, 578);
            this.panelTree.TabIndex = 15;
            // 
            // panelRecordDetail
            // 
            this.panelRecordDetail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelRecordDetail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelRecordDetail.Location = new System.Drawing.Point(883, 3);
            this.panelRecordDetail.Name = "panelRecordDetail";
            this.panelRecordDetail.Size = new System.Drawing.Size(272, 578);
            this.panelRecordDetail.TabIndex = 13;
            // 
            // FormHome
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1157, 582);
            this.Controls.Add(this.panelTree);
            this.Controls.Add(this.panelContent);
            this.Controls.Add(this.panelRecordDetail);
            this.Controls.Add(this.panelFilter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormHome";
            this.Text = "FormHome";
            this.Load += new System.EventHandler(this.FormHome_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.panelTree.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
