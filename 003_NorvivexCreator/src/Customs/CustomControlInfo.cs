/*
 * CcProps keeps named lists of custom control properties as a ManagedObject, so it can take part
 * in serialization and copying but adds nothing to the project tree. ccList maps each name to an
 * ArrayList. The writer branch of Serialize walks every list and creates one XML element per item
 * from a single static XmlDocument shared by all instances.
 */
using System.Collections;
using System.Xml;
using Northwoods.Go;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.View;
using System.Windows.Forms;

namespace Norvivex.Creator.Customs
{
	/// <summary>
	/// Summary description for CcProps.
	/// </summary>
	public class CcProps : ManagedObject
	{
		/// <summary>
		/// Keyed by name, with each value an ArrayList; Serialize casts every value to ArrayList
		/// and throws on any other type.
		/// </summary>
		private SortedList ccList = new SortedList();
		private static XmlDocument doc = new XmlDocument();

		
		public CcProps()
		{

		}

		#region ManagedObject Member
		public void Serialize(CreatorSerializer serializer)
		{
			if(serializer.Writer is XmlTextWriter)
			{

				XmlTextWriter writer = (XmlTextWriter)serializer.Writer;

				if(ccList != null)
				{
					for(int i=0; i<ccList.Count; ++i)
					{
						ArrayList alist = (ArrayList)ccList.GetByIndex(i);
						for(int j=0; j<alist.Count; ++j)
						{
							// The element name is the key followed by .ccprop, so each key must
							// form a valid XML name; otherwise CreateElement throws an
							// XmlException.
							XmlElement node = doc.CreateElement(ccList.GetKey(i)+".ccprop");
						}
					}
				}

			}
			else if(serializer.Reader is XmlTextReader)
			{
				XmlTextReader reader = (XmlTextReader)serializer.Reader;
			}
		}

		// The control lists are only kept and written; they are not shown in the trees or
		// dragged, so the tree and drop members of ManagedObject do nothing here.
		public ContextMenu GetObjectContextMenu(Control frame, object item)
		{
			return null;
		}

		public void OnObjectDoubleClick(Control frame, ManagedObjectContainer item)
		{
		}

		public void OnObjectChildDoublClick(Control frame, ManagedObjectContainer item, ManagedTreeNode[] children)
		{
		}

		public void OnObjectSelect(Control frame, ManagedObjectContainer item)
		{
		}

		public void OnObjectCheckInTreeView(ManagedTreeView tree, ManagedTreeNode mnode)
		{
		}

		public ManagedTreeNode GetTreeList(PropertyModel property)
		{
			return null;
		}

		public void OnDropObject(Control frame, ManagedObjectContainer item, object droppedObj)
		{
		}

		public void UpdateDefaultTreeOnObjectChange(ManagedTreeNode targetTree, ManagedObjectEventArgs args)
		{
		}

		public ManagedObject GetManagedObjectCopy()
		{
			CcProps copy = new CcProps();
			// SortedList.Clone is shallow: the copy has its own key list but shares the ArrayList
			// values with the original.
			copy.ccList = (SortedList)ccList.Clone();
			return copy;
		}

		public bool CanDropData(IDataObject dragObject, ManagedTreeNode targetTreeNode)
		{
			return false;
		}
		#endregion

		public void AddCcProps(string name, ArrayList propList)
		{
		}
	}

	public class CustomControlInfo 
	{
	}
}
