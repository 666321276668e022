/*
 * Shows a device tree (device, preset, ROI name) beside a filter panel, a content panel that holds
 * either a data list or a graph, and an embedded record-detail panel. Selecting a tree node writes
 * the device id, preset id and ROI name into Global.gCurrentSelect, reloads the shared MagDataSet
 * only when the device or preset changed, and then tells the list and graph via roiSelChanged.
 * Child forms receive this form's private methods as callbacks, so their image, data-set and
 * detail-window requests come back through here. Rebuilding the tree saves the selected node as an
 * index path and the expanded presets as Tag ids, then restores both. Deletions from the context
 * menu run inside a database transaction before the tree and views are updated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ThermoMaster.Config;
using static ThermoMaster.Database.DbType;
using ThermoMaster.Entity;
using ThermoMaster.Common;

namespace ThermoMaster
{
    public partial class FormHome : Form
    {
        private List<int> mTreeExpandedLevel1 = new List<int>();
        /// <summary>
        /// Preset ids (node Tag) of expanded second-level nodes, captured by statTreeExpanded just
        /// before a rebuild and read by restoreExpanded afterwards.
        /// </summary>
        private List<int> mTreeExpandedLevel2 = new List<int>();
        /// <summary>
        /// Observed data set; the list and graph views are attached in the constructor, so one
        /// update() reaches both.
        /// </summary>
        private MagDataSet mMagDataSet = new MagDataSet();
        /// <summary>
        /// Floating, centred detail window. At most one exists at a time: opening a new one or
        /// selecting any tree node closes the current one.
        /// </summary>
        private FormRecordDetail mFormRecordDetailSingle = null;
        private DataShowType mDataShowType;
        /// <summary>
        /// Last record id passed through updateImage.
        /// </summary>
        private int mCurSelectedRecordId;
        /// <summary>
        /// One-shot timer used to make the initial tree selection shortly after construction.
        /// </summary>
        private Timer mDelayTimer;
        private FormFilter mFormFilter;
        private FormDataList mFormDataList;
        private FormGraph mFormGraph;
        private FormRecordDetail mFormRecordDetail;

        public FormHome()
        {
            InitializeComponent();

            // The designer sets DrawMode to OwnerDrawText, so node text only appears through this
            // handler.
            treeViewDevice.DrawNode += new DrawTreeNodeEventHandler(treeView_DrawNode);

            // The filter view calls updateDataSet when the filter changes.
            mFormFilter = new FormFilter(updateDataSet);
            mFormFilter.Dock = DockStyle.Fill;
            mFormFilter.Parent = panelFilter;
            // List and graph share panelContent; setDataShowType decides which of them is visible.
            mFormDataList = new FormDataList(updateImage, updateDataSet, openOrCloseRecordDetailForm);
            mFormDataList.Dock = DockStyle.Fill;
            mFormDataList.Parent = panelContent;
            mFormGraph = new FormGraph(updateImage, openOrCloseRecordDetailForm);
            mFormGraph.Dock = DockStyle.Fill;
            mFormGraph.Parent = panelContent;
            // A Form can only be placed inside a panel when TopLevel is false, so that property is
            // set before Parent is assigned.
            mFormRecordDetail = new FormRecordDetail();
            mFormRecordDetail.Dock = DockStyle.Fill;
            mFormRecordDetail.TopLevel = false;
            mFormRecordDetail.FormBorderStyle = FormBorderStyle.None;
            mFormRecordDetail.Show();
            mFormRecordDetail.Parent = panelRecordDetail;
            // Attaching both views lets each MagDataSet update reach the list and the graph.
            mMagDataSet.attach(mFormDataList);
            mMagDataSet.attach(mFormGraph);
            
            // delay timer
            initTimer(ref mDelayTimer, 300);
        }

        /// <summary>
        /// Matches the OpenOrCloseRecordDetailForm delegate and is handed to the list and graph
        /// forms.
        /// </summary>
        private void openOrCloseRecordDetailForm(bool isOpen, int recordId)
        {
            if (isOpen)
            {
                // open
                openRecordDetailForm(recordId);
            }
            else
            {
                // close
                closeRecordDetailForm();
            }
        }

        private void openRecordDetailForm(int recordId)
        {
            // A fresh detail form is created for every open, and the one open before is closed, so
            // closeRecordDetailForm reaches every window.
            closeRecordDetailForm();
            mFormRecordDetailSingle = new FormRecordDetail();
            // The record image is loaded with roi id -1 before the window is shown.
            mFormRecordDetailSingle.updateImage(recordId, -1);
            mFormRecordDetailSingle.StartPosition = FormStartPosition.CenterScreen;
            mFormRecordDetailSingle.reorderUis();
            mFormRecordDetailSingle.Show();
        }

        /// <summary>
        /// Can be called repeatedly; the field is nulled after Close so a second call does nothing.
        /// </summary>
        private void closeRecordDetailForm()
        {
            if (mFormRecordDetailSingle != null)
            {
                mFormRecordDetailSingle.Close();
                mFormRecordDetailSingle = null;
            }
        }

        public enum DataShowType
        {
            List,
            Chart,
        }

        /// <summary>
        /// Callback signatures that match updateImage, updateDataSet and
        /// openOrCloseRecordDetailForm, which the child forms receive.
        /// </summary>
        public delegate void UpdateDataViewCallback();
        public delegate void UpdateImageCallback(int recordId, int roiId);
        public delegate void UpdateDataSetCallback(bool updateTreeNodes);
        public delegate void OpenOrCloseRecordDetailForm(bool isOpen, int recordId);

        /// <summary>
        /// Draws only the text area. Both branches fill e.Bounds and draw the node text centred in
        /// the form's ForeColor; they differ only in the fill colour, which is the configured node
        /// colour when the node is selected and the tree background otherwise.
        /// </summary>
        private void treeView_DrawNode(object sender, DrawTreeNodeEventArgs e)  
        {
            // Nodes inside collapsed parents are skipped.
            if (!e.Node.IsVisible) 
            {
                return;
            }

            Graphics g = e.Graphics;
            // 如果节点选中
            if ((e.State & TreeNodeStates.Selected) != 0)
            {
                using (SolidBrush brush = new SolidBrush(ThermoMaster.Config.FormHome.NODE_BG_COLOR))
                {
                    g.FillRectangle(brush, e.Bounds);
                }
                TextRenderer.DrawText(g, e.Node.Text, treeViewDevice.Font, e.Bounds, this.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            else
            {
                // 如果节点没有选中
                using (SolidBrush brush = new SolidBrush(treeViewDevice.BackColor))
                {
                    g.FillRectangle(brush, e.Bounds);
                }
                TextRenderer.DrawText(g, e.Node.Text, treeViewDevice.Font, e.Bounds, this.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        /// <summary>
        /// Keeps the record id and forwards both ids to the embedded detail form.
        /// </summary>
        private void updateImage(int recordId, int roiId)
        {
            mCurSelectedRecordId = recordId;
            mFormRecordDetail.updateImage(recordId, roiId);
        }

        private void updateDataSet(bool updateTreeNodes)
        {
            // The data set is refreshed in every case; the tree is rebuilt only on request.
            mMagDataSet.update();

            if (updateTreeNodes)
            {
                // 更新树的选中状态
                statTreeExpanded();
                loadDataAndinitTreeView();
            }
        }

        private void updateEmptyDataSet()
        {
            // Called when a device node is selected, since no preset is chosen yet.
            mMagDataSet.updateEmpty();
        }

        // 更改界面显示
        public void setDataShowType(DataShowType type)
        {
            // A value other than List or Chart is stored but leaves both views as they were.
            mDataShowType = type;
            if (type == DataShowType.List)
            {
                mFormDataList.Show();
                mFormGraph.Hide();
            }
            else if (type == DataShowType.Chart)
            {
                mFormDataList.Hide();
                mFormGraph.Show();
            }
        }

        // 初始化计时器
        private void initTimer(ref Timer timer, int ms)
        {
            // Passed by ref so the new timer ends up in the caller's field, which timerEvent
            // compares against sender.
            timer = new Timer();
            timer.Interval = ms;
            timer.Tick += new EventHandler(timerEvent);
            timer.Start();
        }

        private void timerEvent(object sender, EventArgs e)
        {
            if (sender == mDelayTimer)
            {
                // Stopped on the first tick, so the initial selection runs only once.
                mDelayTimer.Stop();

                // 先看看预置号是否存在 If
                bool exist = false;
                // Device nodes whose Tag equals Global.gInitialSelDeviceId get their first preset
                // selected, or the device itself when it has no presets. Example: id 5 with
                // presets A and B selects A.
                foreach (TreeNode node in treeViewDevice.Nodes)
                {
                    // equal
                    if (Convert.ToInt32(node.Tag) == Global.gInitialSelDeviceId)
                    {
                        if (node.Nodes.Count > 0)
                        {
                            // 选择该结点的字结点
                            treeViewDevice.SelectedNode = node.Nodes[0];
                        }
                        else
                        {
                            // 否则只选择该结点
                            treeViewDevice.SelectedNode = node;
                        }
                        exist = true;
                    }
                }
                
                // Else
                if (!exist && treeViewDevice.Nodes.Count > 0)
                {
                    TreeNode firstNode = treeViewDevice.Nodes[0];
                    if (firstNode.Nodes.Count > 0)
                    {
                        treeViewDevice.SelectedNode = firstNode.Nodes[0];
                    }
                    else
                    {
                        treeViewDevice.SelectedNode = firstNode;
                    }
                }
            }
        }

        private void FormHome_Load(object sender, EventArgs e)
        {
            // The tree is built before the panel layout is applied.
            loadDataAndinitTreeView();

            // 根据面板样式进行UI的排布
            if (Global.gPanelStyle == (int)Const.PanelType.List)
            {
                panelTree.Hide();
                panelRecordDetail.Dock = DockStyle.Right;
                panelFilter.Dock = DockStyle.Top;
                panelContent.Dock = DockStyle.Fill;
            }
            else if (Global.gPanelStyle == (int)Const.PanelType.Graph)
            {
                panelTree.Hide();
                panelRecordDetail.Hide();
                panelFilter.Dock = DockStyle.Top;
                panelContent.Dock = DockStyle.Fill;
            }
        }

        private void loadDataAndinitTreeView()
        {
            // -1 marks a missing level. Example: the third ROI under the second preset of the
            // first device is saved as (0, 1, 2).
            int idx1 = -1, idx2 = -1, idx3 = -1;

            // 记录刷新之前的位置
            TreeNode node = treeViewDevice.SelectedNode;
            if (node != null)
            {
                if (node.Level == 0)
                {
                    idx1 = node.Index;
                }
                else if (node.Level == 1)
                {
                    idx1 = node.Parent.Index;
                    idx2 = node.Index;
                }
                else if (node.Level == 2)
                {
                    idx1 = node.Parent.Parent.Index;
                    idx2 = node.Parent.Index;
                    idx3 = node.Index;
                }
            }

            // Cleared before querying, so a null or empty device list leaves an empty tree and
            // skips selection and expansion restore.
            treeViewDevice.Nodes.Clear();
            List<DbDevice> devices = Global.gRecordDb.queryDevicesWhichStatusIsNormal();
            if (devices == null || devices.Count == 0)
            {
                return;
            }

            foreach (DbDevice device in devices)
            {
                TreeNode devNode = new TreeNode(device.Name);
                devNode.Tag = device.Id;
                treeViewDevice.Nodes.Add(devNode);

                // 加载所有预置点配置
                List<DbPreset> presets = Global.gRecordDb.qureyPresetsWhichStatusIsNormal(device.Id);
                // A device with a null preset list keeps its node but gets no children.
                if (presets == null)
                {
                    continue;
                }
                foreach (DbPreset preset in presets)
                {
                    TreeNode presetNode = new TreeNode(preset.Name);
                    presetNode.Tag = preset.Id;
                    devNode.Nodes.Add(presetNode);

                    // 加载Roi名
                    List<string> roiNames = Global.gRecordDb.queryDistinctRoiNames(device.Id, preset.Id);
                    foreach (string roiName in roiNames)
                    {
                        TreeNode roiNode = new TreeNode(roiName);
                        // ROI nodes carry their name string in Tag, while device and preset nodes
                        // carry ids; AfterSelect and menuDelete cast Tag accordingly.
                        roiNode.Tag = roiName;

                        presetNode.Nodes.Add(roiNode);
                    }
                }
            }

            // 恢复之前选中设备
            restoreSelected(idx1, idx2, idx3);

            // 恢复树型面板展开状态
            restoreExpanded();
        }

        /// <summary>
        /// Matches nodes by position, not id, so when the device or preset order changes after a
        /// rebuild, a different node can be selected. The walk stops at the first level whose index
        /// is -1. Setting SelectedNode raises AfterSelect.
        /// </summary>
        private void restoreSelected(int idx1, int idx2, int idx3)
        {
            if (treeViewDevice.Nodes.Count <= 0)
            {
                return;
            }

            foreach (TreeNode dev in treeViewDevice.Nodes)
            {
                if (dev.Index == idx1)
                {
                    if (idx2 == -1 && idx3 == -1)
                    {
                        treeViewDevice.SelectedNode = dev;
                        break;
                    }
                    else
                    {
                        foreach (TreeNode preset in dev.Nodes)
                        {
                            if (preset.Index == idx2)
                            {
                                if (idx3 == -1)
                                {
                                    // Selecte preset node
                                    treeViewDevice.SelectedNode = preset;
                                    break;
                                }
                                else
                                {
                                    foreach (TreeNode roiName in preset.Nodes)
                                    {
                                        if (roiName.Index == idx3)
                                        {
                                            // select Roi name node
                                            treeViewDevice.SelectedNode = roiName;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void treeViewDevice_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode selectedNode = treeViewDevice.SelectedNode;
            if (selectedNode == null)
            {
                return;
            }

            // A device node resets the preset and ROI and clears the data set instead of querying.
            if (selectedNode.Level == 0)
            {
                // level 0
                Global.gCurrentSelect.DeviceId = Convert.ToInt32(selectedNode.Tag);
                Global.gCurrentSelect.PresetId = -1;
                Global.gCurrentSelect.RoiName = null;

                updateEmptyDataSet();
                mFormDataList.roiSelChanged();
                mFormGraph.roiSelChanged();
            }
            else if (selectedNode.Level == 1)
            {
                // level 1
                TreeNode devNode = selectedNode.Parent;
                if (devNode == null)
                {
                    return;
                }
                int deviceId = Convert.ToInt32(devNode.Tag);
                int presetId = Convert.ToInt32(selectedNode.Tag);
                // The ROI is cleared before comparing, so going back from a ROI to its preset only
                // changes the ROI filter.
                Global.gCurrentSelect.RoiName = null;

                // 设备、预置点均没有变化，不需要更新数据
                if (deviceId != Global.gCurrentSelect.DeviceId || presetId != Global.gCurrentSelect.PresetId)
                {
                    Global.gCurrentSelect.DeviceId = deviceId;
                    Global.gCurrentSelect.PresetId = presetId;

                    updateDataSet(false);
                }
                mFormDataList.roiSelChanged();
                mFormGraph.roiSelChanged();
            }
            else if (selectedNode.Level == 2)
            {
                // level 2
                TreeNode presetNode = selectedNode.Parent;
                if (presetNode == null)
                {
                    return;
                }
                TreeNode devNode = presetNode.Parent;
                if (devNode == null)
                {
                    return;
                }
                int deviceId = Convert.ToInt32(devNode.Tag);
                int presetId = Convert.ToInt32(presetNode.Tag);
                Global.gCurrentSelect.RoiName = Convert.ToString(selectedNode.Tag);

                // 设备、预置点均没有变化，不需要更新数据
                if (deviceId != Global.gCurrentSelect.DeviceId || presetId != Global.gCurrentSelect.PresetId)
                {
                    Global.gCurrentSelect.DeviceId = deviceId;
                    Global.gCurrentSelect.PresetId = presetId;

                    updateDataSet(false);
                }
                mFormDataList.roiSelChanged();
                mFormGraph.roiSelChanged();
            }

            // 选择关闭记录结果显示界面
            closeRecordDetailForm();
        }

        private void afterSelectedRoiChanged()
        {
        }

        private TreeNode getMousePointNode()
        {
            // MousePosition is in screen coordinates and has to be converted to tree client
            // coordinates; GetNodeAt returns null over empty space.
            Point p = treeViewDevice.PointToClient(Control.MousePosition); // 获取鼠标位置
            TreeNode currNode = treeViewDevice.GetNodeAt(p);

            return currNode;
        }

        private void menuDelete_Click(object sender, EventArgs e)
        {
            // The user confirms before anything changes.
            if (!Util.queryUserDeleteOrNot(Global.gLocalRes.GetString("areYouSureToDeleteSelectedItems")))
            {
                return;
            }

            // For a right-click this is the node under the cursor, since treeViewDevice_MouseDown
            // selects it first.
            TreeNode node = treeViewDevice.SelectedNode;
            if (node != null)
            {
                var transAction = Global.gRecordDb.beginTransAction();
                // 更新后续引用计数
                try
                {
                    if (node.Level == 0)
                    {
                        Global.gRecordDb.deleteDeviceAndRelated((int)node.Tag);
                    }
                    else if (node.Level == 1)
                    {
                        Global.gRecordDb.deletePresetAndRelated((int)node.Tag);
                    }
                    else if (node.Level == 2)
                    {
                        // ROI data is addressed by the parent preset id and the ROI name from Tag.
                        Global.gRecordDb.deleteRoiRelatedExceptRoi((int)node.Parent.Tag, (string)node.Tag);
                        Global.gRecordDb.deleteRoiWhenRefCountIsZeroAndStatusIsNonNomal();
                    }
                }
                catch (Exception ex)
                {
                    // On failure the transaction is rolled back and the method returns with the
                    // tree unchanged.
                    Global.gRecordDb.rollback(transAction);
                    MessageBox.Show(Global.gLocalRes.GetString("failToDeleteDbData") + "(" + ex.Message + ")");
                    return;
                }
                Global.gRecordDb.commit(transAction);

                // The node is removed only after a successful commit, and the views are then
                // refreshed.
                node.Remove();
                updateDataSet(false);
                mFormDataList.roiSelChanged();
                mFormGraph.roiSelChanged();
            }
        }

        private void menuDeleteAll_Click(object sender, EventArgs e)
        {
            if (!Util.queryUserDeleteOrNot(Global.gLocalRes.GetString("areYouSureToDeleteAllItems")))
            {
                return;
            }

            var transAction = Global.gRecordDb.beginTransAction();
            // Every device is deleted inside one transaction, from the last node to the first; the
            // first failure rolls all of them back.
            for (int i = treeViewDevice.Nodes.Count - 1; i != -1; i--)
            {
                TreeNode node = treeViewDevice.Nodes[i];
                if (node != null && node.Tag != null && node.Level == 0)
                {
                    try
                    {
                        Global.gRecordDb.deleteDeviceAndRelated((int)node.Tag);
                    }
                    catch (Exception ex)
                    {
                        Global.gRecordDb.rollback(transAction);
                        MessageBox.Show(Global.gLocalRes.GetString("failToDeleteDbData") + "(" + ex.Message + ")");
                        return;
                    }
                }
            }

            Global.gRecordDb.commit(transAction);
            // The tree is cleared only after the commit succeeds.
            treeViewDevice.Nodes.Clear();
            updateDataSet(false);
            mFormDataList.roiSelChanged();
            mFormGraph.roiSelChanged();
        }

        /// <summary>
        /// Every device node is expanded; a preset node is expanded only when its id was captured
        /// by statTreeExpanded. Matching by id keeps the state when the order changes.
        /// </summary>
        private void restoreExpanded()
        {
            // 必须先展开一级结点，再展开二级结点，否则设置不成功
            foreach (TreeNode lelvel1 in treeViewDevice.Nodes)
            {
                lelvel1.Expand();

                foreach (TreeNode level2 in lelvel1.Nodes)
                {
                    if (mTreeExpandedLevel2.Contains((int)level2.Tag))
                    {
                        level2.Expand();
                    }
                }
            }
        }

        /// <summary>
        /// Records expansion by Tag id rather than by index, so restoreExpanded can match nodes
        /// after a rebuild.
        /// </summary>
        private void statTreeExpanded()
        {
            mTreeExpandedLevel1.Clear();
            mTreeExpandedLevel2.Clear();

            foreach (TreeNode lelvel1 in treeViewDevice.Nodes)
            {
                if (lelvel1.IsExpanded)
                {
                    mTreeExpandedLevel1.Add((int)lelvel1.Tag);
                }
                foreach (TreeNode level2 in lelvel1.Nodes)
                {
                    if (level2.IsExpanded)
                    {
                        mTreeExpandedLevel2.Add((int)level2.Tag);
                    }
                }
            }
        }

        private void menuRefresh_Click(object sender, EventArgs e)
        {
            // A manual refresh also rebuilds the tree and keeps its selection and expansion.
            updateDataSet(true);
        }

        private void treeViewDevice_MouseDown(object sender, MouseEventArgs e)
        {
            // A right-click selects the node under the cursor, which also raises AfterSelect, so
            // Delete acts on what was clicked. Over empty space Delete is disabled.
            if (e.Button == MouseButtons.Right)
            {
                TreeNode node = getMousePointNode();
                if (node == null)
                {
                    menuDelete.Enabled = false;
                }
                else
                {
                    treeViewDevice.SelectedNode = node;
                    menuDelete.Enabled = true;
                }
                
                // Delete-all is offered only while at least one device node exists.
                menuDeleteAll.Enabled = treeViewDevice.Nodes.Count > 0;
            }
        }
    }
}
