/*
 * Builds a two-level tree of the outputs on an owner DSP that are still free to connect, for the
 * configuration dialogs of modules such as DynamicEQ and SmartBass. InitializeOutputCollection
 * creates a new collection and adds group items in a fixed order: one per output stream, one
 * shared analog group when the DSP IsRedline, one per ESP link transmitter and one per Dante
 * transmitter. Groups show no check box. Their children are the unlinked left ports, each of which
 * carries a check box and the port. The dialogs then query IsAnOutputSelected and
 * AvailableOutputCount, which walk the same tree.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Norvivex.Creator.General;
using System.Collections.Generic;
using Norvivex.Creator.Nodes.Endpoints.ViewModels;
using Norvivex.Creator.Nodes.Shared;

namespace Norvivex.Creator.Nodes.SPModules.ViewModels
{
    public class OutputsViewModel
    {
        /// <summary>
        /// The dialogs replace {0} with the module name, for example "SmartBass", and it appears
        /// several times in the text.
        /// </summary>
        public const string OutputsToolTip = "The {0} output must be connected directly to an output block.\nThe available, unused outputs are shown here. If you check one of the\noutputs a connection will be added when this dialog is closed.\n\nNOTE: Do not make or allow changes to the output block after {0}\ncalibration is performed. If gain adjustment is needed, add gain blocks\nto the left of the {0} block.";
        
       public ObservableCollection<OutputItem> OutputCollection { get; private set; }

        private ESP OwnerDsp { get; set; }

        public OutputsViewModel(ESP ownerDsp)
        {
            OwnerDsp = ownerDsp;
            InitializeOutputCollection();
        }

        public void InitializeOutputCollection()
        {
            // Every call makes a fresh collection, so anyone holding the previous one no longer
            // sees changes.
            OutputCollection = new ObservableCollection<OutputItem>();
            AddOutputStreamItems();
            if (OwnerDsp.IsRedline()) AddOutputItems();
            AddEspLinkItems();
            AddDanteOutputItems();
        }

        private void AddOutputItems()
        {
            // One analog group covers all Output nodes of this DSP. Each node contributes at most
            // its first left port, labelled with the node's label.
            List<Output> outputs = IDEForm.Instance.GetAbstractNodes<Output>(-1).Where(x => x.OwnerDSP == this.OwnerDsp).ToList();
            // The group is added whenever such nodes exist, even if every port is already linked
            // and the group ends up with no children.
            if (outputs.Count > 0)
            {
                OutputItem analogItem = new OutputItem()
                { Name = "Analog Outputs", ShowCheckBox = false };
                foreach (var spOutput in outputs)
                {
                    NodePort[] ports = spOutput.GetLeftPorts();
                    if (ports.Length > 0)
                        AddOutputChildItem(analogItem, ports[0], spOutput.LabelString);
                }

                OutputCollection.Add(analogItem);
            }
        }

        private void AddDanteOutputItems()
        {
            // Unlike analog outputs, each Dante transmitter gets its own group, and every free
            // left port becomes a child named by its port label. The stream and ESP link builders
            // below follow the same pattern.
            List<DanteTx> danteOutputs = IDEForm.Instance.GetAbstractNodes<DanteTx>(-1).Where(x => x.OwnerDSP == this.OwnerDsp).ToList();
            if (danteOutputs.Count > 0)
            {
                foreach (var danteOutput in danteOutputs)
                {
                    OutputItem danteItem = new OutputItem()
                    { Name = danteOutput.LabelString, ShowCheckBox = false };
                    foreach (var port in danteOutput.GetLeftPorts())
                    {
                        AddOutputChildItem(danteItem, port, port.Label.Text);
                    }

                    OutputCollection.Add(danteItem);
                }
            }
        }

        private void AddOutputStreamItems()
        {
            List<OutputStream> StreamOutputs = IDEForm.Instance.GetAbstractNodes<OutputStream>(-1).Where(x => x.OwnerDSP == this.OwnerDsp).ToList();
            if (StreamOutputs.Count > 0)
            {
                foreach (var outputStream in StreamOutputs)
                {
                    OutputItem streamItem = new OutputItem()
                    { Name = outputStream.LabelString, ShowCheckBox = false };
                    foreach (var port in outputStream.GetLeftPorts())
                    {
                        AddOutputChildItem(streamItem, port, port.Label.Text);
                    }

                    OutputCollection.Add(streamItem);
                }
            }
        }

        private void AddEspLinkItems()
        {
            List<ESPLinkTx> ESPLinkOutputs = IDEForm.Instance.GetAbstractNodes<ESPLinkTx>(-1).Where(x => x.OwnerDSP == this.OwnerDsp).ToList();
            if (ESPLinkOutputs.Count > 0)
            {
                foreach (var ESPLinkOutput in ESPLinkOutputs)
                {
                    OutputItem ESPLinkItem = new OutputItem()
                    { Name = ESPLinkOutput.LabelString, ShowCheckBox = false };
                    foreach (var port in ESPLinkOutput.GetLeftPorts())
                    {
                        AddOutputChildItem(ESPLinkItem, port, port.Label.Text);
                    }

                    OutputCollection.Add(ESPLinkItem);
                }
            }
        }

        private void AddOutputChildItem(OutputItem parent, NodePort port, string label)
        {
            if (parent == null || port == null) return;
            // Ports that already have a link are left out, so only unconnected ports can be
            // ticked.
            if (port.LinksCount == 0)
            {
                parent.Children.Add(new OutputItem()
                {
                    Name = label,
                    ShowCheckBox = true,
                    Port = port
                });
            }
        }

        /// <summary>
        /// A depth-first search that stops at the first checked item at any level. Group items are
        /// tested too, even though they show no check box.
        /// </summary>
        private bool CheckOutputSelection(ObservableCollection<OutputItem> outputs)
        {
            foreach (var output in outputs)
            {
                if (output.IsChecked) return true;
                if (output.Children.Count > 0)
                {
                    if (CheckOutputSelection(output.Children)) return true;
                }
            }

            return false;
        }

        public bool IsAnOutputSelected
        {
            get { return CheckOutputSelection(OutputCollection); }
        }

        /// <summary>
        /// Counts the items with a check box across the whole tree. For example, two Dante groups
        /// with three and one free ports give 4.
        /// </summary>
        public int AvailableOutputCount
        {
            get
            {
                int count = 0;
                foreach (var output in OutputCollection)
                {
                    CountCheckableItems(output, ref count);
                }
                return count;
            }
        }
        private void CountCheckableItems(OutputItem item, ref int count)
        {
            if (item.ShowCheckBox)
            {
                ++count;
            }
            foreach (var child in item.Children)
            {
                CountCheckableItems(child, ref count);
            }
        }
    }

    /// <summary>
    /// A node in the output tree. Groups leave ShowCheckBox false and Port null, while leaves set
    /// both. Children starts empty, so the tree walks need no null check.
    /// </summary>
    public class OutputItem : CheckableItem
    {
        public OutputItem()    
        {
            Children = new ObservableCollection<OutputItem>();
        }

        public bool ShowCheckBox { get; set; }

        public NodePort Port { get; set; }

        public ObservableCollection<OutputItem> Children { get; set; }
    }
}
