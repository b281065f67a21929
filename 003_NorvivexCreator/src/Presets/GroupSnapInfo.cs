/*
 * Records each group's master fader level and mute so they can be restored later, and turns a
 * snapshot into a text form. GroupSnapInfoMap holds at most one GroupSnapInfo per Group. Flashback
 * writes the recorded values back to the owning group. PresetEventArgs carries a preset event type
 * plus old and new names to event handlers.
 */
using System;
using System.Collections;

using Norvivex.Creator.Groups;

namespace Norvivex.Creator.Presets {

    /// <summary>
    /// Keyed by Group, so adding a snapshot for a group that already has one replaces the earlier
    /// snapshot instead of throwing.
    /// </summary>
    internal class GroupSnapInfoMap {
        // public access
        public int Count {
            get { return groupSnapInfoMap.Count; }
        }

        public ICollection Keys {
            get { return groupSnapInfoMap.Keys; }
        }

        public ICollection Values {
            get { return groupSnapInfoMap.Values; }
        }

        public void AddGroupSnapInfo(Group group) {
            groupSnapInfoMap[group] = new GroupSnapInfo(group);
        }

        public void AddGroupSnapInfo(GroupSnapInfo groupSnapInfo) {
            groupSnapInfoMap[groupSnapInfo.OwnerGroup] = groupSnapInfo;
        }

        public void RemoveGroupSnapInfo(Group group) {
            groupSnapInfoMap.Remove(group);
        }

        public GroupSnapInfo GetGroupSnapInfo(Group group) {
            // A Hashtable lookup with a missing key yields null, so this returns null when the
            // group has no snapshot.
            return groupSnapInfoMap[group] as GroupSnapInfo;
        }

        public void Clear() {
            // The keys are copied first because removing entries while enumerating the Hashtable's
            // own Keys would invalidate the enumerator.
            ArrayList keys = new ArrayList(groupSnapInfoMap.Keys);
            foreach (Group group in keys) {
                RemoveGroupSnapInfo(group);
            }
        }

        private Hashtable groupSnapInfoMap = new Hashtable();
    }

    internal class GroupSnapInfo {

        private Group group;
        private double level = 0.0;
        private bool mute = false;

        // implementation
        public GroupSnapInfo(Group group) {
            // Level and mute are read once here; later changes to the group do not update this
            // snapshot unless the setters are used.
            this.group = group;
            level = group.Level;
            mute = group.Mute;
        }

        public Group OwnerGroup {
            get {
                return group;
            }
        }

        public double Level {
            get {
                return level;
            }
            set {
                level = value;
            }
        }

        public bool Mute {
            get {
                return mute;
            }
            set {
                mute = value;
            }
        }

        public void Flashback() {
            // With no owner group there is nothing to restore, so the call does nothing.
            if (OwnerGroup == null) {
                return;
            }

            OwnerGroup.SetMasterFaderLevel(Level, true);
            OwnerGroup.SetMasterFaderMute(Mute, true);
        }

        public string ToNetList() {
            // For Index 2, level -10 and mute on, the result is "{GROUP2={-10.0,O}}". The
            // invariant culture keeps the decimal point a dot whatever the machine's culture is.
            string s = "{GROUP" + group.Index + "={";
            s += level.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + ",";
            s += mute ? "O" : "F";
            s += "}}";
            return s;
        }
    }

    /// <summary>
    /// EventArgs that pass along PresetEventType info
    /// </summary>
    public class PresetEventArgs : EventArgs {

        // private data
        private PresetEventType type;
        private string newName;
        private string oldName;

        // implementation
        public PresetEventType Type {
            get {
                return type;
            }
        }

        public string NewName {
            get {
                return newName;
            }
            set {
                newName = value;
            }
        }

        public string OldName {
            get {
                return oldName;
            }
            set {
                oldName = value;
            }
        }

        // disable default ctor
        private PresetEventArgs() {}

        // public ctor
        public PresetEventArgs(PresetEventType eventType) {
            type = eventType;
        }
    }

}
