/*
 * Wraps a PictureBox whose background image is loaded from the file path held in imageFileName, a
 * path that is saved to and read from XML as an "ImageFileName" element. AddToForm builds the
 * control through createControl, places it and hooks the size and location handlers.
 * SetBackgroundImage reloads the image at once, while createControl loads it only when a path is
 * set.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;

namespace Norvivex.Creator.CustomControlPanels.Widgets
{
	public class PictureBoxWidget : AbstractWidget, Widget
	{
		public override void AddToForm(System.Windows.Forms.Form form, System.Drawing.Point parentOffset)
		{
			// Create the control
			createControl();
			// The position is shifted by the parent's offset; for example, location (10,20) with
			// parentOffset (5,5) places the control at (15,25).
			Point finalLocation = new Point(location.X + parentOffset.X,
                                            location.Y + parentOffset.Y);
			control.Location = finalLocation;
			control.SizeChanged += new System.EventHandler(control_SizeChanged);
			control.LocationChanged += new System.EventHandler(control_LocationChanged);
			form.Controls.Add(control);
		}

		protected override Control createControl()
		{
			control = new PictureBox();
			control.Size = size;
			control.Name = givenName;
			// If we need to load a background image get it from file and assign
			// it to the background of the picture box
			if ( imageFileName != "")
			{
				this.LoadBackgroundImage();
			}
			return control;
		}

		public void SetBackgroundImage( string fileName)
		{
			imageFileName = fileName;
			LoadBackgroundImage();
		}

		public void LoadBackgroundImage()
		{
			// The cast reads the current control, so createControl has to have run before this is
			// called.
			PictureBox theControl = control as PictureBox;
			if ( imageFileName == "")
			{
				theControl.BackgroundImage = null;
				return;
			}
			// Image.FromFile throws if the file is missing or is not an image, and then the
			// previous background stays in place.
			Image backingStore = Image.FromFile(imageFileName);
			theControl.BackgroundImage = backingStore;
		}

		/// <summary>
		/// The value is ignored, because this widget's only state is its image path.
		/// </summary>
		public override void SetControlValue(object value)
		{
		}

		public override void WriteToXMLFile(XmlTextWriter writer)
		{
			base.WriteToXMLFile(writer);
			writer.WriteElementString("ImageFileName", imageFileName);
		}

		public override void ParseAttribute(XmlNode xmlNode)
		{
			// Only the ImageFileName node is taken, and the base class's ParseAttribute is not
			// called.
			if ( xmlNode.Name.Equals("ImageFileName"))
			{
				imageFileName = xmlNode.InnerText;
			}
		}

		private string imageFileName = "";
	}
}
