/*
 * Builds a table for the current page of records of the selected device and preset, with one row
 * per record, a time column and eight temperature columns, and pushes it to the attached
 * observers. update queries the records, rebuilds the columns from the distinct ROI names, fills
 * the rows and then calls notify. notify hands each observer the table, the row record IDs, the
 * named ROI columns and the column flag. updateEmpty clears everything and notifies with an empty
 * table. The same DataTable and list objects are reused on every call, and the code relies on
 * Global.gRecordDb, gCurrentSelect, gLocalPara and gLocalRes being set beforehand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static ThermoMaster.Database.DbType;
using System.Data;
using ThermoMaster.Config;

namespace ThermoMaster
{
    class MagDataSet : IDataSetSubject
    {
        private List<IDataSetObserver> mObervers = new List<IDataSetObserver>();
        private DataTable mDataTable;
        /// <summary>
        /// Holds the record ID for each table row, at the same index as that row.
        /// </summary>
        private List<int> mRowRecordIds;
        /// <summary>
        /// Holds the ROI names that got a column, at most eight, in column order starting at column
        /// 1.
        /// </summary>
        private List<string> mColRoiNames;
        /// <summary>
        /// Becomes false when a record has a temperature for an ROI that ranks beyond the eighth
        /// name.
        /// </summary>
        private bool mIsColumnEnough;

        public MagDataSet()
        {
            mDataTable = new DataTable();
            mRowRecordIds = new List<int>();
            mColRoiNames = new List<string>();
            mIsColumnEnough = true;
        }

        public void attach(IDataSetObserver observer)
        {
            mObervers.Add(observer);
        }

        public void detach(IDataSetObserver observer)
        {
            mObervers.Remove(observer);
        }

        public void notify()
        {
            // Observers are called in the order they were attached, and one attached twice is
            // called twice.
            foreach (IDataSetObserver observer in mObervers)
            {
                observer.update(mDataTable, mRowRecordIds, mColRoiNames, mIsColumnEnough);
            }
        }

        public void update()
        {
            CurrentSelect currentSelect = Global.gCurrentSelect;
            LocalPara config = Global.gLocalPara;
            // The record offset is pageIndex * PAGE_SIZE, so page 2 skips the first 2 * PAGE_SIZE
            // matching records.
            List<DbRecord> records = Global.gRecordDb.queryRecords(currentSelect.DeviceId, currentSelect.PresetId,
                                                                   config.filterPara, false,
                                                                   currentSelect.pageIndex * FormDataList.PAGE_SIZE, FormDataList.PAGE_SIZE);
            // A null result leaves the previous table in place and skips notify, so observers keep
            // showing the old data.
            if (records == null)
            {
                return;
            }

            clearObjects();

            List<string> roiNames = Global.gRecordDb.queryDistinctRoiNames(currentSelect.DeviceId, currentSelect.PresetId);

            mDataTable.Columns.Add(Global.gLocalRes.GetString("time"), typeof(System.DateTime));
            // Always produces nine columns. Slots without an ROI name are named by position: with
            // three ROI names, the remaining slots are named "4" through "8".
            for (int i = 0; i < 8; i++)
            {
                if (i < roiNames.Count)
                {
                    mDataTable.Columns.Add(roiNames[i], typeof(string));
                    mColRoiNames.Add(roiNames[i]);
                }
                else
                {
                    mDataTable.Columns.Add((i + 1).ToString(), typeof(string));
                }
            }

           mIsColumnEnough = updateDataTable(records, roiNames);
           
            notify();
        }

        private bool updateDataTable(List<DbRecord> records, List<string> roiNames)
        {
            bool bColumnQuestion = false;//判断是否因为ROI的值的历史记录大于8导致的。
            foreach (DbRecord record in records)
            {
                mRowRecordIds.Add(record.Id);

                DataRow dataRow = mDataTable.NewRow();
                // The capture time is formatted to whole seconds, so fractions of a second are
                // dropped.
                dataRow[0] = record.CaptureTime.ToString("yyyy-MM-dd HH:mm:ss");
                // Each record costs one temperature query plus one ROI-name lookup per
                // temperature.
                List<DbTemperature> tempList = Global.gRecordDb.queryTemperatures(record.Id);
                foreach (DbTemperature temp in tempList)
                {
                    string roiName = Global.gRecordDb.queryRoiName(temp.RoiId);
                    // The position in roiNames maps to column position + 1, because column 0 holds
                    // the time. Temperatures whose ROI name is not in the list are skipped.
                    int index = roiNames.IndexOf(roiName);
                    if (index >= 0)
                    {
                        if (index >= 8)
                        {
                            bColumnQuestion = true;
                        }
                        else
                        {
                            // A Celsius value of 36500 becomes "36.5". Cells for ROIs without a
                            // reading are left unset.
                            dataRow[index + 1] = (Global.getConvertedTemp(temp.TargetTemp) * 0.001f).ToString("0.0");
                        }
                    }
                }
                mDataTable.Rows.Add(dataRow);
            }
            return !bColumnQuestion;
        }

        public void updateEmpty()
        {
            clearObjects();

            notify();
        }

        private void clearObjects()
        {
            // Columns are removed as well as rows, so that the next update can add the same column
            // names again.
            mDataTable.Rows.Clear();
            mDataTable.Columns.Clear();
            mDataTable.Clear();
            mRowRecordIds.Clear();
            mColRoiNames.Clear();
            mIsColumnEnough = true;
        }

        private int findRoiNameColIndex(DataTable dataTable, string roiName)
        {
            for (int i = 0; i < dataTable.Columns.Count; i++)
            {
                if (dataTable.Columns[i].ColumnName.Equals(roiName))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
