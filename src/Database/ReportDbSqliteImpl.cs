/*
 * Stores and reads report fields keyed by record id through its own SqliteOperator, so its
 * connection is separate from the record store's and its transactions never cover record-store
 * statements. Reads map a row to a ReportSection by column name. Writes bind the record id and
 * fifteen fields from one shared array.
 */
using System;
using System.Data.Common;
using ThermoMaster.Database.Operator;
using static ThermoMaster.Database.DbType;

namespace ThermoMaster.Database
{
    /// <summary>
    /// The report store over SQLite: one row of report fields per record id.
    /// </summary>
    class ReportDbSqliteImpl : IReportDB
    {
        private SqliteOperator mOperator = new SqliteOperator();

        public bool open(string path, int version, string user, string password)
        {
            // The schema script runs on every open, and any failure returns false with the
            // connection closed.
            return mOperator.open(path, "ThermoMaster.Database.ReportSchema.sql");
        }

        public DbTransaction beginTransAction()
        {
            return mOperator.beginTransaction();
        }

        public void commit(DbTransaction transaction)
        {
            mOperator.commit(transaction);
        }

        public void rollback(DbTransaction transaction)
        {
            mOperator.rollback(transaction);
        }

        // null when the record has no saved report.
        public ReportSection queryReport1Content(int recordId)
        {
            return mOperator.queryOne($"SELECT * FROM {REPORT1_TBL} WHERE {RECORD_ID_COL} = @p0", readSection, recordId);
        }

        public bool isRport1ContentExist(int recordId)
        {
            // COUNT(*) turns a missing report into 0 instead of no row, so there is always a
            // number to compare.
            return Convert.ToInt32(mOperator.queryScalar($"SELECT COUNT(*) FROM {REPORT1_TBL} WHERE {RECORD_ID_COL} = @p0", recordId)) > 0;
        }

        public void insertReport1Content(int recordId, ReportSection section)
        {
            mOperator.execute($"INSERT INTO {REPORT1_TBL} ({RECORD_ID_COL}, {TITLE_COL}, {COMPANY_COL}, {DEVTYPE_COL}, {DEVNAME_COL}, " +
                              $"{INSTRUMENT_COL}, {PART_COL}, {CAPTURE_TIME_COL}, {DISTANCE_COL}, {ENVTEMP_COL}, {RH_COL}, {FAULT_DESCRIPTION_COL}, " +
                              $"{FAULT_HANDLING_COL}, {OPERATOR_COL}, {REPORTER_COL}, {REPORT_TIME_COL}) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15)",
                              args(recordId, section));
        }

        public void updateReport1Content(int recordId, ReportSection section)
        {
            // WHERE uses @p0, so the array from args fits both statements unchanged. If the record
            // has no report row, nothing changes and no error is raised, because the changed-row
            // count is discarded; isRport1ContentExist is what tells insert from update.
            mOperator.execute($"UPDATE {REPORT1_TBL} SET {TITLE_COL} = @p1, {COMPANY_COL} = @p2, {DEVTYPE_COL} = @p3, {DEVNAME_COL} = @p4, " +
                              $"{INSTRUMENT_COL} = @p5, {PART_COL} = @p6, {CAPTURE_TIME_COL} = @p7, {DISTANCE_COL} = @p8, {ENVTEMP_COL} = @p9, " +
                              $"{RH_COL} = @p10, {FAULT_DESCRIPTION_COL} = @p11, {FAULT_HANDLING_COL} = @p12, {OPERATOR_COL} = @p13, " +
                              $"{REPORTER_COL} = @p14, {REPORT_TIME_COL} = @p15 WHERE {RECORD_ID_COL} = @p0", args(recordId, section));
        }

        // @p0 is the record id, @p1... the fields in table order.
        private static object[] args(int recordId, ReportSection s)
        {
            // insert and update both bind this array, so a new field must be appended here and
            // given its next @pN in both statements.
            return new object[] { recordId, s.Title, s.Company, s.DevType, s.DevName, s.Instrument, s.Part, s.CaptureTime,
                                  s.Distance, s.EnvTemp, s.RH, s.FaultDescription, s.FaultHandling, s.Operator, s.Reporter, s.ReportTime };
        }

        /// <summary>
        /// Every field is read as text, CaptureTime included, and a NULL or non-text column becomes
        /// null; the record id is not read back.
        /// </summary>
        private static ReportSection readSection(DbDataReader r)
        {
            ReportSection s = new ReportSection();
            s.Title = r[TITLE_COL] as string;
            s.Company = r[COMPANY_COL] as string;
            s.DevType = r[DEVTYPE_COL] as string;
            s.DevName = r[DEVNAME_COL] as string;
            s.Instrument = r[INSTRUMENT_COL] as string;
            s.Part = r[PART_COL] as string;
            s.CaptureTime = r[CAPTURE_TIME_COL] as string;
            s.Distance = r[DISTANCE_COL] as string;
            s.EnvTemp = r[ENVTEMP_COL] as string;
            s.RH = r[RH_COL] as string;
            s.FaultDescription = r[FAULT_DESCRIPTION_COL] as string;
            s.FaultHandling = r[FAULT_HANDLING_COL] as string;
            s.Operator = r[OPERATOR_COL] as string;
            s.Reporter = r[REPORTER_COL] as string;
            s.ReportTime = r[REPORT_TIME_COL] as string;
            return s;
        }
    }
}
