// Stand-in for the tab control of the docking library (Crownwood.DotNetMagic.Controls.TabControl,
// TabPage, SelectTabHandler) used by the designer for its graph view tabs (and by the docking
// windows here). Own control drawn over a plain Panel: a strip of tabs, one page shown at a time,
// per-page colors, icons and tool tips.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;

namespace Crownwood.DotNetMagic.Controls
{
	/// <summary>Raised before and after the selected tab changes.</summary>
	public delegate void SelectTabHandler(TabControl sender, TabPage oldPage, TabPage newPage);

	/// <summary>Raised after a page left the TabPages collection.</summary>
	public delegate void TabPageRemovedHandler(int index, object value);

	/// <summary>One page of a TabControl; it shows its Control (or its own child controls).</summary>
	public class TabPage : Panel
	{
		private string _title = string.Empty;
		private Control _control;
		private Icon _icon;
		private string _toolTip;
		private Color _selectBackColor = Color.Empty;
		private Color _selectTextColor = Color.Empty;
		private Color _selectTextBackColor = Color.Empty;
		private Color _inactiveBackColor = Color.Empty;
		private Color _inactiveTextColor = Color.Empty;
		private Color _inactiveTextBackColor = Color.Empty;

		public TabPage()
		{
			// Selectable, so that a click on its tab gives it the focus (and GotFocus is raised).
			SetStyle(ControlStyles.Selectable, true);
			Dock = DockStyle.Fill;
		}

		/// <summary>Text shown on the tab.</summary>
		public string Title
		{
			get { return _title; }
			set
			{
				_title = value ?? string.Empty;
				Text = _title;
				Repaint();
			}
		}

		/// <summary>The control that fills the page (used by the docking windows); replacing it takes the old one out.</summary>
		internal Control Control
		{
			get { return _control; }
			set
			{
				if (_control == value)
				{
					return;
				}
				ControlHost.Remove(this, _control);
				_control = value;
				ControlHost.Embed(this, _control);
			}
		}

		public Icon Icon
		{
			get { return _icon; }
			set { _icon = value; Repaint(); }
		}

		/// <summary>Text shown when the mouse rests on the tab.</summary>
		public string ToolTip
		{
			get { return _toolTip; }
			set { _toolTip = value; }
		}

		public Color SelectBackColor
		{
			get { return _selectBackColor; }
			set { _selectBackColor = value; Repaint(); }
		}

		public Color SelectTextColor
		{
			get { return _selectTextColor; }
			set { _selectTextColor = value; Repaint(); }
		}

		public Color SelectTextBackColor
		{
			get { return _selectTextBackColor; }
			set { _selectTextBackColor = value; Repaint(); }
		}

		public Color InactiveBackColor
		{
			get { return _inactiveBackColor; }
			set { _inactiveBackColor = value; Repaint(); }
		}

		public Color InactiveTextColor
		{
			get { return _inactiveTextColor; }
			set { _inactiveTextColor = value; Repaint(); }
		}

		public Color InactiveTextBackColor
		{
			get { return _inactiveTextBackColor; }
			set { _inactiveTextBackColor = value; Repaint(); }
		}

		private void Repaint()
		{
			if (Parent is TabControl)
			{
				((TabControl)Parent).Invalidate();
			}
		}
	}

	/// <summary>The pages of a TabControl, in tab order.</summary>
	public class TabPageCollection : Collection<TabPage>
	{
		private readonly TabControl _owner;

		internal TabPageCollection(TabControl owner)
		{
			_owner = owner;
		}

		/// <summary>Raised after a page was removed, with its former index.</summary>
		public event TabPageRemovedHandler Removed;

		protected override void InsertItem(int index, TabPage item)
		{
			base.InsertItem(index, item);
			_owner.PageAdded(item);
		}

		protected override void RemoveItem(int index)
		{
			TabPage page = this[index];
			base.RemoveItem(index);
			_owner.PageRemoved(page, index);
			Removed?.Invoke(index, page);
		}

		protected override void SetItem(int index, TabPage item)
		{
			RemoveItem(index);
			InsertItem(index, item);
		}

		protected override void ClearItems()
		{
			while (Count > 0)
			{
				RemoveItem(Count - 1);
			}
		}
	}

	/// <summary>Tab strip with pages; only the selected page is visible.</summary>
	public class TabControl : Panel
	{
		private readonly TabPageCollection _tabPages;
		private readonly ToolTip _tips = new ToolTip();
		private TabPage _selectedTab;
		private bool _positionTop = true;
		private bool _hideTabsWhenSingle;
		private int _tipIndex = -1;

		public TabControl()
		{
			_tabPages = new TabPageCollection(this);
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			UpdateStripPadding();
		}

		/// <summary>Raised after the selected tab changed.</summary>
		public event SelectTabHandler SelectionChanged;

		public TabPageCollection TabPages
		{
			get { return _tabPages; }
		}

		public TabPage SelectedTab
		{
			get { return _selectedTab; }
			set
			{
				if (value == _selectedTab || (value != null && !_tabPages.Contains(value)))
				{
					return;
				}
				TabPage old = _selectedTab;
				_selectedTab = value;
				foreach (TabPage page in _tabPages)
				{
					page.Visible = page == value;
				}
				if (value != null)
				{
					value.BringToFront();
				}
				Invalidate();
				SelectionChanged?.Invoke(this, old, value);
			}
		}

		/// <summary>Tabs on top (true) or at the bottom (false); the docking windows put them at the bottom.</summary>
		internal bool PositionTop
		{
			get { return _positionTop; }
			set { _positionTop = value; UpdateStripPadding(); }
		}

		/// <summary>Used by the docking windows: no strip while there is only one page.</summary>
		internal bool HideTabsWhenSingle
		{
			get { return _hideTabsWhenSingle; }
			set { _hideTabsWhenSingle = value; UpdateStripPadding(); }
		}

		private int StripHeight
		{
			get
			{
				if (_hideTabsWhenSingle && _tabPages.Count < 2)
				{
					return 0;
				}
				return Math.Max(Font.Height, 16) + 6;
			}
		}

		internal void PageAdded(TabPage page)
		{
			page.Visible = false;
			Controls.Add(page);
			UpdateStripPadding();
			if (_selectedTab == null)
			{
				SelectedTab = page;
			}
			Invalidate();
		}

		internal void PageRemoved(TabPage page, int index)
		{
			Controls.Remove(page);
			UpdateStripPadding();
			if (page == _selectedTab)
			{
				// The neighbour takes over the selection (the one before, if the last page went).
				_selectedTab = null;
				if (_tabPages.Count > 0)
				{
					SelectedTab = _tabPages[Math.Min(index, _tabPages.Count - 1)];
				}
				else
				{
					SelectionChanged?.Invoke(this, page, null);
				}
			}
			Invalidate();
		}

		private void UpdateStripPadding()
		{
			int h = StripHeight;
			Padding = _positionTop ? new Padding(0, h, 0, 0) : new Padding(0, 0, 0, h);
			Invalidate();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			UpdateStripPadding();
		}

		private Rectangle StripRectangle
		{
			get
			{
				int h = StripHeight;
				Rectangle client = ClientRectangle;
				return _positionTop ? new Rectangle(client.Left, client.Top, client.Width, h)
					: new Rectangle(client.Left, client.Bottom - h, client.Width, h);
			}
		}

		private Rectangle[] TabRectangles(Graphics g)
		{
			Rectangle strip = StripRectangle;
			Rectangle[] rects = new Rectangle[_tabPages.Count];
			int x = strip.Left + 2;
			for (int i = 0; i < _tabPages.Count; i++)
			{
				TabPage page = _tabPages[i];
				int w = TextRenderer.MeasureText(g, page.Title, Font).Width + 12;
				if (page.Icon != null)
				{
					w += 18;
				}
				rects[i] = new Rectangle(x, strip.Top + 2, w, strip.Height - 3);
				x += w;
			}
			return rects;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle strip = StripRectangle;
			if (strip.Height == 0)
			{
				return;
			}
			Graphics g = e.Graphics;
			using (Brush back = new SolidBrush(BackColor))
			{
				g.FillRectangle(back, strip);
			}
			Rectangle[] rects = TabRectangles(g);
			for (int i = 0; i < rects.Length; i++)
			{
				TabPage page = _tabPages[i];
				bool selected = page == _selectedTab;
				Rectangle r = rects[i];
				// Empty colors fall back to the system look.
				Color fill = selected ? (page.SelectBackColor.IsEmpty ? SystemColors.Control : page.SelectBackColor) : page.InactiveBackColor;
				Color text = selected ? (page.SelectTextColor.IsEmpty ? SystemColors.ControlText : page.SelectTextColor)
					: (page.InactiveTextColor.IsEmpty ? SystemColors.GrayText : page.InactiveTextColor);
				Color textBack = selected ? page.SelectTextBackColor : page.InactiveTextBackColor;
				if (!fill.IsEmpty)
				{
					using (Brush b = new SolidBrush(fill))
					{
						g.FillRectangle(b, r);
					}
				}
				if (selected)
				{
					g.DrawRectangle(SystemPens.ControlDark, r);
				}
				int x = r.Left + 6;
				if (page.Icon != null)
				{
					g.DrawIcon(page.Icon, new Rectangle(x, r.Top + (r.Height - 16) / 2, 16, 16));
					x += 18;
				}
				Rectangle textRect = new Rectangle(x, r.Top, r.Right - x - 4, r.Height);
				if (!textBack.IsEmpty)
				{
					using (Brush b = new SolidBrush(textBack))
					{
						g.FillRectangle(b, textRect);
					}
				}
				TextRenderer.DrawText(g, page.Title, Font, textRect, text, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
			}
		}

		private int TabIndexAt(Point p)
		{
			if (!StripRectangle.Contains(p))
			{
				return -1;
			}
			using (Graphics g = CreateGraphics())
			{
				Rectangle[] rects = TabRectangles(g);
				for (int i = 0; i < rects.Length; i++)
				{
					if (rects[i].Contains(p))
					{
						return i;
					}
				}
			}
			return -1;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			int index = e.Button == MouseButtons.Left ? TabIndexAt(e.Location) : -1;
			if (index >= 0)
			{
				SelectedTab = _tabPages[index];
				// The page takes the focus, so its GotFocus handlers run.
				_tabPages[index].Focus();
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			int index = TabIndexAt(e.Location);
			if (index != _tipIndex)
			{
				_tipIndex = index;
				_tips.SetToolTip(this, index >= 0 ? _tabPages[index].ToolTip : null);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_tips.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
