// Stand-in for the docking library's windows (Crownwood.DotNetMagic.Docking.Window, WindowContent,
// WindowContentTabbed) used by the designer: a docking window shows one or more panes as tabs
// under a caption (hide button; double click floats or docks it); a zone is the strip along one
// side of the form that stacks such windows with splitters; a floating window is an owned tool form.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MagicTabControl = Crownwood.DotNetMagic.Controls.TabControl;
using MagicTabPage = Crownwood.DotNetMagic.Controls.TabPage;

namespace Crownwood.DotNetMagic.Docking
{
	/// <summary>Base of the docking windows (the manager reports which one holds the focus).</summary>
	public class Window : Panel
	{
		internal Window(DockingManager manager)
		{
			Manager = manager;
		}

		internal DockingManager Manager { get; private set; }

		internal virtual void ActiveChanged()
		{
		}
	}

	/// <summary>A docking window that holds panes (Content).</summary>
	public abstract class WindowContent : Window
	{
		private readonly ContentCollection _contents = new ContentCollection(null);

		internal WindowContent(DockingManager manager, State state) : base(manager)
		{
			State = state;
		}

		/// <summary>The panes shown in this window.</summary>
		internal ContentCollection Contents
		{
			get { return _contents; }
		}

		/// <summary>Where the window sits (a side of the form, or floating).</summary>
		internal State State { get; set; }

		/// <summary>The zone that holds the window; null while it floats.</summary>
		internal Zone ParentZone { get; set; }

		/// <summary>Caption of the window: the full title of its current pane.</summary>
		internal abstract string FullTitle { get; }

		internal FloatingForm FloatingForm { get; set; }

		/// <summary>Height (left/right zone) or width (top/bottom zone) asked for by a loaded layout.</summary>
		internal int RequestedSize { get; set; }

		internal abstract void AddContent(Content content, int index);

		internal abstract void RemoveContent(Content content);

		internal abstract void SelectContent(Content content);

		internal abstract void ContentControlChanged(Content content, Control oldControl);

		internal abstract void ContentTextChanged(Content content);
	}

	/// <summary>A docking window that shows its panes as tabs (tab strip hidden for a single pane).</summary>
	public class WindowContentTabbed : WindowContent
	{
		private readonly CaptionBar _caption;
		private readonly MagicTabControl _tabs;
		private readonly Dictionary<Content, MagicTabPage> _pages = new Dictionary<Content, MagicTabPage>();

		internal WindowContentTabbed(DockingManager manager, State state) : base(manager, state)
		{
			_tabs = new MagicTabControl();
			_tabs.PositionTop = false;
			_tabs.HideTabsWhenSingle = true;
			_tabs.Dock = DockStyle.Fill;
			_tabs.SelectionChanged += delegate { _caption.Invalidate(); };
			_caption = new CaptionBar(this);
			Controls.Add(_tabs);
			Controls.Add(_caption);
		}

		/// <summary>The pane whose tab is selected.</summary>
		public Content CurrentContent
		{
			get
			{
				foreach (KeyValuePair<Content, MagicTabPage> pair in _pages)
				{
					if (pair.Value == _tabs.SelectedTab)
					{
						return pair.Key;
					}
				}
				return null;
			}
		}

		internal override string FullTitle
		{
			get
			{
				Content current = CurrentContent;
				return current == null ? string.Empty : current.FullTitle;
			}
		}

		internal override void AddContent(Content content, int index)
		{
			MagicTabPage page = new MagicTabPage();
			page.Title = content.Title;
			page.Control = content.Control;
			page.Name = content.Title;
			page.Icon = content.Icon;
			_pages[content] = page;
			index = Math.Max(0, Math.Min(index, Contents.Count));
			Contents.Insert(index, content);
			_tabs.TabPages.Insert(index, page);
			_tabs.SelectedTab = page;
			content.ParentWindowContent = this;
			_caption.Invalidate();
		}

		internal override void RemoveContent(Content content)
		{
			MagicTabPage page;
			if (!_pages.TryGetValue(content, out page))
			{
				return;
			}
			_pages.Remove(content);
			Contents.Remove(content);
			_tabs.TabPages.Remove(page);
			// The pane's control leaves with it; the page itself is no longer needed.
			page.Control = null;
			page.Dispose();
			content.ParentWindowContent = null;
			_caption.Invalidate();
		}

		internal override void SelectContent(Content content)
		{
			MagicTabPage page;
			if (_pages.TryGetValue(content, out page))
			{
				_tabs.SelectedTab = page;
			}
		}

		internal override void ContentControlChanged(Content content, Control oldControl)
		{
			MagicTabPage page;
			if (_pages.TryGetValue(content, out page))
			{
				page.Control = content.Control;
			}
		}

		internal override void ContentTextChanged(Content content)
		{
			MagicTabPage page;
			if (_pages.TryGetValue(content, out page))
			{
				page.Title = content.Title;
				page.Icon = content.Icon;
			}
			_caption.Invalidate();
			if (FloatingForm != null)
			{
				FloatingForm.Text = FullTitle;
			}
		}

		internal override void ActiveChanged()
		{
			_caption.Invalidate();
		}

		/// <summary>Title bar of a docking window: the current pane's full title and a hide button.
		/// A double click floats a docked window or docks a floating one again.</summary>
		private sealed class CaptionBar : Control
		{
			private readonly WindowContentTabbed _owner;

			internal CaptionBar(WindowContentTabbed owner)
			{
				_owner = owner;
				Dock = DockStyle.Top;
				Height = Math.Max(Font.Height, 14) + 6;
				SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			}

			private Rectangle HideBox
			{
				get { return new Rectangle(Width - Height, 2, Height - 4, Height - 4); }
			}

			protected override void OnPaint(PaintEventArgs e)
			{
				DockingManager manager = _owner.Manager;
				bool active = manager.ActiveWindow == _owner;
				Color back = active ? manager.ActiveColor : SystemColors.Control;
				Color fore = active ? manager.ActiveTextColor : manager.InactiveTextColor;
				using (Brush b = new SolidBrush(back))
				{
					e.Graphics.FillRectangle(b, ClientRectangle);
				}
				Rectangle text = new Rectangle(4, 0, Width - Height - 6, Height);
				TextRenderer.DrawText(e.Graphics, _owner.FullTitle, Font, text, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
				Rectangle box = HideBox;
				using (Pen p = new Pen(fore, 2))
				{
					e.Graphics.DrawLine(p, box.Left + 3, box.Top + 3, box.Right - 3, box.Bottom - 3);
					e.Graphics.DrawLine(p, box.Right - 3, box.Top + 3, box.Left + 3, box.Bottom - 3);
				}
			}

			protected override void OnMouseDown(MouseEventArgs e)
			{
				base.OnMouseDown(e);
				Content current = _owner.CurrentContent;
				if (e.Button == MouseButtons.Left && current != null)
				{
					if (HideBox.Contains(e.Location))
					{
						_owner.Manager.HideContent(current);
					}
					else if (current.Control != null && current.Control.CanFocus)
					{
						current.Control.Focus();
					}
				}
			}

			protected override void OnMouseDoubleClick(MouseEventArgs e)
			{
				base.OnMouseDoubleClick(e);
				if (!HideBox.Contains(e.Location))
				{
					_owner.Manager.ToggleFloating(_owner);
				}
			}
		}
	}

	/// <summary>The strip along one side of the form that holds docking windows, one after the
	/// other with splitters between them.</summary>
	internal sealed class Zone : Panel
	{
		private readonly List<WindowContent> _windows = new List<WindowContent>();

		internal Zone(State state)
		{
			State = state;
			switch (state)
			{
				case State.DockTop: Dock = DockStyle.Top; break;
				case State.DockBottom: Dock = DockStyle.Bottom; break;
				case State.DockRight: Dock = DockStyle.Right; break;
				default: Dock = DockStyle.Left; break;
			}
			Splitter = new Splitter { Dock = Dock };
		}

		internal State State { get; private set; }

		/// <summary>Splitter between the zone and the inner part of the form.</summary>
		internal Splitter Splitter { get; private set; }

		/// <summary>All windows of the zone in order, including empty ones kept for panes to come back to.</summary>
		internal List<WindowContent> Windows
		{
			get { return _windows; }
		}

		private bool Vertical
		{
			get { return State == State.DockLeft || State == State.DockRight; }
		}

		/// <summary>Lays out the windows that hold panes; equalSizes shares the room out evenly,
		/// otherwise each window keeps its size and the last one takes the rest.</summary>
		internal void Relayout(bool equalSizes)
		{
			List<WindowContent> shown = _windows.FindAll(w => w.Contents.Count > 0);
			SuspendLayout();
			Controls.Clear();
			int total = Vertical ? ClientSize.Height : ClientSize.Width;
			int share = shown.Count > 0 ? Math.Max(40, total / shown.Count) : 0;
			for (int i = shown.Count - 1; i >= 0; i--)
			{
				WindowContent w = shown[i];
				if (i == shown.Count - 1)
				{
					w.Dock = DockStyle.Fill;
				}
				else
				{
					bool fresh = w.Dock == DockStyle.Fill || w.Dock == DockStyle.None;
					w.Dock = Vertical ? DockStyle.Top : DockStyle.Left;
					if (equalSizes || fresh)
					{
						int size = !equalSizes && w.RequestedSize > 0 ? w.RequestedSize : share;
						if (Vertical)
						{
							w.Height = size;
						}
						else
						{
							w.Width = size;
						}
					}
					Controls.Add(new Splitter { Dock = w.Dock });
				}
				Controls.Add(w);
			}
			ResumeLayout(true);
			Visible = shown.Count > 0;
			Splitter.Visible = Visible;
		}
	}

	/// <summary>Owned tool form that holds one floating docking window.</summary>
	internal sealed class FloatingForm : Form
	{
		private readonly WindowContent _window;

		internal FloatingForm(WindowContent window, Form owner, Size size, Point location)
		{
			_window = window;
			window.FloatingForm = this;
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			ShowInTaskbar = false;
			Owner = owner;
			Size = size;
			if (location.IsEmpty && owner != null)
			{
				StartPosition = FormStartPosition.Manual;
				Location = new Point(owner.Left + (owner.Width - size.Width) / 2, owner.Top + (owner.Height - size.Height) / 2);
			}
			else
			{
				StartPosition = FormStartPosition.Manual;
				Location = location;
			}
			window.Dock = DockStyle.Fill;
			Controls.Add(window);
		}

		/// <summary>Side the window was docked to before it floated.</summary>
		internal State DockedState { get; set; }

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Closing by the user hides the panes; the form goes away with its last pane.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				foreach (Content content in new List<Content>(_window.Contents))
				{
					_window.Manager.HideContent(content);
				}
			}
			base.OnFormClosing(e);
		}
	}
}
