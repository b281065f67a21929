/*
 * Gives a form a non-rectangular window shape loaded from a file of raw region bytes. SetRegion
 * reads the bytes once and caches them, and OnResize turns them into a Region: through a
 * NotifyUpdateRegion subscriber if there is exactly one, otherwise through UpdateRegion.
 * UpdateRegion scales the recorded shape to the current client size and moves it to the client
 * area's offset inside the form. The shape applies only while Visible is false; setting Visible to
 * true removes it. OnResize should be hooked to the form's resize so the shape follows size
 * changes.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D ;
using System.Windows.Forms;

namespace Norvivex.Creator.View{
	/// <summary>
	/// Summary description for FormRegionHandler.
	/// </summary>
	public class FormRegionHandler{
		/// <summary>
		/// Receives the cached region bytes and the recorded size; returning null makes OnResize
		/// fall back to UpdateRegion.
		/// </summary>
		public delegate Region UpdateRegionHandler(byte[] region, SizeF org);
		public event UpdateRegionHandler NotifyUpdateRegion;

		private Form		form;
		private Control		client;
		private byte[]		region = null;
		/// <summary>
		/// Size the region data was recorded at; a width of -1 means it is taken from the region's
		/// own bounds on first use.
		/// </summary>
		private SizeF		orgSize;
		private bool		visible = true;


		public bool Visible {
			get {
				return visible;
			}
			set {
				// Only a real change acts: true removes the shape, false reapplies it.
				if (visible != value) {
					visible = value;
					if (value) {
						ResetRegion();
					}
					else {
						OnResize(null, null);
					}
				}
			}
		}

		public void SetRegion(string path) {
			try {
				// The file is read only on the first call; later calls reuse the cached bytes even
				// if the path differs. File errors are written to the trace and otherwise ignored.
				if (region == null) {
					FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
					region = new byte[fs.Length];
					fs.Read(region, 0, (int)fs.Length);
					fs.Close();
				}
				OnResize(null, null);
			}
			catch ( Exception e ) {
				Trace.WriteLine( e );
			}
		}

		/// <summary>
		/// Pass a width of -1 to have the recorded size taken from the region data.
		/// </summary>
		public void SetRegion(string path, Size size) {
			orgSize = size;
			SetRegion(path);
		}

		public void ResetRegion() {
			// The old region is detached before disposal so the form never holds a disposed
			// Region.
			Region rgn = form.Region;
			form.Region = null;
			if ( rgn != null ) {
				rgn.Dispose();
			}
		}

		protected Region UpdateRegion() {
			if ( region != null ) {
				// Identity transform (scale 1, no offset), so the region is built exactly as
				// stored and scaling is done afterwards.
				Win32.XFORM xFrom = new Win32.XFORM(1, 1, 0, 0);
				IntPtr ptr = Win32.ExtCreateRegion(ref xFrom, region.Length, region);
				// Once converted to a managed Region the native handle is no longer needed and is
				// deleted.
				Region rgn = Region.FromHrgn(ptr);
				Win32.DeleteObject(ptr);
				RectangleF bounds = rgn.GetBounds(Graphics.FromHwnd(form.Handle));
				if ( orgSize.Width == -1 )
					orgSize = bounds.Size;
				Rectangle cr = form.ClientRectangle;
				// Scales each axis by client size over recorded size; a shape recorded at 200x100
				// on a 400x300 client is stretched by 2 horizontally and 3 vertically.
				Matrix matrix = new Matrix(cr.Width/orgSize.Width, 0, 0, cr.Height/orgSize.Height, 0, 0);
				rgn.Transform(matrix);
				Point ppt = form.Location;
				Point cpt = client.PointToScreen(Point.Empty);
				// The form's region is in window coordinates, so the shape is moved by the
				// distance from the window corner to the client area's top-left, which accounts
				// for border and caption.
				rgn.Translate(cpt.X-ppt.X, cpt.Y-ppt.Y);

				Rectangle screen = new Rectangle(0, 0, form.Size.Width, form.Size.Height);
				Region rc = new Region(screen);
				// Emptied then XORed with the shape, so the result covers exactly the scaled shape
				// as a new Region object.
				rc.MakeEmpty();
				rc.Xor(rgn);

				return rc;
			}
			return null;
		}

		public void OnResize(Object sender, EventArgs args) {
			if ( region != null && !visible) {
				Region rgn = null;
				// A multicast delegate returns only its last handler's result, so the callback is
				// used only when exactly one handler is attached.
				if ( NotifyUpdateRegion != null  && NotifyUpdateRegion.GetInvocationList().Length == 1) {
					rgn = NotifyUpdateRegion(region, orgSize);
				}
				if ( rgn == null ) {
					rgn = UpdateRegion();
				}
				// The previous region is disposed only after the new one is installed.
				Region rc = form.Region;
				form.Region = rgn;
				if ( rc != null ) {
					rc.Dispose();
				}
			}
		}

		/// <summary>
		/// Interop declarations for user32 and gdi32, with structs laid out sequentially with byte
		/// packing to match the native layouts.
		/// </summary>
		public class Win32{
			public const int ULW_COLORKEY = 0x00000001;
			public const int ULW_ALPHA = 0x00000002;
			public const int ULW_OPAQUE = 0x00000004;
			public const byte AC_SRC_OVER = 0x00;
			public const byte AC_SRC_ALPHA = 0x01;
			public const int WM_NCHITTEST = 132;
			public const int WM_MOUSEWHEEL = 522;
			public const int WM_MOUSEMOVE = 512;
			public const int WM_LBUTTONDOWN = 513;
			public const int WM_LBUTTONUP = 514;
			public const int WM_RBUTTONDOWN = 516;
			public const int SM_CYCAPTION = 4;
			public const int SM_CXFRAME = 32;
			public const int SM_CYFRAME = 33;


			[StructLayout(LayoutKind.Sequential, Pack = 1)]
			struct ARGB {
				public byte Blue;
				public byte Green;
				public byte Red;
				public byte Alpha;
			}

			public enum Bool {
				False = 0,
				True
			};

			[StructLayout(LayoutKind.Sequential, Pack = 1)] 
			public struct Point{
				public Point(int x, int y) {
					this.x = x;
					this.y = y;
				}
				public Int32 x;
				public Int32 y;
			}

			[StructLayout(LayoutKind.Sequential, Pack = 1)] 
			public struct Size{
				public Size(int cx, int cy) {
					this.cx = cx;
					this.cy = cy;
				}
				public Int32 cx;
				public Int32 cy;
			}

			[StructLayout(LayoutKind.Sequential, Pack = 1)] 
			public struct XFORM{
				public XFORM(float xscale, float yscale, float xorg, float yorg) {
					eM11 = xscale;
					eM12 = 0.0f;
					eM21 = 0.0f;
					eM22 = yscale;
					eDx = xorg;
					eDy = yorg;
				}
				public float	eM11;
				public float	eM12;
				public float	eM21;
				public float	eM22;
				public float	eDx;
				public float	eDy;
			}

			[StructLayout(LayoutKind.Sequential, Pack = 1)] 
			public struct COLORREF{
				public byte byRed;
				public byte byGreen;
				public byte byBlue;
			}

			[StructLayout(LayoutKind.Sequential, Pack = 1)] 
			public struct BLENDFUNCTION {
				public byte BlendOp;
				public byte BlendFlags;
				public byte SourceConstantAlpha;
				public byte AlphaFormat;
			}

			[StructLayout(LayoutKind.Sequential, Pack = 1)] 
			public struct RECT{
				public int left;
				public int top;
				public int right;
				public int bottom;
			}

			[StructLayout(LayoutKind.Sequential, Pack = 1)] 
			public struct RGNDATAHEADER{
				public int dwSize;
				public int iType;
				public int nCount;
				public int nRgnSize;
				public RECT rcBound;
			}

			[StructLayout(LayoutKind.Sequential, Pack = 1)] 
			public struct RGNDATA{
				public RGNDATAHEADER rdh;
				/// <summary>
				/// Placeholder for the first byte of the variable-length rectangle data that
				/// follows the header in native memory.
				/// </summary>
				public byte Buffer;   // Variable sized array of typedef RECT RGNDATABUFFER[1]; 
			}

			[DllImport("user32.dll", ExactSpelling=true, SetLastError=true)]
			public static  extern int GetSystemMetrics(int nIndex); 

			[DllImport("user32.dll", ExactSpelling=true, SetLastError=true)]
			public static extern Bool GetCursorPos(ref Point p); 

			[DllImport("user32.dll", ExactSpelling=true, SetLastError=true)]
			public static extern Bool UpdateLayeredWindow(IntPtr hwnd, IntPtr hdcDst, ref Point pptDst, ref Size psize, IntPtr hdcSrc, ref Point pprSrc, int crKey, ref BLENDFUNCTION pblend, int dwFlags);

			[DllImport("user32.dll", ExactSpelling=true, SetLastError=true)]
			public static extern Bool SetLayeredWindowAttributes(IntPtr hwnd, int crKey, byte pblend, int dwFlags);

			[DllImport("gdi32.dll", ExactSpelling=true, SetLastError=true)]
			public static extern IntPtr ExtCreateRegion(ref XFORM lpXform, int nCount, byte[] lpRgnData);

			[DllImport("user32.dll", ExactSpelling=true, SetLastError=true)]
			public static extern int SetWindowRgn(IntPtr hwnd, IntPtr hrgn, Bool bRedraw);

			[System.Runtime.InteropServices.DllImport("user32.dll", SetLastError=true)]
			public static extern Bool PostMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

			[DllImport("user32.dll", ExactSpelling=true, SetLastError=true)]
			public static extern IntPtr GetDC(IntPtr hWnd);

			[DllImport("user32.dll", ExactSpelling=true)]
			public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

			[DllImport("gdi32.dll", ExactSpelling=true, SetLastError=true)]
			public static extern IntPtr CreateCompatibleDC(IntPtr hDC);

			[DllImport("gdi32.dll", ExactSpelling=true, SetLastError=true)]
			public static extern Bool DeleteDC(IntPtr hdc);

			[DllImport("gdi32.dll", ExactSpelling=true)]
            public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

			[DllImport("gdi32.dll", ExactSpelling=true, SetLastError=true)]
			public static extern Bool DeleteObject(IntPtr hObject);

			[DllImport("user32.dll", ExactSpelling=true)]
			public static extern IntPtr InvalidateRect(IntPtr hwnd, IntPtr rect, int b);

			[DllImport("user32.dll", ExactSpelling=true)]
			public static extern IntPtr ValidateRect(IntPtr hwnd, IntPtr rect);
		}
	}
}
