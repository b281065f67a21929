/*
 * Modal dialog that lets the user reorder channels shown in a grid, where each row holds a visible
 * label plus hidden channel-index and pin-index columns. The caller fills it with AddItem, which
 * also tracks the lowest and highest pin, and may then call SetCapacity to shrink the layout for
 * short lists. After the dialog closes, the caller reads the final order back with
 * ReorderedIndices. Rows move either by dragging a selection, using the selectedRows snapshot
 * shared by the mouse-down and mouse-up handlers, or through two buttons that rebuild the grid
 * sorted by pin. After a reorder, each button is enabled only when the grid is not already in its
 * order.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Norvivex.Creator.Views
{
    public class ReorderChannelsEditor : System.Windows.Forms.Form
    {
        /// <summary>
        /// Cell positions within each row, matching the order in which InitializeComponent adds the
        /// columns.
        /// </summary>
        const int COL_LABEL = 0;
        const int COL_INDEX = 1;
        const int COL_PIN_INDEX = 2;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridView channelGridView;
        private System.Windows.Forms.Button ascendingButton;
        private System.Windows.Forms.Button descendingButton;
        /// <summary>
        /// These start at opposite extremes so the first AddItem sets both, and the sort buttons
        /// begin their search from them.
        /// </summary>
        private int highestPinInSet = short.MinValue;
        private int lowestPinInSet = short.MaxValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn channelLabelColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn channelIndexColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn PinIndexColumn;
        /// <summary>
        /// Drag set captured on mouse down over an already selected row; it stays non-empty only
        /// until the next mouse up.
        /// </summary>
        private ArrayList selectedRows = new ArrayList();

        public ReorderChannelsEditor()
        {
            this.Icon = Norvivex.Creator.General.Global.GetAppIcon();
            InitializeComponent();
            channelGridView.MouseDown += new System.Windows.Forms.MouseEventHandler( this.DoMouseDown );
            channelGridView.MouseUp += new System.Windows.Forms.MouseEventHandler( this.DoMouseUp );
        }

        /// <summary>
        /// Shrinks the grid and moves the buttons and form up by the height of the unused rows,
        /// measured against a 12-row layout. For example, with 5 rows and a row height of 20,
        /// gridCorrection is 15 + 7 * 20 = 155, so the grid becomes 147 high and the form 127
        /// shorter. The buttons are found by the Name values set in InitializeComponent. The
        /// closing SetOrderButtonEnables reads the first row, so items should be added before this
        /// call.
        /// </summary>
        public void SetCapacity(int rowCount)
        {
            const int extrasize = 15;
            if (rowCount >= 11)
            {
                return; // no shorter than the designed setting
            }
            int gridCorrection = extrasize + ( 12 - rowCount ) * channelGridView.RowTemplate.Height;
            channelGridView.Size = new Size( 211, 302 - gridCorrection );
            Control[] buttons = Controls.Find( "CancelButton", true );
            if (buttons[0] != null)
            {
                (( Button )buttons[0]).Location = new Point( 144, 360 - gridCorrection );
            }
            buttons = Controls.Find( "OKButton", true );
            if (buttons[0] != null)
            {
                (( Button )buttons[0]).Location = new Point( 63, 360 - gridCorrection );
            }
            buttons = Controls.Find( "descendingButton", true );
            if (buttons[0] != null)
            {
                (( Button )buttons[0]).Location = new Point( 112, 320 - gridCorrection );
            }
            buttons = Controls.Find( "ascendingButton", true );
            if (buttons[0] != null)
            {
                (( Button )buttons[0]).Location = new Point( 8, 320 - gridCorrection );
            }
            Size = new Size( Size.Width, Size.Height + 28 - gridCorrection );
            SetOrderButtonEnables();
        }

        /// <summary>
        /// Appends a row and fills it through the last row index. Each pin also widens the
        /// lowest/highest range that the sort buttons start from.
        /// </summary>
        public void AddItem(int index, int pinIndex, string label)
        {
            channelGridView.Rows.Add();
            int rowIndex = channelGridView.Rows.Count;
            channelGridView.Rows[rowIndex - 1].Cells[COL_INDEX].Value = index;
            channelGridView.Rows[rowIndex - 1].Cells[COL_PIN_INDEX].Value = pinIndex;
            channelGridView.Rows[rowIndex - 1].Cells[COL_LABEL].Value = label;
            channelGridView.Rows[rowIndex - 1].Cells[COL_LABEL].ReadOnly = true;
            if (pinIndex < lowestPinInSet)
            {
                lowestPinInSet = pinIndex;
            }
            if (pinIndex > highestPinInSet)
            {
                highestPinInSet = pinIndex;
            }
        }

        /// <summary>
        /// Returns each row's hidden channel index in current grid order, parsed from the cell
        /// text. For example, if rows added with indices 0, 1, 2 now appear as 2, 0, 1, the result
        /// is [2, 0, 1].
        /// </summary>
        public int[] ReorderedIndices()
        {
            int[] ndxArray = new int[channelGridView.Rows.Count];
            for (int i = 0; i < channelGridView.Rows.Count; ++i)
            {
                ndxArray[i] = Int32.Parse( channelGridView.Rows[i].Cells[COL_INDEX].Value.ToString() );
            }
            return ndxArray;
        }

        /// <summary>
        /// A press on a row that is already selected copies the whole selection into selectedRows,
        /// turns MultiSelect off and skips the form's OnMouseDown. Any other press is passed on to
        /// the form.
        /// </summary>
        protected void DoMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            var pt = new Point( e.X, e.Y );
            int row = RowFromPoint( pt );
            if (row >= 0 && row < channelGridView.Rows.Count && channelGridView.SelectedRows.Count > 0
                && channelGridView.SelectedRows.Contains( channelGridView.Rows[row] ))
            {
                // club rules - self select is 1st among equals
                selectedRows.Clear();
                for (int i = 0; i < channelGridView.SelectedRows.Count; ++i)
                {
                    Console.WriteLine( "Adding " + channelGridView.SelectedRows[i].Cells[0].Value + " to selection list" );
                    selectedRows.Add( channelGridView.SelectedRows[i] );
                }
                channelGridView.MultiSelect = false;
                return;
            }
            OnMouseDown( e );
        }

        /// <summary>
        /// A drag completes only when a snapshot exists and the release lands on a row outside it.
        /// Any other release just drops the snapshot and restores MultiSelect before passing the
        /// event to the form.
        /// </summary>
        protected void DoMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            var pt = new Point( e.X, e.Y );
            int row = RowFromPoint( pt );
            if (selectedRows.Count > 0 
                && row >= 0 && channelGridView.Rows.Count > row
                && !selectedRows.Contains( channelGridView.Rows[row] ))
            {
                // Standard for multi-row drag & drop
                // remove the selected rows, then insert the set. Keep the same relative
                // order if perform these steps with a reversed set
                // when inserting at the end, reverse the set
                foreach (DataGridViewRow aRow in selectedRows)
                {
                    channelGridView.Rows.Remove( aRow );
                }
                // Inserting each row at the same index lays them out in reverse list order, while
                // appending keeps list order. Reversing here gives the same result in both cases:
                // with [X, Y], inserting at row gives Y, X, and appending the reversed [Y, X] also
                // gives Y, X.
                if (channelGridView.Rows.Count <= row)
                {
                    // this is the 'insert at end' case
                    selectedRows.Reverse();
                }
                foreach (DataGridViewRow aRow in selectedRows)
                {
                    channelGridView.Rows.Insert( (channelGridView.Rows.Count > row) ? row : channelGridView.Rows.Count, aRow );
                }
                selectedRows.Clear();
                channelGridView.MultiSelect = true;
                SetOrderButtonEnables();
                return;
            }
            if (selectedRows.Count > 0)
            {
                selectedRows.Clear();
                channelGridView.MultiSelect = true;
            }
            OnMouseUp( e );
        }

        /// <summary>
        /// HitTest reports -1 when the point is not over a data row, which the callers screen out
        /// with their row &gt;= 0 checks.
        /// </summary>
        private int RowFromPoint(Point pos)
        {
            var hit = channelGridView.HitTest( pos.X, pos.Y );
            return hit.RowIndex;
        }

        /// <summary>
        /// With a single row both buttons are disabled; with repeated pins neither strict test
        /// passes, so both stay enabled.
        /// </summary>
        private void SetOrderButtonEnables()
        {
            ascendingButton.Enabled = !IsAscending();
            descendingButton.Enabled = !IsDescending();
        }

        /// <summary>
        /// Any equal neighbouring pins make this false. It reads Rows[0], so the grid must hold at
        /// least one row.
        /// </summary>
        private bool IsAscending()
        {
            int rowPin = GetRowPin( channelGridView.Rows[0] );
            for (int rowIndex = 1; rowIndex < channelGridView.RowCount; rowIndex++)
            {
                int rPin = GetRowPin( channelGridView.Rows[rowIndex] );
                if (rPin <= rowPin)
                {
                    return false;
                }
                rowPin = rPin;
            }
            return true;
        }

        private bool IsDescending()
        {
            int rowPin = GetRowPin( channelGridView.Rows[0] );
            for (int rowIndex = 1; rowIndex < channelGridView.RowCount; rowIndex++)
            {
                int rPin = GetRowPin( channelGridView.Rows[rowIndex] );
                if (rPin >= rowPin)
                {
                    return false;
                }
                rowPin = rPin;
            }
            return true;
        }

        /// <summary>
        /// Builds the ascending order one slot at a time. Each pass over the remaining rows takes
        /// the first row whose pin equals the wanted value and then expects the next consecutive
        /// pin. If nothing matches, the smallest pin seen in that pass is taken and the search
        /// resumes from that pin plus one. For pins 3, 7, 5 the passes give 3, then 5 (no 4), then
        /// 7 (no 6). Equal pins keep their relative order.
        /// </summary>
        private void ascendingButton_Click(object sender, EventArgs e)
        {
            int setSize = channelGridView.RowCount;
            ArrayList rows = new ArrayList();
            rows.AddRange( channelGridView.Rows );
            DataGridViewRow[] newOrder = new DataGridViewRow[setSize];
            int wantedPinValue = lowestPinInSet;
            DataGridViewRow winner = null;
            for (int i = 0; i < setSize; ++i)
            {
                int lowestPinSeen = short.MaxValue;
                bool found = false;
                foreach (DataGridViewRow aRow in rows)
                {
                    int curPin = GetRowPin( aRow );
                    if (curPin == wantedPinValue)
                    {
                        newOrder[i] = aRow;
                        wantedPinValue++;
                        // The break right after this removal stops the enumeration before it
                        // continues over the changed list.
                        rows.Remove( aRow );
                        found = true;
                        break;
                    }
                    else if (curPin < lowestPinSeen)
                    {
                        lowestPinSeen = curPin;
                        winner = aRow;
                    }
                }
                if (!found)
                {
                    // use the lowest 'winner'
                    newOrder[i] = winner;
                    wantedPinValue = lowestPinSeen + 1;
                    rows.Remove( winner );
                }
            }
            // The grid is refilled from newOrder, so the same row objects reappear in the new
            // sequence.
            channelGridView.Rows.Clear();
            channelGridView.Rows.AddRange( newOrder );
            SetOrderButtonEnables();
        }

        /// <summary>
        /// Mirrors the ascending sort: it starts at the highest pin and expects each next pin to be
        /// one lower. When nothing matches, it falls back to the largest pin seen and continues
        /// from that pin minus one. For pins 3, 7, 5 the result is 7, 5, 3.
        /// </summary>
        private void descendingButton_Click(object sender, EventArgs e)
        {
            int setSize = channelGridView.RowCount;
            ArrayList rows = new ArrayList();
            rows.AddRange( channelGridView.Rows );
            DataGridViewRow[] newOrder = new DataGridViewRow[setSize];
            int wantedPinValue = highestPinInSet;
            DataGridViewRow winner = null;
            for (int i = 0; i < setSize; ++i)
            {
                int highestPinSeen = short.MinValue;
                bool found = false;
                foreach (DataGridViewRow aRow in rows)
                {
                    int curPin = GetRowPin( aRow );
                    if (curPin == wantedPinValue)
                    {
                        newOrder[i] = aRow;
                        wantedPinValue--;
                        rows.Remove( aRow );
                        found = true;
                        break;
                    }
                    else if (curPin > highestPinSeen)
                    {
                        highestPinSeen = curPin;
                        winner = aRow;
                    }
                }
                if (!found)
                {
                    // use the 'winner'
                    newOrder[i] = winner;
                    wantedPinValue = highestPinSeen - 1;
                    if(winner != null)
                    {
                        rows.Remove( winner );
                    }
                }
            }
            channelGridView.Rows.Clear();
            channelGridView.Rows.AddRange( newOrder );
            SetOrderButtonEnables();
        }

        /// <summary>
        /// Pins are stored as cell values and parsed from their text form on each read.
        /// </summary>
        private static int GetRowPin(DataGridViewRow row )
        {
            return Int32.Parse( row.Cells[COL_PIN_INDEX].Value.ToString() );
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && ( components != null ))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Builds the fixed layout. The OK and Cancel buttons carry DialogResult values, so either
        /// one closes a modal ShowDialog with that result, and their Name values are the ones
        /// SetCapacity looks up. The channel-index and pin columns are hidden, leaving only the
        /// label visible.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.Button okButton;
            System.Windows.Forms.Button cancelButton;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( ReorderChannelsEditor ) );
            this.channelGridView = new System.Windows.Forms.DataGridView();
            this.ascendingButton = new System.Windows.Forms.Button();
            this.descendingButton = new System.Windows.Forms.Button();
            this.channelLabelColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.channelIndexColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PinIndexColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            okButton = new System.Windows.Forms.Button();
            cancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)( channelGridView ) ).BeginInit();
            this.SuspendLayout();
            // 
            // okButton
            // 
            okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            okButton.Location = new System.Drawing.Point( 63, 360 );
            okButton.Name = "OKButton";
            okButton.Size = new System.Drawing.Size( 75, 23 );
            okButton.TabIndex = 3;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelButton.Location = new System.Drawing.Point( 144, 360 );
            cancelButton.Name = "CancelButton";
            cancelButton.Size = new System.Drawing.Size( 75, 23 );
            cancelButton.TabIndex = 4;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // channelGridView
            // 
            this.channelGridView.AllowUserToAddRows = false;
            this.channelGridView.AllowUserToDeleteRows = false;
            this.channelGridView.AllowUserToResizeColumns = false;
            this.channelGridView.AllowUserToResizeRows = false;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb( ( ( int )( ( ( byte )( 255 ) ) ) ), ( ( int )( ( ( byte )( 255 ) ) ) ), ( ( int )( ( ( byte )( 192 ) ) ) ) );
            this.channelGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.channelGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.channelGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.channelGridView.Columns.AddRange( new System.Windows.Forms.DataGridViewColumn[] {
            this.channelLabelColumn,
            this.channelIndexColumn,
            this.PinIndexColumn} );
            this.channelGridView.Location = new System.Drawing.Point( 8, 12 );
            this.channelGridView.Name = "channelGridView";
            this.channelGridView.RowHeadersVisible = false;
            this.channelGridView.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.channelGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.channelGridView.Size = new System.Drawing.Size( 211, 287 );
            this.channelGridView.TabIndex = 0;
            // 
            // ascendingButton
            // 
            this.ascendingButton.Location = new System.Drawing.Point( 8, 320 );
            this.ascendingButton.Name = "ascendingButton";
            this.ascendingButton.Size = new System.Drawing.Size( 100, 23 );
            this.ascendingButton.TabIndex = 5;
            this.ascendingButton.Text = "Ascending Order";
            this.ascendingButton.UseVisualStyleBackColor = true;
            this.ascendingButton.Click += new System.EventHandler( this.ascendingButton_Click );
            // 
            // descendingButton
            // 
            this.descendingButton.Location = new System.Drawing.Point( 112, 320 );
            this.descendingButton.Name = "descendingButton";
            this.descendingButton.Size = new System.Drawing.Size( 107, 23 );
            this.descendingButton.TabIndex = 6;
            this.descendingButton.Text = "Descending Order";
            this.descendingButton.UseVisualStyleBackColor = true;
            this.descendingButton.Click += new System.EventHandler( this.descendingButton_Click );
            // 
            // channelLabelColumn
            // 
            this.channelLabelColumn.HeaderText = "Channel Label";
            this.channelLabelColumn.MaxInputLength = 80;
            this.channelLabelColumn.Name = "channelLabelColumn";
            this.channelLabelColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.channelLabelColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.channelLabelColumn.Width = 208;
            // 
            // channelIndexColumn
            // 
            this.channelIndexColumn.HeaderText = "Channel Index";
            this.channelIndexColumn.Name = "channelIndexColumn";
            this.channelIndexColumn.Visible = false;
            // 
            // PinIndexColumn
            // 
            this.PinIndexColumn.HeaderText = "Pin Index";
            this.PinIndexColumn.Name = "PinIndexColumn";
            this.PinIndexColumn.ReadOnly = true;
            this.PinIndexColumn.Visible = false;
            // 
            // ReorderChannelsEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 226, 389 );
            this.Controls.Add( this.descendingButton );
            this.Controls.Add( this.ascendingButton );
            this.Controls.Add( cancelButton );
            this.Controls.Add( okButton );
            this.Controls.Add( this.channelGridView );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ( ( System.Drawing.Icon )( resources.GetObject( "$this.Icon" ) ) );
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReorderChannelsEditor";
            this.Text = "Reorder Channels Editor";
            ( ( System.ComponentModel.ISupportInitialize )( this.channelGridView ) ).EndInit();
            this.ResumeLayout( false );

        }
    }
}
