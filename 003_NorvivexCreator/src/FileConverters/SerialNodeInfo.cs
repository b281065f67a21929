/*
 * Carries a serial node's port index and writes it as a portIndex attribute after the base node
 * attributes.
 */
namespace Norvivex.Creator.FileConverters
{
    internal class SerialNodeInfo : NodeInfo
    {
        #region メンバ変数

        /// <summary>
        /// Nothing in this class sets it, so it is written as 0 unless a caller assigns PortIndex.
        /// </summary>
        private int _portIndex = 0;

        #endregion

        #region I/O

        protected override void SerializeNodeAttributes(System.Xml.XmlTextWriter writer)
        {
            base.SerializeNodeAttributes(writer);

            writer.WriteAttributeString("portIndex", this.PortIndex.ToString());
        }

        #endregion

        #region プロパティ

        public int PortIndex
        {
            get { return this._portIndex;   }
            set { this._portIndex = value;  }
        }

        #endregion
    }
}
