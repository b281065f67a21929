/*
 * Keeps node labels unique within one composite node's view and passes module property changes on
 * to label propagation. The constructor links the view and the composite node and subscribes to
 * its port reindexing event. Each node's label and property handlers are attached when it enters
 * the document and detached when it leaves. A clashing rename gets a deferred prompt; after
 * reindexing, every node is rechecked at once, so per-rename checks are skipped while reindexing
 * runs.
 */
using System.Linq;
using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;
using Northwoods.Go;

namespace Norvivex.Creator.Views
{
    public abstract class CompositeView : GraphView
    {
        public NetworkNode CompositeNode { get; private set; }

        protected CompositeView(NetworkNode compositeNode)
        {
            CompositeNode = compositeNode;
            // The composite node is linked back to this view before the reindexing handler is
            // attached.
            CompositeNode.CompositeView = this;
            if (CompositeNode != null)
            {
                CompositeNode.PortReindexingCompleted += PortReindexingCompleted;
            }
        }

        protected override AbstractNode CreateAbstractNode(NodeInfo info)
        {
            // Nodes created through this view are built against its composite node.
            return AbstractNode.CreateInstance(info, CompositeNode);
        }

        public override TextNote CreateTextBlock()
        {
            return new TextNote(CompositeNode);
        }

        /// <inheritdoc />
        protected override void OnDocumentChanged(object sender, GoChangedEventArgs e)
        {
            base.OnDocumentChanged(sender, e);
            if (e == null || !(e.Object is AbstractNode))
            {
                return;
            }

            var node = (AbstractNode)e.Object;
            switch (e.Hint)
            {
                // Inserted nodes get both handlers; removal detaches the same pair so removed
                // nodes stop calling back into this view.
                case GoLayer.InsertedObject:
                    node.LabelValueChanging += NodeLabelChanging;
                    node.PropertyValueChanged += OnNodePropertyValueChanged;
                    break;
                case GoLayer.RemovedObject:
                    node.LabelValueChanging -= NodeLabelChanging;
                    node.PropertyValueChanged -= OnNodePropertyValueChanged;
                    break;
            }
        }

        private void NodeLabelChanging(object sender, TextChangingEventArgs e)
        {
            // Ignore label changes that are happening as a result of port reindexing.
            if (CompositeNode.ReindexingPorts)
            {
                return;
            }

            var node = sender as AbstractNode;
            // Only addressable nodes are checked for unique labels; other nodes may share a name.
            if (node == null || !node.IsSoIPAddressable)
            {
                return;
            }

            var newLabel = e.NewValue;

            if (CompositeNode.IsNodeLabelUnique(node, newLabel) == false)
            {
                // The clash is found while the label is still changing, so the prompt is posted to
                // run later rather than shown inside this handler.
                RequestNewLabel("Name already in use.  Please enter a unique name.", e.NewValue, e.OldValue, x => node.LabelString = x);
            }
        }

        private void OnNodePropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            var node = sender as SPModuleNode;
            if (node == null)
            {
                return;
            }

            // The label is validated before any propagation runs.
            node.ValidateNewLabel(args);

            var dsp = node.OwnerDSP as ESP;
            if (dsp == null)
            {
                return;
            }

            // Skipped while a propagation is running, so property changes made by the propagation
            // itself don't start another pass.
            if (dsp.LabelPropagationManager != null && dsp.LabelPropagationManager.IsPropagating == false)
            {
                var property = args.Property;
                dsp.LabelPropagationManager.DoLabelPropagation(property, args.OldValue);
            }
        }

        private void PortReindexingCompleted(object sender, System.EventArgs e)
        {
            var allAbstractNodes = CompositeNode.GetAbstractNodes<AbstractNode>(-1);
            foreach (var abstractNode in allAbstractNodes)
            {
                var labelText = abstractNode.LabelString;
                // Each new prompt starts from the name the user last entered. The node's label is
                // set only once, after that name is unique or the prompt is cancelled.
                while (CompositeNode.IsNodeLabelUnique(abstractNode, labelText) == false)
                {
                    if (RequestNewLabelFromUser("Name already in use.  Please enter a unique name.", labelText, out labelText) == false)
                    {
                        // Cancelling keeps the node's current label, so the assignment below
                        // leaves it as it was.
                        labelText = abstractNode.LabelString;
                        break;
                    }
                }
                abstractNode.LabelString = labelText;
            }
        }

        /// <summary>
        /// Requests a new label value from the user.
        /// </summary>
        /// <param name="message">Message to display</param>
        /// <param name="label">Label to display</param>
        /// <param name="newLabel">New label; this can be exactly the same as the passed in label.</param>
        /// <return>true if the user clicked OK; false if the user clicked Cancel</return>
        protected static bool RequestNewLabelFromUser(string message, string label, out string newLabel)
        {
            // Seeding the out value makes the dialog start from the given label and return it
            // unchanged unless the user edits it.
            newLabel = label;
            return PromptDialog.Prompt("Invalid Name", message, ref newLabel);
        }

        private void RequestNewLabel(string message, string newValue, string oldValue, System.Action<string> setAction)
        {
            // BeginInvoke queues the prompt to run after the current label change has returned.
            BeginInvoke(new System.Action(() =>
            {
                var returnLabel = newValue;
                // For example, renaming "Gain" to a clashing "Mixer": OK with "Mixer" unchanged
                // prompts again, entering "Mixer2" applies it and ends the loop, and Cancel
                // applies "Gain" and ends it.
                while (returnLabel == newValue)
                {
                    if (RequestNewLabelFromUser(message, newValue, out returnLabel) == false)
                    {
                        returnLabel = oldValue;
                    }

                    // Each pass applies the returned label, including a repeat of the rejected
                    // name before the next prompt.
                    setAction(returnLabel);
                }
            }));
        }
    }
}
