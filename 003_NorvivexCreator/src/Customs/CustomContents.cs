/*
 * Holds the wizard pages and the base class for control factories. A PageInfo pairs a title with a
 * scrolling panel. PageInfos collects the pages and, as each one is added, grows a single bounding
 * rectangle over the controls of every page added so far and sizes that page's panel from it.
 * ControlFactoryBase keeps the page list and wizard dialog for subclasses and uses reflection to
 * build positioned, labeled WinForms controls.
 */
using System;
using System.Collections;

namespace Norvivex.Creator.Customs
{
	public class PageInfo
	{
		private string _title = null;
		/// <summary>
		/// Created together with the page, so controls can be added to PANEL at once; the panel is
		/// docked to the top of whatever holds it.
		/// </summary>
		private System.Windows.Forms.Panel _panel = new System.Windows.Forms.Panel();
		public PageInfo()
		{
			PANEL.Enabled = true;
			PANEL.Visible = true;
			PANEL.AutoScroll = true;
			PANEL.Dock = System.Windows.Forms.DockStyle.Top;
			PANEL.TabIndex = 3;
		}

		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}

		public System.Windows.Forms.Panel PANEL
		{
			get { return _panel; }
		}
	}

	public class PageInfos
	{
		private ArrayList _pageinfos = new ArrayList();
		private System.Drawing.Rectangle _ctrls_rect = new System.Drawing.Rectangle();
		private System.Drawing.Rectangle _first_ctrl_rect = new System.Drawing.Rectangle();
		public PageInfos()
		{
		}

		/// <summary>
		/// Call this after the page's controls are in place, since only controls present now count
		/// toward the rectangle.
		/// </summary>
		public void Add(PageInfo info)
		{
			_pageinfos.Add(info);
			System.Drawing.Rectangle _temp_rect = new System.Drawing.Rectangle();
			for(int i = 0; i < info.PANEL.Controls.Count; ++i)
			{
				_temp_rect.Location = info.PANEL.Controls[i].Location;
				_temp_rect.Size = info.PANEL.Controls[i].Size;
				// A zero-size rectangle means nothing has been measured yet, so the first
				// control's bounds are taken as they are; the rectangle carries over between pages
				// and is reset only by Clear.
				if(_ctrls_rect.Width == 0 && _ctrls_rect.Height == 0)
				{
					_ctrls_rect = _temp_rect;
				}
				else
				{
					// Otherwise each edge is pushed out to include the control: with bounds
					// (10,20,100,20) and a control at (10,60,100,20), Y stays 20 and the bottom
					// grows, giving (10,20,100,60).
					if(_ctrls_rect.Y > _temp_rect.Y)
					{
						_ctrls_rect.Height += _ctrls_rect.Y - _temp_rect.Y;
						_ctrls_rect.Y = _temp_rect.Y;
					}
					if(_ctrls_rect.X > _temp_rect.X)
					{
						_ctrls_rect.Width += _ctrls_rect.X - _temp_rect.X;
						_ctrls_rect.X = _temp_rect.X;
					}
					if(_ctrls_rect.Bottom < _temp_rect.Bottom)
					{
						_ctrls_rect.Height += _temp_rect.Bottom - _ctrls_rect.Bottom;
					}
					if(_ctrls_rect.Right < _temp_rect.Right)
					{
						_ctrls_rect.Width += _temp_rect.Right - _ctrls_rect.Right;
					}
				}

			}
			info.PANEL.Location = _ctrls_rect.Location;
			// The size adds the rectangle's offset so the panel reaches from the origin to the far
			// edge; for (10,20,100,60) the panel sits at (10,20) with a size of 110 by 80.
			info.PANEL.Width = _ctrls_rect.Width + _ctrls_rect.Left;
			info.PANEL.Height = _ctrls_rect.Height + _ctrls_rect.Top;
		}

		public PageInfo this[int index]
		{
			get { return (PageInfo)_pageinfos[index]; }
		}

		public System.Drawing.Rectangle CtrlsRect
		{
			get { return _ctrls_rect; }
		}

		public System.Drawing.Rectangle FirstCtrlRect
		{
			get { return _first_ctrl_rect; }
			set { _first_ctrl_rect = value; }
		}

		public int Count
		{
			get { return _pageinfos.Count; }
		}

		/// <summary>
		/// Clears the pages and the measured rectangle but leaves FirstCtrlRect as it is.
		/// </summary>
		public void Clear()
		{
			_pageinfos.Clear();
			_ctrls_rect = new System.Drawing.Rectangle();
		}


	}

	public abstract class ControlFactoryBase : IControlFactory 
	{
		protected PageInfos _pageinfos = null;
		private WizardDlg _wizard = null;

		public abstract void Load(object obj);
		public abstract Northwoods.Go.GoObject CreateControl();

		protected System.Windows.Forms.Control CreateControl(Type ctrltype, System.Drawing.Rectangle rect, string label)
		{
			// ctrltype needs a public parameterless constructor; a created object that is not a
			// Control is returned as null.
			System.Reflection.ConstructorInfo ci = ctrltype.GetConstructor(Type.EmptyTypes);
			object cinstance = ci.Invoke(new object[]{});
			System.Windows.Forms.Control ctrl = cinstance as System.Windows.Forms.Control;
			if(ctrl != null)
			{
				ctrl.Location = rect.Location;
				ctrl.Size = rect.Size;
				ctrl.Text = label;
			}
			return ctrl;
		}

		protected WizardDlg Wizard
		{
			get { return _wizard; }
			set { _wizard = value; }
		}

		public System.Windows.Forms.Form Dlg
		{
			get { return this.Wizard; }
		}
	}

	
}
