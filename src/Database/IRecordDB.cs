/*
 * Declares the capture database operations: setting lookups, normal-status cameras and presets,
 * paged and counted capture queries, per-capture temperatures and ROIs, explicit transactions, and
 * deletes that clear a camera's, preset's or ROI's dependent rows.
 */
using System.Collections.Generic;
using System.Data.Common;
using ThermoMaster.Entity;
using static ThermoMaster.Database.DbType;

namespace ThermoMaster.Database
{
    /// <summary>
    /// The record store that the capture service writes: cameras, presets, ROIs, captures and
    /// their temperatures.
    /// </summary>
    interface IRecordDB
    {
        bool open(string path, int version, string user, string password);
        void close();

        string queryStorageDataDir();
        string queryStorageLocalDir();
        string queryStorageRootDir();
        string getDbVersion();

        List<DbDevice> queryDevicesWhichStatusIsNormal();
        List<DbPreset> qureyPresetsWhichStatusIsNormal(int deviceId);
        DbDevice queryDevice(int deviceId);
        DbPreset queryPreset(int presetId);
        DbRecord queryRecord(int recordId);
        /// <summary>
        /// offset and count select one page of the filtered captures; queryRecordCount takes the
        /// same filter, so its total matches those pages.
        /// </summary>
        List<DbRecord> queryRecords(int deviceId, int presetId, FilterPara filterPara, bool descending, int offset, int count);
        int queryRecordCount(int deviceId, int presetId, FilterPara filterPara);
        List<string> queryDistinctRoiNames(int deviceId, int presetId);
        List<DbTemperature> queryTemperatures(int recordId);
        DbRoi queryRoi(int roiId);
        string queryRoiName(int roiId);

        /// <summary>
        /// The deletes below run together only when a transaction is begun here and then passed to
        /// commit or rollback.
        /// </summary>
        DbTransaction beginTransAction();
        void commit(DbTransaction transaction);
        void rollback(DbTransaction transaction);

        void deleteDeviceAndRelated(int deviceId);
        void deletePresetAndRelated(int presetId);
        void deleteRoiRelatedExceptRoi(int presetId, string roiName);
        void deleteRoiWhenRefCountIsZeroAndStatusIsNonNomal();
    }
}
