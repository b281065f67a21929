using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Resources;


namespace Norvivex.Creator.Scan
{
	/// <summary>
	/// Read-only grid column that draws a GIF picked by the cell's value instead of its text.
	/// </summary>
	public class DataGridPriorityColumn : System.Windows.Forms.DataGridTextBoxColumn
	{
		private const string c_PriorityImagesPath = @"Images\";
		private Hashtable m_HtImages = new Hashtable();
		private ResourceManager m_ResourceManager = new System.Resources.ResourceManager("TaskVision.Localize", System.Reflection.Assembly.GetExecutingAssembly());

		public DataGridPriorityColumn(string headerText, string mappingName, int width)
		{
			HeaderText = headerText;
			MappingName = mappingName;
			Width = width;
		}
		/// <summary>
		/// The empty override keeps the cell from opening an editor, so the column cannot be
		/// edited.
		/// </summary>
		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool isReadOnly, string instantText, bool cellIsVisible)
		{
			/* Don't do anything. */
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			object value = GetColumnValueAtRow(source, rowNum);
			Image image;
			//check if this priority is already exist 
			if(m_HtImages.ContainsKey(value))
			{
				//if yes than return image from hash table
				image = (Image)m_HtImages[value];				
			}
			else
			{
				//this priority doesn't currently exist than read a gif file that is match to this priority
				try
				{
					// The cell value must be a string naming the file: "High" loads
					// Images\High.gif from a path relative to the current directory. Each image is
					// loaded once and then served from the table.
					image = Image.FromFile(c_PriorityImagesPath + (string)value + ".gif");
					m_HtImages.Add(value, image);
				}
				catch
				{
					m_HtImages[value] = null;
					string strMessage = m_ResourceManager.GetString("The_image_file") + " " + Application.StartupPath + @"\Images\" + System.Convert.ToString(value) + m_ResourceManager.GetString("gif_was_not_found");
					MessageBox.Show(strMessage, m_ResourceManager.GetString("File_Not_Found"));
					// A failed load is cached, so the message appears only once, and the cell
					// is left without an image.
					return;
				}
			}

			if (this.DataGridTableStyle.DataGrid.CurrentRowIndex == rowNum)
				g.FillRectangle(new SolidBrush(DataGridTableStyle.SelectionBackColor), bounds);
			else
				g.FillRectangle(backBrush, bounds);

			if (image != null)
				g.DrawImage(image, new Point(bounds.X, bounds.Y));
		}
	}
}
