/*
 * Adds the bypass properties of a parametric EQ node. Deserialize reads the comma-separated
 * bypassButtonStateBack attribute into _bypassBackup, and BeforeDeserializeProperties turns that
 * into a bypass-all flag plus one backup property per band.
 */
namespace Norvivex.Creator.FileConverters
{
    internal class ParametricEQNodeInfo : NodeInfo
    {
        /// <summary>
        /// Empty means no backup was stored; BeforeDeserializeProperties then fills it with "False"
        /// entries.
        /// </summary>
        private string[] _bypassBackup = new string[0];

        protected override void Deserialize(System.Xml.XmlNode xmlNode)
        {
            base.Deserialize(xmlNode);

            string strTemp = null;
            if (xmlNode.Attributes["bypassButtonStateBack"] != null)
            {
                strTemp = xmlNode.Attributes["bypassButtonStateBack"].Value;
                if (strTemp != null && strTemp.Length > 0)
                {
                    this._bypassBackup = strTemp.Split(',');
                }
            }
        }

        protected override void BeforeDeserializeProperties()
        {
            base.BeforeDeserializeProperties();

            // TypeNumber 0 or below gives 3, 1 gives 5, 2 gives 7, and 3 or more gives 9.
            int bypassNum = 3;
            if (this.TypeNumber > 0)
            {
                bypassNum = 5;
            }
            if (this.TypeNumber > 1)
            {
                bypassNum = 7;
            }
            if (this.TypeNumber > 2)
            {
                bypassNum = 9;
            }

            if (this._bypassBackup.Length == 0)
            {
                this.AddPropertyInfoList(new PropertyInfo(Nodes.ParametricEQ.PROP_BYPASS_ALL, false.ToString(), -1));
                this._bypassBackup = new string[bypassNum];
                for (int ii = 0; ii < bypassNum; ii++)
                {
                    this._bypassBackup[ii] = false.ToString();
                }
            }
            else
            {
                this.AddPropertyInfoList(new PropertyInfo(Nodes.ParametricEQ.PROP_BYPASS_ALL, true.ToString(), -1));
            }
            // Reads the first bypassNum backup entries, so a stored list shorter than that throws.
            // For TypeNumber 1 this adds PROP_BYPASS_BACKUP followed by 1 to 5.
            for (int ii = 1; ii <= bypassNum; ii++)
            {
                this.AddPropertyInfoList(new PropertyInfo(Nodes.ParametricEQ.PROP_BYPASS_BACKUP + ii, this._bypassBackup[ii - 1].ToString(), -1));
            }
        }
    }
}
