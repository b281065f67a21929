using System;

namespace Norvivex.Creator.CustomControlPanels
{
	/// <summary>
	/// A value of the control panel model, known by its id ("device+block+kind"); the widgets
	/// bound to the id show it, and setting it tells the facade (PropertyChanged).
	/// </summary>
	public class Model_Property
	{
		private object _value;

		public event EventHandler PropertyChanged;

		public Model_Property()
		{
			PropertyIdentifier = "";
		}

		public string PropertyIdentifier { get; set; }

		public object Value
		{
			get { return _value; }
			set
			{
				_value = value;
				if (PropertyChanged != null)
					PropertyChanged(this, EventArgs.Empty);
			}
		}

		public override string ToString()
		{
			return PropertyIdentifier;
		}
	}

	/// <summary>A property added to the control panel model.</summary>
	public class ModelPropertyEventArgs : EventArgs
	{
		public ModelPropertyEventArgs(Model_Property property)
		{
			Property = property;
		}

		public Model_Property Property { get; private set; }
	}
}
