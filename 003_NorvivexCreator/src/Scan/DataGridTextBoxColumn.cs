/*
 * Draws read-only text cells, optionally reformatting dates and drawing past dates in red. Paint
 * first converts the value when the format is "d", then fills the background and draws the text,
 * using the selection colors on the current row. Edit does nothing, so cells are never edited in
 * place.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

namespace Norvivex.Creator.Scan
{
	public class DataGridTextBoxColumn : System.Windows.Forms.DataGridTextBoxColumn
	{
		/// <summary>
		/// When true, text in rows other than the current one is drawn in red if it parses as a
		/// date before today.
		/// </summary>
		private bool m_IsRedIfOverDue = false;
	
		public DataGridTextBoxColumn(string format, string headerText, string mappingName, int width) 
		{
			Format = format;
			HeaderText = headerText;
			MappingName = mappingName;
			Width = width;
		}
		
		/// <summary>
		/// Same as the four-argument constructor, but also sets the overdue highlighting.
		/// </summary>
		public DataGridTextBoxColumn(string format, string headerText, string mappingName, int width, bool isRedIfOverDue) 
		{
			Format = format;
			HeaderText = headerText;
			MappingName = mappingName;
			Width = width;
			m_IsRedIfOverDue = isRedIfOverDue;
		}	

		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool isReadOnly, string instantText, bool cellIsVisible)
		{
			/* Don't do anything. */
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			object objectValue = GetColumnValueAtRow(source, rowNum);

			// Only the "d" format is reformatted. A German UI culture gets the custom pattern
			// dd/MM/yy; any other culture gets the short date pattern.
			if(Format == "d")
			{
				// A value that doesn't convert to a date is drawn unchanged.
				try
				{
					if(Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "de")
					{
						objectValue = string.Format ("{0:d}",Convert.ToDateTime(objectValue).ToString("dd/MM/yy"));
					}	
					else
					{
						objectValue = string.Format ("{0:d}",Convert.ToDateTime(objectValue));
					}					
				}
				catch
				{
				}
			}

			// The current row always uses the selection colors, so overdue red never shows there.
			if (this.DataGridTableStyle.DataGrid.CurrentRowIndex == rowNum)
			{
				g.FillRectangle(new SolidBrush(DataGridTableStyle.SelectionBackColor), bounds);
				g.DrawString(Convert.ToString(objectValue), this.DataGridTableStyle.DataGrid.Font, new SolidBrush(DataGridTableStyle.SelectionForeColor), bounds.X + 2 , bounds.Y + 2);
			}
			else
			{
				g.FillRectangle(backBrush, bounds);

				if(m_IsRedIfOverDue)
				{
					try
					{
						// Only the date parts are compared, so a value due today is not red. The
						// value may already be reformatted text and is parsed again here; if that
						// fails, the catch draws it in the normal color.
						if(Convert.ToDateTime(objectValue).Date < DateTime.Now.Date)
						{
							g.DrawString(Convert.ToString(objectValue), this.DataGridTableStyle.DataGrid.Font, new SolidBrush(Color.FromName("Red")), bounds.X + 2 , bounds.Y + 2);
						}
						else
						{
							g.DrawString(Convert.ToString(objectValue), this.DataGridTableStyle.DataGrid.Font, foreBrush, bounds.X + 2 , bounds.Y + 2);
						}
					}
					catch
					{
						g.DrawString(Convert.ToString(objectValue), this.DataGridTableStyle.DataGrid.Font, foreBrush, bounds.X + 2 , bounds.Y + 2);
					}
				}
				else
				{
					g.DrawString(Convert.ToString(objectValue), this.DataGridTableStyle.DataGrid.Font, foreBrush, bounds.X + 2 , bounds.Y + 2);
				}
			}
		}
	}
}
