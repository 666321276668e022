/*
 * Loads a record, its device and preset, and the stored report section for one record id. It then
 * saves edited sections back and builds a Word report from a template. The constructor fills the
 * shared fields that the other methods read. saveReportSection replaces the cached section only
 * after a committed write. report1 checks the record, template and section before starting Word,
 * then fills text bookmarks, ROI data and images into a new document. It saves that document under
 * a path built from the device, the preset and the capture time.
 */
using System;
using System.Text;
using static ThermoMaster.Database.DbType;
using ThermoMaster.Database.Operator;
using Microsoft.Office.Interop.Word;
using System.IO;
using System.Data.Common;
using System.Windows;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

namespace ThermoMaster
{
    partial class Report
    {
        /// <summary>
        /// Null when no record has the id given to the constructor; report1 checks this, while
        /// saveReportSection reads its Id directly.
        /// </summary>
        DbRecord mRecord = null;
        /// <summary>
        /// Device and preset stay null when the record is missing or a lookup returns null;
        /// getDocFilePath then uses "0" as their folder names.
        /// </summary>
        DbDevice mDevice = null;
        DbPreset mPreset = null;
        /// <summary>
        /// Cached report text; it is replaced only after saveReportSection commits, and report1
        /// refuses to build a report while it is null.
        /// </summary>
        ReportSection mReportSection = null;

        public Report(int recordId)
        {
            mRecord = Global.gRecordDb.queryRecord(recordId);

            if (mRecord != null)
            {
                // Device and preset are looked up only through a found record, because their ids
                // come from it.
                mDevice = Global.gRecordDb.queryDevice(mRecord.DeviceId);
                mPreset = Global.gRecordDb.queryPreset(mRecord.PresetId);
            }

            // The section is queried by the given id even when no record was found, so it can be
            // non-null while mRecord is null.
            mReportSection = Global.gReportDb.queryReport1Content(recordId);
        }

        // 返回报告文档的类型
        public ReportSection getReportSection()
        {
            return mReportSection;
        }

        public DbRecord getRecord()
        {
            return mRecord;
        }

        // 保存报告文档
        public void saveReportSection(ReportSection section)
        {
            // Insert-or-update runs inside one transaction so that a failure in either write is
            // rolled back.
            DbTransaction trans = Global.gReportDb.beginTransAction();

            try
            {
                // Update is chosen when content for this record already exists and insert
                // otherwise, so a second save goes through the update path.
                if (Global.gReportDb.isRport1ContentExist(mRecord.Id))
                {
                    Global.gReportDb.updateReport1Content(mRecord.Id, section);
                }
                else
                {
                    Global.gReportDb.insertReport1Content(mRecord.Id, section);
                }

                Global.gReportDb.commit(trans);
            }
            catch (Exception e)
            {
                Global.gReportDb.rollback(trans);
                // After rollback the original message is rethrown in a new exception, so callers
                // see the failure and the cached section keeps its old value.
                throw new Exception(e.Message);
            }

            // Reached only after commit, so the cached section matches what was written.
            mReportSection = section;
        }

        // 生成word文档
        public void report1(bool isVisible, bool bPopupMessageBox)
        {
            // Without its record there is no file name, template choice or data for the report.
            if (mRecord == null)
            {
                if (bPopupMessageBox)
                {
                    MessageBox.Show(Global.gLocalRes.GetString("failToGetReportContent"), Global.gLocalRes.GetString("failToReport"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return;
            }

            // The path has no extension, which is why the check below looks for both .doc and
            // .docx.
            string docFilePath = getDocFilePath();

            // With bPopupMessageBox false an existing report is overwritten without asking; with
            // it true, only a No answer stops the report.
            if (File.Exists(docFilePath + ".doc") || File.Exists(docFilePath + ".docx"))
                if (bPopupMessageBox && MessageBox.Show(Global.gLocalRes.GetString("fileAlreadtExist"), Global.gLocalRes.GetString("fileOperation"),
                MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }

            string languageSuffix = "";
            // Either culture name is upper-cased and searched for EN. For example, en-US becomes
            // EN-US and selects report_template1_EN.dot, while a name without EN keeps
            // report_template1.dot.
            if (Thread.CurrentThread.CurrentCulture.Name.ToUpper().Contains("EN") || Thread.CurrentThread.CurrentUICulture.Name.ToUpper().Contains("EN"))
            {
                languageSuffix = "_EN";
            }


            // 获取word模板文件路径

            string dotPath;

            if (string.IsNullOrEmpty(mRecord.VisFileName))
            {
                dotPath = Util.convert2AbsPath(false, "Template", "report_template1" + languageSuffix + ".dot");
            }
            else
            {
                dotPath = Util.convert2AbsPath(false, "Template", "report_template1" + languageSuffix + ".dot");
            }

            // convert2AbsPath returns an empty string only when building the path throws; it does
            // not check that the template file exists.
            if (string.IsNullOrEmpty(dotPath))
            {
               
                if (bPopupMessageBox)
                {
                    MessageBox.Show(Global.gLocalRes.GetString("failToFindDot"), Global.gLocalRes.GetString("failToReport"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return;
            }

            if (mReportSection == null)
            {
                if (bPopupMessageBox)
                {
                    MessageBox.Show(Global.gLocalRes.GetString("failToGetReportContent"), Global.gLocalRes.GetString("failToReport"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return;
            }

            // Word is started only after every check has passed, so the early returns above never
            // leave an instance running.
            Microsoft.Office.Interop.Word.Application wordApp = new Microsoft.Office.Interop.Word.Application();
            // A visible Word stays open for the user after saving; a hidden one is closed in the
            // finally block.
            wordApp.Visible = isVisible;

            Document doc = null;
            try
            {
                //Create a new document based on URP Dot
                doc = wordApp.Documents.Add(dotPath);

                // Template bookmarks are filled first, then ROI data and images from the record;
                // an exception in any step skips SaveAs and goes straight to the finally block.
                fillFirstPartInfo(doc, mReportSection);
                fillRoiInfo(doc, mRecord);
                fillImage(doc, mRecord);

                //Save the document with a different name
                doc.SaveAs(docFilePath);
            }
            finally
            {
                // A hidden Word is closed and quit also when the report fails; what a failure left
                // unsaved is dropped.
                if (!isVisible)
                {
                    // doc is still null when Documents.Add itself failed, and then only the Word
                    // instance is quit.
                    if (doc != null)
                    {
                        doc.Close(false);
                    }
                    wordApp.Quit();
                }
            }
        }

        // 获取word文档的路径，下文简称doc
        private string getDocFilePath()
        {
            string devName = "";
            string preName = "";

            if (mDevice != null)
            {
                // Example: a device named Cam with serial 123 gives the folder Cam(123), and a
                // preset named P with index 2 gives P(2).
                devName = mDevice.Name + "(" + mDevice.SerialNumber + ")";
            }
            else
            {
                devName = "0";
            }

            if (mPreset != null)
            {
                preName = mPreset.Name + "(" + mPreset.Index + ")";
            }
            else
            {
                preName = "0";
            }

            // The device and preset folders under the storage report directory are created on the
            // way. The file name is the capture time as a 14-digit yyyyMMddHHmmss string without
            // an extension.
            string reportFile = Util.combinePath(Util.convert2AbsPath(true, Global.gStorageReportDir, devName, preName), mRecord.CaptureTime.ToString("yyyyMMddHHmmss"));
            // Forward slashes are turned into backslashes so the whole path handed to Word uses
            // one separator.
            reportFile = reportFile.Replace('/', '\\');

            return reportFile;
        }

        // 填充报告第一部分（BM = book mark）
        void fillFirstPartInfo(Document doc, ReportSection section)
        {
            
            // Each template bookmark receives one section field; the fault description goes to the
            // analysis bookmark and the fault handling text goes to the conclusion bookmark.
            fillBookMark(doc, BM_TITLE, section.Title);
            fillBookMark(doc, BM_COMPANY, section.Company);

            fillBookMark(doc, BM_DEVICE_TYPE, section.DevType);
            fillBookMark(doc, BM_DEVICE_NAME, section.DevName);
            fillBookMark(doc, BM_INSTRUMENT, section.Instrument);
            fillBookMark(doc, BM_PART, section.Part);

            fillBookMark(doc, BM_CAPTURE_TIME, section.CaptureTime);
            fillBookMark(doc, BM_DISTANCE, section.Distance);
            fillBookMark(doc, BM_ENV_TEMP, section.EnvTemp);
            fillBookMark(doc, BM_ENV_RH, section.RH);

            fillBookMark(doc, BM_FAULT_ANALYSIS, section.FaultDescription);
            fillBookMark(doc, BM_REPORT_CONCLUSION, section.FaultHandling);

            fillBookMark(doc, BM_REPORTER, section.Reporter);
            fillBookMark(doc, BM_REPORT_TIME, section.ReportTime);
        }

        /// <summary>
        /// Bookmark names as they must appear in the Word template; the two image names are used by
        /// fillImage and the rest by fillFirstPartInfo.
        /// </summary>
        private static readonly string BM_TITLE = "title";
        private static readonly string BM_COMPANY = "company";
        private static readonly string BM_INSTRUMENT = "instrument";

        private static readonly string BM_DEVICE_TYPE = "deviceType";
        private static readonly string BM_DEVICE_NAME = "deviceName";
        private static readonly string BM_PART = "part";

        private static readonly string BM_CAPTURE_TIME = "captureTime";
        private static readonly string BM_DISTANCE = "distance";
        private static readonly string BM_ENV_TEMP = "envTemp";
        private static readonly string BM_ENV_RH = "relativeHumidity";

        private static readonly string BM_IR_IMG = "irImg";
        private static readonly string BM_VIS_IMG = "visImg";

        private static readonly string BM_FAULT_ANALYSIS = "analysis";
        private static readonly string BM_REPORT_CONCLUSION = "conclusion";

        private static readonly string BM_REPORT_TIME = "reportDate";
        private static readonly string BM_REPORTER = "reporter";

        // 填充报告图像
        void fillImage(Document doc, DbRecord record)
        {
            // 根据记录id，获取记录的图像文件目录
            string[] imgPath = Global.getStoragePathNames(record);
            
            // Without storage paths the image bookmarks are left unfilled and nothing is thrown.
            if (imgPath == null)
            {
                return;
            }

            // Index 0 of the storage path array goes to the irImg bookmark and index 1 to the
            // visImg bookmark.
            addImage(doc, BM_IR_IMG, imgPath[0]);

            addImage(doc, BM_VIS_IMG, imgPath[1]);
        }

        // 根据range和实际图像的长宽比，计算报告要导出到word中的图像的长宽
        SizeF calImgRangeSize(float rangeWidth, float rangeHeight, float srcWidth, float srcHeight)
        {
            // Scales the image to fit inside the range while keeping its aspect ratio. Example:
            // range 400x200 has ratio 2.0 and image 640x480 has 1.33, so the first branch gives
            // 266.7x200. Range 400x300 with the same image has an equal ratio, takes the else
            // branch and gives 400x300.
            SizeF size = new SizeF();
            // A zero range or image height makes a ratio Infinity or NaN instead of throwing, and
            // the returned size follows from that value.
            float rangeRatio = rangeWidth / rangeHeight;
            float imgRatio = srcWidth / srcHeight;

            if (rangeRatio > imgRatio)
            {
                // 图像比范围窄，以高为基数自适应宽
                size.Width = rangeHeight * imgRatio;
                size.Height = rangeHeight;
            }
            else
            {
                // 图像比范围宽，以宽为基数自适应高
                size.Width = rangeWidth;
                size.Height = rangeWidth / imgRatio;
            }

            return size;
        }
    }
}
