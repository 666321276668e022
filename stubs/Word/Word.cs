// Stand-in for Word's automation interface (Word is a host program that is not available here).
// SKELETON: to be completed.
namespace Microsoft.Office.Interop.Word
{
    public class Application
    {
        public bool Visible { get; set; }
        public Documents Documents { get; } = new Documents();
        public void Quit() { }
    }

    public class Documents
    {
        public Document Add(object Template = null) { return new Document(); }
    }

    public class Document
    {
        public void SaveAs(object FileName = null) { }
        public void Close() { }
    }
}
