/*
 * Declares the user32 point structure and two window calls for WPF code that works with native
 * window handles.
 */
using System.Security.Permissions;
using System.Windows;

namespace WelroLia
{
    internal static class Win32
    {
        #region Win32 Interop Structure

        public struct POINT
        {
            public int X;
            public int Y;
            public POINT(int x, int y)
            {
                this.X = x;
                this.Y = y;
            }

            /// <summary>
            /// Convert.ToInt32 rounds to the nearest integer, with halves going to the even one:
            /// 2.5 becomes 2 and 3.5 becomes 4.
            /// </summary>
            public POINT(Point pt)
            {
                X = System.Convert.ToInt32(pt.X);
                Y = System.Convert.ToInt32(pt.Y);
            }
        }

        #endregion Win32 Interop Structure

        #region Win32 Interop Methods

        /// <summary>
        /// Converts the point from client to screen coordinates in place through the ref argument.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        internal static extern bool ClientToScreen(System.IntPtr hWnd, ref POINT lpPoint);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        internal static extern bool MoveWindow(System.IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);

        #endregion Win32 Interop Methods
    }
}
