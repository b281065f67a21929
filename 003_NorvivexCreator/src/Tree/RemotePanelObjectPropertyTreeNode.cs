/*
 * Shows one remote panel-object property as its tree text or name, plus its quoted value and
 * measure when a value is set. The node is colored by whether the property can link. It listens to
 * the property's RemoteValueChanged event to keep the text current, and drops that subscription on
 * the first notification after its tree view is gone.
 */
using Norvivex.Creator.General;
using Norvivex.Creator.Properties;
using IDE.Menus;
using System.Drawing;
using System.Windows.Forms;

namespace Norvivex.Creator.Tree
{
    public class RemotePanelObjectPropertyTreeNode : RemotePropertyTreeHelper
    {
        public RemotePanelObjectPropertyTreeNode(RemotePanelObjectProperty remotePanelObjectProperty)
            : base(remotePanelObjectProperty)
        {
            Text = CreateTreeText();
            AllowDrop = false;
            AllowDrag = false;
            Cleanable = false;
            // OwnerRemotePanelObjectProperty is an `as` cast of the base owner object, so a
            // different owner type gives null and the node gets neither a color nor a
            // subscription.
            if (OwnerRemotePanelObjectProperty != null)
            {
                ForeColor = OwnerRemotePanelObjectProperty.CanLink() ? Color.Chocolate : Color.BlueViolet;
                OwnerRemotePanelObjectProperty.RemoteValueChanged += OnPropertyChanged;
            }
        }

        protected override string CreateTreeText()
        {
            var text = "";
            if (OwnerRemotePanelObjectProperty == null)
            {
                return text;
            }

            if (OwnerRemotePanelObjectProperty.TreeText != null)
            {
                text += OwnerRemotePanelObjectProperty.TreeText;
            }
            else
            {
                text += OwnerRemotePanelObjectProperty.Name;
            }

            // Example: name "Gain", value string "3" and DisplayMeasure "dB" give Gain: "3 dB". A
            // null value leaves just Gain.
            if (OwnerRemotePanelObjectProperty.GetValue() != null)
            {
                text += ": \"" + OwnerRemotePanelObjectProperty.GetValueString();
                if (OwnerRemotePanelObjectProperty.DisplayMeasure != null)
                {
                    text += " " + OwnerRemotePanelObjectProperty.DisplayMeasure;
                }

                text += "\"";
            }

            return text;
        }

        private void OnPropertyChanged(object sender, RemotePanelObjectPropertyEventArgs args)
        {
            if (args == null || args.RemotePanelObjectProperty == null)
            {
                return;
            }

            // Detaching here lets the property stop calling a node whose tree view is gone. A node
            // that never receives another notification stays subscribed.
            if (TreeView == null || TreeView.IsDisposed)
            {
                args.RemotePanelObjectProperty.RemoteValueChanged -= OnPropertyChanged;
            }
            else
            {
                UpdateTreeText();
            }
        }

        public RemotePanelObjectProperty OwnerRemotePanelObjectProperty => OwnerObject as RemotePanelObjectProperty;
    }
}
