/*
 * A diagram node that hosts a WinForms control on a Go view and ties it to the shared
 * CustomProperties. The constructors set the hosted type and a default movable, resizable size of
 * 140 by 30, and may subscribe an ICustomControlInitializer. CreateControl then builds the Windows
 * control, lets the initializer fill it, and records the name-keyed property values of the control
 * and its children in CustomProperties. Selecting the node makes its control the active one in
 * CustomProperties, and ChangeUserMode switches between editing the layout and using the control.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

using Northwoods.Go;
using Norvivex.Creator.General;
using Norvivex.Creator.View;

namespace Norvivex.Creator.Customs
{
	public class CustomControl : GoControl
	{

		/// <summary>
		/// ControlType becomes groupType, the container that is created, while ElementControlType
		/// names the type of the items placed inside it.
		/// </summary>
		public CustomControl(Type type, Type groupType, object param) : this(groupType, param)
		{
			this.ElementControlType = type;
		}

		private Type _elementtype = null;

		/// <summary>
		/// Raised once per CreateControl after the Windows control exists, with this node as the
		/// sender.
		/// </summary>
		private event System.Windows.Forms.ControlEventHandler ControlInitialize;

		public CustomControl(Type type, object param)
		{
			this.ControlType = type;
			this.ElementControlType = type;
			this.Initialize();
			ICustomControlInitializer initializer = param as ICustomControlInitializer;
			if(initializer != null)
			{
				this.ControlInitialize += new ControlEventHandler(initializer.OnControlInitialize);
			}
		}

		public CustomControl(Type type) : this(type, null)
		{
		}

		

		private void Initialize()
		{
			
			this.Resizable = true;
			this.ResizesRealtime = true;
			this.Movable = true;
			this.Width = 140;
			this.Height = 30;
		}

		/// <summary>
		/// The control starts disabled because the node starts in edit mode; ChangeUserMode enables
		/// it.
		/// </summary>
		public override Control CreateControl(GoView view)
		{
			Control c = base.CreateControl(view);
			c.Enabled = false;
			c.Visible = true;
			c.Text = this.ControlType.Name;
			if(this.ControlType == typeof(Button))
			{
				Button b = c as Button;
				b.FlatStyle = FlatStyle.System;
			}

			// The initializer runs before the values are recorded, so the name and items it sets
			// are what the keys and values reflect.
			if(ControlInitialize != null && c != null)
			{
				ControlEventArgs e = new ControlEventArgs(c);
				ControlInitialize(this, e);
			}
			CustomProperties cp = CustomProperties.GetInstance();
			SortedList ctrlList = new SortedList();
			// Each key joins the control's name with the property, such as Ctrl 0 Width.
			ctrlList.Add(c.Name + " Text", c.Text);
			ctrlList.Add(c.Name + " Width", c.Width);
			ctrlList.Add(c.Name + " Height", c.Height);
			ctrlList.Add(c.Name + " Top", c.Top);
			ctrlList.Add(c.Name + " Left", c.Left);
			ctrlList.Add(c.Name + " Font", c.Font);
			ctrlList.Add(c.Name + " Enabled", c.Enabled);
			ctrlList.Add(c.Name + " ForeColor", c.ForeColor);
			ctrlList.Add(c.Name + " BackColor", c.BackColor);
			cp.AddCustomCtrl(c.Name, ctrlList);
			cp.SetPropertiesList(c);
			cp.InitPropValue(c.Name);
			int index = 0;
			// Each child, such as a radio button in a GroupBox, is renamed ch0, ch1 and so on, and
			// its values go into the same list after the parent's.
			foreach(Control subCtrl in c.Controls)
			{
				subCtrl.Name = "ch" + index.ToString();
				cp.AddCustomCtrl(subCtrl.Name, ctrlList);
				ctrlList.Add(subCtrl.Name + " Text", subCtrl.Text);
				ctrlList.Add(subCtrl.Name + " Width", subCtrl.Width);
				ctrlList.Add(subCtrl.Name + " Height", subCtrl.Height);
				ctrlList.Add(subCtrl.Name + " Top", subCtrl.Top);
				ctrlList.Add(subCtrl.Name + " Left", subCtrl.Left);
				ctrlList.Add(subCtrl.Name + " Font", subCtrl.Font);
				ctrlList.Add(subCtrl.Name + " Enabled", subCtrl.Enabled);
				ctrlList.Add(subCtrl.Name + " ForeColor", subCtrl.ForeColor);
				ctrlList.Add(subCtrl.Name + " BackColor", subCtrl.BackColor);
				cp.SetPropertiesList(subCtrl);
				cp.InitPropValue(subCtrl.Name);
				index++;
			}
					

			return c;
		}

		public virtual Type ElementControlType
		{
			get { return _elementtype; }
			set { _elementtype = value; }
		}

		/// <summary>
		/// Picks the property by the ending of target, so ch0 Width sets Width; val must already
		/// have that property's type, since each branch casts it directly.
		/// </summary>
		public void SetControlValue(Control ctrl, string target, object val)
		{
			if(target.EndsWith("Text"))
			{
				ctrl.Text = (string)val;
			}
			if(target.EndsWith("Width"))
			{
				ctrl.Width = (int)val;
			}
			if(target.EndsWith("Height"))
			{
				ctrl.Height = (int)val;
			}
			if(target.EndsWith("Left"))
			{
				ctrl.Left = (int)val;
			}
			if(target.EndsWith("Top"))
			{
				ctrl.Top = (int)val;
			}
			if(target.EndsWith("Font"))
			{
				ctrl.Font = (Font)val;
			}
			if(target.EndsWith("Enabled"))
			{
				ctrl.Enabled = (bool)val;
			}
			if(target.EndsWith("ForeColor"))
			{
				ctrl.ForeColor = (Color)val;
			}
			if(target.EndsWith("BackColor"))
			{
				ctrl.BackColor = (Color)val;
			}

		}

		public override void OnGotSelection(GoSelection sel)
		{
			base.OnGotSelection (sel);
			// Looks up this node's own control in the view that made the selection, makes that
			// control and this node the active pair in CustomProperties, and then shows that
			// object in the properties panel.
			Control ctrl = FindControl(sel.View);
			CustomProperties cp = CustomProperties.GetInstance();
			cp.ActiveCtrl = ctrl;
			cp.CustomControl = this;
			cp.SetPropertiesList(ctrl);
			IDEForm.App.PropertiesPanel.ShowManagedObject(cp);
		}

		public void ChangeUserMode(GoView view)
		{
			Control ctrl = FindControl(view);
			// Resizable also serves as the mode flag: when it is off, the node returns to edit
			// mode with a disabled control; otherwise the node is fixed in place and the control
			// becomes usable.
			if(!this.Resizable)
			{
				this.Resizable = true;
				this.ResizesRealtime = true;
				this.Movable = true;
				if(ctrl != null)
				{
					ctrl.Enabled = false;
				}

			}
			else
			{
				this.Resizable = false;
				this.ResizesRealtime = false;
				this.Movable = false;
				if(ctrl != null)
				{
					ctrl.Enabled = true;
				}
			}
		}

	}

}
