/*
 * Turns each record-store query into a parameterized SQLite statement run by one SqliteOperator,
 * and maps each result row to an entity through a read method. Values are bound as @pN, numbered
 * from zero in the order they are passed, while table and column names are spliced in from DbType
 * constants. queryRecords and queryRecordCount share recordFilter, which adds its values first so
 * the paging values can follow. Deletes run on whatever transaction the operator has open.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using ThermoMaster.Database.Operator;
using ThermoMaster.Entity;
using static ThermoMaster.Database.DbType;

namespace ThermoMaster.Database
{
    /// <summary>
    /// The record store over SQLite. Captures are filtered by whole days, and "index" and
    /// "order" are quoted because they are SQL keywords.
    /// </summary>
    class RecordDbSqliteImpl : IRecordDB
    {
        /// <summary>
        /// Fixed-width and year first, so for text in this same format, string order equals time
        /// order.
        /// </summary>
        private const string TIME_FORMAT = "yyyy-MM-dd HH:mm:ss";

        private SqliteOperator mOperator = new SqliteOperator();

        public bool open(string path, int version, string user, string password)
        {
            // The schema script runs on every open, also against an existing file, and any failure
            // in it returns false with the connection closed.
            return mOperator.open(path, "ThermoMaster.Database.RecordSchema.sql");
        }

        public void close()
        {
            // Queries after this need a new open, because the operator has dropped its connection.
            mOperator.close();
        }

        public string queryStorageDataDir()
        {
            return querySetting("data_dir");
        }

        public string queryStorageLocalDir()
        {
            return querySetting("local_dir");
        }

        public string queryStorageRootDir()
        {
            return querySetting("root_dir");
        }

        public string getDbVersion()
        {
            return querySetting("db_version");
        }

        // "" when the setting is absent.
        private string querySetting(string name)
        {
            // A value stored as something other than text also comes back as "".
            object value = mOperator.queryScalar($"SELECT {VALUE_COL} FROM {SETTING_TBL} WHERE {NAME_COL} = @p0", name);
            return value as string ?? "";
        }

        public List<DbDevice> queryDevicesWhichStatusIsNormal()
        {
            // STATUS_NORMAL is bound as a value, not spliced in; ordering by id keeps the list the
            // same between calls.
            return mOperator.query($"SELECT * FROM {DEVICE_TBL} WHERE {STATUS_COL} = @p0 ORDER BY {ID_COL}",
                                   readDevice, STATUS_NORMAL);
        }

        public List<DbPreset> qureyPresetsWhichStatusIsNormal(int deviceId)
        {
            // Presets with equal order fall back to id, so they keep a fixed sequence.
            return mOperator.query($"SELECT * FROM {PRESET_TBL} WHERE {DEVICE_ID_COL} = @p0 AND {STATUS_COL} = @p1 ORDER BY \"{ORDER_COL}\", {ID_COL}",
                                   readPreset, deviceId, STATUS_NORMAL);
        }

        public DbDevice queryDevice(int deviceId)
        {
            return mOperator.queryOne($"SELECT * FROM {DEVICE_TBL} WHERE {ID_COL} = @p0", readDevice, deviceId);
        }

        public DbPreset queryPreset(int presetId)
        {
            return mOperator.queryOne($"SELECT * FROM {PRESET_TBL} WHERE {ID_COL} = @p0", readPreset, presetId);
        }

        public DbRecord queryRecord(int recordId)
        {
            return mOperator.queryOne($"SELECT * FROM {RECORD_TBL} WHERE {ID_COL} = @p0", readRecord, recordId);
        }

        public List<DbRecord> queryRecords(int deviceId, int presetId, FilterPara filterPara, bool descending, int offset, int count)
        {
            List<object> args = new List<object>();
            string where = recordFilter(deviceId, presetId, filterPara, args);
            // recordFilter has used @p0 to @p4, or up to @p5 with an alarm level, so count and
            // offset are appended last and numbered from the list length: 7 values give LIMIT @p5
            // OFFSET @p6, and 8 give @p6 and @p7.
            args.Add(count);
            args.Add(offset);
            // The ascending id tie-break gives a fixed order when captures share a time, so paging
            // neither repeats nor skips rows; for example, 45 matches at 20 per page use offsets
            // 0, 20 and 40, and the last page holds 5.
            return mOperator.query($"SELECT * FROM {RECORD_TBL} WHERE {where} ORDER BY {TIME_COL} {(descending ? "DESC" : "ASC")}, {ID_COL} LIMIT @p{args.Count - 2} OFFSET @p{args.Count - 1}",
                                   readRecord, args.ToArray());
        }

        public int queryRecordCount(int deviceId, int presetId, FilterPara filterPara)
        {
            List<object> args = new List<object>();
            string where = recordFilter(deviceId, presetId, filterPara, args);
            // The COUNT(*) result is converted to int.
            return Convert.ToInt32(mOperator.queryScalar($"SELECT COUNT(*) FROM {RECORD_TBL} WHERE {where}", args.ToArray()));
        }

        /// <summary>
        /// Normal captures of the camera and preset from the start of the begin day to the end of
        /// the end day, at one alarm level or all (-1). Times compare as the stored text.
        /// </summary>
        private string recordFilter(int deviceId, int presetId, FilterPara filterPara, List<object> args)
        {
            // The order of these Add calls fixes the @p numbers used in the where text below.
            args.Add(deviceId);
            args.Add(presetId);
            args.Add(STATUS_NORMAL);
            // Date drops the time of day: a begin time of 14:30 becomes 00:00:00 of that day.
            args.Add(filterPara.beginTime.Date.ToString(TIME_FORMAT));
            // The upper bound is exclusive and set to 00:00:00 of the day after the end day, so
            // captures up to 23:59:59 on the end day are kept; begin and end on the same day cover
            // exactly that day.
            args.Add(filterPara.endTime.Date.AddDays(1).ToString(TIME_FORMAT));
            string where = $"{DEVICE_ID_COL} = @p0 AND {PRESET_ID_COL} = @p1 AND {STATUS_COL} = @p2 AND {TIME_COL} >= @p3 AND {TIME_COL} < @p4";
            // Any level other than -1 adds a sixth value, bound as @p5 because exactly five values
            // come before it; a filter value added above must renumber this.
            if (filterPara.alarmLevel != -1)
            {
                args.Add(filterPara.alarmLevel);
                where += $" AND {ALARM_LEVEL_COL} = @p5";
            }
            return where;
        }

        // Names of the ROIs that have temperatures in this preset, in order of their first ROI id.
        public List<string> queryDistinctRoiNames(int deviceId, int presetId)
        {
            // Several ROI rows can share a name, and grouping folds them into one entry. Because
            // of the inner join, only ROIs that have temperature rows in the preset appear.
            return mOperator.query($"SELECT r.{NAME_COL} FROM {TEMPERATURE_TBL} t JOIN {ROI_TBL} r ON r.{ID_COL} = t.{ROI_ID_COL} " +
                                   $"WHERE t.{DEVICE_ID_COL} = @p0 AND t.{PRESET_ID_COL} = @p1 GROUP BY r.{NAME_COL} ORDER BY MIN(r.{ID_COL})",
                                   r => r[0] as string, deviceId, presetId);
        }

        public List<DbTemperature> queryTemperatures(int recordId)
        {
            // Ordering by id lists one capture's temperatures in the same sequence on every read.
            return mOperator.query($"SELECT * FROM {TEMPERATURE_TBL} WHERE {RECORD_ID_COL} = @p0 ORDER BY {ID_COL}",
                                   readTemperature, recordId);
        }

        public DbRoi queryRoi(int roiId)
        {
            return mOperator.queryOne($"SELECT * FROM {ROI_TBL} WHERE {ID_COL} = @p0", readRoi, roiId);
        }

        // null when the ROI is missing, so MagDataSet finds no column for it.
        public string queryRoiName(int roiId)
        {
            return mOperator.queryScalar($"SELECT {NAME_COL} FROM {ROI_TBL} WHERE {ID_COL} = @p0", roiId) as string;
        }

        public DbTransaction beginTransAction()
        {
            // Commands created while this transaction is open join it; commit or rollback clears
            // it, and statements then run on their own again.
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

        public void deleteDeviceAndRelated(int deviceId)
        {
            // Children go first: temperatures, captures, ROIs, presets, then the camera. These are
            // five separate statements, and they succeed or fail together only inside a
            // transaction the caller has begun.
            mOperator.execute($"DELETE FROM {TEMPERATURE_TBL} WHERE {DEVICE_ID_COL} = @p0", deviceId);
            mOperator.execute($"DELETE FROM {RECORD_TBL} WHERE {DEVICE_ID_COL} = @p0", deviceId);
            mOperator.execute($"DELETE FROM {ROI_TBL} WHERE {DEVICE_ID_COL} = @p0", deviceId);
            mOperator.execute($"DELETE FROM {PRESET_TBL} WHERE {DEVICE_ID_COL} = @p0", deviceId);
            mOperator.execute($"DELETE FROM {DEVICE_TBL} WHERE {ID_COL} = @p0", deviceId);
        }

        public void deletePresetAndRelated(int presetId)
        {
            // Same child-first order, limited to one preset; the camera row stays.
            mOperator.execute($"DELETE FROM {TEMPERATURE_TBL} WHERE {PRESET_ID_COL} = @p0", presetId);
            mOperator.execute($"DELETE FROM {RECORD_TBL} WHERE {PRESET_ID_COL} = @p0", presetId);
            mOperator.execute($"DELETE FROM {ROI_TBL} WHERE {PRESET_ID_COL} = @p0", presetId);
            mOperator.execute($"DELETE FROM {PRESET_TBL} WHERE {ID_COL} = @p0", presetId);
        }

        /// <summary>
        /// Removes the temperatures of the preset's ROIs of that name and lowers each ROI's
        /// ref_count by the rows removed; the ROI rows stay.
        /// </summary>
        public void deleteRoiRelatedExceptRoi(int presetId, string roiName)
        {
            // This must run before the DELETE below, because the subquery counts each ROI's
            // temperature rows while they still exist. For example, an ROI with ref_count 5 and 3
            // temperature rows ends at 2; run afterwards, it would subtract 0.
            mOperator.execute($"UPDATE {ROI_TBL} SET {REF_COUNT_COL} = {REF_COUNT_COL} - " +
                              $"(SELECT COUNT(*) FROM {TEMPERATURE_TBL} t WHERE t.{ROI_ID_COL} = {ROI_TBL}.{ID_COL}) " +
                              $"WHERE {PRESET_ID_COL} = @p0 AND {NAME_COL} = @p1", presetId, roiName);
            // Selects ROIs by the same preset and name as the update, so the rows removed are the
            // ones just subtracted.
            mOperator.execute($"DELETE FROM {TEMPERATURE_TBL} WHERE {ROI_ID_COL} IN " +
                              $"(SELECT {ID_COL} FROM {ROI_TBL} WHERE {PRESET_ID_COL} = @p0 AND {NAME_COL} = @p1)", presetId, roiName);
        }

        public void deleteRoiWhenRefCountIsZeroAndStatusIsNonNomal()
        {
            // After deleteRoiRelatedExceptRoi, a non-normal ROI whose count has fallen to zero or
            // below is removed here, while a normal ROI stays whatever its count.
            mOperator.execute($"DELETE FROM {ROI_TBL} WHERE {REF_COUNT_COL} <= 0 AND {STATUS_COL} != @p0", STATUS_NORMAL);
        }

        /// <summary>
        /// Each read method maps a row by column name, so column order does not matter; integer
        /// columns read NULL as 0, and text columns read NULL or non-text as null.
        /// </summary>
        private static DbDevice readDevice(DbDataReader r)
        {
            DbDevice device = new DbDevice();
            device.Id = SqliteOperator.toInt(r[ID_COL]);
            device.Status = SqliteOperator.toInt(r[STATUS_COL]);
            device.SerialNumber = r[SN_COL] as string;
            device.Name = r[NAME_COL] as string;
            return device;
        }

        private static DbPreset readPreset(DbDataReader r)
        {
            DbPreset preset = new DbPreset();
            preset.Id = SqliteOperator.toInt(r[ID_COL]);
            preset.Index = SqliteOperator.toInt(r[INDEX_COL]);
            preset.Order = SqliteOperator.toInt(r[ORDER_COL]);
            preset.Status = SqliteOperator.toInt(r[STATUS_COL]);
            preset.DeviceId = SqliteOperator.toInt(r[DEVICE_ID_COL]);
            preset.Name = r[NAME_COL] as string;
            preset.Description = r[DESCRIPTION_COL] as string;
            return preset;
        }

        private static DbRoi readRoi(DbDataReader r)
        {
            DbRoi roi = new DbRoi();
            roi.Id = SqliteOperator.toInt(r[ID_COL]);
            roi.Shape = SqliteOperator.toInt(r[SHAPE_COL]);
            roi.AlarmType = SqliteOperator.toInt(r[ALARM_TYPE_COL]);
            roi.Emissivity = SqliteOperator.toInt(r[EMISSIVITY_COL]);
            roi.Status = SqliteOperator.toInt(r[STATUS_COL]);
            roi.RefCount = SqliteOperator.toInt(r[REF_COUNT_COL]);
            roi.PresetId = SqliteOperator.toInt(r[PRESET_ID_COL]);
            roi.DeviceId = SqliteOperator.toInt(r[DEVICE_ID_COL]);
            roi.Name = r[NAME_COL] as string;
            roi.Points = r[POINTS_COL] as string;
            roi.AlarmTemp = r[ALARM_TEMP] as string;
            return roi;
        }

        private static DbRecord readRecord(DbDataReader r)
        {
            DbRecord record = new DbRecord();
            record.Id = SqliteOperator.toInt(r[ID_COL]);
            record.AlarmLevel = SqliteOperator.toInt(r[ALARM_LEVEL_COL]);
            record.RoiCount = SqliteOperator.toInt(r[ROI_COUNT_COL]);
            record.Status = SqliteOperator.toInt(r[STATUS_COL]);
            record.PresetId = SqliteOperator.toInt(r[PRESET_ID_COL]);
            record.DeviceId = SqliteOperator.toInt(r[DEVICE_ID_COL]);
            // Unlike the integer columns, this is not defaulted: Convert.ToDateTime throws on NULL
            // or on text it cannot parse.
            record.CaptureTime = Convert.ToDateTime(r[TIME_COL]);
            record.Envs = r[ENVS_COL] as string;
            record.dirName = r[DIRNAME_COL] as string;
            record.IrFileName = r[IR_FILENAME_COL] as string;
            record.VideoFileName = r[VIDEO_FILENAME_COL] as string;
            record.VisFileName = r[VIS_FILENAME_COL] as string;
            return record;
        }

        private static DbTemperature readTemperature(DbDataReader r)
        {
            DbTemperature temp = new DbTemperature();
            temp.Id = SqliteOperator.toInt(r[ID_COL]);
            temp.IsSiblingAlarm = SqliteOperator.toInt(r[IS_SIBLING_ALARM_COL]);
            temp.TargetTemp = SqliteOperator.toInt(r[TARGET_TEMP_COL]);
            temp.MaxTemp = SqliteOperator.toInt(r[MAX_TEMP_COL]);
            temp.MaxFixedTemp = SqliteOperator.toInt(r[MAX_FIXED_TEMP_COL]);
            temp.MinTemp = SqliteOperator.toInt(r[MIN_TEMP_COL]);
            temp.MinFixedTemp = SqliteOperator.toInt(r[MIN_FIXED_TEMP_COL]);
            temp.AveTemp = SqliteOperator.toInt(r[AVE_TEMP_COL]);
            temp.AveFixedTemp = SqliteOperator.toInt(r[AVE_FIXED_TEMP_COL]);
            temp.AlarmLevel = SqliteOperator.toInt(r[ALARM_LEVEL_COL]);
            temp.Status = SqliteOperator.toInt(r[STATUS_COL]);
            temp.RoiId = SqliteOperator.toInt(r[ROI_ID_COL]);
            temp.RecordId = SqliteOperator.toInt(r[RECORD_ID_COL]);
            temp.PresetId = SqliteOperator.toInt(r[PRESET_ID_COL]);
            temp.DeviceId = SqliteOperator.toInt(r[DEVICE_ID_COL]);
            // Parsed the same way as a capture's time, so this column must hold parseable text.
            temp.CaptureTime = Convert.ToDateTime(r[TIME_COL]);
            return temp;
        }
    }
}
