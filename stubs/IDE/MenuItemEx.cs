// Stand-in for IDE.Menus.MenuItemEx of the menu library used by the designer: a classic WinForms
// menu item (MainMenu/ContextMenu) that also carries an image drawn next to its text and the name
// of the command method it stands for (Target).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IDE.Menus
{
	public class MenuItemEx : MenuItem
	{
		private const int ImageColumn = 22;

		private Image _icon;

		public MenuItemEx(string text) : base(text)
		{
		}

		public MenuItemEx(string text, EventHandler onClick) : base(text, onClick)
		{
		}

		public MenuItemEx(string text, EventHandler onClick, Shortcut shortcut) : base(text, onClick, shortcut)
		{
		}

		/// <summary>Image drawn in front of the text; an item with an image is drawn by this class.</summary>
		public Image Icon
		{
			get { return _icon; }
			set
			{
				_icon = value;
				OwnerDraw = value != null;
			}
		}

		/// <summary>Name of the command method that the item stands for.</summary>
		public string Target { get; set; }

		private bool TopLevel
		{
			get { return Parent is MainMenu; }
		}

		private string ShortcutText
		{
			get
			{
				if (!ShowShortcut || Shortcut == Shortcut.None)
				{
					return string.Empty;
				}
				return TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)Shortcut);
			}
		}

		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			base.OnMeasureItem(e);
			Font font = SystemInformation.MenuFont;
			Size text = TextRenderer.MeasureText(e.Graphics, Text.Replace("&", string.Empty), font);
			if (TopLevel)
			{
				e.ItemWidth = text.Width + 16;
				e.ItemHeight = Math.Max(text.Height, SystemInformation.MenuHeight);
				return;
			}
			Size shortcut = TextRenderer.MeasureText(e.Graphics, ShortcutText, font);
			e.ItemWidth = ImageColumn + text.Width + 24 + shortcut.Width;
			e.ItemHeight = Math.Max(Math.Max(text.Height + 4, 20), SystemInformation.MenuHeight);
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			base.OnDrawItem(e);
			bool selected = (e.State & DrawItemState.Selected) != 0;
			Color back = selected && Enabled ? SystemColors.Highlight : SystemColors.Menu;
			Color fore = !Enabled ? SystemColors.GrayText : selected ? SystemColors.HighlightText : SystemColors.MenuText;
			Font font = SystemInformation.MenuFont;
			using (Brush b = new SolidBrush(back))
			{
				e.Graphics.FillRectangle(b, e.Bounds);
			}
			Rectangle bounds = e.Bounds;
			if (!TopLevel)
			{
				Rectangle imageRect = new Rectangle(bounds.Left + 3, bounds.Top + (bounds.Height - 16) / 2, 16, 16);
				if (Checked)
				{
					ControlPaint.DrawBorder3D(e.Graphics, Rectangle.Inflate(imageRect, 1, 1), Border3DStyle.SunkenOuter);
				}
				if (_icon != null)
				{
					if (Enabled)
					{
						e.Graphics.DrawImage(_icon, imageRect);
					}
					else
					{
						ControlPaint.DrawImageDisabled(e.Graphics, _icon, imageRect.Left, imageRect.Top, back);
					}
				}
				bounds = new Rectangle(bounds.Left + ImageColumn, bounds.Top, bounds.Width - ImageColumn - 8, bounds.Height);
				TextRenderer.DrawText(e.Graphics, ShortcutText, font, bounds, fore, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
			}
			TextRenderer.DrawText(e.Graphics, Text, font, bounds, fore,
				TextFormatFlags.VerticalCenter | (TopLevel ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left));
		}
	}
}
