/*
 * Static helpers with no shared state: clamping a point to the area covered by all screens,
 * producing QR codes as printable byte lines or as bitmaps, drawing Code 128 barcodes, generating
 * random alphanumeric strings, and merging one XML file's values into another. Two QR paths exist
 * side by side. QrCodeNet builds the matrix for the byte output and the one-pixel-per-module
 * bitmap, while ZXing renders the sized barcode and QR bitmaps. The methods can be called in any
 * order. Only the XML merge writes to disk or logs.
 */
using GlobalParams;
using LogFileHelper;
using M_Model;
using Gma.QrCodeNet.Encoding;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;


namespace CommonHelper
{
    public class PublicHelper
    {
        /// <summary>
        /// Builds the bounding box of every screen's working area, then resets each coordinate
        /// outside it to 0 on that axis, not to the nearest edge. The box starts at (0,0), so it
        /// always contains the origin. Example: with one 1920x1040 working area at (0,0), the point
        /// (2500, 300) gives (0, 300). Point is a struct, so the caller sees the change only
        /// through the return value.
        /// </summary>
        public static Point GetScreenPoint(Point _point)
        {
            var left = 0;
            var top = 0;
            var right = 0;
            var bottom = 0;
            var allScreens = Screen.AllScreens;
            var length = allScreens.Length;
            for (var i = 0; i < length; i++)
            {
                var workingArea = allScreens[i].WorkingArea;
                if (workingArea.X < left)
                    left = workingArea.X;
                if (workingArea.X + workingArea.Width > right)
                    right = workingArea.X + workingArea.Width;
                if (workingArea.Y < top)
                    top = workingArea.Y;
                if (workingArea.Y + workingArea.Height > bottom)
                    bottom = workingArea.Y + workingArea.Height;
            }

            // The edges themselves count as inside, so an X equal to right is kept.
            if (_point.X < left)
                _point.X = 0;
            if (_point.X > right)
                _point.X = 0;
            if (_point.Y < top)
                _point.Y = 0;
            if (_point.Y > bottom)
                _point.Y = 0;
            return _point;
        }

        /// <summary>
        /// Packs two matrix rows into each output line, with `left` spaces (32) first and CR LF
        /// (13, 10) last. A cell gives 219 when both row i and row i+1 are dark, 223 when only row
        /// i is dark, 220 when only row i+1 is dark, and a space otherwise. Example: a 21-module
        /// matrix yields 11 lines of left + 23 bytes, and the last line uses only row 20.
        /// </summary>
        public static byte[] qrcode2(string text, int left = 1)
        {
            var list = new List<byte>();
            var qrEncoder = new QrEncoder(ErrorCorrectionLevel.L);
            var content = qrEncoder.Encode(text);
            var i = 0;
            var matrix = content.Matrix;
            while (i < matrix.Width)
            {
                var j = 0;
                while (j < left)
                {
                    list.Add(32);
                    j++;
                }

                var k = 0;
                while (k < matrix.Width)
                {
                    // A QR matrix has an odd width, so the last line has no row i + 1. The Width >
                    // i + 1 checks keep the lookup inside the matrix.
                    if (matrix[k, i] && matrix.Width > i + 1 && matrix[k, i + 1])
                        list.Add(219);
                    else if (matrix[k, i])
                        list.Add(223);
                    else if (matrix.Width > i + 1 && matrix[k, i + 1])
                        list.Add(220);
                    else
                        list.Add(32);
                    k++;
                }

                list.Add(13);
                list.Add(10);
                // Steps by two because each line consumes a pair of rows.
                i += 2;
            }

            return list.ToArray();
        }

        public static Bitmap CreateBarCode(int width, int height, string code)
        {
            var encodingOptions = new EncodingOptions();
            encodingOptions.Width = width;
            encodingOptions.Height = height;
            // PureBarcode makes ZXing draw only the bars, without the encoded text beneath them.
            encodingOptions.PureBarcode = true;
            var barcodeWriter = new BarcodeWriter();
            barcodeWriter.Format = BarcodeFormat.CODE_128;
            barcodeWriter.Options = encodingOptions;
            return barcodeWriter.Write(code);
        }

        /// <summary>
        /// Fills one 1x1 black rectangle per dark module, so the bitmap has exactly one pixel per
        /// module at 160 dpi. Light modules keep the new bitmap's initial transparent pixels. The
        /// first index of InternalArray is used as x and the second as y.
        /// </summary>
        public static Bitmap CreateQRCode(string code)
        {
            var qrEncoder = new QrEncoder(ErrorCorrectionLevel.L);
            var qrCode = qrEncoder.Encode(code);
            var bitmap = new Bitmap(qrCode.Matrix.Width, qrCode.Matrix.Height);
            bitmap.SetResolution(160f, 160f);
            var graphics = Graphics.FromImage(bitmap);
            graphics.CompositingQuality = CompositingQuality.HighQuality;
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            for (var i = 0; i < qrCode.Matrix.Height; i++)
            {
                for (var j = 0; j < qrCode.Matrix.Width; j++)
                    if (qrCode.Matrix.InternalArray[i, j])
                        graphics.FillRectangle(new SolidBrush(Color.Black), i, j, 1, 1);
            }

            return bitmap;
        }

        public static Bitmap CreateQRCode(int width, int height, string code, int margin = 1)
        {
            var qrCodeEncodingOptions = new QrCodeEncodingOptions();
            // The content is encoded as UTF-8, and DisableECI stops ZXing from writing an ECI
            // marker that names that charset into the symbol. Margin sets the quiet-zone width.
            qrCodeEncodingOptions.DisableECI = true;
            qrCodeEncodingOptions.CharacterSet = "UTF-8";
            qrCodeEncodingOptions.Width = width;
            qrCodeEncodingOptions.Height = height;
            qrCodeEncodingOptions.Margin = margin;
            var barcodeWriter = new BarcodeWriter();
            barcodeWriter.Format = BarcodeFormat.QR_CODE;
            barcodeWriter.Options = qrCodeEncodingOptions;
            return barcodeWriter.Write(code);
        }

        /// <summary>
        /// Builds a 62-character alphabet from ASCII codes (lowercase, then uppercase, then
        /// digits). Each character comes from four cryptographically random bytes read as an
        /// unsigned integer modulo 62. Example: a drawn value of 100 gives index 38, which is 'M'.
        /// A length of 0 returns an empty string, and a negative length makes PadLeft throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static string GetRandomChar(int lengthCount)
        {
            var s = "";
            var list = new List<char>();
            for (var k = 97; k <= 122; k++) list.Add((char)k);
            for (var j = 65; j <= 90; j++) list.Add((char)j);
            for (var i = 48; i <= 57; i++) list.Add((char)i);
            var count = lengthCount;
            using (var random = new RNGCryptoServiceProvider())
            {
                var buffer = new byte[4];
                while (count > 0)
                {
                    random.GetBytes(buffer);
                    var index = (int)(BitConverter.ToUInt32(buffer, 0) % (uint)list.Count);
                    s += list[index];
                    count--;
                }
            }

            return s.PadLeft(lengthCount, '0');
        }

        /// <summary>
        /// Merges values from the XML at _tarPath into the XML at _orgPath and saves the result
        /// over _orgPath. If the target is missing, it is created as a copy of the original and
        /// nothing is merged. If the original is missing, nothing happens. Both cases return true,
        /// as does a finished merge. Any exception is logged as fatal and returns false.
        /// </summary>
        public static bool CompareXml(string _orgPath, string _tarPath)
        {
            try
            {
                FileInfo fi = new FileInfo(_tarPath);
                string dirPath = fi.Directory.FullName;
                if (!Directory.Exists(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                }
                if (!File.Exists(_tarPath) && File.Exists(_orgPath))
                {
                    File.Copy(_orgPath, _tarPath, true);
                    return true;
                }

                if (!File.Exists(_orgPath))
                {
                    return true;
                }
                XmlDocument d1 = new XmlDocument();
                // A null resolver stops loading from fetching external DTDs or entities that
                // either file references.
                d1.XmlResolver = null;
                d1.Load(_orgPath);
                XmlDocument d2 = new XmlDocument();
                d2.XmlResolver = null;
                d2.Load(_tarPath);
                // First-level elements missing from the original are appended under node1, while
                // existing ones are looked up under CONST_NAMESPACE. If the target lacks that
                // section, node2 is null and the loop below throws into the catch.
                XmlNode node1 = d1.SelectSingleNode(ConstDefine.CONST_MSG_ATTRNAME);
                XmlNode node2 = d2.SelectSingleNode(ConstDefine.CONST_NAMESPACE);
                // Walks up to three levels below the section. Each target element is matched in
                // the original by its name path, taking the first match, so duplicate sibling
                // names all update that one element and the last one wins.
                foreach (XmlNode node in node2.ChildNodes)
                {
                    string sModeName2 = node.Name;
                    XmlElement one1 = d1.SelectSingleNode(ConstDefine.CONST_NAMESPACE + "/" + sModeName2) as XmlElement;
                    if (one1 == null)
                    {
                        one1 = d1.CreateElement(sModeName2);
                        one1.InnerText = node.InnerText;
                        node1.AppendChild(one1);
                    }

                    // A node counts as a value when it has no children or its first child's name
                    // equals CONST_ATTRVALUE. Its text and every attribute overwrite the
                    // original's, while attributes that only the original has are kept.
                    if (node.HasChildNodes == false || node.ChildNodes[0].Name == ConstDefine.CONST_ATTRVALUE)
                    {
                        one1.InnerText = node.InnerText;
                        foreach (XmlAttribute one in node.Attributes)
                        {
                            string attr_name = one.Name;
                            one1.SetAttribute(attr_name, one.Value);
                        }

                        continue;
                    }

                    // Before the child elements are merged into the container, its text is
                    // cleared. This drops the text node that InnerText set when the element was
                    // created; a container that already holds elements keeps them.
                    if (one1.SelectSingleNode("*") == null)
                    {
                        one1.InnerText = "";
                    }
                    foreach (XmlNode two in node.ChildNodes)
                    {
                        string sModeName3 = two.Name;
                        // The lookup runs from the section root by name path, not from one1, so it
                        // finds the first element on that path.
                        XmlElement two1 = d1.SelectSingleNode(ConstDefine.CONST_NAMESPACE + "/" + sModeName2 + "/" + sModeName3) as XmlElement;
                        if (two1 == null)
                        {
                            two1 = d1.CreateElement(sModeName3);
                            two1.InnerText = two.InnerText;
                            one1.AppendChild(two1);
                        }

                        if (two.HasChildNodes == false || two.ChildNodes[0].Name == ConstDefine.CONST_ATTRVALUE)
                        {
                            two1.InnerText = two.InnerText;
                            foreach (XmlAttribute one in two.Attributes)
                            {
                                string attr_name = one.Name;
                                two1.SetAttribute(attr_name, one.Value);
                            }

                            continue;
                        }

                        if (two1.SelectSingleNode("*") == null)
                        {
                            two1.InnerText = "";
                        }
                        // The third level is always treated as a value. Setting InnerText replaces
                        // the original element's whole content, including any deeper elements it
                        // held.
                        foreach (XmlNode thr in two.ChildNodes)
                        {
                            string sModeName4 = thr.Name;
                            XmlElement thr1 = d1
                                .SelectSingleNode(ConstDefine.CONST_NAMESPACE + "/" + sModeName2 + "/" + sModeName3 + "/" + sModeName4)
                                as XmlElement;
                            if (thr1 == null)
                            {
                                thr1 = d1.CreateElement(sModeName4);
                                two1.AppendChild(thr1);
                            }

                            thr1.InnerText = thr.InnerText;
                            foreach (XmlAttribute one in thr.Attributes)
                            {
                                string attr_name = one.Name;
                                thr1.SetAttribute(attr_name, one.Value);
                            }
                        }
                    }
                }

                // Only the original file is rewritten; the target is read and never changed.
                d1.Save(_orgPath);
                return true;
            }
            catch (Exception e)
            {
                // Failures in path handling, loading, node lookup and saving all end up here.
                LogFileHelper.LoggerManagerHelp.AddFatal("CompareXml", e);
                return false;
            } //End Try
        }
    }
}
