using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Norvivex.Creator.Net;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.PanelObjects.Groups;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// A signal processing module that runs on a DSP device (its OwnerDSP): gain, EQ, dynamics,
    /// mixers, logic. It adds what modules share: enable and lock, level metering, group and
    /// parameter set membership, and the labels that linked audio routes carry.
    /// </summary>
    public class SPModuleNode : AbstractNode, ISoIPObject
    {
        public const string PROP_LOCK = "lock";

        public SPModuleNode()
        {
        }

        /// <summary>Whether the module processes; a disabled module is drawn greyed.</summary>
        public bool Enable { get; set; } = true;

        /// <summary>Whether the user locked the module's parameters.</summary>
        public bool Locked { get; set; }

        /// <summary>The last levels that the device reported for the module's meters, or null.</summary>
        public ModuleLevelInfo ModuleLevelInfo { get; set; }

        /// <summary>Whether a module that needs a measurement (calibration) has one.</summary>
        public virtual bool IsCalibrationDone
        {
            get { return true; }
        }

        public virtual string SoIPLabel
        {
            get { return (OwnerDSP != null ? OwnerDSP.LabelString + ":" : string.Empty) + LabelString; }
        }

        /// <summary>Whether the module may join the group (same kind of module as its members).</summary>
        public virtual bool CanAddToGroup(Group group)
        {
            return AllowAddToGroup && group != null;
        }

        /// <summary>The nodes whose labels follow this node's labels (label propagation).</summary>
        protected virtual List<AbstractNode> GetRelatedNodes_Labels(GraphDoc graphDoc)
        {
            return graphDoc != null ? graphDoc.GetNodes(GetType()).ToList() : new List<AbstractNode>();
        }

        /// <summary>Whether this module already has the label that another module of the same kind is getting.</summary>
        public bool CompatibleMatchingLabel(Norvivex.Creator.Properties.CreatorPropertyEventArgs args)
        {
            General.ICreatorObject other = args.Property != null ? args.Property.OwnerObject : null;
            return other != this && IsLabelCompatibleTypeTo(other) && args.NewValue as string == LabelString;
        }

        /// <summary>Colours of the head: the normal ones, or grey when the module is out of its chain.</summary>
        public virtual void SetColorScheme(bool enabled)
        {
            SetTitleBackgroundColor(enabled ? System.Drawing.Color.LightSteelBlue : System.Drawing.Color.LightGray);
            InvalidateViews();
        }

        /// <summary>Whether the parameter set items belong in the module's menu.</summary>
        protected virtual bool CanAddParamSetMenuItems(Gonzo gnz, NetworkNode mainESP)
        {
            return AllowAddToParameterSet && mainESP != null;
        }

        /// <summary>The copy and cut items of a module inside an amplifier (Gonzo).</summary>
        protected virtual void AddBasicCopyCutMenuItems(bool fromGraphView, ContextMenu contextMenu, Gonzo gnz)
        {
            AddClipboardMenuItems(fromGraphView, contextMenu);
        }

        /// <summary>Inside an amplifier the module's own items for it take the clipboard items' place.</summary>
        protected override void AddEditMenuItems(ContextMenu menu)
        {
            if (OwnerDSP is Gonzo gonzo)
                AddBasicCopyCutMenuItems(true, menu, gonzo);
            else
                base.AddEditMenuItems(menu);
        }

        /// <summary>A module that enters a drawing registers with its device, one that leaves it unregisters.</summary>
        protected override void OnLayerChanged(Northwoods.Go.GoLayer layer)
        {
            base.OnLayerChanged(layer);
            if (layer != null)
            {
                RegisterOwner();
            }
            else
            {
                UnregisterOwner();
            }
        }

        /// <summary>Registers the module with its owning device (for example as a routed source).</summary>
        protected virtual void RegisterOwner()
        {
        }

        protected virtual void UnregisterOwner()
        {
        }

        protected virtual void AddParamSetToSelfTrigger(ParameterSet paramSet, int indexSelf)
        {
        }

        protected virtual void RemoveParamSetFromSelfTrigger(ParameterSet paramSet, int indexSelf)
        {
        }
    }
}
