/*
 * Lets a form control its own size while the user drags a border. The form's WndProc passes
 * messages to OnWndProc, which intercepts WM_SIZING, asks the callback given at construction for
 * the size to use, and rewrites the proposed rectangle in place so Windows applies that size.
 * ChangeRect keeps the edge or corner opposite the dragged one fixed.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Drawing2D ;
using System.Windows.Forms;

namespace Norvivex.Creator.View{
	/// <summary>
	/// Summary description for FormSizeHandler.
	/// </summary>
	public class FormSizeHandler{
		public delegate Size CalcFormSize(uint mode, Size orgFormSize);
		private event CalcFormSize CallCalcFormSize;

		private Form		form;

		public FormSizeHandler(Form form, CalcFormSize func) {
			setForm(form);
			CallCalcFormSize = func;
		}
		private void setForm(Form form) {
			this.form = form;
		}

		/// <summary>
		/// Returns true only for WM_SIZING, telling the caller the message is handled; every other
		/// message returns false.
		/// </summary>
		public bool OnWndProc(ref Message msg) {
			switch (msg.Msg) {
				case Win32Event.WM_SIZING:
					//ドラッグしてる側、ドラッグが終わった瞬間、ドラッグ中、ドラッグ終
					uint mode = (uint)msg.WParam.ToInt32();
					Win32Event.RECT rect = new Win32Event.RECT();
					// LParam points to the proposed window rectangle in screen coordinates; its
					// width and height are passed to the callback.
					rect = (Win32Event.RECT) msg.GetLParam(typeof(Win32Event.RECT));
					Size orgSize = new Size(rect.right-rect.left, rect.bottom-rect.top);
					Size size = CallCalcFormSize(mode, orgSize);
					ChangeRect(mode, ref rect, size);
					// Result 1 (TRUE) reports that the rectangle was changed, and the edited copy
					// is marshalled back to the same pointer for Windows to use.
					msg.Result = new IntPtr(1);
					Marshal.StructureToPtr(rect, msg.LParam, true);
					return true;
			}
			return false;
		}

		/// <summary>
		/// Example: dragging the top-left corner (4) with left 100, top 50, right 500, bottom 350
		/// and a new size of 300x200 gives top 150 and left 200, while right and bottom stay put.
		/// The left, top and top-left edges all anchor the bottom-right corner; right, bottom and
		/// bottom-right anchor the top-left.
		/// </summary>
		private void ChangeRect(uint mode, ref Win32Event.RECT rect, Size nsize) {
			switch ( mode ) {
				case Win32Event.WMSZ_TOPRIGHT: //5
					rect.top =  rect.bottom - nsize.Height;
					rect.right = rect.left + nsize.Width;
					break;
				case Win32Event.WMSZ_BOTTOMLEFT: //7
					rect.bottom = rect.top +  nsize.Height;
					rect.left = rect.right - nsize.Width;
					break;
				case Win32Event.WMSZ_LEFT: //1
				case Win32Event.WMSZ_TOP: //3
				case Win32Event.WMSZ_TOPLEFT: //4
					rect.top =  rect.bottom - nsize.Height;
					rect.left = rect.right -  nsize.Width;
					break;
				default: //2 6 8
					rect.bottom = rect.top + nsize.Height;
					rect.right = rect.left + nsize.Width;
					break;
			}
		}
		public class Win32Event{
			public const int WM_WINDOWPOSCHANGING = 70;
			public const uint SWP_NOSIZE = 0x0001;
			public const int WM_SIZING = 532;
			public const uint WMSZ_LEFT = 1;
			public const uint WMSZ_RIGHT = 2;
			public const uint WMSZ_TOP = 3;
			public const uint WMSZ_TOPLEFT = 4;
			public const uint WMSZ_TOPRIGHT = 5;
			public const uint WMSZ_BOTTOM = 6;
			public const uint WMSZ_BOTTOMLEFT = 7;
			public const uint WMSZ_BOTTOMRIGHT = 8;

			public struct RECT{
				public int left;
				public int top;
				public int right;
				public int bottom;
			}
			public struct WINDOWPOS {
				public IntPtr hwnd; 
				public IntPtr hwndInsertAfter; 
				public int x; 
				public int y; 
				public int cx; 
				public int cy; 
				public uint flags; 
			}
		}
	}
}
