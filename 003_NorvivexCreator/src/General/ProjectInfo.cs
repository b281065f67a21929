/*
 * Holds a project's contact records for a business manager, an engineer and a customer, six
 * free-text comments and a password string, and moves them to and from XML through one Serialize
 * method. The serializer passed in picks the direction: a non-null Writer emits the child
 * elements, otherwise a non-null Reader fills the existing objects in place. EqualsEx compares two
 * instances by value, handing each contact and comment to its own EqualsEx. Every getter returns
 * the field's own object, so changes made through it alter this instance.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace Norvivex.Creator.General
{
	public class ProjectInfo
	{
		public Charge BusinessManeger
		{
			get{ return businessManeger; }
			set{ businessManeger = value; }
		}
		/// <summary>
		/// Engineer is stored in engineerStaff and serialized under the element name "engineer", so
		/// the property, field and XML names all differ.
		/// </summary>
		public Charge Engineer 
		{
			get{ return engineerStaff; }
			set{ engineerStaff = value; }
		}
		public Charge Customer
		{
			get{ return customer; }
			set{ customer = value; }
		}
		public PropertyExt PropertyComment1
		{
			get{ return propertycomment1; }
			set{ propertycomment1 = value; }
		}
		public PropertyExt PropertyComment2
		{
			get{ return propertycomment2; }
			set{ propertycomment2 = value; }
		}
		public PropertyExt PropertyComment3
		{
			get{ return propertycomment3; }
			set{ propertycomment3 = value; }
		}
		public PropertyExt PropertyComment4
		{
			get{ return propertycomment4; }
			set{ propertycomment4 = value; }
		}
		public PropertyExt PropertyComment5
		{
			get{ return propertycomment5; }
			set{ propertycomment5 = value; }
		}
		public PropertyExt PropertyComment6
		{
			get{ return propertycomment6; }
			set{ propertycomment6 = value; }
		}
		/// <summary>
		/// Passwd is written to and read from the "md5" attribute exactly as stored; nothing here
		/// transforms it in either direction.
		/// </summary>
		public string Passwd
		{
			get{ return passwd; }
			set{ passwd = value; }
		}

		/// <summary>
		/// The fields are set where they are declared, so a new instance already has contact and
		/// comment objects for Serialize to read into.
		/// </summary>
		public ProjectInfo()
		{
		}

		/// <summary>
		/// メンバー参照
		/// </summary>
		private Charge businessManeger = new Charge();
		/// <summary>
		/// メンバー参照
		/// </summary>
		private Charge engineerStaff = new Charge();
		/// <summary>
		/// メンバー参照
		/// </summary>
		private Charge customer = new Charge();
		/// <summary>
		/// メンバー参照
		/// </summary>
		private PropertyExt propertycomment1 = new PropertyExt();
		/// <summary>
		/// メンバー参照
		/// </summary>
		private PropertyExt propertycomment2 = new PropertyExt();
		/// <summary>
		/// メンバー参照
		/// </summary>
		private PropertyExt propertycomment3 = new PropertyExt();
		/// <summary>
		/// メンバー参照
		/// </summary>
		private PropertyExt propertycomment4 = new PropertyExt();
		/// <summary>
		/// メンバー参照
		/// </summary>
		private PropertyExt propertycomment5 = new PropertyExt();
		/// <summary>
		/// メンバー参照
		/// </summary>
		private PropertyExt propertycomment6 = new PropertyExt();
		/// <summary>
		/// メンバー参照
		/// </summary>
		private string passwd = SecretKeysHelper.ConvertPasswordToSecretKeys("");

		/// <summary>
		///　プロジェクト情報をシリアライズ
		/// </summary>
		public void Serialize(CreatorSerializer serializer)
		{
			// The writer branch wins when both Writer and Reader are set, and when neither is set
			// the call does nothing; the cast throws InvalidCastException if Writer is not an
			// XmlTextWriter.
			if(serializer.Writer!=null)
			{
				//------------------
				// Write
				//------------------
				XmlTextWriter	writer	= (XmlTextWriter)(serializer.Writer);
				// Only child elements are written here, with no enclosing projectInfo element, yet
				// the read branch stops on a projectInfo end tag, so the writer must already be
				// inside that element.
				writer.WriteStartElement("passwd");
				writer.WriteAttributeString("md5" ,passwd);
				writer.WriteEndElement();
				writer.WriteStartElement("businessManeger");
				writer.WriteAttributeString("name",businessManeger.Name);
				writer.WriteAttributeString("email",businessManeger.Email);
				writer.WriteAttributeString("tel",businessManeger.Tel);
				writer.WriteEndElement();
				writer.WriteStartElement("engineer");
				writer.WriteAttributeString("name",engineerStaff.Name);
				writer.WriteAttributeString("email",engineerStaff.Email);
				writer.WriteAttributeString("tel",engineerStaff.Tel);
				writer.WriteEndElement();
				writer.WriteStartElement("customer");
				writer.WriteAttributeString("name",customer.Name);
				writer.WriteAttributeString("email",customer.Email);
				writer.WriteAttributeString("tel",customer.Tel);
				// The customer carries three attributes (fax, cellphone, address) beyond the name,
				// email and tel written for the other two contacts.
				writer.WriteAttributeString("fax",customer.Fax);
				writer.WriteAttributeString("cellphone",customer.Cellphone);
				writer.WriteAttributeString("address",customer.Address);
				writer.WriteEndElement();
				// All six comments go as attributes of one propertyext element, comment1 to
				// comment6, rather than as one element each.
				writer.WriteStartElement("propertyext");
				writer.WriteAttributeString("comment1",propertycomment1.Comment);
				writer.WriteAttributeString("comment2",propertycomment2.Comment);
				writer.WriteAttributeString("comment3",propertycomment3.Comment);
				writer.WriteAttributeString("comment4",propertycomment4.Comment);
				writer.WriteAttributeString("comment5",propertycomment5.Comment);
				writer.WriteAttributeString("comment6",propertycomment6.Comment);
				writer.WriteEndElement();
			}
			else if(serializer.Reader!=null)
			{
				//------------------
				// Read
				//------------------
				XmlTextReader reader = (XmlTextReader)(serializer.Reader);

				// Reading consumes nodes until the first projectInfo end tag and returns with the
				// reader on it; if that tag never comes, it runs to the end of the document.
				while(reader.Read())
				{
					switch(reader.NodeType)
					{
						case XmlNodeType.Element:
							// Elements are matched by name alone, at any depth, and a repeated
							// element overwrites the values taken from an earlier one.
							if(reader.Name == "passwd")
							{
								// GetAttribute returns null for an absent attribute, so here and
								// below a missing attribute sets the field to null.
								passwd = reader.GetAttribute("md5");
							}
							
							// Values go into the existing Charge objects, so references handed out
							// earlier through the properties see the loaded data.
							if(reader.Name == "businessManeger")
							{
								businessManeger.Name = reader.GetAttribute("name");
								businessManeger.Email = reader.GetAttribute("email");
								businessManeger.Tel = reader.GetAttribute("tel");
							}
							
							if(reader.Name == "engineer")
							{
								engineerStaff.Name = reader.GetAttribute("name");
								engineerStaff.Email = reader.GetAttribute("email");
								engineerStaff.Tel = reader.GetAttribute("tel");
							}
							
							if(reader.Name == "customer")
							{
								customer.Name = reader.GetAttribute("name");
								customer.Email = reader.GetAttribute("email");
								customer.Tel = reader.GetAttribute("tel");
								customer.Fax = reader.GetAttribute("fax");
								customer.Cellphone = reader.GetAttribute("cellphone");
								customer.Address = reader.GetAttribute("address");
							}
							
							if(reader.Name == "propertyext")
							{
								propertycomment1.Comment = reader.GetAttribute("comment1");
								propertycomment2.Comment = reader.GetAttribute("comment2");
								propertycomment3.Comment = reader.GetAttribute("comment3");
								propertycomment4.Comment = reader.GetAttribute("comment4");
								propertycomment5.Comment = reader.GetAttribute("comment5");
								propertycomment6.Comment = reader.GetAttribute("comment6");
							}
							break;

						case XmlNodeType.EndElement:
							if(reader.Name == "projectInfo")
							{
								return;
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// プロジェクト情報の面倒な比較
		/// </summary>
		public bool EqualsEx (object obj)
		{
			// A null argument or any other type returns false before any field is compared.
			if(!(obj is ProjectInfo))
			{
				return false;
			}
			// ProjectInfo does not override Equals, so this shortcut is true only when obj is this
			// same instance.
			bool ret = this.Equals(obj);
			if(ret)
			{
				return true;
			}
			
			//-----------------------------------------------
			// プロジェクト情報の面倒な比較
			//-----------------------------------------------
			ProjectInfo		info = (ProjectInfo)obj;
			// Otherwise all contacts and comments must match through their own EqualsEx and the
			// password by ordinal string value; the && chain stops at the first mismatch.
			if(  this.BusinessManeger.EqualsEx(info.BusinessManeger)
				&& this.BusinessManeger.EqualsEx(info.BusinessManeger)
				&& this.Customer.EqualsEx(info.Customer)
				&& this.Engineer.EqualsEx(info.Engineer)
				&& this.PropertyComment1.EqualsEx(info.PropertyComment1)
				&& this.PropertyComment2.EqualsEx(info.PropertyComment2)
				&& this.PropertyComment3.EqualsEx(info.PropertyComment3)
				&& this.PropertyComment4.EqualsEx(info.PropertyComment4)
				&& this.PropertyComment5.EqualsEx(info.PropertyComment5)
				&& this.PropertyComment6.EqualsEx(info.PropertyComment6)
				&& this.Passwd==info.Passwd
				)
				return true;

			return false;
		}
	}
}
