/*
 * Polls the signature pad's native driver: once OpenDevice has recorded whether the pad opened,
 * StartEventLoop runs a WinForms timer whose ticks read points into one reused buffer. Each
 * non-empty read is copied out and passed to SignEvent's handlers. Points read while no handler is
 * attached are not kept.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace WORD2013
{
    public delegate void SignEventHandler(List<Point> points);

    // The pad's session: polls the pad on the UI thread and hands on the points that arrived.
    public class Sign
    {
        // The driver DLL of this process's bitness, which is Word's.
        private static readonly bool is32 = IntPtr.Size == 4;
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        private readonly uSign300.POINT[] buffer = new uSign300.POINT[64];

        public event SignEventHandler SignEvent;

        public bool IsDeviceConnected { get; private set; }

        public Sign()
        {
            // 20 ms between polls gives about 50 reads a second, each of at most 64 points, the
            // buffer's length.
            timer.Interval = 20;
            timer.Tick += new EventHandler(timer_Tick);
        }

        public void OpenDevice()
        {
            IsDeviceConnected = is32 ? uSign300.uSign300_Open_32() : uSign300.uSign300_Open_64();
        }

        public void StartEventLoop()
        {
            timer.Start();
        }

        public void StopEventLoop()
        {
            timer.Stop();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            int count = is32 ? uSign300.uSign300_GetPoints_32(buffer, buffer.Length) : uSign300.uSign300_GetPoints_64(buffer, buffer.Length);
            if (count > 0 && SignEvent != null)
            {
                // A new list each tick lets a handler keep it, while the buffer is overwritten by
                // the next read.
                List<Point> points = new List<Point>();
                for (int i = 0; i < count; i++)
                {
                    points.Add(new Point(buffer[i].X, buffer[i].Y));
                }
                SignEvent(points);
            }
        }
    }
}
