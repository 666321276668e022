using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace ThermoMaster
{
    // SKELETON: to be completed.
    public partial class FormDataList : UserControl, IDataSetObserver
    {
        public FormDataList(FormHome.UpdateImageCallback updateImage, FormHome.UpdateDataSetCallback updateDataSet, FormHome.OpenOrCloseRecordDetailForm openOrClose) { }
        void IDataSetObserver.update(DataTable dataTable, List<int> rowRecordIds, List<string> colRoiNames, bool isColumnEnough) { }
        public void roiSelChanged() { }
    }
}
