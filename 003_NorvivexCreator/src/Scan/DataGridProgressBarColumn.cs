/*
 * Draws a read-only grid cell as a bar whose length follows an integer percent, with the percent
 * text drawn over it. Edit does nothing, so the cell never opens an editor. Paint fills the
 * background first (selection color on the current row), then the bar and label.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Norvivex.Creator.Scan
{
	public class DataGridProgressBarColumn : System.Windows.Forms.DataGridTextBoxColumn
	{
		public DataGridProgressBarColumn(string headerText, string mappingName, int width)
		{
			HeaderText = headerText;
			MappingName = mappingName;
			Width = width;
		}

		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool isReadOnly, string instantText, bool cellIsVisible)
		{
			/* Don't do anything. */
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			// The bound value must be a boxed int; 50 means half the cell.
			int progressValue = (int)GetColumnValueAtRow(source, rowNum); 
			float percentage = progressValue / 100.0f;
		
			if (this.DataGridTableStyle.DataGrid.CurrentRowIndex == rowNum)
				g.FillRectangle(new SolidBrush(DataGridTableStyle.SelectionBackColor), bounds);
			else
				g.FillRectangle(backBrush, bounds);

			if (percentage > 0)
			{
				// The bar is inset 2 px on each side, e.g. 50% of a 100 px cell gives 0.5 × 100 −
				// 4 = 46 px.
				g.FillRectangle(new SolidBrush(Color.FromArgb(163,189,242)), bounds.X + 2, bounds.Y + 2, Convert.ToInt32((percentage * bounds.Width) - 4.0f), bounds.Height - 4);
				g.DrawString(progressValue.ToString() + "%", this.DataGridTableStyle.DataGrid.Font, foreBrush, bounds.X + 6 , bounds.Y + 2);
			}
			else
			{
				// With no bar, the selected row's label uses the selection fore color so it stays
				// readable on the selection background.
				if (this.DataGridTableStyle.DataGrid.CurrentRowIndex == rowNum)
				{
					g.DrawString(progressValue.ToString() + "%", this.DataGridTableStyle.DataGrid.Font, new SolidBrush(this.DataGridTableStyle.SelectionForeColor), bounds.X + 6 , bounds.Y + 2);
				}
				else
				{
					g.DrawString(progressValue.ToString() + "%", this.DataGridTableStyle.DataGrid.Font, foreBrush, bounds.X + 6 , bounds.Y + 2);
				}	
			}
		}
	}
}
