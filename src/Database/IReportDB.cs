using System.Data.Common;
using static ThermoMaster.Database.DbType;

namespace ThermoMaster.Database
{
    /// <summary>
    /// The program's own store of report fields, one ReportSection per record id.
    /// </summary>
    interface IReportDB
    {
        bool open(string path, int version, string user, string password);

        DbTransaction beginTransAction();
        void commit(DbTransaction transaction);
        void rollback(DbTransaction transaction);

        ReportSection queryReport1Content(int recordId);
        bool isRport1ContentExist(int recordId);
        void insertReport1Content(int recordId, ReportSection section);
        void updateReport1Content(int recordId, ReportSection section);
    }
}
