/*
 * Copies the property values of one AbstractNode and pastes them onto another node of the same
 * kind. Getfrom records the source's type, type number, title and parallel name/value lists.
 * IsCopyAble checks that a target matches those. SetTo applies the values, holding back some
 * RCMixer and Crossover properties until ports are updated and views invalidated. Dispose clears
 * the stored data, after which nothing can be pasted.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Norvivex.Creator.Nodes;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
namespace Norvivex.Creator.View
{
	/// <summary>
	/// ParameterCopyData 
	/// </summary>
	public class ParameterCopyData
	{
		public ParameterCopyData()
		{
			this.m_ArrayPropertyNames	= new ArrayList();
			this.m_ArrayPropertyData	= new ArrayList();
			this.m_MyDataType			= null;
			this.m_MyDataTitle			= null;
		}

		public void Dispose( )
		{
			this.m_ArrayPropertyNames.Clear();
			this.m_ArrayPropertyData.Clear();
			// With the type cleared, IsCopyAble returns false, so SetTo refuses until Getfrom runs
			// again.
			this.m_MyDataType			= null;
			this.m_MyDataTitle			= null;
		}

		public Type GetDataType()
		{
			return this.m_MyDataType;
		}

		public int Count()
		{
			return this.m_ArrayPropertyNames.Count;
		}

		public bool IsCopyAble( ref AbstractNode ANode) 
		{
			// Returns false if nothing has been copied yet.
			if(this.m_MyDataType == null)
				return false;

			bool bSamePropertyCurrentNode	= true;

			// 1. same data type
			bSamePropertyCurrentNode	&= ( ANode.GetType() == this.m_MyDataType);
			bSamePropertyCurrentNode	&= ( ANode.type_number == this.m_MyDataTypeNumber);

			// 2. same property quantity
			
			bSamePropertyCurrentNode  &= ANode.PropertyNames.Length ==  this.m_ArrayPropertyNames.Count;

			return bSamePropertyCurrentNode;
		}

		public void Getfrom(ref AbstractNode ANode)
		{
			m_MyDataType = ANode.GetType();
			this.m_MyDataTypeNumber = ANode.type_number;
			this.m_MyDataTitle			= string.Copy(ANode.TitleString);
			this.m_ArrayPropertyNames.Clear();
			this.m_ArrayPropertyData.Clear();
			
			foreach( string str in ANode.PropertyNames)
			{
				this.m_ArrayPropertyNames.Add(str);
				// Values are read through the node's indexer, so both lists stay parallel: index k
				// holds one name and its value.
				this.m_ArrayPropertyData.Add(ANode[str]);
			}
		}

		/// <summary>
		/// Set to current AbstractNode
		/// </summary>
		/// <param name="ANode"></param>
		/// <returns></returns>
		public bool SetTo(ref AbstractNode ANode)
		{
			if(this.IsCopyAble(ref ANode) == false)
				return false;
			int i;

			ArrayList vMixerChecked = new ArrayList();
			ArrayList vCrossoverLink = new ArrayList();
			i = 0;
			// i indexes m_ArrayPropertyData in step with the names. It is still advanced for the
			// skipped "Name" property to keep the lists aligned.
			foreach( string str in this.m_ArrayPropertyNames)
			{
				if(str == "Name")
				{
					i++;
					continue;
				}
				try
				{
					// set Property
					if(ANode is RCMixer )
					{
						// On mixers, "Select Local" values are held back as [name, value] pairs.
						// All other values are set on the active bank and their ports updated at
						// once.
						if( str.EndsWith("Select Local") )
						{
							ArrayList ma = new ArrayList();
							ma.Add(str);
							ma.Add(this.m_ArrayPropertyData[i]);
							vMixerChecked.Add(ma);
							
						}
						else
						{
							ANode.SetPropertyValueFromOutSide(ANode.ActiveBank.Name,str, this.m_ArrayPropertyData[i], null);
							ANode.UpdatePortOnPropChange(ANode.ActiveBank.Name,str);
						}
					}
					else if(ANode is Crossover)
					{
						// On crossovers, non-"Link" properties are held back. "Link" properties
						// are set now and also queued in vCrossoverLink so they can be applied
						// again at the end.
						if( !str.StartsWith("Link") )
						{
							ArrayList ma = new ArrayList();
							ma.Add(str);
							ma.Add(this.m_ArrayPropertyData[i]);
							vMixerChecked.Add(ma);
						}
						else
						{
							ANode.SetPropertyValueFromOutSide(ANode.ActiveBank.Name,str, this.m_ArrayPropertyData[i], null);
							ANode.UpdatePortOnPropChange(ANode.ActiveBank.Name,str);

							ArrayList ma = new ArrayList();
							ma.Add(str);
							ma.Add(this.m_ArrayPropertyData[i]);
							vCrossoverLink.Add(ma);
						}

					}
					else
					{
						ANode.SetPropertyValueFromOutSide(ANode.ActiveBank.Name,str, this.m_ArrayPropertyData[i], null);
					}
				}
				catch(Exception)
				{
				}
				// A property that throws is skipped silently, and i still advances so later values
				// stay matched.
				i++;
			}
			/// The above code is very import, because property update may affect other properties
			foreach( string str in this.m_ArrayPropertyNames)
			{
				if(str == "Name")
				{
					continue;
				}
				// Ports are updated for every property once all values are set, because one
				// property change may affect others.
				ANode.UpdatePortOnPropChange(ANode.ActiveBank.Name,str);       
			}
			ANode.InvalidateViews( );
			if(ANode is RCMixer)
			{
				i = 0;
				foreach( ArrayList ma in vMixerChecked)
				{
					// Held-back values are applied after the port updates. When the mixer's form
					// is visible, its check box is synced too, which requires the stored value to
					// be a bool.
					ANode[(string)ma[0]] = ma[1];
					if(ANode.absForm != null)
					{
						if(ANode.absForm.Visible)
						{
							((RCMixerForm)ANode.absForm).SetCheckFromOutSide((string)ma[0],(bool)ma[1]);
						}
					}
					i++;
				}
			}
			else if(ANode is Crossover)
			{
				i = 0;
				foreach( ArrayList ma in vMixerChecked)
				{
					ANode[(string)ma[0]] = ma[1];
					
				}
				foreach( ArrayList ca in vCrossoverLink)
				{
					// Link values are applied last so they win over anything set by the held-back
					// properties.
					ANode[(string)ca[0]] = ca[1];
					
				}
			}


			return true;
		}
		private Type	m_MyDataType;
		private string	m_MyDataTitle;
		private int		m_MyDataTypeNumber;

		private ArrayList	m_ArrayPropertyNames;
		private ArrayList	m_ArrayPropertyData;
	}
}
