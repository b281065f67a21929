/*
 * Holds a project's contact details and six free comments, read from and written to XML.
 * DeserializeFrom builds an instance from four child elements, one per contact role plus the
 * comments, and copies only the attributes present. SerializeTo writes the same data back as four
 * sibling elements. Emails and telephones are numbered by role: 1 for the business manager, 2 for
 * the engineer, 3 for the customer.
 */
namespace Norvivex.Creator.General.ProjectFile
{
    using System.Xml;

    internal class ProjectInfo
    {
        /// <summary>
        /// Every field starts as an empty string, so a role or attribute missing from the XML reads
        /// back as empty rather than null and is still written out as an empty attribute.
        /// </summary>
        private string _businessManager = "";
        private string _engineer = "";
        private string _customer = "";
        /// <summary>
        /// Email1 to Email3 belong to the business manager, engineer and customer in that order;
        /// the telephones follow the same numbering.
        /// </summary>
        private string _email1 = "";
        private string _email2 = "";
        private string _email3 = "";
        /// <summary>
        /// Address, fax and cell phone exist only for the customer role.
        /// </summary>
        private string _address = "";
        private string _telephone1 = "";
        private string _telephone2 = "";
        private string _telephone3 = "";
        private string _fax = "";
        private string _cellPhone = "";
        /// <summary>
        /// Comment1 to Comment6 come from the propertyext element when reading and go to the
        /// Comments element when writing.
        /// </summary>
        private string _comment1 = "";
        private string _comment2 = "";
        private string _comment3 = "";
        private string _comment4 = "";
        private string _comment5 = "";
        private string _comment6 = "";

        /// <summary>
        /// Private, so instances can only be created inside this class, here by DeserializeFrom.
        /// </summary>
        private ProjectInfo()
        {
        }

        /// <summary>
        /// Returns null for a null node; otherwise it returns an instance, even when none of the
        /// expected child elements exist. Each lookup takes the first child element with that
        /// exact, case-sensitive name.
        /// </summary>
        public static ProjectInfo DeserializeFrom(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return null;
            }
            ProjectInfo info = new ProjectInfo();
            // The element name is looked up as businessManeger; an element spelled any other way
            // is skipped, and the business manager fields stay empty.
            XmlNode node = xmlNode["businessManeger"];
            if (node != null)
            {
                if (node.Attributes["name"] != null)
                {
                    info.BusinessManager = node.Attributes["name"].Value;
                }
                if (node.Attributes["email"] != null)
                {
                    info.Email1 = node.Attributes["email"].Value;
                }
                if (node.Attributes["tel"] != null)
                {
                    info.Telephone1 = node.Attributes["tel"].Value;
                }
            }
            // Given only <engineer name="A" tel="1"/>, Engineer becomes "A", Telephone2 becomes
            // "1" and every other field stays empty; the same per-attribute check applies to all
            // four elements.
            node = xmlNode["engineer"];
            if (node != null)
            {
                if (node.Attributes["name"] != null)
                {
                    info.Engineer = node.Attributes["name"].Value;
                }
                if (node.Attributes["email"] != null)
                {
                    info.Email2 = node.Attributes["email"].Value;
                }
                if (node.Attributes["tel"] != null)
                {
                    info.Telephone2 = node.Attributes["tel"].Value;
                }
            }
            // The customer element carries six attributes, the most of any role; its cell phone
            // attribute is looked up in lowercase as cellphone.
            node = xmlNode["customer"];
            if (node != null)
            {
                if (node.Attributes["name"] != null)
                {
                    info.Customer = node.Attributes["name"].Value;
                }
                if (node.Attributes["email"] != null)
                {
                    info.Email3 = node.Attributes["email"].Value;
                }
                if (node.Attributes["address"] != null)
                {
                    info.Address = node.Attributes["address"].Value;
                }
                if (node.Attributes["tel"] != null)
                {
                    info.Telephone3 = node.Attributes["tel"].Value;
                }
                if (node.Attributes["fax"] != null)
                {
                    info.Fax = node.Attributes["fax"].Value;
                }
                if (node.Attributes["cellphone"] != null)
                {
                    info.CellPhone = node.Attributes["cellphone"].Value;
                }
            }
            // Comments are read from an element named propertyext, not from the Comments element
            // that SerializeTo writes.
            node = xmlNode["propertyext"];
            if (node != null)
            {
                if (node.Attributes["comment1"] != null)
                {
                    info.Comment1 = node.Attributes["comment1"].Value;
                }
                if (node.Attributes["comment2"] != null)
                {
                    info.Comment2 = node.Attributes["comment2"].Value;
                }
                if (node.Attributes["comment3"] != null)
                {
                    info.Comment3 = node.Attributes["comment3"].Value;
                }
                if (node.Attributes["comment4"] != null)
                {
                    info.Comment4 = node.Attributes["comment4"].Value;
                }
                if (node.Attributes["comment5"] != null)
                {
                    info.Comment5 = node.Attributes["comment5"].Value;
                }
                if (node.Attributes["comment6"] != null)
                {
                    info.Comment6 = node.Attributes["comment6"].Value;
                }
            }
            return info;
        }

        /// <summary>
        /// Writes four elements at the writer's current position with no enclosing element, so the
        /// caller must open the parent element first and close it afterwards. Every attribute is
        /// written in a fixed order, empty or not.
        /// </summary>
        public void SerializeTo(XmlTextWriter writer)
        {
            // Element and attribute names here differ in case from the ones DeserializeFrom looks
            // up (BusinessManeger vs businessManeger, Customer vs customer, cellPhone vs
            // cellphone). XML names are case-sensitive, so change both sides together.
            writer.WriteStartElement("BusinessManeger");
            writer.WriteAttributeString("name", this.BusinessManager);
            writer.WriteAttributeString("email", this.Email1);
            writer.WriteAttributeString("tel", this.Telephone1);
            writer.WriteEndElement();
            writer.WriteStartElement("Engineer");
            writer.WriteAttributeString("name", this.Engineer);
            writer.WriteAttributeString("email", this.Email2);
            writer.WriteAttributeString("tel", this.Telephone2);
            writer.WriteEndElement();
            writer.WriteStartElement("Customer");
            writer.WriteAttributeString("name", this.Customer);
            writer.WriteAttributeString("email", this.Email3);
            writer.WriteAttributeString("address", this.Address);
            writer.WriteAttributeString("tel", this.Telephone3);
            writer.WriteAttributeString("fax", this.Fax);
            writer.WriteAttributeString("cellPhone", this.CellPhone);
            writer.WriteEndElement();
            writer.WriteStartElement("Comments");
            writer.WriteAttributeString("comment1", this.Comment1);
            writer.WriteAttributeString("comment2", this.Comment2);
            writer.WriteAttributeString("comment3", this.Comment3);
            writer.WriteAttributeString("comment4", this.Comment4);
            writer.WriteAttributeString("comment5", this.Comment5);
            writer.WriteAttributeString("comment6", this.Comment6);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Plain get and set over the backing fields; no property validates or trims its value, and
        /// a null assigned here is stored as is.
        /// </summary>
        public string BusinessManager
        {
            get
            {
                return this._businessManager;
            }
            set
            {
                this._businessManager = value;
            }
        }

        public string Engineer
        {
            get
            {
                return this._engineer;
            }
            set
            {
                this._engineer = value;
            }
        }

        public string Customer
        {
            get
            {
                return this._customer;
            }
            set
            {
                this._customer = value;
            }
        }

        /// <summary>
        /// The business manager's email, read from and written to the email attribute of that
        /// role's element.
        /// </summary>
        public string Email1
        {
            get
            {
                return this._email1;
            }
            set
            {
                this._email1 = value;
            }
        }

        /// <summary>
        /// The engineer's email, paired with the engineer element.
        /// </summary>
        public string Email2
        {
            get
            {
                return this._email2;
            }
            set
            {
                this._email2 = value;
            }
        }

        /// <summary>
        /// The customer's email, paired with the customer element.
        /// </summary>
        public string Email3
        {
            get
            {
                return this._email3;
            }
            set
            {
                this._email3 = value;
            }
        }

        public string Address
        {
            get
            {
                return this._address;
            }
            set
            {
                this._address = value;
            }
        }

        /// <summary>
        /// The business manager's telephone, stored in the tel attribute.
        /// </summary>
        public string Telephone1
        {
            get
            {
                return this._telephone1;
            }
            set
            {
                this._telephone1 = value;
            }
        }

        /// <summary>
        /// The engineer's telephone, from the engineer element's tel attribute.
        /// </summary>
        public string Telephone2
        {
            get
            {
                return this._telephone2;
            }
            set
            {
                this._telephone2 = value;
            }
        }

        /// <summary>
        /// The customer's telephone, from the customer element's tel attribute.
        /// </summary>
        public string Telephone3
        {
            get
            {
                return this._telephone3;
            }
            set
            {
                this._telephone3 = value;
            }
        }

        public string Fax
        {
            get
            {
                return this._fax;
            }
            set
            {
                this._fax = value;
            }
        }

        /// <summary>
        /// Read from the cellphone attribute but written as cellPhone.
        /// </summary>
        public string CellPhone
        {
            get
            {
                return this._cellPhone;
            }
            set
            {
                this._cellPhone = value;
            }
        }

        /// <summary>
        /// Free-text comment; the six comment properties map one-to-one onto the comment1 to
        /// comment6 attributes.
        /// </summary>
        public string Comment1
        {
            get
            {
                return this._comment1;
            }
            set
            {
                this._comment1 = value;
            }
        }

        public string Comment2
        {
            get
            {
                return this._comment2;
            }
            set
            {
                this._comment2 = value;
            }
        }

        public string Comment3
        {
            get
            {
                return this._comment3;
            }
            set
            {
                this._comment3 = value;
            }
        }

        public string Comment4
        {
            get
            {
                return this._comment4;
            }
            set
            {
                this._comment4 = value;
            }
        }

        public string Comment5
        {
            get
            {
                return this._comment5;
            }
            set
            {
                this._comment5 = value;
            }
        }

        public string Comment6
        {
            get
            {
                return this._comment6;
            }
            set
            {
                this._comment6 = value;
            }
        }
    }
}
