// Stand-in for IDE.CommandBars of the command bar library used by the designer: ToolBarItem (a
// button, separator or hosted combo box of a tool bar, with text, image, tool tip, enabled/
// visible/checked state, click handler and the name of its command method), ToolBarEx (a tool bar
// over a WinForms ToolStrip that shows the items) and ReBar (the strip at the top of the form that
// holds the tool bars).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace IDE.CommandBars
{
	public enum ToolBarItemStyle
	{
		PushButton,
		Separator,
		ComboBox
	}

	/// <summary>One entry of a ToolBarEx.</summary>
	public class ToolBarItem
	{
		private ToolBarItemStyle _style;
		private string _text;
		private Image _image;
		private string _toolTip;
		private bool _enabled = true;
		private bool _visible = true;
		private bool _checked;

		public ToolBarItem()
		{
		}

		public ToolBarItem(string text)
		{
			_text = text;
		}

		public ToolBarItem(string text, EventHandler clickHandler)
		{
			_text = text;
			ClickHandler = clickHandler;
		}

		public ToolBarItem(ToolBarItemStyle style, Control control)
		{
			_style = style;
			Control = control;
		}

		/// <summary>Raised when a property that the tool bar shows has changed.</summary>
		internal event EventHandler Changed;

		public ToolBarItemStyle Style
		{
			get { return _style; }
			set { _style = value; OnChanged(); }
		}

		public string Text
		{
			get { return _text; }
			set { _text = value; OnChanged(); }
		}

		public Image Image
		{
			get { return _image; }
			set { _image = value; OnChanged(); }
		}

		public string ToolTip
		{
			get { return _toolTip; }
			set { _toolTip = value; OnChanged(); }
		}

		public bool Enabled
		{
			get { return _enabled; }
			set { _enabled = value; OnChanged(); }
		}

		public bool Visible
		{
			get { return _visible; }
			set { _visible = value; OnChanged(); }
		}

		public bool Checked
		{
			get { return _checked; }
			set { _checked = value; OnChanged(); }
		}

		/// <summary>Name of the command method that the item stands for.</summary>
		public string Target { get; set; }

		/// <summary>Runs when the item is clicked (sender is the item).</summary>
		public EventHandler ClickHandler { get; set; }

		/// <summary>The control shown for a ComboBox item.</summary>
		internal Control Control { get; private set; }

		internal void PerformClick()
		{
			if (_enabled && ClickHandler != null)
			{
				ClickHandler(this, EventArgs.Empty);
			}
		}

		private void OnChanged()
		{
			Changed?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>The items of a ToolBarEx, in order.</summary>
	public class ToolBarItemCollection : Collection<ToolBarItem>
	{
		private readonly ToolBarEx _owner;

		internal ToolBarItemCollection(ToolBarEx owner)
		{
			_owner = owner;
		}

		protected override void InsertItem(int index, ToolBarItem item)
		{
			base.InsertItem(index, item);
			_owner.Rebuild();
		}

		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
			_owner.Rebuild();
		}

		protected override void SetItem(int index, ToolBarItem item)
		{
			base.SetItem(index, item);
			_owner.Rebuild();
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			_owner.Rebuild();
		}
	}

	/// <summary>Tool bar showing ToolBarItems on a ToolStrip.</summary>
	public class ToolBarEx : ToolStrip
	{
		private readonly ToolBarItemCollection _items;
		private readonly List<KeyValuePair<ToolBarItem, ToolStripItem>> _shown = new List<KeyValuePair<ToolBarItem, ToolStripItem>>();

		public ToolBarEx()
		{
			_items = new ToolBarItemCollection(this);
			GripStyle = ToolStripGripStyle.Hidden;
			ShowItemToolTips = true;
		}

		/// <summary>The tool bar's items (an item may be added more than once).</summary>
		public new ToolBarItemCollection Items
		{
			get { return _items; }
		}

		internal void Rebuild()
		{
			foreach (KeyValuePair<ToolBarItem, ToolStripItem> pair in _shown)
			{
				pair.Key.Changed -= OnItemChanged;
			}
			_shown.Clear();
			base.Items.Clear();
			foreach (ToolBarItem item in _items)
			{
				ToolStripItem stripItem = CreateStripItem(item);
				base.Items.Add(stripItem);
				_shown.Add(new KeyValuePair<ToolBarItem, ToolStripItem>(item, stripItem));
				item.Changed -= OnItemChanged;
				item.Changed += OnItemChanged;
			}
		}

		private ToolStripItem CreateStripItem(ToolBarItem item)
		{
			ToolStripItem stripItem;
			if (item.Style == ToolBarItemStyle.Separator)
			{
				stripItem = new ToolStripSeparator();
			}
			else if (item.Style == ToolBarItemStyle.ComboBox && item.Control != null)
			{
				stripItem = new ToolStripControlHost(item.Control);
				// Mono's finalizer of a host disposes its combo box, which a rebuilt bar shows again, and at exit
				// after the box's font is gone; the box is disposed with its form.
				GC.SuppressFinalize(stripItem);
			}
			else
			{
				ToolStripButton button = new ToolStripButton();
				button.Click += delegate { item.PerformClick(); };
				stripItem = button;
			}
			Apply(item, stripItem);
			return stripItem;
		}

		private static void Apply(ToolBarItem item, ToolStripItem stripItem)
		{
			stripItem.Enabled = item.Enabled;
			stripItem.Visible = item.Visible;
			ToolStripButton button = stripItem as ToolStripButton;
			if (button != null)
			{
				button.Text = item.Text;
				button.Image = item.Image;
				button.DisplayStyle = item.Image != null ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.Text;
				button.ToolTipText = item.ToolTip ?? item.Text;
				button.Checked = item.Checked;
			}
		}

		private void OnItemChanged(object sender, EventArgs e)
		{
			ToolBarItem item = (ToolBarItem)sender;
			for (int i = 0; i < _shown.Count; i++)
			{
				if (_shown[i].Key != item)
				{
					continue;
				}
				ToolStripItem stripItem = _shown[i].Value;
				bool separator = stripItem is ToolStripSeparator;
				bool host = stripItem is ToolStripControlHost;
				bool wantSeparator = item.Style == ToolBarItemStyle.Separator;
				bool wantHost = item.Style == ToolBarItemStyle.ComboBox && item.Control != null;
				if (separator != wantSeparator || host != wantHost)
				{
					Rebuild();
					return;
				}
				Apply(item, stripItem);
			}
		}
	}

	/// <summary>The bands of a ReBar, top to bottom.</summary>
	public class BandCollection : Collection<ToolBarEx>
	{
		private readonly ReBar _owner;

		internal BandCollection(ReBar owner)
		{
			_owner = owner;
		}

		protected override void InsertItem(int index, ToolBarEx item)
		{
			base.InsertItem(index, item);
			_owner.LayoutBands();
		}

		protected override void RemoveItem(int index)
		{
			ToolBarEx band = this[index];
			base.RemoveItem(index);
			_owner.Controls.Remove(band);
			_owner.LayoutBands();
		}

		protected override void SetItem(int index, ToolBarEx item)
		{
			_owner.Controls.Remove(this[index]);
			base.SetItem(index, item);
			_owner.LayoutBands();
		}

		protected override void ClearItems()
		{
			foreach (ToolBarEx band in this)
			{
				_owner.Controls.Remove(band);
			}
			base.ClearItems();
			_owner.LayoutBands();
		}
	}

	/// <summary>Strip docked at the top of the form holding the tool bars, one band per row.</summary>
	public class ReBar : Panel
	{
		private readonly BandCollection _bands;

		public ReBar()
		{
			_bands = new BandCollection(this);
			Dock = DockStyle.Top;
			Height = 0;
		}

		public BandCollection Bands
		{
			get { return _bands; }
		}

		internal void LayoutBands()
		{
			SuspendLayout();
			// Controls docked later are laid out first: add bottom band first so band 0 ends on top.
			for (int i = _bands.Count - 1; i >= 0; i--)
			{
				ToolBarEx band = _bands[i];
				band.Dock = DockStyle.Top;
				if (band.Parent != this)
				{
					Controls.Add(band);
				}
				Controls.SetChildIndex(band, _bands.Count - 1 - i);
				band.SizeChanged -= OnBandSizeChanged;
				band.SizeChanged += OnBandSizeChanged;
			}
			ResumeLayout(true);
			FitHeight();
		}

		private void OnBandSizeChanged(object sender, EventArgs e)
		{
			FitHeight();
		}

		private void FitHeight()
		{
			int height = 0;
			foreach (ToolBarEx band in _bands)
			{
				height += band.Height;
			}
			if (Height != height)
			{
				Height = height;
			}
		}
	}
}
