/*
 * Observer pattern for the record data set: a subject attaches, detaches and notifies observers,
 * and each observer's update receives one page table with its row record ids, ROI column names and
 * a column-sufficiency flag.
 */
using System.Collections.Generic;
using System.Data;

namespace ThermoMaster
{
    interface IDataSetSubject
    {
        void attach(IDataSetObserver observer);
        void detach(IDataSetObserver observer);
        void notify();
    }

    interface IDataSetObserver
    {
        void update(DataTable dataTable, List<int> rowRecordIds, List<string> colRoiNames, bool isColumnEnough);
    }
}
