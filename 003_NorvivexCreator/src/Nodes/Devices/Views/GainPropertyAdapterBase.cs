/*
 * Adapts a gain control source, reached through the owner's gainControl node property, to one
 * interface for reading, setting and serializing level and mute. Subclasses supply how the level
 * and mute properties are found, the limits and the netlist text. This base handles change
 * tracking: AssignWatchers builds a level watcher and a mute watcher over the owner's properties
 * and forwards their changes as LevelChanged and MuteChanged. Call AssignWatchers before relying
 * on those events, and ReleaseWatchers to detach them.
 */
using Norvivex.Creator.Properties;
using System;
using System.Collections.Generic;
using Norvivex.Creator.Util;
using Norvivex.Creator.Nodes.Logic;

namespace Norvivex.Creator.Nodes.Devices.Views
{
    using Norvivex.Creator.Net;
    using Norvivex.Creator.PanelObjects;
    using Norvivex.Creator.PanelObjects.Groups;

    internal abstract class GainPropertyAdapterBase
    {
        /// <summary>
        /// Holds the watchers created by AssignWatchers until ReleaseWatchers disposes them.
        /// Calling AssignWatchers again adds another pair to this list rather than replacing the
        /// existing one.
        /// </summary>
        private readonly List<PropertyRemoteValueWatcher> _watchers = new List<PropertyRemoteValueWatcher>();

        public GainPropertyAdapterBase(Ccxd owner)
        {
            Owner = owner;
        }

        protected Ccxd Owner { get; private set; }

        protected abstract CreatorProperty GainProperty { get; }

        /// <summary>
        /// Does nothing when the owner has no NodeProperty named gainControl. Otherwise the level
        /// watcher gets levelProperty and resolves through TryGetLevel, while the mute watcher gets
        /// null and resolves through TryGetMute.
        /// </summary>
        public void AssignWatchers(RemoteProperty levelProperty)
        {
            var prop = GetGainControlProperty();
            if (prop != null)
            {
                var watcher = new PropertyRemoteValueWatcher(Owner.Properties, prop, this.TryGetLevel, levelProperty);
                watcher.ValueChanged += this.OnLevelPropertyChanged;
                _watchers.Add(watcher);

                watcher = new PropertyRemoteValueWatcher(Owner.Properties, prop, this.TryGetMute, null);
                watcher.ValueChanged += this.OnMutePropertyChanged;
                _watchers.Add(watcher);
            }
        }

        protected abstract CreatorProperty TryGetLevel(RemoteProperty x);

        protected abstract CreatorProperty TryGetMute(RemoteProperty x);

        public abstract IOwnable Gain { get; }

        public abstract T GetGainProp<T>(string attrName, T defaultValue);

        /// <summary>
        /// Returns true if the level gets set by this gain control.
        /// </summary>
        public abstract bool HasLevel { get; set; }

        /// <summary>
        /// Returns true if the mute gets set by this gain control.
        /// </summary>
        public abstract bool HasMute { get; set; }

        /// <summary>
        /// Returns the level maximum of this gain control, adjusted for 
        /// soft/hard.
        /// </summary>
        public abstract double LevelMaximum { get; }

        /// <summary>
        /// Returns the level minimum of this gain control, adjusted for
        /// soft/hard.
        /// </summary>
        public abstract double LevelMinimum { get; }

        public void IfGainLimit(Action<VolumeLimitProperty> action)
        {
            // Runs the action only when a gain property exists and its limit is a
            // VolumeLimitProperty; in every other case the call silently does nothing.
            VolumeLimitProperty prop = GainProperty == null ? null : GainProperty.LimitProperty as VolumeLimitProperty;
            if (prop == null)
                return;

            action(prop);
        }

        public event EventHandler LevelChanged;

        public abstract string MakeNetListLevel(Properties.CreatorProperty maximum, Properties.CreatorProperty minimum, Properties.CreatorProperty stepSize);

        public abstract string MakeNetListMute();

        public event EventHandler MuteChanged;

        /// <summary>
        /// Unassigns any watchers in force.
        /// </summary>
        public void ReleaseWatchers()
        {
            foreach (var watcher in _watchers)
                watcher.Dispose();
            // Clearing after disposing keeps a later ReleaseWatchers from disposing the same
            // watchers a second time.
            _watchers.Clear();
        }

        public abstract void SetGainProp(string attrName, object value);

        private void OnLevelPropertyChanged(object sender, EventArgs args)
        {
            // Re-raised with the adapter as sender and empty args, so listeners cannot tell which
            // watcher fired.
            if (LevelChanged != null)
                LevelChanged(this, EventArgs.Empty);
        }

        private void OnMutePropertyChanged(object sender, EventArgs args)
        {
            if (MuteChanged != null)
                MuteChanged(this, EventArgs.Empty);
        }

        protected NodeProperty GetGainControlProperty()
        {
            return Owner.GetProperty("gainControl") as NodeProperty;
        }

        public abstract bool UpdateVolumeLCD(TreeUpdater.UpdateVolumeLCDDelegate updater, bool displayMute, bool useOff, bool volumeValueChanges, out string volumeText, out string volumeValueText);
    }
}
