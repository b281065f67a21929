/*
 * Links this GPI node to an AV decoder endpoint and keeps the two in step. The parent is found by
 * taking this node's label and removing " GPI". That lookup runs during sub-node initialization,
 * after loading, and on the first property change that still has no parent. Once the parent is
 * linked, this node follows the parent's label and trigger-state properties, pushes its own
 * trigger-state changes back to the parent, and removes itself when the parent is removed.
 * Property serialization and Open are both handed to the parent.
 */
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes
{
    public class AVDecoderGpi : Norvivex.Creator.Nodes.Logic.LogicModuleNode
    {

        AVDecoderEndpoint parentDecoder;



        protected override void InitializeSubNode()
        {
            base.InitializeSubNode();

            // double check on finding our parent device
            if(ParentDecoder == null && OwnerDSP != null)
            {
                // get the parent node based upon our label string - i.e. "My Nickname GPI" minus the GPI part
                Views.GraphView currView = this.OwnerDSP.View;
                // Replace removes every occurrence, so "Stage GPI" becomes "Stage".
                string parentLabelToFind = LabelString.Replace(" GPI", "");

                if(currView.GetNodeWithLabel(parentLabelToFind) is AVDecoderEndpoint)
                {
                    ParentDecoder = currView.GetNodeWithLabel(parentLabelToFind) as AVDecoderEndpoint;
                }
            }
        }


        protected override AbstractNode PropertySerializer {

            // Properties are serialized through the parent, so this returns null until a parent
            // has been found.
            get { return ParentDecoder; }
        }

        public override bool IsSoIPAddressable { get { return false; } }

        public AVDecoderEndpoint ParentDecoder
        {
            get { return parentDecoder; }
            set
            {
                parentDecoder = value;

                if (parentDecoder != null)
                {
                    // Each assignment of a non-null parent attaches these handlers to that parent.
                    parentDecoder.PropertyValueChanged += parentDecoder_PropertyValueChanged;
                    parentDecoder.LabelValueChanged += parentDecoder_LabelValueChanged;
                    parentDecoder.NodeRemoved += parentDecoder_NodeRemoved;

                    // The label is locked because it is derived from the parent's label.
                    CreatorProperty labelProp = GetProperty(PropTriggerLabel);
                    if (labelProp != null)
                        labelProp.ReadOnly = true;

                    GetStateFromParent();
                }
            }
        }



        private void GetStateFromParent()
        {
        }

        void parentDecoder_LabelValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            // Rebuilding the label keeps the label-minus-" GPI" lookup pointing at the same
            // parent.
            LabelString = ParentDecoder.LabelString + " GPI";
        }
        void parentDecoder_PropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            CreatorProperty thisProp;
            // Only parent properties whose names start with PropTriggerState, and which also exist
            // here under the same name, are copied. All other changes are ignored.
            if (args.Property.Name.StartsWith(PropTriggerState) && TryGetProperty(args.Property.Name, out thisProp))
            {
                thisProp.SetValue(args.Property.Value);
            }
        }

        public override void PostLoadSetup()
        {

            base.PostLoadSetup();

            // connect up w/ parent node since we've been loaded
            if (ParentDecoder == null && View != null)
            {
                string parentLabelToFind = LabelString.Replace(" GPI", "");
                var avDecoders = View.GetAbstractNodes<AVDecoderEndpoint>();
                foreach (AVDecoderEndpoint curDecoder in avDecoders)
                {
                    if (curDecoder.LabelString.Equals(parentLabelToFind))
                    {
                        ParentDecoder = curDecoder;
                        break;
                    }
                }

                // Without a match, the node stays unlinked and later property changes try the
                // lookup again.
                if (ParentDecoder == null)
                    System.Console.WriteLine("In AVDecoderGpi.PostLoadSetup - no decoder endpoint device matches label: " + parentLabelToFind);
            }

        }

        void parentDecoder_NodeRemoved(object sender, Views.GraphDocEventArgs args)
        {
            // The node removes itself only if the removed sender is its own parent and the
            // document still holds it.
            if (sender == ParentDecoder && Document != null && Document.Contains(this))
                Document.Remove(this);
        }

        public AVDecoderGpi()
        {
            AllowRename = false;
            Copyable = false;
            Deletable = true;
            OmitClipboardMenu = true;
            OmitPasteParametersMenu = true;
            OmitParamGroupTimerMenu = true;
        }
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);

            string parentLabelToFind;

            if (ParentDecoder == null && View != null)
            {
                parentLabelToFind = LabelString.Replace(" GPI", "");
                // The as cast gives null when the labelled node is not a decoder endpoint, which
                // leads to the early return below.
                ParentDecoder = View.GetNodeWithLabel(parentLabelToFind) as AVDecoderEndpoint;
            }

            // return if we can't find our parent
            if (ParentDecoder == null)
                return;

            CreatorProperty thisProp;
            // This mirrors the parent handler in the other direction, writing this node's
            // trigger-state value into the parent's property of the same name.
            if (args.Property.Name.StartsWith(PropTriggerState) && ParentDecoder.TryGetProperty(args.Property.Name, out thisProp))
            {
                thisProp.SetValue(args.Property.Value);
            }
        }


        public override void Open()
        {
            OpenMaster();
        }
        public void OpenMaster()
        {
            if (ParentDecoder != null)
                ParentDecoder.Open();
        }
        public void SetPortState(bool setOn)
        {
            // Only the first bottom port's indicator is set, so at least one bottom port must
            // exist.
            BottomPorts[0].IndicatorActive = setOn;
        }

    }
}
