using System.Drawing;
using System.Drawing.Text;

namespace Norvivex.Creator.Properties
{
	/// <summary>
	/// The images the designer's windows take by name, drawn in code.
	/// </summary>
	internal static class Resources
	{
		private static Image buttonHelpDark;

		/// <summary>The help button of a block window's dark title bar: a white "?" on the dark header.</summary>
		internal static Image buttonHelp_Dark
		{
			get
			{
				if (buttonHelpDark == null)
				{
					Bitmap bitmap = new Bitmap(17, 17);
					using (Graphics g = Graphics.FromImage(bitmap))
					using (Font font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point))
					using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
					{
						g.Clear(Color.FromArgb(64, 64, 64));
						g.TextRenderingHint = TextRenderingHint.AntiAlias;
						g.DrawString("?", font, Brushes.White, new RectangleF(0, 0, 17, 17), format);
					}
					buttonHelpDark = bitmap;
				}
				return buttonHelpDark;
			}
		}
	}
}
