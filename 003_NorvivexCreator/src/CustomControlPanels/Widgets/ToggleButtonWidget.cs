/*
 * Mute-style toggle button whose on/off state is held only in the button's back color. A click
 * sends the opposite of the current state to the shared model under ModelPropertyID. The color
 * changes only when SetControlValue is later called with a value. Both colors are saved to XML
 * after the base fields and read back by ParseAttribute.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;

namespace Norvivex.Creator.CustomControlPanels.Widgets
{
	public class ToggleButtonWidget:AbstractWidget,Widget
	{
		private Color offColor=Color.LightGray;
		private Color onColor=Color.Red;

		/// <summary>
		/// Unlike the base version, there is no null check and no Text or Size assignment here;
		/// createControl has already sized the button and given it the fixed Mute caption.
		/// </summary>
		public override void AddToForm(Form form, System.Drawing.Point parentOffset)
		{
			Control newControl = this.createControl();
			Point offsetPoint = new Point(location.X+parentOffset.X,location.Y+parentOffset.Y);
			control.Location = offsetPoint;
			control.SizeChanged+=new EventHandler(control_SizeChanged);
			control.LocationChanged +=new EventHandler(control_LocationChanged);
			form.Controls.Add(control);
		}

		protected override Control createControl()
		{
			control = new Button();
			control.Size = size;
			System.Windows.Forms.Button btnButton = control as Button;
			btnButton.Name = givenName;
			btnButton.Text="Mute";
			btnButton.Font = new System.Drawing.Font("Arial",8.25f,FontStyle.Regular,GraphicsUnit.Point, ((byte)(0)));
			btnButton.BackColor = offColor;
			btnButton.Tag = "mute";
			btnButton.ImageIndex = 0;
			btnButton.Click += new EventHandler(this.OnClick);
			return control;
		}

		/// <summary>
		/// The value goes through Convert.ToBoolean, so true, 1 or the string "True" all mean on.
		/// The color changes only when it disagrees with that state.
		/// </summary>
		public override void SetControlValue(object value)
		{
			Button btn = control as Button;
			//at this point, it's safe to assume any button widget setControlValue is doing to
			//involved bool, so have to convert
			bool widgetState = btn.BackColor==onColor;
			bool modelState = System.Convert.ToBoolean(value);
			if(modelState!=widgetState)
			{
				if(modelState==true)
				{
					btn.BackColor=onColor;
				}
				else
				{
					btn.BackColor = offColor;
				}

			}
		}

		public override void WriteToXMLFile (XmlTextWriter writer)
		{
			base.WriteToXMLFile(writer);
			writer.WriteElementString("OnColor",this.onColor.ToString());
			writer.WriteElementString("OffColor",this.offColor.ToString());
		}

		/// <summary>
		/// Color.ToString gives text such as "Color [Red]"; removing the first 7 characters and the
		/// closing bracket leaves "Red" for Color.FromName. Text without that prefix is passed on
		/// unchanged, and other node names are ignored.
		/// </summary>
		public override void ParseAttribute(XmlNode xmlNode)
		{
			if(xmlNode.Name.Equals("OnColor"))
			{
				string colorString = xmlNode.InnerText;
				if(colorString.StartsWith("Color ["))
				{
					colorString = colorString.Remove(0,7);
					colorString = colorString.Remove(colorString.Length-1,1);
				}
				onColor = Color.FromName(colorString);
			}
			else if(xmlNode.Name.Equals("OffColor"))
			{
				string colorString = xmlNode.InnerText;
				if(colorString.StartsWith("Color ["))
				{
					colorString = colorString.Remove(0,7);
					colorString = colorString.Remove(colorString.Length-1,1);
				}
				offColor = Color.FromName(colorString);
			}
		}

		#region Event Processors
		/// <summary>
		/// Reads the state from the back color and requests its inverse. Nothing is sent when
		/// ModelPropertyID is empty, and the button is not recolored here.
		/// </summary>
		private void OnClick(object sender,EventArgs args)
		{
			bool newVal;
			System.Windows.Forms.Button btn = control as Button;
			if(btn.BackColor==onColor)
			{
				newVal = false;
			}
			else
			{
				newVal = true;
			}

			if(ModelPropertyID!="")
			{
				Model_Facade.Instance.SetPropertyValue(ModelPropertyID,newVal);
			}
		}
		#endregion

		#region Public Accessors
		public Color OffColor
		{
			get
			{
				return offColor;
			}
			set
			{
				offColor = value;
			}
		}

		public Color OnColor
		{
			get
			{
				return onColor;
			}
			set
			{
				onColor = value;
			}
		}
		#endregion
	}
}
