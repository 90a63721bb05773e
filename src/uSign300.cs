/*
 * P/Invoke declarations for Win32 drawing calls in user32 and gdi32, for kernel32's GetBinaryType,
 * and for the pad driver. Each driver function is declared twice under the same exported name,
 * once bound to uSign300_32.dll and once to uSign300_64.dll, so the caller picks the pair by
 * process bitness. DllImport loads a library only on its first call, so the DLL of the other
 * bitness is never loaded.
 */
using System;
using System.Runtime.InteropServices;

namespace WORD2013
{
    public static class uSign300
    {
        /// <summary>
        /// Two sequential 32-bit ints match the layout of the Win32 POINT, so arrays of it marshal
        /// directly to the driver and to MoveToEx.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int X;
            public int Y;
        }

        [DllImport("user32.dll")]
        public static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreatePen(int fnPenStyle, int nWidth, uint crColor);

        [DllImport("gdi32.dll")]
        public static extern bool MoveToEx(IntPtr hdc, int X, int Y, ref POINT lpPoint);

        [DllImport("gdi32.dll")]
        public static extern bool LineTo(IntPtr hdc, int nXEnd, int nYEnd);

        [DllImport("gdi32.dll")]
        public static extern uint SetPixel(IntPtr hdc, int X, int Y, uint crColor);

        /// <summary>
        /// Reports in lpBinaryType what kind of executable the named file is, such as 32- or 64-bit
        /// Windows, and returns false for a file that isn't an executable.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern bool GetBinaryType(string lpApplicationName, out uint lpBinaryType);

        /// <summary>
        /// A bool return marshals as a four-byte Win32 BOOL by default.
        /// </summary>
        [DllImport("uSign300_32.dll", EntryPoint = "uSign300_Open")]
        public static extern bool uSign300_Open_32();

        [DllImport("uSign300_64.dll", EntryPoint = "uSign300_Open")]
        public static extern bool uSign300_Open_64();

        /// <summary>
        /// [Out] copies the elements the driver filled back into the managed array; Sign takes the
        /// return value as the number filled.
        /// </summary>
        [DllImport("uSign300_32.dll", EntryPoint = "uSign300_GetPoints")]
        public static extern int uSign300_GetPoints_32([Out] POINT[] points, int max);

        [DllImport("uSign300_64.dll", EntryPoint = "uSign300_GetPoints")]
        public static extern int uSign300_GetPoints_64([Out] POINT[] points, int max);

        [DllImport("uSign300_32.dll", EntryPoint = "uSign300_ClearSignature")]
        public static extern int uSign300_ClearSignature_32();

        [DllImport("uSign300_64.dll", EntryPoint = "uSign300_ClearSignature")]
        public static extern int uSign300_ClearSignature_64();

        [DllImport("uSign300_32.dll", EntryPoint = "uSign300_Close")]
        public static extern int uSign300_Close_32();

        [DllImport("uSign300_64.dll", EntryPoint = "uSign300_Close")]
        public static extern int uSign300_Close_64();
    }
}
