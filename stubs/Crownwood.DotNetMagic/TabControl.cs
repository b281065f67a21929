// Stand-in for the tab control of the docking library (Crownwood.DotNetMagic.Controls.TabControl,
// TabPage, SelectTabHandler) used by the designer for its graph view tabs and inside the docking
// windows. Own control drawn over a plain Panel: a strip of tabs at the top or bottom, one page
// shown at a time, optional close button, per-page colors, icons and tool tips.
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

		public TabPage(string title) : this()
		{
			Title = title;
		}

		public TabPage(string title, Control control) : this(title)
		{
			Control = control;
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

		/// <summary>The control that fills the page; replacing it takes the old one out.</summary>
		public Control Control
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

		/// <summary>Text shown when the mouse rests on the tab (if the control's TextTips is set).</summary>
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
		private const int CloseBoxSize = 14;

		private readonly TabPageCollection _tabPages;
		private readonly ToolTip _tips = new ToolTip();
		private TabPage _selectedTab;
		private bool _positionTop = true;
		private bool _showClose;
		private bool _textTips;
		private bool _officeDockSides;
		private bool _hideTabsWhenSingle;
		private bool _overClose;
		private int _tipIndex = -1;
		private Color _textColor = SystemColors.ControlText;
		private Color _textInactiveColor = SystemColors.GrayText;
		private Color _buttonActiveColor = SystemColors.ControlText;
		private Color _buttonInactiveColor = SystemColors.GrayText;

		public TabControl()
		{
			_tabPages = new TabPageCollection(this);
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			UpdateStripPadding();
		}

		public event SelectTabHandler SelectionChanging;
		public event SelectTabHandler SelectionChanged;

		/// <summary>Raised when the close button of the strip is clicked.</summary>
		public event EventHandler ClosePressed;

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
				SelectionChanging?.Invoke(this, old, value);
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

		public int SelectedIndex
		{
			get { return _selectedTab == null ? -1 : _tabPages.IndexOf(_selectedTab); }
			set { SelectedTab = value >= 0 && value < _tabPages.Count ? _tabPages[value] : null; }
		}

		/// <summary>Shows a close button at the end of the strip (raises ClosePressed).</summary>
		public bool ShowClose
		{
			get { return _showClose; }
			set { _showClose = value; Invalidate(); }
		}

		/// <summary>Tabs on top (true) or at the bottom (false).</summary>
		public bool PositionTop
		{
			get { return _positionTop; }
			set { _positionTop = value; UpdateStripPadding(); }
		}

		/// <summary>Shows a page's ToolTip (or its title) when the mouse rests on its tab.</summary>
		public bool TextTips
		{
			get { return _textTips; }
			set { _textTips = value; }
		}

		/// <summary>Draws a border round every tab instead of only round the selected one.</summary>
		public bool OfficeDockSides
		{
			get { return _officeDockSides; }
			set { _officeDockSides = value; Invalidate(); }
		}

		/// <summary>Text color of the selected tab when the page sets none.</summary>
		public Color TextColor
		{
			get { return _textColor; }
			set { _textColor = value; Invalidate(); }
		}

		/// <summary>Text color of the other tabs when the page sets none.</summary>
		public Color TextInactiveColor
		{
			get { return _textInactiveColor; }
			set { _textInactiveColor = value; Invalidate(); }
		}

		/// <summary>Color of the close button while the mouse is over it.</summary>
		public Color ButtonActiveColor
		{
			get { return _buttonActiveColor; }
			set { _buttonActiveColor = value; Invalidate(); }
		}

		/// <summary>Color of the close button otherwise.</summary>
		public Color ButtonInactiveColor
		{
			get { return _buttonInactiveColor; }
			set { _buttonInactiveColor = value; Invalidate(); }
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
				// The neighbour takes over the selection (the one before the last page).
				_selectedTab = null;
				if (_tabPages.Count > 0)
				{
					TabPage next = _tabPages[Math.Min(index, _tabPages.Count - 1)];
					SelectionChanging?.Invoke(this, page, next);
					_selectedTab = next;
					next.Visible = true;
					SelectionChanged?.Invoke(this, page, next);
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

		private Rectangle CloseRectangle
		{
			get
			{
				Rectangle strip = StripRectangle;
				return new Rectangle(strip.Right - CloseBoxSize - 4, strip.Top + (strip.Height - CloseBoxSize) / 2, CloseBoxSize, CloseBoxSize);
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
				Color fill = selected ? (page.SelectBackColor.IsEmpty ? SystemColors.Control : page.SelectBackColor) : page.InactiveBackColor;
				Color text = selected ? (page.SelectTextColor.IsEmpty ? _textColor : page.SelectTextColor)
					: (page.InactiveTextColor.IsEmpty ? _textInactiveColor : page.InactiveTextColor);
				Color textBack = selected ? page.SelectTextBackColor : page.InactiveTextBackColor;
				if (!fill.IsEmpty)
				{
					using (Brush b = new SolidBrush(fill))
					{
						g.FillRectangle(b, r);
					}
				}
				if (selected || _officeDockSides)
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
			if (_showClose)
			{
				Rectangle c = CloseRectangle;
				using (Pen p = new Pen(_overClose ? _buttonActiveColor : _buttonInactiveColor, 2))
				{
					g.DrawLine(p, c.Left + 3, c.Top + 3, c.Right - 3, c.Bottom - 3);
					g.DrawLine(p, c.Right - 3, c.Top + 3, c.Left + 3, c.Bottom - 3);
				}
			}
		}

		private int TabIndexAt(Point p)
		{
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
			if (e.Button != MouseButtons.Left || !StripRectangle.Contains(e.Location))
			{
				return;
			}
			if (_showClose && CloseRectangle.Contains(e.Location))
			{
				ClosePressed?.Invoke(this, EventArgs.Empty);
				return;
			}
			int index = TabIndexAt(e.Location);
			if (index >= 0)
			{
				SelectedIndex = index;
				_tabPages[index].Focus();
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			bool over = _showClose && CloseRectangle.Contains(e.Location);
			if (over != _overClose)
			{
				_overClose = over;
				Invalidate(CloseRectangle);
			}
			if (!_textTips)
			{
				return;
			}
			int index = StripRectangle.Contains(e.Location) ? TabIndexAt(e.Location) : -1;
			if (index != _tipIndex)
			{
				_tipIndex = index;
				string tip = null;
				if (index >= 0)
				{
					tip = string.IsNullOrEmpty(_tabPages[index].ToolTip) ? _tabPages[index].Title : _tabPages[index].ToolTip;
				}
				_tips.SetToolTip(this, tip);
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if (_overClose)
			{
				_overClose = false;
				Invalidate(CloseRectangle);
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
