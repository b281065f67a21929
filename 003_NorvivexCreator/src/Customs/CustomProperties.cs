/*
 * Exposes one control's properties to the properties panel through a shared object that other code
 * reaches with CustomProperties.GetInstance(). Every property here reads and writes straight
 * through ctrlProp, the object from GetProps.ALGetProps.GetInstance(), so this part of the class
 * stores none of the values itself.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

namespace Norvivex.Creator.Customs
{
	/// <summary>
	/// Summary description for CustomProperties.
	/// </summary>
	public partial class CustomProperties : Norvivex.Creator.General.ManagedObject
	{
		/// <summary>
		/// Static, so a single value is shared by every use of the class.
		/// </summary>
		private static CustomProperties instance = null;
		private CustomControl customCtrl = null;
		private ICtrlProp ctrlProp = GetProps.ALGetProps.GetInstance();
		public string CtrlName
		{
			get { return ctrlProp.CtrlName; }
			set { ctrlProp.CtrlName = value; }
		}
		public string Text
		{
			get { return ctrlProp.Text; }
			set { ctrlProp.Text = value; }
		}
		public int Width
		{
			get { return ctrlProp.Width; }
			set { ctrlProp.Width = value; }
		}

		public int Height
		{
			get { return ctrlProp.Height; }
			set { ctrlProp.Height = value; }
		}

		public int Top
		{
			get { return ctrlProp.Top; }
			set { ctrlProp.Top = value; }
		}

		public int Left
		{
			get { return ctrlProp.Left; }
			set { ctrlProp.Left = value; }
		}

		public bool Enabled
		{
			get { return ctrlProp.Enabled; }
			set { ctrlProp.Enabled = value; }
		}

		public Font Font
		{
			get { return ctrlProp.Font; }
			set { ctrlProp.Font = value; }
		}

		public Color ForeColor
		{
			get { return ctrlProp.ForeColor; }
			set { ctrlProp.ForeColor = value; }
		}

		public Color BackColor
		{
			get { return ctrlProp.BackColor; }
			set { ctrlProp.BackColor = value; }
		}

		public int ColumnCount
		{
			get { return ctrlProp.ColumnCount; }
			set { ctrlProp.ColumnCount = value; }
		}

		static CustomProperties()
		{
		}

		public System.Collections.SortedList PropertiesList
		{
			get { return ctrlProp.PropList; }
		}

		/// <summary>
		/// Returns the control counter to -1; the factories name each new control from CtrlCount
		/// and then increment it.
		/// </summary>
		public void Reset()
		{
			ctrlCount = -1;
		}

	}
}
