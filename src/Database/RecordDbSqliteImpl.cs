using System;
using System.Collections.Generic;
using System.Data.Common;
using ThermoMaster.Entity;
using static ThermoMaster.Database.DbType;

namespace ThermoMaster.Database
{
    // SKELETON: to be completed.
    class RecordDbSqliteImpl : IRecordDB
    {
        public bool open(string path, int version, string user, string password) { return true; }
        public void close() { }
        public string queryStorageDataDir() { return ""; }
        public string queryStorageLocalDir() { return ""; }
        public string queryStorageRootDir() { return ""; }
        public string getDbVersion() { return ""; }
        public List<DbDevice> queryDevicesWhichStatusIsNormal() { return new List<DbDevice>(); }
        public List<DbPreset> qureyPresetsWhichStatusIsNormal(int deviceId) { return new List<DbPreset>(); }
        public DbDevice queryDevice(int deviceId) { return null; }
        public DbPreset queryPreset(int presetId) { return null; }
        public DbRecord queryRecord(int recordId) { return null; }
        public List<DbRecord> queryRecords(int deviceId, int presetId, FilterPara filterPara, bool descending, int offset, int count) { return new List<DbRecord>(); }
        public int queryRecordCount(int deviceId, int presetId, FilterPara filterPara) { return 0; }
        public List<string> queryDistinctRoiNames(int deviceId, int presetId) { return new List<string>(); }
        public List<DbTemperature> queryTemperatures(int recordId) { return new List<DbTemperature>(); }
        public DbRoi queryRoi(int roiId) { return null; }
        public string queryRoiName(int roiId) { return ""; }
        public DbTransaction beginTransAction() { return null; }
        public void commit(DbTransaction transaction) { }
        public void rollback(DbTransaction transaction) { }
        public void deleteDeviceAndRelated(int deviceId) { }
        public void deletePresetAndRelated(int presetId) { }
        public void deleteRoiRelatedExceptRoi(int presetId, string roiName) { }
        public void deleteRoiWhenRefCountIsZeroAndStatusIsNonNomal() { }
    }
}
