using System.Collections;
using System.Xml;
using Northwoods.Go;
using Norvivex.Creator.General;
using Norvivex.Creator.View;
using System.Windows.Forms;

namespace Norvivex.Creator.Customs
{
	/// <summary>
	/// Summary description for CcProps.
	/// </summary>
	public class CcProps : ManagedObject
	{
		private SortedList ccList = new SortedList();
		/// <summary>
		/// Static and shared by all instances; used only as a factory for elements.
		/// </summary>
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
							// The element name is the list key plus ".ccprop", so a key must be a
							// valid XML name.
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
		#endregion

		public void AddCcProps(string name, ArrayList propList)
		{
		}
	}

	public class CustomControlInfo 
	{
	}
}
