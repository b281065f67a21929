/*
 * Adapts a logic module node to the gain interface. It follows the owner's gainControl property to
 * its first remote owner node, then uses that node's local properties whose remote counterparts
 * are tagged level or mute. Each member resolves the node and the remote property again on every
 * call, so changes to gainControl are picked up without rebuilding the adapter; only Gain returns
 * the node captured by Create. HasLevel and HasMute are plain flags that start true.
 */
using System;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.General;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Util;

namespace Norvivex.Creator.Nodes.Devices.Views
{
    using Norvivex.Creator.Net;

    internal class LevelGainPropertyAdapter : GainPropertyAdapterBase
    {
        private readonly LogicModuleNode _gain;

        private LevelGainPropertyAdapter(Ccxd owner, LogicModuleNode gain) : base(owner)
        {
            _gain = gain;
        }

        protected override CreatorProperty GainProperty
        {
            get { return GetGainProperty(GetGain()); }
        }

        protected override CreatorProperty TryGetLevel(RemoteProperty x)
        {
            // Returns the node's property with the same name as x, but only when x's attributes
            // contain level. A remote property tagged only mute gives null here.
            return PropertyHelper.TryGetLocalProp(GetGain(), x, "level");
        }

        protected override CreatorProperty TryGetMute(RemoteProperty x)
        {
            return PropertyHelper.TryGetLocalProp(GetGain(), x, "mute");
        }

        private bool hasLevel = true;
        private bool hasMute = true;

        public static LevelGainPropertyAdapter Create(Ccxd owner, ICreatorObject obj)
        {
            var lmn = obj as LogicModuleNode;
            if (lmn != null)
                return new LevelGainPropertyAdapter(owner, lmn);
            return null;
        }

        public override IOwnable Gain
        {
            get { return _gain; }
        }

        public override T GetGainProp<T>(string attrName, T defaultValue)
        {
            // Finds the gainControl remote property tagged with attrName and reads the node's
            // property of the same name. defaultValue is returned when no node or no such remote
            // property is found.
            return PropertyHelper.GetProp(GetGain(), PropertyHelper.GetRemotePropertyLike(GetGainControlProperty(), attrName), defaultValue);
        }

        /// <summary>
        /// Returns true if the level gets set by this gain control.
        /// </summary>
        public override bool HasLevel
        {
            get
            {
                return hasLevel;
            }
            set
            {
                hasLevel = value;
            }
        }

        /// <summary>
        /// Returns true if the mute gets set by this gain control.
        /// </summary>
        public override bool HasMute
        {
            get
            {
                return hasMute;
            }
            set
            {
                hasMute = value;
            }
        }

        public override double LevelMaximum
        {
            get { return SerializeNetListHelper.GetVolumeMax(GetGainProperty(GetGain()), false); }
        }

        public override double LevelMinimum
        {
            get { return SerializeNetListHelper.GetVolumeMin(GetGainProperty(GetGain()), false); }
        }

        public override string MakeNetListLevel(CreatorProperty maximum, CreatorProperty minimum, CreatorProperty stepSize)
        {
            var gain = GetGain();
            var prop = PropertyHelper.TryGetLocalProp(gain, PropertyHelper.GetRemotePropertyLike(GetGainControlProperty(), "level"), "level");
            // When the node's owning DSP converts to an IO communication helper, the IO serializer
            // is used with the node seen as ISoIPAddressible; otherwise the plain level serializer
            // is used. prop is null when gainControl has no remote property tagged level.
            return ISoIPIOCommunicationHelper.Convert(gain.OwnerDSP) != null ?
                SerializeNetListHelper.SerializeNetListGainIo(gain as ISoIPAddressible, prop, maximum, minimum, stepSize) :
                SerializeNetListHelper.SerializeNetListGainLevel(gain, prop, maximum, minimum, stepSize);
        }

        public override string MakeNetListMute()
        {
            var gain = GetGain();
            var prop = PropertyHelper.TryGetLocalProp(gain, PropertyHelper.GetRemotePropertyLike(GetGainControlProperty(), "mute"), "mute");
            return ISoIPIOCommunicationHelper.Convert(gain.OwnerDSP) != null ?
                SerializeNetListHelper.SerializeNetListMuteIo(gain as ISoIPAddressible, prop) :
                SerializeNetListHelper.SerializeNetListMuteLevel(gain, prop);
        }

        public override void SetGainProp(string attrName, object value)
        {
            // Writes through the node using the remote property's name. Nothing happens when the
            // node or a matching remote property is missing.
            PropertyHelper.SetProp(GetGain(), PropertyHelper.GetRemotePropertyLike(GetGainControlProperty(), attrName), value);
        }

        public override bool UpdateVolumeLCD(TreeUpdater.UpdateVolumeLCDDelegate updater, bool displayMute, bool useOff, bool volumeValueChanges, out string volumeText, out string volumeValueText)
        {
            var prop = GetGainControlProperty();
            var muteProp = PropertyHelper.GetRemotePropertyLike(prop, "mute");
            var levelProp = PropertyHelper.GetRemotePropertyLike(prop, "level");
            // The remote properties, not the node's local ones, go to the updater, matched by
            // their mute and level attribute tags.
            return updater(prop, muteProp, levelProp, Technic.LEVEL_MIN_VALUE, displayMute, useOff, volumeValueChanges, true, out volumeText, out volumeValueText);
        }

        private LogicModuleNode GetGain()
        {
            // Takes the first remote owner object of the gainControl property. Gives null when
            // there is no gainControl property, no remote owner, or the first owner is not a
            // LogicModuleNode.
            return PropertyHelper.GetRemoteOwner<LogicModuleNode>(this.GetGainControlProperty());
        }

        private CreatorProperty GetGainProperty(LogicModuleNode gain)
        {
            return PropertyHelper.TryGetLocalProp(gain, PropertyHelper.GetRemotePropertyLike(GetGainControlProperty(), "level"), "level");
        }
    }
}
