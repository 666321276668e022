using Microsoft.Office.Interop.Word;
using static ThermoMaster.Database.DbType;

namespace ThermoMaster
{
    // SKELETON: to be completed.
    partial class Report
    {
        void fillBookMark(Document doc, string name, string text) { }
        void fillRoiInfo(Document doc, DbRecord record) { }
        void addImage(Document doc, string bookmark, string path) { }
    }
}
