using System.Data.Common;
using static ThermoMaster.Database.DbType;

namespace ThermoMaster.Database
{
    // SKELETON: to be completed.
    class ReportDbSqliteImpl : IReportDB
    {
        public bool open(string path, int version, string user, string password) { return true; }
        public DbTransaction beginTransAction() { return null; }
        public void commit(DbTransaction transaction) { }
        public void rollback(DbTransaction transaction) { }
        public ReportSection queryReport1Content(int recordId) { return null; }
        public bool isRport1ContentExist(int recordId) { return false; }
        public void insertReport1Content(int recordId, ReportSection section) { }
        public void updateReport1Content(int recordId, ReportSection section) { }
    }
}
