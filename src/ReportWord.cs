/*
 * Fills a Word report through the template's bookmarks. fillBookMark replaces a bookmark's text,
 * and fillRoiInfo uses it to write one paragraph per temperature row of the record to the roiInfo
 * bookmark. addImage puts a picture file at a bookmark and resizes it with calImgRangeSize against
 * a fixed 240 by 180 point box. A missing bookmark, picture file or temperature list leaves the
 * document as the template has it.
 */
using System.Drawing;
using System.IO;
using Microsoft.Office.Interop.Word;
using static ThermoMaster.Database.DbType;

namespace ThermoMaster
{
    partial class Report
    {
        // 报告里图像所占的范围（磅），Word 不给出书签的大小
        private static readonly float IMG_RANGE_WIDTH = 240;
        private static readonly float IMG_RANGE_HEIGHT = 180;

        private static readonly string BM_ROI_INFO = "roiInfo";

        // 把文本写入书签
        void fillBookMark(Document doc, string name, string text)
        {
            // A template without this bookmark is left unchanged instead of being looked up.
            if (!doc.Bookmarks.Exists(name))
            {
                return;
            }

            object bookmark = name;
            doc.Bookmarks.get_Item(ref bookmark).Range.Text = text;
        }

        // 填充各个ROI的温度，每个ROI一行
        void fillRoiInfo(Document doc, DbRecord record)
        {
            var lsTemp = Global.gRecordDb.queryTemperatures(record.Id);
            // A null result leaves the roiInfo bookmark with the template's own text.
            if (lsTemp == null)
            {
                return;
            }

            string text = "";
            foreach (var v in lsTemp)
            {
                DbRoi roi = Global.gRecordDb.queryRoi(v.RoiId);
                if (roi == null)
                {
                    // A row whose ROI cannot be found adds nothing, not even a paragraph mark,
                    // because the separator depends only on the text built so far.
                    continue;
                }

                if (text != "")
                {
                    // Word 的段落标记
                    text += "\r";
                }
                text += Global.gLocalRes.GetString("name") + ": " + roi.Name;
                // The converted value is scaled by 0.001 and shown with one decimal, so a
                // converted value of 36540 prints as 36.5.
                text += "    " + Global.gLocalRes.GetString("maxTemp") + ": " + (Global.getConvertedTemp(v.MaxFixedTemp) * 0.001).ToString("0.0");
                text += "    " + Global.gLocalRes.GetString("minTemp") + ": " + (Global.getConvertedTemp(v.MinFixedTemp) * 0.001).ToString("0.0");
                text += "    " + Global.gLocalRes.GetString("aveTemp") + ": " + (Global.getConvertedTemp(v.AveFixedTemp) * 0.001).ToString("0.0");
                text += "    " + Global.gLocalRes.GetString("alarmLevel") + ": " + convertAlarmRank(v.AlarmLevel);
            }

            fillBookMark(doc, BM_ROI_INFO, text);
        }

        // 报警等级
        string convertAlarmRank(int alarmLevel)
        {
            // Levels 1 to 4 use the resource keys rank1 to rank4; 0, negative or larger levels
            // show the "none" text.
            if (alarmLevel >= 1 && alarmLevel <= 4)
            {
                return Global.gLocalRes.GetString("rank" + alarmLevel);
            }

            return Global.gLocalRes.GetString("none");
        }

        // 把图像按比例放入书签的位置，文件不存在时留空
        void addImage(Document doc, string bookmark, string path)
        {
            if (!File.Exists(path) || !doc.Bookmarks.Exists(bookmark))
            {
                return;
            }

            object name = bookmark;
            Range range = doc.Bookmarks.get_Item(ref name).Range;
            // LinkToFile false and SaveWithDocument true embed the picture in the document at the
            // bookmark's range.
            InlineShape shape = doc.InlineShapes.AddPicture(path, false, true, range);

            // The shape is inserted at the picture's own size first, so its Width and Height are
            // the source size that calImgRangeSize fits into the box.
            SizeF size = calImgRangeSize(IMG_RANGE_WIDTH, IMG_RANGE_HEIGHT, shape.Width, shape.Height);
            shape.Width = size.Width;
            shape.Height = size.Height;
        }
    }
}
