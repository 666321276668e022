// A plain stand-in for Word's automation interface (Word is a host program that is not
// available here). It holds only the members that Report calls, with the same names and
// parameter shapes (COM optional ref parameters become optional object parameters). The
// document is the template's RTF text: bookmarks are the {\*\bkmkstart name}{\*\bkmkend name}
// pairs in it, text and PNG pictures are written between them, and SaveAs writes the RTF.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    public class Application
    {
        public bool Visible { get; set; }
        public Documents Documents { get; } = new Documents();
        /// <summary>
        /// Quit does nothing in this stub, whereas Word's Quit closes the application.
        /// </summary>
        public void Quit() { }
    }

    public class Documents
    {
        // 以模板（RTF 文本）新建文档
        public Document Add(object Template = null)
        {
            // A null Template throws here, whereas Word bases the new document on the Normal
            // template.
            return new Document(File.ReadAllText(Template.ToString()));
        }
    }

    public class Document
    {
        internal string mRtf;
        // 图片在保存时才写入，以便调用者先改 Width/Height
        internal List<InlineShape> mShapes = new List<InlineShape>();

        internal Document(string rtf)
        {
            mRtf = rtf;
            Bookmarks = new Bookmarks(this);
            InlineShapes = new InlineShapes(this);
        }

        public Bookmarks Bookmarks { get; }
        public InlineShapes InlineShapes { get; }

        // Word 在没有扩展名时加上默认扩展名
        public void SaveAs(object FileName = null)
        {
            string path = FileName.ToString();
            if (!path.Substring(path.LastIndexOfAny(new char[] { '\\', '/' }) + 1).Contains("."))
            {
                path += ".doc";
            }

            string rtf = mRtf;
            for (int i = 0; i < mShapes.Count; i++)
            {
                rtf = rtf.Replace(InlineShape.placeholder(i), mShapes[i].toRtf());
            }
            File.WriteAllText(path, rtf, Encoding.ASCII);
        }

        /// <summary>
        /// Close ignores SaveChanges and does nothing in this stub, unlike Word, which closes the
        /// document.
        /// </summary>
        public void Close(object SaveChanges = null) { }

        // 书签内容在文本中的起止位置，没有时返回 false
        internal bool findBookmark(string name, out int start, out int end)
        {
            string startMark = "{\\*\\bkmkstart " + name + "}";
            start = mRtf.IndexOf(startMark, StringComparison.Ordinal);
            end = mRtf.IndexOf("{\\*\\bkmkend " + name + "}", StringComparison.Ordinal);
            if (start < 0 || end < start)
            {
                return false;
            }
            start += startMark.Length;
            return true;
        }

        internal void replaceBookmark(string name, string rtf)
        {
            int start, end;
            if (findBookmark(name, out start, out end))
            {
                mRtf = mRtf.Substring(0, start) + rtf + mRtf.Substring(end);
            }
        }
    }

    public class Bookmarks
    {
        Document mDoc;

        internal Bookmarks(Document doc)
        {
            mDoc = doc;
        }

        public bool Exists(string Name)
        {
            int start, end;
            return mDoc.findBookmark(Name, out start, out end);
        }

        public Bookmark get_Item(ref object Index)
        {
            return new Bookmark(mDoc, Index.ToString());
        }
    }

    public class Bookmark
    {
        internal Bookmark(Document doc, string name)
        {
            Range = new Range(doc, name);
        }

        public Range Range { get; }
    }

    // 书签所在的范围
    public class Range
    {
        internal Document mDoc;
        internal string mName;

        internal Range(Document doc, string name)
        {
            mDoc = doc;
            mName = name;
        }

        public string Text
        {
            // Text can only be set in this stub, and the bookmark markers stay around the new
            // text; in Word the range's text can also be read, and replacing it deletes the
            // bookmark.
            set { mDoc.replaceBookmark(mName, escape(value)); }
        }

        // RTF 转义：段落标记 \r 换成 \par，非 ASCII 字符写成 \uN?
        static string escape(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in (text ?? "").Replace("\r\n", "\r"))
            {
                if (c == '\\' || c == '{' || c == '}')
                {
                    sb.Append('\\').Append(c);
                }
                else if (c == '\r' || c == '\n')
                {
                    sb.Append("\\par ");
                }
                else if (c > 127)
                {
                    sb.Append("\\u").Append((short)c).Append('?');
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }

    public class InlineShapes
    {
        Document mDoc;

        internal InlineShapes(Document doc)
        {
            mDoc = doc;
        }

        // 图片替换范围的内容，原始大小按 96 dpi 换算成磅
        public InlineShape AddPicture(string FileName, object LinkToFile = null, object SaveWithDocument = null, object Range = null)
        {
            InlineShape shape = new InlineShape();
            using (Image img = Image.FromStream(new MemoryStream(File.ReadAllBytes(FileName))))
            {
                MemoryStream png = new MemoryStream();
                img.Save(png, ImageFormat.Png);
                shape.mPng = png.ToArray();
                shape.mPixWidth = img.Width;
                shape.mPixHeight = img.Height;
            }
            shape.Width = shape.mPixWidth * 0.75f;
            shape.Height = shape.mPixHeight * 0.75f;

            mDoc.replaceBookmark(((Range)Range).mName, InlineShape.placeholder(mDoc.mShapes.Count));
            mDoc.mShapes.Add(shape);
            return shape;
        }
    }

    public class InlineShape
    {
        internal byte[] mPng;
        internal int mPixWidth;
        internal int mPixHeight;

        // 磅
        public float Width { get; set; }
        public float Height { get; set; }

        internal static string placeholder(int index)
        {
            return "{\\*\\tmpict" + index + "}";
        }

        // 大小以 twip 写入（1 磅 = 20 twip）
        internal string toRtf()
        {
            return "{\\pict\\pngblip\\picw" + mPixWidth + "\\pich" + mPixHeight
                + "\\picwgoal" + (int)(Width * 20) + "\\pichgoal" + (int)(Height * 20) + " "
                + BitConverter.ToString(mPng).Replace("-", "") + "}";
        }
    }
}
