// Stand-in for the docking library's Content (Crownwood.DotNetMagic.Docking.Content and the content
// collection) used by the designer: one dockable pane (a control with a title) that the
// DockingManager shows, hides, docks to a side, floats and saves in its layout.
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Docking
{
	/// <summary>Where a docking window sits.</summary>
	internal enum State
	{
		Floating,
		DockTop,
		DockBottom,
		DockLeft,
		DockRight
	}

	/// <summary>A pane managed by a DockingManager.</summary>
	public class Content
	{
		private Control _control;
		private readonly string _title;
		private string _fullTitle;
		private readonly Icon _icon;

		public Content(DockingManager manager, Control control, string title)
			: this(manager, control, title, null)
		{
		}

		public Content(DockingManager manager, Control control, string title, Icon icon)
		{
			_control = control;
			_title = title;
			_fullTitle = title;
			_icon = icon;
			DisplaySize = new Size(150, 150);
			FloatingSize = new Size(250, 300);
			LastState = State.DockLeft;
		}

		/// <summary>The control shown in the pane; a new one replaces the old one where it is shown.</summary>
		public Control Control
		{
			get { return _control; }
			set
			{
				if (_control == value)
				{
					return;
				}
				Control old = _control;
				_control = value;
				if (ParentWindowContent != null)
				{
					ParentWindowContent.ContentControlChanged(this, old);
				}
			}
		}

		/// <summary>Short title, shown on the pane's tab and naming the pane in a saved layout.</summary>
		internal string Title
		{
			get { return _title; }
		}

		/// <summary>Long title, shown in the caption of the docking window.</summary>
		public string FullTitle
		{
			get { return _fullTitle; }
			set
			{
				_fullTitle = value;
				if (ParentWindowContent != null)
				{
					ParentWindowContent.ContentTextChanged(this);
				}
			}
		}

		internal Icon Icon
		{
			get { return _icon; }
		}

		/// <summary>Size the pane asks for when it is docked (width for left/right, height for top/bottom).</summary>
		public Size DisplaySize { get; set; }

		/// <summary>Size of the window when the pane floats.</summary>
		public Size FloatingSize { get; set; }

		/// <summary>Screen position of the window when the pane floats (Point.Empty: centred on the form).</summary>
		internal Point DisplayLocation { get; set; }

		/// <summary>True while the pane is shown in a docking window.</summary>
		public bool Visible
		{
			get { return ParentWindowContent != null; }
		}

		/// <summary>The docking window that shows the pane, or null while it is hidden.</summary>
		public WindowContent ParentWindowContent { get; internal set; }

		/// <summary>Where the pane goes when it is shown again.</summary>
		internal State LastState { get; set; }

		/// <summary>The window it was hidden from, reused when it is shown again (if still in use).</summary>
		internal WindowContent LastWindow { get; set; }

		/// <summary>Makes the pane the current one of its docking window and activates that window.</summary>
		internal void BringToFront()
		{
			if (ParentWindowContent != null)
			{
				ParentWindowContent.SelectContent(this);
				Form floating = ParentWindowContent.FindForm();
				if (floating != null && floating.Owner != null)
				{
					floating.Activate();
				}
			}
		}
	}

	/// <summary>The panes of a DockingManager or of one docking window.</summary>
	public class ContentCollection : Collection<Content>
	{
		private readonly DockingManager _manager;

		internal ContentCollection(DockingManager manager)
		{
			_manager = manager;
		}

		protected override void RemoveItem(int index)
		{
			Content content = this[index];
			// A pane that leaves the manager is taken out of its window first.
			if (_manager != null && content.Visible)
			{
				_manager.HideContent(content);
			}
			base.RemoveItem(index);
		}
	}
}
