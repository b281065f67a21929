using System;
using System.Collections.Generic;
using Norvivex.Creator.General.ViewModels;
using Norvivex.Creator.Nodes.Endpoints.Views;
using Norvivex.Creator.Util;

namespace Norvivex.Creator.Nodes.Shared
{
    /// <summary>
    /// The view model of a module's window: it holds the module, shows the label of the device
    /// that the module runs on (OwnerDSP) and opens the module's help page.
    /// </summary>
    public class SpViewModel : BaseViewModel, IWindowedViewModel
    {
        private NetworkNode device;

        public SpViewModel(AbstractNode node)
        {
            Node = node;
            device = node != null ? node.OwnerDSP : null;
            if (device != null)
                device.LabelValueChanged += OnDeviceLabelValueChanged;
            if (node != null)
                node.PropertyValueChanged += OnNodePropertyValueChanged;
        }

        private Dictionary<string, NodePropertyValue> propertyDictionary;

        /// <summary>The node's properties by name, for the window's bindings.</summary>
        public Dictionary<string, NodePropertyValue> PropertyDictionary
        {
            get
            {
                if (propertyDictionary == null)
                {
                    propertyDictionary = new Dictionary<string, NodePropertyValue>();
                    if (Node != null)
                    {
                        foreach (Properties.CreatorProperty property in Node.Properties)
                            propertyDictionary[property.Name] = new NodePropertyValue(property);
                    }
                }
                return propertyDictionary;
            }
        }

        private void OnNodePropertyValueChanged(object sender, Properties.CreatorPropertyEventArgs args)
        {
            NodePropertyValue value;
            if (propertyDictionary != null && args != null && args.Property != null && propertyDictionary.TryGetValue(args.Property.Name, out value))
                value.Refresh();
        }

        /// <summary>Tells the bindings that every shown value (the meters) changed.</summary>
        public virtual void UpdateLevelMeters()
        {
            NotifyPropertyChanged(string.Empty);
        }

        /// <summary>Forgets the meter levels (the device went offline) and shows them empty.</summary>
        public virtual void ClearMetering()
        {
            SPModuleNode module = Node as SPModuleNode;
            if (module != null)
                module.ModuleLevelInfo = null;
            NotifyPropertyChanged(string.Empty);
        }

        /// <summary>The module that the window edits.</summary>
        public AbstractNode Node { get; private set; }

        public string DeviceLabelString
        {
            get { return device != null ? device.LabelString : string.Empty; }
        }

        public event EventHandler DeviceLabelStringChanged;

        public void ShowHelp()
        {
            string helpPage = Node != null ? Node.HelpPage : null;
            if (string.IsNullOrWhiteSpace(helpPage))
                return;
            HelpFileManager.ShowHelp(General.IDEForm.Instance, helpPage);
        }

        private void OnDeviceLabelValueChanged(object sender, Properties.CreatorPropertyEventArgs args)
        {
            NotifyPropertyChanged("DeviceLabelString");
            DeviceLabelStringChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
