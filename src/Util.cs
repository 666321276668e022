/*
 * Static helpers for building paths under the application's startup folder, hashing and writing
 * files, bounding boxes of point sets, JPEG encoding, an integer conversion and a delete
 * confirmation box. The path and file helpers turn failures into an empty string or false instead
 * of throwing. computeMd5 is the exception: errors from opening or reading its file propagate to
 * the caller.
 */
using System;
using System.Text;
using System.Drawing;
using System.IO;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Reflection.Emit;
using System.Drawing.Imaging;
using System.Linq;

namespace ThermoMaster
{
    class Util
    {

        // mkdir path + folder/*.*
        // 返回 path + folder
        public static string convert2AbsPath(bool createIfNotExists, string folder, params string[] names)
        {
            string str = "";

            if (null == folder)
            {
                folder = "";
            }

            try
            {
                // If folder is an absolute path, Path.Combine returns it unchanged and the startup
                // folder is ignored.
                str = Path.Combine(Application.StartupPath, folder);

                if (createIfNotExists && !Directory.Exists(str))
                {
                    Directory.CreateDirectory(str);
                }

                // Each name is appended in turn and, when creating, is also made a directory, so
                // the last name becomes a folder too; report1 passes its template file name with
                // createIfNotExists false, so no folder of that name is made.
                for (int i = 0; i < names.Length; i++)
                {
                    str = Path.Combine(str, names[i]);
                    if (createIfNotExists)
                    {
                        Directory.CreateDirectory(str);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as an invalid path character or a denied directory creation,
                // yields an empty string rather than an exception.
                return "";
            }

            return str;
        }

        public static string combinePath(string path, string name)
        {
            // Null parts are treated as empty, and an exception from Path.Combine leaves the
            // result as an empty string.
            if (null == path)
            {
                path = "";
            }

            if (null == name)
            {
                name = "";
            }

            string str = "";
            try
            {
                str = Path.Combine(path, name);
            }
            catch
            {
            }

            return str;
        }

        public static string computeMd5(string filePath)
        {
            using (var md5 = MD5.Create())
            {
                using (var stream = File.OpenRead(filePath))
                {
                    // The hash comes back as 32 upper-case hex characters, with the dashes from
                    // BitConverter.ToString removed.
                    return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", string.Empty);
                }
            }
        }

        // 将data写入到filePath
        public static bool write2File(byte[] data, string filePath)
        {
            try
            {
                // FileMode.Create overwrites an existing file; any exception, including a null
                // array or a missing folder, returns false.
                using (BinaryWriter bw = new BinaryWriter(new FileStream(filePath, FileMode.Create)))
                {
                    bw.Write(data);
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        // 计算一组点的包围框
        public static Rectangle calcBoundingRect(Point[] points)
        {
            // A null or empty array gives an empty rectangle, and a single point gives a zero-size
            // rectangle at that point.
            if (null == points || 0 == points.Length)
            {
                return new Rectangle();
            }

            if (1 == points.Length)
            {
                return new Rectangle(points[0], new Size(0, 0));
            }

            // Start values are the opposite extremes so the first point sets all four bounds.
            int maxX = int.MinValue;
            int maxY = int.MinValue;
            int minX = int.MaxValue;
            int minY = int.MaxValue;

            foreach (var p in points)
            {
                if (p.X < minX)
                {
                    minX = p.X;
                }

                if (p.X > maxX)
                {
                    maxX = p.X;
                }

                if (p.Y < minY)
                {
                    minY = p.Y;
                }

                if (p.Y > maxY)
                {
                    maxY = p.Y;
                }
            }

            // Width and height are coordinate differences, not pixel counts: points at x 2 and 5
            // give a width of 3.
            return new Rectangle(minX, minY, maxX - minX, maxY - minY);
        }

        public static byte[] bmp2JpgBytes(Bitmap bmp)
        {
            // jpg编码参数
            EncoderParameters encoderParameters = new EncoderParameters();
            // A new EncoderParameters holds one slot, filled here with quality 100.
            encoderParameters.Param[0]
                = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 100L);


            MemoryStream ms = new MemoryStream();
            bmp.Save(ms, getCodecInfo("image/jpeg"), encoderParameters);

            return ms.ToArray();
        }

        private static ImageCodecInfo getCodecInfo(string mimeType)
        {
            // Returns the first encoder whose MIME type matches exactly, or null when none does.
            ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
            foreach (ImageCodecInfo tmp in encoders)
                if (tmp.MimeType == mimeType)
                    return tmp;

            return null;
        }

        public static int mc2mf(int mc)
        {
            // The multiplication happens before the integer division, which truncates toward zero.
            // mc 1000 gives 1800 + 32000 = 33800, and mc 1 gives 32001; 9 * mc must fit in an int.
            return 9 * mc / 5 + 32000;
        }

        public static bool queryUserDeleteOrNot(string s)
        {
            // The second button, No, is the default, so pressing Enter does not confirm; only Yes
            // returns true.
            return System.Windows.Forms.MessageBox.Show(s, Global.gLocalRes.GetString("delete"), MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes;
        }
    }
}
