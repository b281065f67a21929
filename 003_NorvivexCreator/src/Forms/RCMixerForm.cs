using System;
using System.Windows.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Forms
{
    /// <summary>
    /// The form of a room combining mixer: its shown properties, a row per property bound to the node (NodePropertyForm).
    /// </summary>
    public class RCMixerForm : NodePropertyForm
    {
        public RCMixerForm(RCMixer ownerNode)
            : base(ownerNode)
        {
            AddPropertyRows();
        }

        public RCMixer Node
        {
            get { return OwnerNode as RCMixer; }
        }

        /// <summary>A switch of the mixer was set elsewhere (a parameter copy or a project merge): its check box shows it.</summary>
        public void SetCheckFromOutSide(string propertyName, bool value)
        {
            CheckBox checkBox = FindControl(propertyName) as CheckBox;
            if (checkBox != null && checkBox.Checked != value)
                checkBox.Checked = value;
        }
    }
}
