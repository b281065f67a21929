/*
 * Draws and edits free-text annotation boxes on a Go graph canvas. Painting of the background,
 * border and aligned text is done by the note itself rather than by GoText. A right-click builds a
 * fresh context menu whose handlers mostly act on every TextNote in the view's current selection,
 * not only on the clicked one. Clipboard and delete actions go through the GraphView commands when
 * the IDE main form is the active window, and otherwise work on this note directly. Z-order
 * changes are passed to the owning GraphDoc.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Views;
using Norvivex.LegoLib;
using IDE.Menus;
using Northwoods.Go;
using MenuItem = System.Windows.Forms.MenuItem;

namespace Norvivex.Creator.Nodes
{
	public class TextNote : GoText, IZOrderable
	{
		#region Locals
		/// <summary>
		/// Horizontal codes stored in the inherited Alignment property; Paint maps 0 to Near, 1 to
		/// Center and any other value to Far.
		/// </summary>
		private const int ALIGNMENT_LEFT = 0;
		private const int ALIGNMENT_CENTER = 1;
		private const int ALIGNMENT_RIGHT = 2;
		/// <summary>
		/// Vertical codes reuse the horizontal values, and vertical center is ALIGNMENT_CENTER (1),
		/// so VerticalAlignment uses the same 0/1/2 scale.
		/// </summary>
		private const int ALIGNMENT_TOP = 0;
		private const int ALIGNMENT_BOTTOM = 2;

		/// <summary>
		/// Each instance creates its own default font, which Initialize assigns to Font.
		/// </summary>
		protected readonly Font DefaultFont = new Font ("Arial", 12, FontStyle.Regular, GraphicsUnit.Point, 0);
        #endregion

		public TextNote()
		{
			Initialize ();
		}

		/// <summary>
		/// OwnerNode is set before Initialize; Initialize does not touch it.
		/// </summary>
		public TextNote (NetworkNode ownerNode)
		{
			OwnerNode = ownerNode;
			Initialize ();
		}
        		
		#region Public Interface

		/// <summary>
		/// Resolves through the Document as a GraphDoc and yields null when the note is not in one,
		/// so the menu handlers that read View.Selection need the note to be placed in a GraphDoc.
		/// </summary>
		public GraphView View
		{
			get
			{
				var doc = Document as GraphDoc;
				return doc == null ? null : doc.GraphView;
			}
		}

        /// <inheritdoc />
        public bool BackPreferred { get; set; }

        /// <inheritdoc />
        public bool FrontPreferred { get; set; }

        /// <inheritdoc />
        public int ZIndex { get; set; }

        /// <inheritdoc />
        public NetworkNode OwnerNode { get; set; }

		public int VerticalAlignment { get; set; }

        /// <summary>
        /// Clones through the base Copy and then copies the appearance settings onto the clone.
        /// OwnerNode is cleared so the copy is not tied to a node. Returns null when Copy does not
        /// produce a TextNote.
        /// </summary>
        public TextNote CreateCopy() 
        {
			TextNote copy = Copy() as TextNote;
			if (copy == null)
				return null;

			copy.OwnerNode = null;
			copy.Font = Font;
			copy.BackgroundColor = BackgroundColor;
			copy.Text = Text;
			copy.Bordered = Bordered;
			copy.TransparentBackground = TransparentBackground;
			copy.Alignment = Alignment;
			copy.BackPreferred = BackPreferred;
			return copy;
        }

        /// <inheritdoc />
		public override bool OnContextClick(GoInputEventArgs evt, GoView view)
		{
			// The menu is rebuilt on every right-click, so the Checked marks always reflect the
			// current alignment values.
			ContextMenu nodeContextMenu = CreateContextMenu();
			nodeContextMenu.Show(view, evt.ViewPoint);
			return true;
		}
		
		/// <inheritdoc />
		public override void Paint(Graphics g, GoView view)
		{
			// Float bounds are truncated to whole pixels for the GDI+ calls.
			Rectangle rec = new Rectangle((int)Bounds.X, (int)Bounds.Y, (int)Bounds.Width, (int)Bounds.Height);
			if (!TransparentBackground)
				g.FillRectangle(new SolidBrush(BackgroundColor), rec);
			if (Bordered)
			{
				// The rectangle grows by one pixel on the left and top, and the 2-pixel pen is
				// centered on that edge line.
				Rectangle border = new Rectangle (rec.X - 1, rec.Y - 1, rec.Width + 1, rec.Height + 1);
				g.DrawRectangle(new Pen(Color.SlateGray, 2), border);
			}
			// Text is inset 3 pixels at the left and top while the right and bottom edges stay
			// put. For example, bounds (10,10,200,50) give a text area of (13,13,197,47), which
			// still ends at x=210.
			Rectangle textRectangle = new Rectangle(rec.X + 3, rec.Y + 3, rec.Width - 3, rec.Height - 3);
			StringFormat stringFormat = new StringFormat();
			if(Alignment == ALIGNMENT_LEFT)
				stringFormat.Alignment = StringAlignment.Near;
			else if(Alignment == ALIGNMENT_CENTER)
				stringFormat.Alignment = StringAlignment.Center;
			else
				stringFormat.Alignment = StringAlignment.Far;

			//Vertival alignment
			if(VerticalAlignment == ALIGNMENT_TOP)
				stringFormat.LineAlignment = StringAlignment.Near;
			else if(VerticalAlignment == ALIGNMENT_CENTER)
				stringFormat.LineAlignment = StringAlignment.Center;
			else
				stringFormat.LineAlignment = StringAlignment.Far;
			
			// Text color comes from TextColor, which OpenFontEditor sets.
			g.DrawString(Text, Font, new SolidBrush(TextColor), textRectangle, stringFormat);
		}

		/// <inheritdoc />
		public override string ToString()
		{
			return this.Text;
		}

        /// <summary>
        /// Calls the canvas's front push function.
        /// </summary>
		public void BringToFront(object sender, EventArgs args)
		{
			// This event-handler form moves every selected TextNote. It does nothing when the note
			// is not in a GraphDoc.
			if(!(Document is GraphDoc graphDoc))
				return;

            graphDoc.BringToFront(View.Selection.OfType<TextNote>());
		}
		
		/// <summary>
		/// Calls the canvas's front push function.
		/// </summary>
		public void BringToFront()
		{
			// The parameterless form moves only this note.
			if(!(Document is GraphDoc graphDoc))
				return;

			graphDoc.BringToFront(this);
		}
		#endregion Public Interface

		#region Private/Protected
		private ContextMenu CreateContextMenu()
		{
			// Without a Document no menu is built and null is returned.
			if (Document == null)
				return null;
			ContextMenu nodeContextMenu = new ContextMenu();
			MenuItemEx cutItem = new MenuItemEx("Cut", new EventHandler (OnMenuCut), Shortcut.CtrlX);
			MenuItemEx copyItem = new MenuItemEx("Copy", new EventHandler (OnMenuCopy), Shortcut.CtrlC);
			MenuItemEx duplicateItem = new MenuItemEx("Duplicate", new EventHandler (OnMenuDuplicate), Shortcut.CtrlD);
			MenuItemEx deleteItem = new MenuItemEx("Delete", new EventHandler (OnMenuDelete), Shortcut.Del);
			MenuItemEx fontItem = new MenuItemEx("Change font...", new EventHandler (OpenFontEditor), Shortcut.None);
			MenuItemEx horizontalAlign = new MenuItemEx("Horizontal alignment");
			// The "Left" item calls OnHorizAlignmentRight, which sets ALIGNMENT_LEFT. The "Right"
			// item below calls OnHorizAlignmentLeft, which sets ALIGNMENT_RIGHT.
			MenuItemEx horizLeftItem = new MenuItemEx("Left", new EventHandler(OnHorizAlignmentRight), Shortcut.None)
			{
				Checked = Alignment == ALIGNMENT_LEFT
			};
			MenuItemEx horizCenter = new MenuItemEx("Center", new EventHandler(OnHorizAlignmentCenter), Shortcut.None)
			{
				Checked = Alignment == ALIGNMENT_CENTER
			};
			MenuItemEx horizRightItem = new MenuItemEx("Right", new EventHandler(OnHorizAlignmentLeft), Shortcut.None)
			{
				Checked = Alignment == ALIGNMENT_RIGHT
			};
			horizontalAlign.MenuItems.Add(horizLeftItem);
			horizontalAlign.MenuItems.Add(horizCenter);
			horizontalAlign.MenuItems.Add(horizRightItem);

			MenuItemEx verticalAlign = new MenuItemEx("Vertical alignment");
			MenuItemEx vertTopItem = new MenuItemEx("Top", new EventHandler(OnVertAlignmentTop), Shortcut.None)
			{
				Checked = VerticalAlignment == ALIGNMENT_TOP
			};
			MenuItemEx vertCenter = new MenuItemEx("Center", new EventHandler(OnVertAlignmentCenter), Shortcut.None)
			{
				Checked = VerticalAlignment == ALIGNMENT_CENTER
			};
			MenuItemEx vertBottomItem = new MenuItemEx("Bottom", new EventHandler(OnVertAlignmentBottom), Shortcut.None)
			{
				Checked = VerticalAlignment == ALIGNMENT_BOTTOM
			};
			verticalAlign.MenuItems.Add(vertTopItem);
			verticalAlign.MenuItems.Add(vertCenter);
			verticalAlign.MenuItems.Add(vertBottomItem);

			MenuItemEx backgroundItem = new MenuItemEx("Change background color...", new EventHandler (OpenBackgroundEditor), Shortcut.None);
			MenuItemEx toggleBorder = new MenuItemEx("Toggle border", new EventHandler (ToggleBorder), Shortcut.None);
			MenuItemEx toggleBg = new MenuItemEx("Toggle background", new EventHandler (ToggleBg), Shortcut.None);
			MenuItemEx frontItem = new MenuItemEx("Bring To Front", new EventHandler(this.BringToFront), Shortcut.CtrlF);
			MenuItemEx backItem = new MenuItemEx("Send To Back", new EventHandler(this.SendToBack), Shortcut.CtrlB);
			nodeContextMenu.MenuItems.Add(cutItem);
			nodeContextMenu.MenuItems.Add(copyItem);
			nodeContextMenu.MenuItems.Add(duplicateItem);
			nodeContextMenu.MenuItems.Add(deleteItem);
			nodeContextMenu.MenuItems.Add(new MenuItemEx("-", null, Shortcut.None));
			nodeContextMenu.MenuItems.Add(fontItem);
			nodeContextMenu.MenuItems.Add(horizontalAlign);
			nodeContextMenu.MenuItems.Add(verticalAlign);
			nodeContextMenu.MenuItems.Add(new MenuItemEx("-", null, Shortcut.None));
			nodeContextMenu.MenuItems.Add(backgroundItem);
			nodeContextMenu.MenuItems.Add(toggleBg);
			nodeContextMenu.MenuItems.Add(toggleBorder);
			nodeContextMenu.MenuItems.Add(new MenuItemEx("-", null, Shortcut.None));
			nodeContextMenu.MenuItems.Add(frontItem);
			nodeContextMenu.MenuItems.Add(backItem);
			return nodeContextMenu;
		}

		private void Initialize ()
		{
			// Both alignments start at 0, so text begins top-left.
			Alignment = 0;
			VerticalAlignment = 0;
			Copyable = true;
			TransparentBackground = false; // allows a comment to visually block ports, links, and nodes underneath
			BackgroundColor = Color.WhiteSmoke;
			Movable = true;
			Bordered = true;
			Resizable = true;
			// With AutoResizes off, the 200x50 size set below and any user resize are kept
			// regardless of text length.
			AutoResizes = false;
			Editable = true;
			EditableWhenSelected = true;
			Shadowed = false;
			Multiline = true;
			Clipping = true;
			Height = 50;
			Width = 200;
			Font = DefaultFont; // much better than the hard-coded font from GoText
		}

		private void OnHorizAlignmentRight(object sender, EventArgs args)
		{
			// Changes every TextNote in the selection; if the clicked note itself is not selected,
			// it is left unchanged.
			foreach(TextNote note in View.Selection.OfType<TextNote>())
				note.Alignment = ALIGNMENT_LEFT;
		}
		
		private void OnHorizAlignmentCenter(object sender, EventArgs args)
		{
			foreach(TextNote note in View.Selection.OfType<TextNote>())
				note.Alignment = ALIGNMENT_CENTER;
		}

		private void OnHorizAlignmentLeft(object sender, EventArgs args)
		{
			foreach(TextNote note in View.Selection.OfType<TextNote>())
				note.Alignment = ALIGNMENT_RIGHT;
		}

		private void OnVertAlignmentTop(object sender, EventArgs args)
		{
			foreach(TextNote note in View.Selection.OfType<TextNote>())
			{
				note.VerticalAlignment = ALIGNMENT_TOP;
				// Each changed note repaints its own views because VerticalAlignment is a plain
				// property that does not trigger a redraw.
				note.InvalidateViews();
			}
			InvalidateViews();
		}
		
		private void OnVertAlignmentCenter(object sender, EventArgs args)
		{
			foreach(TextNote note in View.Selection.OfType<TextNote>())
			{
				note.VerticalAlignment = ALIGNMENT_CENTER;
				note.InvalidateViews();
			}
			InvalidateViews();
		}
		
		private void OnVertAlignmentBottom(object sender, EventArgs args)
		{
			foreach(TextNote note in View.Selection.OfType<TextNote>())
			{
				note.VerticalAlignment = ALIGNMENT_BOTTOM;
				note.InvalidateViews();
			}
		}

		private void OnMenuCopy (object sender, EventArgs args)
		{
			// With the main IDE form active, the view's copy command handles the whole selection;
			// otherwise only this note is put on the shared EditClipboard.
			if (IDEForm.Instance.ActiveWindow == IDEForm.Instance)
			{
				View.CommandCopy ();
			}
			else
			{
				IDEForm.Instance.EditClipboard.SetGoObjects(new GoObject[] { this });
			}
		}

		private void OnMenuDuplicate (object sender, EventArgs args)
		{
			// Outside the main IDE form, duplicate does nothing.
			if (IDEForm.Instance.ActiveWindow == IDEForm.Instance)
			{
				View.CommandDuplicate ();
			}
		}

		private void OnMenuCut (object sender, EventArgs args)
		{
			if (IDEForm.Instance.ActiveWindow == IDEForm.Instance)
			{
				View.CommandCut ();
			}
			else
			{
				IDEForm.Instance.EditClipboard.SetGoObjects(new GoObject[] { this });
				// Outside the main form, a cut places the note on EditClipboard first and then
				// removes it from its document.
				Remove ();
			}
		}

		private void OnMenuDelete (object sender, EventArgs args)
		{
			if (IDEForm.Instance.ActiveWindow == IDEForm.Instance) // no need for cut in a cc, can only change the textNote
			{
				View.CommandDelete();
			}
			else
			{
				Remove ();
			}
		}

		private void OpenBackgroundEditor(object sender, EventArgs args) 
		{
			ColorDialog backgroundDialog = new ColorDialog ()
			{
				SolidColorOnly = true,
				AllowFullOpen = true,
				Color = BackgroundColor
			};
			// Custom colors are shared across dialogs through Utility.CustomColors, which is
			// written back only when the user picks OK.
			if (Utility.CustomColors != null)
			{
				backgroundDialog.CustomColors = Utility.CustomColors;
			}
			if (backgroundDialog.ShowDialog () == DialogResult.OK)
			{
				foreach (TextNote note in View.Selection.OfType<TextNote>())
				{
					note.BackgroundColor = backgroundDialog.Color;
					note.InvalidateViews ();
				}
				Utility.CustomColors = backgroundDialog.CustomColors; // allows handling of a custom set of colors
			}
		}

		private void OpenFontEditor(object sender, EventArgs args) 
		{
			try
			{
				// Font sizes offered are limited to 8 through 36 points.
				var fontDialog = new FontDialog()
				{
					Font = Font,
					Color = TextColor,
					MinSize = 8,
					MaxSize = 36,
					ShowColor = true,
					ShowEffects = true
				};
				if (fontDialog.ShowDialog () == DialogResult.OK)
				{
					// The clicked note is updated first, then every selected note, so the clicked
					// one changes even when it is not selected.
					TextColor = fontDialog.Color;
					Font = fontDialog.Font;
					foreach (TextNote note in View.Selection.OfType<TextNote>())
					{
						note.TextColor = fontDialog.Color;
						note.Font = fontDialog.Font;
						note.InvalidateViews ();
					}
				}
			}
			catch (Exception e)
			{ // pops up when the user has selected a non-TrueType font  to replace the standard Arial
				// We have no API to show the fonts that ARE supported. Sad.
				ApplicationLog.Error(e);
				MessageBox.Show ("Only True-Type fonts are supported.");
			}
		}

		/// <summary>
		/// Calls the canvas's back push function.
		/// </summary>
        public void SendToBack(object sender, EventArgs args)
		{
			// Event-handler form: every selected TextNote is sent back, and nothing happens
			// outside a GraphDoc.
			if(!(Document is GraphDoc graphDoc))
				return;

            graphDoc.SendToBack(View.Selection.OfType<TextNote>());
		}
		
		/// <summary>
		/// Calls the canvas's back push function.
		/// </summary>
		public void SendToBack()
		{
			// Parameterless form: only this note is sent back.
			if(!(Document is GraphDoc graphDoc))
				return;

			graphDoc.SendToBack(this);
		}

		private void ToggleBg(object sender, EventArgs args)
		{
			// The new state is the inverse of this note's state and is applied to all selected
			// notes. For example, if the clicked note is opaque, every selected note becomes
			// transparent, even ones that already were.
			bool transparentBg = !TransparentBackground;
			foreach (TextNote note in View.Selection.OfType<TextNote>())
			{
				note.TransparentBackground = transparentBg;
				note.InvalidateViews();
			}
		}

		private void ToggleBorder(object sender, EventArgs args)
		{
			// Same rule as ToggleBg: the clicked note's border state is inverted and applied to
			// the whole selection, making mixed selections uniform.
			bool border = !Bordered;
			foreach (TextNote note in View.Selection.OfType<TextNote>())
			{
				note.Bordered = border;
				note.InvalidateViews();
			}
		}
		#endregion Private/Protected
	}
}
