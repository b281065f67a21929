/*
 * Draws a grid of toggle cells, RowsCount by ColumnsCount, each with an on/off state and a numeric
 * level, and reports changes through events. The Load handler fixes the layout: it sizes the
 * control, allocates the state arrays and builds one rectangle per cell in row-major order, so a
 * cell's index is row * ColumnsCount + column everywhere. The mouse handlers map the cursor to a
 * cell. A left click toggles the cell, a right click can raise MouseDownRight, and moving the
 * pointer tracks the hovered cell. The indexers change state or level, raise ButtonStateChanged or
 * ButtonLevelChanged and repaint only that cell, while the paint handler picks a color or bitmap
 * from the cell state, the hover index and the push flag.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace style.net.lib {
	/// <summary>
	/// Summary description for ArrayButton.
	/// </summary>
	public class ArrayButton : System.Windows.Forms.UserControl {
		/// <summary>
		/// Selected cell coordinates; -1 means no cell has been selected yet.
		/// </summary>
		private int selectedRow = -1;
		private int selectedColumn = -1;
		/// <summary>
		/// Row-major index of the cell under the pointer, or -1 when the pointer is outside every
		/// cell.
		/// </summary>
		private int hoverIndex = -1;
		private Color activeButtonColor = Color.Red;
		private Color defaultButtonColor = Color.FromArgb(90, 90, 90);
		private Color pushButtonColor = Color.FromArgb(120, 20, 20);
		private Color hoverButtonColor = Color.FromArgb(150, 150, 150);
		private Color hoverFrameColor = Color.Blue;
		public  int rowsCount = 1;
		public  int columnsCount = 1;
		private int cell_Width = 20;
		private int cell_Height = 20;
		private System.ComponentModel.Container components;
		/// <summary>
		/// One inner rectangle per cell, filled row by row in OnLoad; rectsCount counts how many
		/// have been stored.
		/// </summary>
		private Rectangle[] rects;
		private int rectsCount;
		/// <summary>
		/// Per-cell on/off state and level, indexed [row][column] and allocated lazily by
		/// InitActiveButtons.
		/// </summary>
		private bool[][] bActive;
		/// <summary>
		/// A level of -999 is shown as "-∞" when painted and is stored when "-∞" is assigned.
		/// </summary>
		private double[][] levelVal = null;
		/// <summary>
		/// True between a left mouse down and the following mouse up; it switches the painting of
		/// the hovered cell to the push look.
		/// </summary>
		private bool isPush;
		/// <summary>
		/// Inset on each side of a cell, so the drawn and clickable rectangle is the cell size
		/// minus twice the margin.
		/// </summary>
		private int cell_Margin_X;
		private int cell_Margin_Y;
		private Bitmap cellImage_default = null;
		private Bitmap cellImage_active = null;
		private Bitmap cellImage_push = null;

		/// <summary>
		/// Обработчик мыши. Событие при щелчке правой кнопкой мыши по нажатой ячейки
		/// </summary>
		private MouseDownRightEventHandler m_onRButtonDown = null;

		/// <summary>
		/// EventHandler Button State Changer
		/// </summary>
		private ButtonStateEventHandler m_onStateChanged = null;

		/// <summary>
		/// EventHandler Change Level in TrackBar
		/// </summary>
		private ButtonLevelEventHandler m_onLevelChanged = null;

		[Category("ArrayButton"), Description("Set "), ]
		private bool displayLevel = false;
		[Category("ArrayButton"), Description("Set LevelTrackBar")]
		private bool displayLevelTBar;

		public ArrayButton() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			InitializeButton();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// Only managed components are released here, and only on an explicit dispose.
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Wires load, paint and mouse events to the private handlers below; these handlers drive
		/// all layout and interaction.
		/// </summary>
		private void InitializeComponent()
		{
			this.Name = "ArrayButton";
			this.Load += new System.EventHandler(this.OnLoad);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
			this.MouseLeave += new System.EventHandler(this.OnMouseLeave);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);

		}

		private void InitializeButton() {
		}

		private void OnPaint(object sender, System.Windows.Forms.PaintEventArgs e) {
			// The clip rectangle is grown by 4 pixels on every side, so cells that lie at the edge
			// of an invalidated area are redrawn too.
			Rectangle clientPaintRect = e.ClipRectangle;
			Rectangle paintRect = new Rectangle(clientPaintRect.X, e.ClipRectangle.Y, e.ClipRectangle.Width,
				e.ClipRectangle.Height);
    		paintRect.X -= 4;
    		paintRect.Y -= 4;
    		paintRect.Width += 8;
    		paintRect.Height += 8;
    		Brush brush = new SolidBrush(Color.Black);

			for(int i = 0; i < rowsCount; i++) {
				for(int j = 0; j < columnsCount; j++) {
					// Matches the row-major order in which OnLoad filled rects; for 3 columns,
					// cell (1,2) is index 5.
					int index = this.ColumnsCount * i + j;
					if(!paintRect.Contains(this.rects[index]) && !paintRect.IntersectsWith(this.rects[index])) {
						continue;
					}
					// An active cell that is not being pushed is filled with pushButtonColor or
					// the active bitmap. During a push, the hovered cell gets activeButtonColor or
					// the push bitmap, and every other cell gets the default look.
					if(this[i, j] && !isPush) {
						if(cellImage_active == null) {
							e.Graphics.FillRectangle(new SolidBrush(pushButtonColor), this.rects[index]);
						} else {
							e.Graphics.DrawImage(cellImage_active, this.rects[index]);
						}
					} else if(index == hoverIndex && isPush) {
						if(cellImage_push == null) {
							e.Graphics.FillRectangle(new SolidBrush(activeButtonColor), this.rects[index]);
						} else {
							e.Graphics.DrawImage(cellImage_push, this.rects[index]);
						}
					} else if(cellImage_default == null) {
							e.Graphics.FillRectangle(new SolidBrush(defaultButtonColor), this.rects[index]);
					} else {
						e.Graphics.DrawImage(cellImage_default, this.rects[index]);
					}

					// Hover highlight: gray lines along the top and left edges and black lines
					// along the bottom and right. With a width of 20 and a margin of 2, pt2 lies
					// 15 pixels right of the rectangle's left edge.
					if(index == hoverIndex && !isPush) { // Enlighten of Clusters
						Point pt1 = this.rects[index].Location;
						Point pt2 = new Point(pt1.X + this.cell_Width - this.cell_Margin_X * 2 - 1,
							this.rects[index].Location.Y + 1);
    					Point pt3 = new Point(this.rects[index].Location.X + 1, 
							this.rects[index].Location.Y + this.cell_Height - this.cell_Margin_Y * 2 - 1);
    					Point pt4 = new Point(this.rects[index].Location.X + this.cell_Width - this.cell_Margin_X * 2
							- 1, this.rects[index].Location.Y + this.cell_Height - this.cell_Margin_Y * 2 - 1);
						e.Graphics.DrawLine(new Pen(Color.Gray, 2), this.rects[index].Location, pt2);
						e.Graphics.DrawLine(new Pen(Color.Gray, 2), this.rects[index].Location, pt3);
						e.Graphics.DrawLine(new Pen(Color.Black, 2), pt2, pt4);
						e.Graphics.DrawLine(new Pen(Color.Black, 2), pt3, pt4);
					}
					if(this.displayLevel) {
						StringFormat stringFormat = new StringFormat();
						stringFormat.Alignment = StringAlignment.Center;
						stringFormat.Trimming = StringTrimming.EllipsisCharacter;
						stringFormat.LineAlignment = StringAlignment.Center;
						String str = null;
						// The -999 sentinel is printed as "-∞"; any other level is printed with
						// one decimal, e.g. 3.25 as "3.3".
						if(this.levelVal[i][j] == -999d) {
							str = "-∞";
						} else {
							double value = this.levelVal[i][j];
							str = value.ToString("f1");
						}
						e.Graphics.DrawString(str, new Font("Microsoft Sans Serif", 6), 
													brush, rects[index], stringFormat);
					}
				}
			}
		}

		/// <summary>
		/// Allocates the state and level arrays once, all false and zero. After allocation they
		/// keep their size even if RowsCount or ColumnsCount changes later.
		/// </summary>
		private void InitActiveButtons() {
			if(this.bActive != null) {
				return;
			}
			this.bActive = new bool[this.rowsCount][];
			this.levelVal = new double[this.rowsCount][];
			for(int i = 0; i < this.rowsCount; i++) {
				this.bActive[i] = new bool[this.ColumnsCount];
				this.levelVal[i] = new double[this.ColumnsCount];
			}
			for(int i = 0; i < this.rowsCount; i++) {
				for(int j = 0; j < this.columnsCount; j++) {
					this.bActive[i][j] = false;
					this.levelVal[i][j] = 0;
				}
			}
		}

		/// <summary>
		/// The control is sized to the full cell grid. For 3 columns, 2 rows, 20-pixel cells and
		/// margins of 2, it is 60x40, and cell (1,2) gets the rectangle (42,22,16,16).
		/// </summary>
		private void OnLoad(object sender, System.EventArgs e) {
			this.Width = this.cell_Width * this.columnsCount;
			this.Height = this.cell_Height * this.rowsCount;
			this.InitActiveButtons();
			int cell_Width_Margin = this.cell_Width - this.cell_Margin_X * 2;
			int cell_Height_Margin = this.cell_Height - this.cell_Margin_Y * 2;
			this.rects = new Rectangle[this.rowsCount * this.columnsCount];
			for(int i = 0; i < this.rowsCount; i++) {
				for(int j = 0; j < this.columnsCount; j++) {
					int cellPos_X = this.cell_Width * j + this.cell_Margin_X;
					int cellPos_Y = this.cell_Height * i + this.cell_Margin_Y;
					this.rects[this.rectsCount++] = new Rectangle(cellPos_X, cellPos_Y, cell_Width_Margin, 
																  cell_Height_Margin);
				}
			}
		}

		private void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
			// Only a pointer inside a cell's inner rectangle changes the hover; over a margin gap
			// the previous hover stays.
			for(int index = 0; index < this.rectsCount; index++) {
				if(!this.rects[index].Contains(e.X, e.Y)) {
					continue;
				}

				int oldIndex = this.hoverIndex;
				this.hoverIndex = index;
				// The same cell as before needs no repaint.
				if(oldIndex == this.hoverIndex) {
					return;
				}
				// The old and new cells are both invalidated, so the highlight moves without
				// redrawing the whole grid.
				if(oldIndex >= 0 && oldIndex < this.rectsCount) {
					this.Invalidate(this.rects[oldIndex]);
				}
				if(this.hoverIndex >= 0 && this.hoverIndex < this.rectsCount) {
					this.Invalidate(this.rects[this.hoverIndex]);
				}
				return;
			}
		}

		private void OnMouseLeave(object sender, System.EventArgs e) {
			int oldIndex = this.hoverIndex;
			// Clears the hover and repaints only the cell that lost it.
			this.hoverIndex = -1;
			if(oldIndex >= 0 && oldIndex < this.rectsCount) {
				this.Invalidate(this.rects[oldIndex]);
			}
		}

		/// <summary>
		/// Событие при нажатии правой кнопкой мыши по кнопки
		/// </summary>
		public event MouseDownRightEventHandler MouseDownRight {
			add {
				m_onRButtonDown += value;
			}
			remove {
				m_onRButtonDown -= value;
			}
		}

		private void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			// The cell is located from the current cursor position converted to client
			// coordinates, not from the event arguments.
			Point pt = this.PointToClient(Cursor.Position);
			if(e.Button == MouseButtons.Left) {
				this.isPush = true;
				for(int i = 0; i < this.rectsCount; i++) {
					if(this.rects[i].Contains(pt)) {
						// Row and column come from the flat index, e.g. index 5 with 3 columns
						// gives row 1 and column 2.
						this.SelectedRow = i / this.columnsCount;
				        this.SelectedColumn = i % this.columnsCount;
				        int row = this.SelectedRow;
						int column = this.SelectedColumn;
						// Toggling goes through the indexer, so ButtonStateChanged fires and the
						// cell is repainted.
						this[row, column] = !this[row, column];
					    this.Invalidate(this.rects[i]);
						break;
					}
				}

			} else if(e.Button == MouseButtons.Right) {
				for(int i = 0; i < this.rectsCount; i++) {
					if(this.rects[i].Contains(pt)) {
						this.SelectedRow = i / this.columnsCount;
						this.SelectedColumn = i % this.columnsCount;
						int row = this.SelectedRow;
						int column = this.SelectedColumn;
						// MouseDownRight is raised only when DisplayLevelTBar is set and a handler
						// is attached. It passes the cell's top-left corner and its current level.
						if(this.displayLevelTBar && this.m_onRButtonDown != null) {
							MouseDownRightEventArgs mouseRightArgs = new MouseDownRightEventArgs();
							mouseRightArgs.Location = this.rects[i].Location;
							mouseRightArgs.ButtonRow = row;
							mouseRightArgs.ButtonColumn = column;
							mouseRightArgs.ButtonLevel = levelVal[row][column];
							this.m_onRButtonDown(this, mouseRightArgs);
						}
						break;
					}
				}
			}
		}

		private void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
			Point pt = this.PointToClient(Cursor.Position);
			// Ends the push state and repaints the cell under the cursor so it loses the push
			// look.
			this.isPush = false;
			for(int i = 0; i < this.rectsCount; i++) {
				if(this.rects[i].Contains(pt)) {
			        this.Invalidate(this.rects[i]);
					break;
				}
			}
		}

		/// <summary>
		/// Repaints one cell by row and column. Any exception from an out-of-range index is
		/// swallowed, so invalid coordinates do nothing.
		/// </summary>
		public void InvalidateButton(int row, int col) {
			int i = this.ColumnsCount * row + col;
			try {
				this.Invalidate(this.rects[i]);
			} catch(Exception) {}
		}

        /// <summary>
        /// Fills the selected cell black, and does nothing while no row or column has been
        /// selected.
        /// </summary>
        private void DrawButton(Graphics g)
        {
            int cellIndex = -1;
            if((this.SelectedColumn < 0) || (this.SelectedRow < 0))
            {
                return;
            }
            cellIndex = this.ColumnsCount * this.SelectedRow + this.SelectedColumn;
            g.FillRectangle(new SolidBrush(Color.Black), this.rects[cellIndex]);
        }

        public int SelectedRow
        {
            get { return this.selectedRow; }
            set 
            { 
                // Only the upper bound is checked; a value at or above RowsCount is ignored, while
                // negative values are stored.
                if(value < this.rowsCount)
                {
                    this.selectedRow = value;
                }
            }
        }

        public int SelectedColumn
        {
            get { return this.selectedColumn; }
            set 
            { 
                // Only the upper bound is checked; a value at or above ColumnsCount is ignored,
                // while negative values are stored.
                if(value < this.columnsCount)
                {
                    this.selectedColumn = value;
                }
            }
        }
        
        /// <summary>
        /// Обработчик EventHand`a Button State Changed
        /// </summary>
        public event ButtonStateEventHandler ButtonStateChanged {
            add { m_onStateChanged += value; }
            remove { m_onStateChanged -= value; }
        }

        /// <summary>
        /// Обработчик EventHand`a Button Уровень в ползунке изменился
        /// </summary>
        public event ButtonLevelEventHandler ButtonLevelChanged {
            add { m_onLevelChanged +=value; }
            remove { m_onLevelChanged -= value; }
        }

        [Category("ArrayButton"), Description("Set/Get active buttons")]
		public bool this[int row, int column] {
			get {
				// Coordinates outside the grid read as inactive instead of throwing.
				if((this.rowsCount <= row) || (this.columnsCount <= column) || (row < 0) || (column < 0)) {
					return false;
				}
				return this.bActive[row][column];
			}
			set {
				// Lazily allocates the state arrays, so a cell can be set before the control has
				// loaded.
				this.InitActiveButtons();
				if((this.rowsCount <= row) || (this.columnsCount <= column) || (row < 0) || (column < 0)) {
					return;
				}
				// Assigning the current value does nothing, so ButtonStateChanged fires only on a
				// real change.
				if(this.bActive[row][column] == value) {
					return;
				}
				this.bActive[row][column] = value;
				// Если обработчик определен, то выполняем обработку события...
				if(this.m_onStateChanged != null) {
					ButtonStateEventArgs stateArgs = new ButtonStateEventArgs();
					stateArgs.ButtonRow = row;
					stateArgs.ButtonColumn = column;
					stateArgs.ButtonStatus = value;
					this.m_onStateChanged(this, stateArgs);
				}
				this.InvalidateButton(row, column);
			}
		}

  		/// <summary>
  		/// Accesses a cell by a type key: "active" for the on/off state, "level" for the numeric
  		/// level. Any other key reads null, and assigning with it is ignored.
  		/// </summary>
  		public object this[int row, int column, string type] {
			get {
				if((this.rowsCount <= row) || (this.columnsCount <= column) || (row < 0) || (column < 0)) {
					return null;
				}
				if(type == "active") {
					return this.bActive[row][column];
				}
				if(type == "level") {
					return this.levelVal[row][column];
				}
				return null;
			}
			set {
				if((this.rowsCount <= row) || (this.columnsCount <= column) || (row < 0) || (column < 0)) {
					return;
				}
				if(type == "active") {
					this.InitActiveButtons();
					// The value must be a boxed bool; any other type makes the cast throw.
					if(this.bActive[row][column] == (bool)value) {
						return;
					}
					this.bActive[row][column] = (bool)value;
					// Если обработчик определен, то выполняем обработку события...
					if(this.m_onStateChanged != null) {
						ButtonStateEventArgs stateArgs = new ButtonStateEventArgs();
						stateArgs.ButtonRow = row;
						stateArgs.ButtonColumn = column;
						stateArgs.ButtonStatus = (bool)value;
						this.m_onStateChanged(this, stateArgs);
					}
					this.InvalidateButton(row, column);
				} else if(type == "level") {
					this.InitActiveButtons();
					// The level is compared with the boxed value as given, and the method returns
					// early only when they are equal.
					if(this.levelVal[row][column].Equals(value)) {
						return;
					}
					String str =  value.ToString();
					if(str == "-∞") {
						str = "-999";
					}
					this.levelVal[row][column] = Convert.ToDouble(str);

					if(this.m_onLevelChanged != null) {
						ButtonLevelEventArgs levelArgs = new ButtonLevelEventArgs();
						// The event location is read from rects, so OnLoad must have run before a
						// level is set while a handler is attached.
						levelArgs.Location = new Point(this.rects[row * this.ColumnsCount + column].X, 
														this.rects[row * this.ColumnsCount + column].Y);
						levelArgs.ButtonRow = row;
						levelArgs.ButtonColumn = column;
						levelArgs.ButtonStatus = this.bActive[row][column];
						levelArgs.ButtonLevel = this.levelVal[row][column];
						this.m_onLevelChanged(this, levelArgs);
						this.InvalidateButton(row, column);
					}
					this.InvalidateButton(row, column);
				}
			}
		}

		/// <summary>
		/// When true, every cell's level is painted as text over it.
		/// </summary>
		public bool DisplayLevel {
			get { return this.displayLevel; }
			set { this.displayLevel = value; }
		}

		/// <summary>
		/// When true, a right click on a cell raises MouseDownRight.
		/// </summary>
		public bool DisplayLevelTBar {
			get { return this.displayLevelTBar; }
			set { this.displayLevelTBar = value; }
		}
		
		/// <summary>
		/// Read by OnLoad to size the control and lay out cells; the setter only stores the value
		/// and does not rebuild the layout.
		/// </summary>
		[Category("ArrayButton"), Description("Set count of Rows and Columns")]
		public int RowsCount {
			get { return this.rowsCount; }
			set { this.rowsCount = value; }
		}

		[Category("ArrayButton"), Description("Set count of Rows and Columns")]
		public int ColumnsCount {
			get { return this.columnsCount; }
			set { this.columnsCount = value; }
		}

		/// <summary>
		/// Full cell pitch in pixels, including both margins; OnLoad and the hover highlight both
		/// use it.
		/// </summary>
		[Category("ArrayButton"), Description("Set Width of a Cell"), ]
		public int CellWidth {
			get { return this.cell_Width; }
			set { this.cell_Width = value; }
		}

		[Category("ArrayButton"), Description("Set Height of a Cell")]
		public int CellHeight {
			get { return this.cell_Height; }
			set { this.cell_Height = value; }
		}

		[Category("ArrayButton"), Description("")]
		public int CellMarginX {
			get { return this.cell_Margin_X; }
			set { this.cell_Margin_X = value; }
		}

		[Category("ArrayButton"), Description("")]
		public int CellMarginY {
			get { return this.cell_Margin_Y; }
			set { this.cell_Margin_Y = value; }
		}

		/// <summary>
		/// When null, cells in this state are filled with a solid color instead of drawing the
		/// bitmap.
		/// </summary>
		[Category("ArrayButton"), Description("")]
		public Bitmap CellImage_Default {
			get { return this.cellImage_default; }
			set { this.cellImage_default = value; }
		}

		[Category("ArrayButton"), Description("")]
		public Bitmap CellImage_Activet {
			get { return this.cellImage_active; }
			set { this.cellImage_active = value; }
		}

		[Category("ArrayButton"), Description("")]
		public Bitmap CellImage_Push {
			get { return this.cellImage_push; }
			set { this.cellImage_push = value; }
		}
	}
}
