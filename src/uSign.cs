/*
 * Modal form that captures a handwritten signature from a pen device and inserts it into the
 * active Word document. Load opens the device and subscribes OnSignEvent, which appends each batch
 * of points to signPoints and redraws the panel through the uSign300 drawing calls. Points use a
 * 0–1024 range, and (-1,-1) marks a pen lift. Sign rasterizes the points, shrinks them into a JPEG
 * and inserts it as a picture content control tagged "sign" whose title carries a document digest,
 * then closes. Closing stops the event loop and closes the device.
 */
using System;

using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Linq;



using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Ribbon;
namespace WORD2013
{
    public partial class uSign : Form
    {
        Document doc;
        Microsoft.Office.Tools.Word.Document extendedDocument;
        /// <summary>
        /// All points received since the form opened or since Clear, in device coordinates;
        /// drawPoints holds only the latest batch.
        /// </summary>
        List<Point> signPoints =null;
        List<Point> drawPoints = new List<System.Drawing.Point>();
        Color lineColor;
        Sign sn;
        Pen p;
        /// <summary>
        /// Size of the latest batch, used by draw_sg to find where the new points start.
        /// </summary>
        int current_count = 0;

        /// <summary>
        /// Pen handle made by comboBox1_SelectedIndexChanged, plus the handle that was selected
        /// before it so each drawing pass can restore it.
        /// </summary>
        IntPtr m_hPrevPen = IntPtr.Zero;
        IntPtr m_hpen = IntPtr.Zero;
        Point lastPoint;

        Boolean firstTime=true;

        public Ribbon1 ribbon = null;
        /// <summary>
        /// Digest of the document taken just before a signature is inserted; update_all_digest
        /// rewrites only controls whose stored digest equals it.
        /// </summary>
        string digestTmp;
        Boolean isTimeStamp = false;
        Boolean isLock = false;
        float scale = 0;

        /// <summary>
        /// The document is captured once here, so digests, the new control and protection all apply
        /// to the document that was active when the dialog opened.
        /// </summary>
        public uSign()
        {
            InitializeComponent();
            sn = new Sign();
            signPoints = new List<Point>();
            doc = Globals.ThisAddIn.Application.ActiveDocument;
        }

        /// <summary>
        /// Example: with 5 stored points and a batch of 3, signPoints grows to 8 and lastPoint
        /// becomes index 8 - 3 - 1 = 4, the last point before the batch. On the first batch the
        /// counts match and lastPoint is left unchanged.
        /// </summary>
        private void OnSignEvent(List<Point> points)
        {
            drawPoints.Clear();
            // Add the sign points to all sign point
            foreach (Point p in points)
            {
                signPoints.Add(p);
                drawPoints.Add(p);
            }

            current_count = points.Count;
            if (signPoints.Count != points.Count)
            {
                lastPoint = signPoints[signPoints.Count - points.Count - 1];
            }
            draw_all_point();
        }

        private bool IsPenUp(Point p)
        {
            return (p.X == -1 && p.Y == -1);
        }
        /// <summary>
        /// Each point is scaled by panel size / 1024, so X = 512 on a 320-wide panel gives 160,
        /// then moved by the panel location with Y shifted up 20. A point followed by a pen lift is
        /// plotted as one pixel; otherwise a line is drawn to the next point.
        /// </summary>
        private void draw_all_point()
        {
            int spoints = signPoints.Count;
            if (spoints > 0)
            {
                int w = panelSign.Width;
                int h = panelSign.Height;

                IntPtr hDC = uSign300.GetDC(panelSign.Handle);
                // The chosen pen is selected for the lines, and the earlier pen is restored before
                // the device context is released.
                m_hPrevPen = uSign300.SelectObject(hDC, m_hpen);
                // The loop ends at Count - 3, so the last segment ends at the second-to-last
                // point, and fewer than three points draw nothing.
                for (int i = 0; i < spoints - 2; i++)
                {
                    Point p = signPoints[i];
                    if (!IsPenUp(p))
                    {
                        Point n = signPoints[i + 1];
                        p.X = (int)(p.X * (w / 1024.0));
                        p.Y = (int)(p.Y * (h / 1024.0));
                        p.X += panelSign.Location.X;
                        p.Y += panelSign.Location.Y - 20;
                        if (IsPenUp(n))
                        {
                            uSign300.SetPixel(hDC, p.X, p.Y, 0);
                        }
                        else
                        {
                            n.X = (int)(n.X * (w / 1024.0));
                            n.Y = (int)(n.Y * (h / 1024.0));
                            n.X += panelSign.Location.X;
                            n.Y += panelSign.Location.Y - 20;

                            uSign300.POINT previous = new uSign300.POINT();
                            uSign300.MoveToEx(hDC, p.X, p.Y, ref previous);
                            uSign300.LineTo(hDC, n.X,n.Y);
                        }
                    }
                }
                uSign300.SelectObject(hDC, m_hPrevPen);
                uSign300.ReleaseDC(panelSign.Handle, hDC);
            }
        }
        /// <summary>
        /// Variant of draw_all_point with a 5-pixel upward shift. firstTime makes the first call
        /// draw the whole history; later calls draw only from just before the latest batch to the
        /// end.
        /// </summary>
        private void draw_sg()
        {
            if (firstTime == true)
            {
                int spoints = signPoints.Count;
                if (spoints > 0)
                {
                    int w = panelSign.Width;
                    int h = panelSign.Height;

                    IntPtr hDC = uSign300.GetDC(panelSign.Handle);
                    m_hPrevPen = uSign300.SelectObject(hDC, m_hpen);
                    for (int i = 0; i < spoints - 2; i++)
                    {
                        Point p = signPoints[i];
                        if (!IsPenUp(p))
                        {
                            Point n = signPoints[i + 1];
                            p.X = (int)(p.X * (w / 1024.0));
                            p.Y = (int)(p.Y * (h / 1024.0));
                            p.X += panelSign.Location.X;
                            p.Y += panelSign.Location.Y - 5;
                            if (IsPenUp(n))
                            {
                                uSign300.SetPixel(hDC, p.X, p.Y, 0);
                            }
                            else
                            {
                                n.X = (int)(n.X * (w / 1024.0));
                                n.Y = (int)(n.Y * (h / 1024.0));
                                n.X += panelSign.Location.X;
                                n.Y += panelSign.Location.Y - 5;

                                uSign300.POINT previous = new uSign300.POINT();
                                uSign300.MoveToEx(hDC, p.X, p.Y, ref previous);
                                uSign300.LineTo(hDC, n.X, n.Y);
                            }
                        }
                    }
                }
                firstTime = false;
            }
            {
                int end = current_count;
                // Example: 10 points with a latest batch of 3 gives past = 6, so i runs from 5 to
                // 8 and segments reach index 9. Nothing is drawn unless past is positive.
                int past = signPoints.Count - end - 1;

                if (past > 0)
                {
                    int w = panelSign.Width;
                    int h = panelSign.Height;

                    IntPtr hDC = uSign300.GetDC(panelSign.Handle);
                    m_hPrevPen = uSign300.SelectObject(hDC, m_hpen);
                    for (int i = past - 1; i < past + end; i++)
                    {
                        Point p = signPoints[i];
                        if (!IsPenUp(p))
                        {
                            Point n = signPoints[i + 1];
                            p.X = (int)(p.X * (w / 1024.0));
                            p.Y = (int)(p.Y * (h / 1024.0));
                            p.X += panelSign.Location.X;
                            p.Y += panelSign.Location.Y - 5;
                            if (IsPenUp(n))
                            {
                                uSign300.SetPixel(hDC, p.X, p.Y, 0);
                            }
                            else
                            {
                                n.X = (int)(n.X * (w / 1024.0));
                                n.Y = (int)(n.Y * (h / 1024.0));
                                n.X += panelSign.Location.X;
                                n.Y += panelSign.Location.Y - 5;
                                uSign300.POINT previous = new uSign300.POINT();
                                uSign300.MoveToEx(hDC, p.X, p.Y, ref previous);
                                uSign300.LineTo(hDC, n.X, n.Y);
                            }

                        }

                    }

                    uSign300.SelectObject(hDC, m_hPrevPen);
                    uSign300.ReleaseDC(panelSign.Handle, hDC);
                }

            }
        }
        /// <summary>
        /// Draws in a GDI+ container that maps a 1000x1000 source onto 320x240, scaling the
        /// coordinates down. Only X is tested for the -1 lift value. A lift next to a pen-down
        /// point draws that point as a zero-length line, two pen-down points are joined, and two
        /// lifts draw nothing. Exceptions are ignored, and the container is still ended.
        /// </summary>
        private void Sign_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle source = new Rectangle(0, 0, 1000, 1000);
            Rectangle dest = new Rectangle(0, 0, 320, 240);
            System.Drawing.Drawing2D.GraphicsContainer State = e.Graphics.BeginContainer(dest, source, GraphicsUnit.Pixel);
            p = new Pen(Brushes.Black);

            p.Width = 1;

            {
                Bitmap myBitmap = new Bitmap(2, 2);
                myBitmap.SetPixel(0, 0, lineColor);
                myBitmap.SetPixel(0, 1, lineColor);
                myBitmap.SetPixel(1, 0, lineColor);
                myBitmap.SetPixel(1, 1, lineColor);

                try
                {
                    if (signPoints!=null && signPoints.Count > 0)
                    {
                        Point p2 = signPoints[0];
                        foreach (Point cp in signPoints)
                        {
                            

                            if ((cp.X == -1) && (p2.X != -1))//pen up.not draw line but 1 point 
                            {
                                g.DrawLine(p, p2, p2);
                          
                            }
                            else if ((cp.X != -1) && (p2.X == -1))//pen up.not draw line but 1 point 
                            {
                                g.DrawLine(p, cp, cp);
                            }
                            else if ((cp.X != -1) || (p2.X != -1))
                            {
                                g.DrawLine(p, p2, cp);
                            }
                            
                            

                            p2 = cp;
                        }
                    }
                }
                catch (Exception exc)
                {
                }

                e.Graphics.EndContainer(State);
                p.Dispose();

            }
        }
        /// <summary>
        /// Reads the Winword.exe path from the App Paths key under HKLM and asks GetBinaryType for
        /// its type. 0 is the value for a 32-bit Windows program, so true selects the _32 device
        /// entry points. If the key is absent, OpenSubKey returns null and GetValue throws.
        /// </summary>
        private bool OfficeVersion_32()
        {
            Microsoft.Win32.RegistryKey rsg = Microsoft.Win32.Registry.LocalMachine;
            rsg = rsg.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Winword.exe");
            string winwordPath = rsg.GetValue(null).ToString();
            uint binaryType = 100;
            uSign300.GetBinaryType(winwordPath, out binaryType);

            return (binaryType == 0);
        }

        /// <summary>
        /// With no device, the form reports it and closes before any event loop or subscription is
        /// set up.
        /// </summary>
        private void uSign_Load(object sender, EventArgs e)
        {
            sn.OpenDevice();
            if (sn.IsDeviceConnected == false)
            {
                MessageBox.Show("Device not connect");
                Close();
                return;
            }
            sn.StopEventLoop();
            sn.StartEventLoop();
            sn.SignEvent += OnSignEvent;
            // Setting index 1 fires comboBox1_SelectedIndexChanged, which creates the initial
            // 2-pixel pen; until then m_hpen is zero.
            comboBox1.SelectedIndex = 1;
        }

        /// <summary>
        /// Clears the local points and the device-held signature, the latter through the entry
        /// point matching Word's bitness, then repaints from the now empty list.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            signPoints.Clear();
            if (OfficeVersion_32())
            {
                uSign300.uSign300_ClearSignature_32();
            }
            else
            {
                uSign300.uSign300_ClearSignature_64();
            }
            panelSign.Invalidate();
        }
        /// <summary>
        /// Draws the strokes on a white panel-sized bitmap at the chosen thickness, joining two
        /// consecutive points only when both are pen-down, so lone points are not drawn. Integer
        /// scaling: X = 512 on a 320-wide panel gives 512 * 320 / 1024 = 160.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            int w = panelSign.Width;
            int h = panelSign.Height;
            Bitmap bmp = new Bitmap(w, h);
            Graphics g = Graphics.FromImage(bmp);
            g.Clear(Color.White);
            Pen pen = new Pen(Color.Black, comboBox1.SelectedIndex + 1);
            for (int i = 0; i < signPoints.Count - 1; i++)
            {
                Point a = signPoints[i];
                Point b = signPoints[i + 1];
                if (!IsPenUp(a) && !IsPenUp(b))
                {
                    g.DrawLine(pen, a.X * w / 1024, a.Y * h / 1024, b.X * w / 1024, b.Y * h / 1024);
                }
            }
            pen.Dispose();
            g.Dispose();
            // GetTempFileName creates an empty file, which is overwritten with PNG data; the
            // thumbnail goes to the same name plus .jpg. For a 320x240 panel the thumbnail is 160
            // wide by 120 high, with height passed first.
            string bmpFile = System.IO.Path.GetTempFileName();
            string picFile = bmpFile + ".jpg";
            bmp.Save(bmpFile, System.Drawing.Imaging.ImageFormat.Png);
            bmp.Dispose();
            GetThumbnail(bmpFile, picFile, h / 2, w / 2);

            // The pre-insertion digest lets update_all_digest find controls whose titles still
            // hold it, the new one included, and replace it with the digest recomputed after
            // insertion.
            digestTmp = GetDocDigest();
            // The control goes at the application's current selection. Its title is digest +
            // separator + the current time when Time Stamp is checked, else digest + separator.
            ContentControl control = doc.ContentControls.Add(WdContentControlType.wdContentControlPicture, Globals.ThisAddIn.Application.Selection.Range);
            control.Range.InlineShapes.AddPicture(picFile);
            control.Tag = "sign";
            control.Title = digestTmp + "!@#$%^&*()" + (isTimeStamp ? DateTime.Now.ToString() : "");
            // GetThumbnail has already disposed the images that held these files open.
            System.IO.File.Delete(bmpFile);
            System.IO.File.Delete(picFile);
            update_all_digest(GetDocDigest());
            // Read-only protection comes only after all titles have been rewritten.
            if (isLock)
            {
                doc.Protect(WdProtectionType.wdAllowOnlyReading);
            }
            Close();
        }

        private void uSign_FormClosing(object sender, FormClosingEventArgs e)
        {
            sn.StopEventLoop();
            if (OfficeVersion_32())
            {
                uSign300.uSign300_Close_32();
            }
            else
            {
                uSign300.uSign300_Close_64();
            }
        }

        /// <summary>
        /// Makes a pen of width SelectedIndex + 1, so "2 pixs" at index 1 gives 2, then repaints
        /// and redraws the points with it.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_hpen = uSign300.CreatePen(0, comboBox1.SelectedIndex + 1, 0);
            panelSign.Invalidate();
            draw_all_point();
        }

        /// <summary>
        /// Redrawing on every panel paint keeps the strokes visible after the panel is invalidated
        /// or uncovered.
        /// </summary>
        private void panelSign_Paint(object sender, PaintEventArgs e)
        {
            draw_all_point();
        }

        /// <summary>
        /// Fits the source inside destWidth x destHeight, keeping its aspect ratio and never
        /// enlarging it, centred on a WhiteSmoke canvas of full destination size. Example: 400x100
        /// into 160x120 gives 400*120 &gt; 100*160, so the width binds: 160x40, drawn at y = (120 -
        /// 40) / 2 = 40.
        /// </summary>
        public static bool GetThumbnail(string sourceFile, string destFile, int destHeight, int destWidth)
        {
            System.Drawing.Image sourceImage = System.Drawing.Image.FromFile(sourceFile);
            System.Drawing.Imaging.ImageFormat thisFormat = sourceImage.RawFormat;
            int sW = 0, sH = 0;
            // Scaling down the image size
            int sourceWidth = sourceImage.Width;
            int sourceHeight = sourceImage.Height;

            if (sourceHeight > destHeight || sourceWidth > destWidth)
            {
                if ((sourceWidth * destHeight) > (sourceHeight * destWidth))
                {
                    sW = destWidth;
                    sH = (destWidth * sourceHeight) / sourceWidth;
                }
                else
                {
                    sH = destHeight;
                    sW = (sourceWidth * destHeight) / sourceHeight;
                }
            }
            else
            {
                sW = sourceWidth;
                sH = sourceHeight;
            }

            System.Drawing.Bitmap outputImage = new System.Drawing.Bitmap(destWidth, destHeight);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(outputImage);
            g.Clear(Color.WhiteSmoke);
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.DrawImage(sourceImage, new System.Drawing.Rectangle((destWidth - sW) / 2, (destHeight - sH) / 2, sW, sH), 0, 0, sourceImage.Width, sourceImage.Height, System.Drawing.GraphicsUnit.Pixel);
            g.Dispose();

            // Save the file
            System.Drawing.Imaging.EncoderParameters ep = new System.Drawing.Imaging.EncoderParameters();
            ep.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)100);
            try
            {
                // Get an ImageCodecInfo object that represents the JPEG codec.
                System.Drawing.Imaging.ImageCodecInfo imageCodecInfo = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders().Where(i => i.FormatDescription.Equals("JPEG")).FirstOrDefault();

                // With no encoder described as JPEG, the image is saved in the source's own
                // format. A save failure returns false, but a failed load of the source happens
                // outside the try and propagates.
                if (imageCodecInfo != null)
                {
                    outputImage.Save(destFile, imageCodecInfo, ep);
                }
                else {
                    outputImage.Save(destFile, thisFormat);
                }
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                // Disposing both images releases the files so the caller can delete them.
                sourceImage.Dispose();
                outputImage.Dispose();
            }
        }
        /// <summary>
        /// Same digest computation as in the ribbon, applied to the document captured at
        /// construction.
        /// </summary>
        private String GetDocDigest()
        {
            string data = "";
            Paragraphs paras = doc.Paragraphs;
            foreach (Paragraph p in paras)
            {
                data += p.Range.Text;
            }
            System.Security.Cryptography.MD5CryptoServiceProvider md5Hasher = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] toData = System.Text.Encoding.Unicode.GetBytes(data);
            byte[] hashedData = md5Hasher.ComputeHash(toData);
            return System.Text.Encoding.Unicode.GetString(hashedData);
        }
        /// <summary>
        /// Depends on button2_Click having set digestTmp; the part after the 10-character separator
        /// in each title is kept.
        /// </summary>
        private void update_all_digest(string dig)
        {
            Microsoft.Office.Interop.Word.ContentControls controls = doc.ContentControls;
            foreach (ContentControl c in controls)
            {
                if (c.Type == WdContentControlType.wdContentControlPicture)
                {
                    if (c.Tag != null && c.Tag == "sign")//sgin tag
                    {
                        int index_tm = c.Title.IndexOf("!@#$%^&*()");
                        string dig_tm = c.Title.Substring(index_tm + 10);
                        string dig_real = c.Title.Substring(0, c.Title.Length - 10 - dig_tm.Length);
                        if (digestTmp == dig_real)
                        {
                            c.Title = dig + "!@#$%^&*()" + dig_tm;
                        }
                    }
                }
            }


        }

        /// <summary>
        /// Only stores the choice; button2_Click reads isLock when signing.
        /// </summary>
        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox2.Checked)
            {
                isLock = true;
            }
            else
            {
                isLock = false;
            }
        }

        /// <summary>
        /// Only stores the choice; button2_Click reads it to decide whether the title ends with the
        /// current time.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox1.Checked)
            {
                isTimeStamp = true;
            }
            else
            {
                isTimeStamp = false;
            }
        }
    }
}
