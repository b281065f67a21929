using System;
using System.Collections;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes
{
	/// <summary>
	/// Technic manage the labels of a PanelObject.
	/// </summary>
	public class TechnicLabels
	{
		/// <summary>
		/// All labels start as empty strings so serializing never writes "null".
		/// </summary>
		public TechnicLabels( Technic ownerTechnic, int labelCount )
		{
			_ownerTechnic = ownerTechnic;
			_bankList = new ArrayList();
			_selectorLabels = new string[ labelCount ];
			for( int i=0; i<_selectorLabels.Length; i++ ) _selectorLabels[i] = ""; //Init to empty string.
		}
		#region Public Operations
		/// <summary>
		/// Clear all the selector labels.
		/// </summary>
		public void ClearSelectorLabels()
		{
			for( int i=0; i<_selectorLabels.Length; i++)
			{
				_selectorLabels[i] = "";
			}
			UpdateSelectorLabelsPropertyValue();
		}

		/// <summary>
		/// Label indices are one-based; index 1 reads element 0, and 0 or beyond the count throws.
		/// </summary>
		public string GetSelectorLabel( int labelIndex )
		{
			return _selectorLabels[ labelIndex - 1 ];
		}
		public void SetSelectorLabel( int labelIndex, string val )
		{
			//val might contain a replaceable comma; Creator supports displaying a comma with $comma$.
			val = val.Replace( "$comma$", "," );
			// Every change is pushed at once into the owner's selector labels property so it stays
			// in step with the array.
			_selectorLabels[ labelIndex -1  ] = val;

			UpdateSelectorLabelsPropertyValue();
		}

		/// <summary>
		/// Returns the live array, so changes through it skip the property update.
		/// </summary>
		public string[] GetSelectorLabels()
		{
			return _selectorLabels;
		}
		public void SetSelectorLabels(string[] values)
		{
			// Takes the caller's array as is; its length replaces the count given at construction.
			_selectorLabels = values;
			UpdateSelectorLabelsPropertyValue();
		}

		#endregion

		private void UpdateSelectorLabelsPropertyValue()
		{
			CreatorProperty prop = _ownerTechnic.GetSelectorLabelsProperty();
			prop.SetValue( SerializeSelectorLabels() );
		}

		/// <summary>
		/// Labels are joined with commas, e.g. {"A","","C"} gives "A,,C"; a comma inside a label,
		/// including one made from $comma$, is written back as $comma$.
		/// </summary>
		public string SerializeSelectorLabels()
		{
			string serialized = "";
			for( int i=0; i<_selectorLabels.Length; i++ )
			{
				if( i > 0 ) serialized += ",";
				if( _selectorLabels[i] != null ) serialized += _selectorLabels[i].Replace( ",", "$comma$" );
			}
			return serialized;
		}
		#region Private Members
		private string[] _selectorLabels;
		private ArrayList _bankList;
		private Technic _ownerTechnic;
		#endregion
	}
}
