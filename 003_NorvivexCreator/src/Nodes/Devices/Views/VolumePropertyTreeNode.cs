/*
 * Shows the volume limits of a level property as a tree entry with three fixed children for
 * maximum, minimum and step, and keeps their text current. The constructor picks the limits
 * source, fills the children once, then subscribes to the limits' UpdatedValues event so that
 * later changes rewrite the text. The handler drops its own subscription once the owning tree view
 * is disposed.
 */
using System;
using System.Globalization;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Tree;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.Nodes.Devices.Views
{
    /// <summary>
    /// Tree entry of the volume limits of a level: its maximum, minimum and step below it, kept
    /// up to date when the limits change. The limits are those of the given object, or of the
    /// level property itself.
    /// </summary>
    public class VolumePropertyTreeNode : CreatorTreeNode
    {
        private readonly IVolumeLimit limits;
        private readonly CreatorTreeNode maxNode = new CreatorTreeNode();
        private readonly CreatorTreeNode minNode = new CreatorTreeNode();
        private readonly CreatorTreeNode stepNode = new CreatorTreeNode();

        public VolumePropertyTreeNode(CreatorProperty levelProperty, IVolumeLimit volumeLimit)
            : base(levelProperty)
        {
            OwnerProperty = levelProperty;
            // A given volumeLimit wins; otherwise the level property's own limit is used if it
            // implements IVolumeLimit. With neither, the children stay without text and no event
            // is hooked.
            limits = volumeLimit ?? (levelProperty != null ? levelProperty.LimitProperty as IVolumeLimit : null);
            AllowDrag = false;
            AllowDrop = false;
            Deletable = false;
            Text = "Volume Limits";
            Nodes.Add(maxNode);
            Nodes.Add(minNode);
            Nodes.Add(stepNode);
            // Filled before subscribing, so the children show the current limits at once.
            UpdateValues();
            if (limits != null)
                limits.UpdatedValues += OnUpdatedValues;
        }

        public CreatorProperty OwnerProperty { get; private set; }

        /// <summary>Whether the owner hides the values scaled to the volume.</summary>
        private bool HideScaledValues
        {
            get
            {
                IEditableVolumeLimit editable = OwnerProperty != null ? OwnerProperty.OwnerObject as IEditableVolumeLimit : null;
                return editable != null && editable.HideScaledValues(OwnerProperty);
            }
        }

        private void OnUpdatedValues(object sender, VolumeLimitPropertyEventArgs args)
        {
            // A node not yet placed in a tree (TreeView null) still updates; only a disposed tree
            // ends the subscription, on the first event after disposal.
            if (TreeView != null && TreeView.IsDisposed)
            {
                limits.UpdatedValues -= OnUpdatedValues;
                return;
            }
            UpdateValues();
        }

        private void UpdateValues()
        {
            if (limits == null)
                return;
            maxNode.Text = "Max: " + Format(limits.Max);
            minNode.Text = "Min: " + Format(limits.Min);
            // The step value is left out only when the owner object implements
            // IEditableVolumeLimit and says so for this property.
            stepNode.Text = HideScaledValues ? "Step" : "Step: " + Format(limits.Step);
        }

        private static string Format(object value)
        {
            if (value == null)
                return string.Empty;
            IFormattable formattable = value as IFormattable;
            // Numbers get one decimal in invariant culture plus " dB", e.g. -6 gives "-6.0 dB";
            // other values use ToString, and null gives "Max: " with nothing after it.
            return formattable != null ? formattable.ToString("0.0", CultureInfo.InvariantCulture) + " dB" : value.ToString();
        }
    }
}
