/*
 * Holds one panel object (a parameter set, group or timer) read from stored XML and writes it back
 * out as a named element with its property list. DeserializeFrom picks the subclass from the
 * node's class attribute. It then calls Deserialize for the identity attributes and
 * DeserializeAssign for the assignments, in that order; both are virtual, so a subclass can
 * replace either step. Properties and assignments sit in two ArrayLists behind add, remove and get
 * methods. Add skips an item the list already contains, and get returns a copied array.
 */
namespace Norvivex.Creator.FileConverters
{
    internal class PanelObjectInfo
    {
        #region メンバ変数

        /// <summary>
        /// Element name used by SerializeTo; Deserialize takes it from the class attribute.
        /// </summary>
        private string _classShortName = null;
        private int    _refID;
        private int    _index;
        private string _name           = null;
        /// <summary>
        /// Both lists keep insertion order. SerializeTo writes only the property list.
        /// </summary>
        private System.Collections.ArrayList _propertyInfoList     = new System.Collections.ArrayList();
        private System.Collections.ArrayList _assignPropertyInfoList = new System.Collections.ArrayList();

        #endregion

        #region コンストラクタ

        /// <summary>
        /// Leaves every field at its default; ParameterSetInfo's parameterless constructor reaches
        /// this one, and Deserialize fills the fields afterwards.
        /// </summary>
        protected PanelObjectInfo()
        {
        }

        /// <summary>
        /// Builds an object without XML. Only the Index property is added, so there is no label,
        /// Name stays null and RefID stays 0.
        /// </summary>
        protected PanelObjectInfo(string classShortName, int index)
        {
            this._classShortName = classShortName;
            this._index = index;

            this.AddPropertyInfoList(new PropertyInfo(Norvivex.Creator.PanelObjects.PanelObject.PROP_INDEX, this.Index.ToString(), -1));
        }

        #endregion

        #region I/O

        /// <summary>
        /// Returns null for a null node, a missing class attribute, or a class other than the three
        /// full names below. The comparison is exact and case-sensitive.
        /// </summary>
        public static PanelObjectInfo DeserializeFrom(System.Xml.XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return null;
            }
            if (xmlNode.Attributes["class"] == null)
            {
                return null;
            }

            PanelObjectInfo panelObjectInfo = null;
            string className = xmlNode.Attributes["class"].Value;
            if (className == "Norvivex.Creator.ParameterSets.ParameterSet")
            {
                panelObjectInfo = new ParameterSetInfo();
            }
            else if (className == "Norvivex.Creator.Groups.Group")
            {
                panelObjectInfo = new GroupInfo();
            }
            else if (className == "Norvivex.Creator.Timers.Timer")
            {
                panelObjectInfo = new TimerInfo();
            }
            if (panelObjectInfo == null)
            {
                return null;
            }

            // Identity is read first and assignments second. A subclass override of
            // DeserializeAssign replaces the reading of pm children below.
            panelObjectInfo.Deserialize(xmlNode);
            panelObjectInfo.DeserializeAssign(xmlNode);

            return panelObjectInfo;
        }

        protected virtual void Deserialize(System.Xml.XmlNode xmlNode)
        {
            // Takes the last dotted segment of the class name as the element name:
            // "Norvivex.Creator.Timers.Timer" gives "Timer".
            this.ClassShortName = System.IO.Path.GetExtension(xmlNode.Attributes["class"].Value);
            if (this.ClassShortName.StartsWith("."))
            {
                this.ClassShortName = this.ClassShortName.Remove(0, 1);
            }
            // refid, index and name must all be present, and refid and index must parse as
            // integers; otherwise this throws and DeserializeFrom returns nothing.
            this.RefID = int.Parse(xmlNode.Attributes["refid"].Value);
            this.Index = int.Parse(xmlNode.Attributes["index"].Value);
            this.Name = xmlNode.Attributes["name"].Value;

            // Name and Index are copied into the property list because SerializeTo writes only
            // that list.
            this.AddPropertyInfoList(new PropertyInfo(Norvivex.Creator.General.Global.PROP_COMMON_LABEL, this.Name, -1));
            this.AddPropertyInfoList(new PropertyInfo(Norvivex.Creator.PanelObjects.PanelObject.PROP_INDEX, this.Index.ToString(), -1));
        }

        protected virtual void DeserializeAssign(System.Xml.XmlNode xmlNode)
        {
            // Only direct children named pm count, and entries for which
            // AssignPropertyInfo.DeserializeFrom returns null are dropped.
            foreach (System.Xml.XmlNode node in xmlNode)
            {
                if (node.Name != "pm")
                {
                    continue;
                }
                AssignPropertyInfo assignPropertyInfo = AssignPropertyInfo.DeserializeFrom(node, null, null);
                if (assignPropertyInfo != null)
                {
                    this.AddAssignPropertyInfoList(assignPropertyInfo);
                }
            }
        }

        public void SerializeTo(System.Xml.XmlTextWriter writer)
        {
            // A Timer with Index 2 comes out as a Timer element with id="2" holding a Properties
            // element. RefID and the assignment list are not written by this method.
            writer.WriteStartElement(this.ClassShortName);
            writer.WriteAttributeString("id", this.Index.ToString());

            writer.WriteStartElement("Properties");
            foreach (PropertyInfo propertyInfo in this.GetPropertyInfoList())
            {
                propertyInfo.SerializeTo(writer);
            }
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        #endregion

        #region プロパティ

        public string ClassShortName 
        {
            get { return this._classShortName;  } 
            set { this._classShortName = value; }
        }

        public int RefID 
        {
            get { return this._refID;  } 
            set { this._refID = value; }
        }

		public int Index 
		{
			get { return this._index;  } 
            set { this._index = value; }
		}

        public string Name 
        {
            get { return this._name;  } 
            set { this._name = value; }
        }

        public PropertyInfo[] GetPropertyInfoList()
        {
            // ToArray copies the list, so callers can add to or remove from it while looping over
            // the returned array.
            return this._propertyInfoList.ToArray(typeof(PropertyInfo)) as PropertyInfo[];
        }

        public void AddPropertyInfoList(PropertyInfo propertyInfo)
        {
            // Contains compares with Equals; an item already present by that test is not added
            // again.
            if (this._propertyInfoList.Contains(propertyInfo) == false)
            {
                this._propertyInfoList.Add(propertyInfo);
            }
        }

        public void RemovePropertyInfoList(PropertyInfo propertyInfo)
        {
            // Removing an item that is not in the list does nothing.
            if (this._propertyInfoList.Contains(propertyInfo) == true)
            {
                this._propertyInfoList.Remove(propertyInfo);
            }
        }

        public AssignPropertyInfo[] GetAssignPropertyInfoList()
        {
            return this._assignPropertyInfoList.ToArray(typeof(AssignPropertyInfo)) as AssignPropertyInfo[];
        }

        public void AddAssignPropertyInfoList(AssignPropertyInfo assignPropertyInfo)
        {
            if (this._assignPropertyInfoList.Contains(assignPropertyInfo) == false)
            {
                this._assignPropertyInfoList.Add(assignPropertyInfo);
            }
        }

        public void RemoveAssignPropertyInfoList(AssignPropertyInfo assignPropertyInfo)
        {
            if (this._assignPropertyInfoList.Contains(assignPropertyInfo) == true)
            {
                this._assignPropertyInfoList.Remove(assignPropertyInfo);
            }
        }

        #endregion
    }
}
