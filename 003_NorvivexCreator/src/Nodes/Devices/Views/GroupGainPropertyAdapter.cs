/*
 * Adapts a panel Group to the gain interface, reading level and mute from the group's own level
 * and mute properties. Which of the two it drives follows from the group's grouping type. Create
 * is the only way in and yields null for anything that is not a Group. Netlist text and the volume
 * LCD update are delegated to shared helpers, which receive the group's properties.
 */
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.Util;
using Norvivex.Creator.General;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes.Devices.Views
{
    using Norvivex.Creator.Net;
    using Norvivex.Creator.PanelObjects;
    using Norvivex.Creator.PanelObjects.Groups;

    internal class GroupGainPropertyAdapter : GainPropertyAdapterBase
    {
        private readonly Group _group;

        private GroupGainPropertyAdapter(Ccxd owner, Group group) : base(owner)
        {
            _group = group;
        }

        public override bool HasLevel
        {
            // Fader and Both groups drive the level, and Mute and Both groups drive the mute. The
            // setter ignores the value, so these always follow GroupingType.
            get { return _group.GroupingType == Group.GroupType.Both || _group.GroupingType == Group.GroupType.Fader; }
            set { }
        }

        public override bool HasMute
        {
            get { return _group.GroupingType == Group.GroupType.Both || _group.GroupingType == Group.GroupType.Mute; }
            set { }
        }

        protected override CreatorProperty GainProperty
        {
            get { return _group == null ? null : _group.GetProperty("level"); }
        }

        /// <summary>
        /// The remote property is not consulted: the group's level property is returned whatever x
        /// is.
        /// </summary>
        protected override CreatorProperty TryGetLevel(RemoteProperty x)
        {
            return GainProperty;
        }

        protected override CreatorProperty TryGetMute(RemoteProperty x)
        {
            return _group == null ? null : _group.GetProperty("mute");
        }

        public static GroupGainPropertyAdapter Create(Ccxd owner, ICreatorObject obj)
        {
            var grp = obj as Group;
            if (grp != null)
                return new GroupGainPropertyAdapter(owner, grp);
            return null;
        }

        public override IOwnable Gain
        {
            get { return _group; }
        }

        public override T GetGainProp<T>(string attrName, T defaultValue)
        {
            var prop = _group.GetProperty(attrName);

            // A missing property yields defaultValue. An existing one is cast straight to T, which
            // throws if its value is not a T.
            return prop == null ? defaultValue : (T)prop.Value;
        }

        public override double LevelMaximum
        {
            get { return _group.GetDeviceMaxLevel(); }
        }

        public override double LevelMinimum
        {
            get { return SerializeNetListHelper.GetVolumeMin(GainProperty, false); }
        }

        public override string MakeNetListLevel(CreatorProperty maximum, CreatorProperty minimum, CreatorProperty stepSize)
        {
            return SerializeNetListHelper.SerializeNetListGainGroup(_group, _group.GetProperty("level"), HasLevel, maximum, minimum, stepSize);
        }

        public override string MakeNetListMute()
        {
            return SerializeNetListHelper.SerializeNetListMuteGroup(_group, _group.GetProperty("mute"), HasMute);
        }

        public override void SetGainProp(string attrName, object value)
        {
            var prop = _group.GetProperty(attrName);
            // Unknown attribute names are ignored rather than reported.
            if (prop == null)
                return;

            prop.SetValue(value);
        }

        public override bool UpdateVolumeLCD(TreeUpdater.UpdateVolumeLCDDelegate updater, bool displayMute, bool useOff, bool volumeValueChanges, out string volumeText, out string volumeValueText)
        {
            var prop = GetGainControlProperty();
            var levelProp = _group.GetProperty("level");
            var muteProp = _group.GetProperty("mute");
            // Unlike the logic-node adapter, this passes the group's own local mute and level
            // properties, along with the fixed minimum level constant.
            return updater(prop, muteProp, levelProp, Technic.LEVEL_MIN_VALUE, displayMute, useOff, volumeValueChanges, true, out volumeText, out volumeValueText);
        }
    }
}
