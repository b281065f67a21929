/*
 * Serial logic nodes count their numbered control properties once, build a list of snapshot
 * property names from that count, and capture the starting values as the default snapshot when the
 * subnode is initialized. Snapshots are kept in memory as named dictionaries of property values,
 * and they can be stored, recalled, listed and deleted. The same name list drives XML settings
 * output and reset. Loading settings reads Property elements, maps input/output names to their
 * counterpart when needed, writes the values through snapshot-linked remote properties and flushes
 * them back. A per-load PsetUpdateChoice asks the user at most once whether parameter set
 * references may be updated.
 */
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.Nodes.Shared;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using Norvivex.Creator.PanelObjects.Groups;
using Norvivex.Creator.Properties;
using System.Windows;

namespace Norvivex.Creator.Nodes
{
    public abstract class SerialNode : LogicModuleNode
    {
        public const int MaxLengthAscii = 32;
        public static readonly int MaxLengthHex = 64;
        // The names the older Redline serial forms use.
        public const int MAX_LENGTH_ASCII = MaxLengthAscii;
        public static readonly int MAX_LENGTH_HEX = MaxLengthHex;
        /// <summary>
        /// Paint draws a white ring on this 6x6 rectangle, then a coloured dot on a 4x4 rectangle
        /// inset by one pixel.
        /// </summary>
        public static readonly SizeF LedSize = new SizeF(6, 6);

        /// <summary>
        /// Filled by InitSnapshots and null until then. StoreSnapshot, SerializeSettings and
        /// ResetProperties iterate it, so InitSnapshots must run before they are called.
        /// </summary>
        protected List<string> snapshotPropNames;

        /// <summary>
        /// Latch for the lazy DisplayIndicator computation; a subclass can clear it to force the
        /// value to be read again.
        /// </summary>
        protected bool DisplayIndicatorSet;
        private bool displayIndicator;

        protected abstract PointF GetLedLocation();
        protected abstract string ControlCountBasisProperty { get; }

        /// <summary>
        /// -1 means the controls have not been counted yet; ControlCount fills this on its first
        /// read.
        /// </summary>
        private int _deviceControlCount = -1;

        /// <summary>
        /// Serial nodes start on port 0, cannot be deleted or copied, are not added to timers and
        /// have no tree form.
        /// </summary>
        protected SerialNode()
        {
            PortIndex = 0;
            AllowAddToTimer = false;
            this.Deletable = false;
            this.Copyable = false;

            this.SupportsTreeForm = false;
        }

        /// <summary>
        /// Counts the properties whose name is the base followed only by digits. With base
        /// "output", "output1" and "output32" count but "outputOff1" does not, because "Off1" is
        /// not all digits. A bare "output" also counts, since All is true on an empty suffix.
        /// </summary>
        protected int CountProperty(string propBase)
        {
            int baseLen = propBase.Length;
            return this.Properties
                .Where(x => x.Name.StartsWith(propBase) && x.Name.Substring(baseLen).All(y => Char.IsDigit(y)))
                .Count();
        }

        /// <summary>
        /// InitSnapshots sizes its name list from ControlCount, which counts existing properties,
        /// so it runs after base initialization. The default snapshot then records the values
        /// present at this point.
        /// </summary>
        protected override void InitializeSubNode()
        {
            base.InitializeSubNode();
            InitSnapshots();
            StoreSnapshot(DefaultSnapshotName);
        }


        public override AbstractNode CreateCopyNode()
        {
            // Yields null when the base copy is not a SerialNode.
            SerialNode node = base.CreateCopyNode() as SerialNode;
            if (node != null)
            {
                node.PortIndex = this.PortIndex;
                return node;
            }
            return null;
        }

        public bool DisplayIndicator
        {
            get
            {
                // Computed on the first read only. If OwnerDSP is null at that moment, the result
                // stays false until DisplayIndicatorSet is cleared.
                if (!DisplayIndicatorSet)
                {
                    // only need to set DisplayIndicator if Expansion card is installed in P2 card slot
                    if (OwnerDSP != null)
                    {
                        displayIndicator = ExpansionCardFactory.Instance.SupportsGPSerialRelocation(OwnerDSP);
                    }
                    DisplayIndicatorSet = true;
                }

                return displayIndicator;
            }
        }

        public int PortIndex
        {
            get;
            set;
        }

        /// <summary>
        /// Draws a 6x6px ellipse indicator next to the node.
        /// </summary>
        public override void Paint(Graphics g, Northwoods.Go.GoView view)
        {
            base.Paint(g, view);

            if (DisplayIndicator)
            {
                PointF pt = GetLedLocation();
                Pen backgroundPen = new Pen(Color.White, 8);
                g.DrawEllipse(backgroundPen, new RectangleF(pt, LedSize));

                // The inner dot uses the node's LevelColor over the wider white ring, so it stays
                // visible on any background.
                Pen p = new Pen(LevelColor, 6);
                SizeF sz = new SizeF(LedSize.Width - 2, LedSize.Height - 2);
                pt = new PointF(pt.X + 1, pt.Y + 1);
                g.DrawEllipse(p, new RectangleF(pt, sz));
            }
        }

        /// <summary>The number of controls of the device (ControlCount), as the older forms ask for it.</summary>
        public int DeviceControlCount()
        {
            return ControlCount;
        }

        /// <summary>
        /// Cached after the first read, so properties added later do not change the count.
        /// </summary>
        public int ControlCount
        {
            get
            {
                if (-1 == _deviceControlCount)
                {
                    _deviceControlCount = CountProperty(this.ControlCountBasisProperty);
                }
                return _deviceControlCount;
            }
        }

        /// <summary>
        /// Base name of the "on" string properties; subclasses override it and GetPropOffName to
        /// change the names InitSnapshots builds.
        /// </summary>
        protected virtual string GetPropOnName()
        {
            return "output";
        }

        protected virtual string GetPropOffName()
        {
            return "outputOff";
        }

        /// <summary>
        /// Adds three names per control: trigger label, on string and off string, each with the
        /// 1-based control number appended. Two controls therefore give six names.
        /// </summary>
        protected virtual void InitSnapshots()
        {
            this.snapshotPropNames = new List<string>();
            for (var i = 1; i <= this.ControlCount; i++)
            {
                this.snapshotPropNames.Add(PropTriggerLabel + i);
                this.snapshotPropNames.Add(this.GetPropOnName() + i);
                this.snapshotPropNames.Add(this.GetPropOffName() + i);
            }
        }

        /// <summary>
        /// Writes an element named after the runtime type with a typeNumber attribute. It then
        /// writes one Property child per snapshot name that resolves to a property; names with no
        /// property are skipped.
        /// </summary>
        public virtual void SerializeSettings(XmlTextWriter writer)
        {
            writer.WriteStartElement(this.GetType().Name);
            writer.WriteAttributeString("typeNumber", TypeNumber.ToString());

            foreach (var name in this.snapshotPropNames)
            {
                CreatorProperty prop;
                if (TryGetProperty(name, out prop))
                {
                    writer.WriteStartElement("Property");
                    writer.WriteAttributeString("name", prop.Name);
                    writer.WriteAttributeString("value", prop.GetValueString());
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Set only for the duration of DeserializeSettings and cleared in its finally block, so
        /// AllowPsetUpdates returns true at any other time.
        /// </summary>
        protected PsetUpdateChoice _psetUpdateChoice = null;
        public enum DeserializeMode { AskUserAboutPsetBindings, Standard };

        /// <summary>
        /// Holds one yes/no decision for a single settings load, so the user is asked at most once
        /// however many references change.
        /// </summary>
        protected class PsetUpdateChoice
        {
            private bool _choice = false;
            private bool _madeChoice = false;

            private bool QueryUserPsetUpdateChoice(
                NodeProperty srcProp,
                RemoteProperty remoteProp,
                object newValue
                )
            {
                string msg =
                    string.Format(
                        "One or more Serial Out channel references in your Parameter Sets is different from the " +
                        "values in the loaded presets.  Update the references in the Parameter Sets to match?",
                        remoteProp.DisplayName, remoteProp.Value, remoteProp.OwnerObject.LabelString, newValue
                        );
                // The dialog defaults to Yes, so pressing Enter allows the update.
                MessageBoxResult answer = MessageBox.Show(msg, "Update Serial Out?", MessageBoxButton.YesNo,
                    MessageBoxImage.None, MessageBoxResult.Yes);
                return (MessageBoxResult.Yes == answer);
            }

            public bool GetValue(
                NodeProperty srcProp,
                RemoteProperty remoteProp,
                object newValue
                )
            {
                // The first call asks and records the answer; every later call on this instance
                // returns the recorded answer without asking again.
                if (!this._madeChoice)
                {
                    this._madeChoice = true;
                    this._choice = QueryUserPsetUpdateChoice(srcProp, remoteProp, newValue);
                }
                return this._choice;
            }

            public PsetUpdateChoice(DeserializeMode mode)
            {
                // In Standard mode the choice is already made and is yes, so no dialog appears.
                if (mode == DeserializeMode.AskUserAboutPsetBindings)
                {
                    this._madeChoice = false;
                }
                else
                {
                    this._madeChoice = true;
                    this._choice = true;  // UPDATE silently...
                }
            }
        }

        /// <summary>
        /// Returns the current load's cached decision while DeserializeSettings is running, and
        /// true otherwise.
        /// </summary>
        public bool AllowPsetUpdates(
            NodeProperty srcProp,
            RemoteProperty remoteProp,
            object newValue)
        {
            if (this._psetUpdateChoice != null)
                return this._psetUpdateChoice.GetValue(srcProp, remoteProp, newValue);
            else
                return true;
        }

        public virtual void DeserializeSettings(XmlNode xmlNode, DeserializeMode mode)
        {
            try
            {
                // A fresh choice per call, so an answer given during one load never carries over
                // to the next.
                this._psetUpdateChoice = new PsetUpdateChoice(mode);

                List<RemoteProperty> remotePropsToFlushBack = new List<RemoteProperty>();
                foreach (XmlNode node in xmlNode)
                {
                    if ((node.Name == "Property") && (node.Attributes != null))
                    {
                        // If a Property element lacks either attribute, the indexer returns null
                        // and this read throws; the finally block still clears the choice.
                        string propName = node.Attributes["name"].Value;
                        string propValue = node.Attributes["value"].Value;

                        // Tries the exact name first and then the input/output counterpart from
                        // GetEquivalentProperty. Unknown names are skipped.
                        NodeProperty snapshotProp = GetProperty(propName) as NodeProperty ?? GetEquivalentProperty(propName);
                        if (snapshotProp != null)
                        {
                            RemoteProperty snapshotPropRef = RemoteProperty.CreateInstance(this, snapshotProp, LinkType.SNAPSHOT);
                            // Without a converter the reference is still queued and flushed,
                            // carrying whatever value it already holds.
                            if (snapshotProp.Converter != null)
                            {
                                snapshotPropRef.SetValue(snapshotProp.Converter.ConvertFromString(propValue));
                            }
                            remotePropsToFlushBack.Add(snapshotPropRef);
                        }
                    }
                }

                // Flushing starts only after every element has been parsed, forced and with user
                // queries allowed, so any prompt comes from the PsetUpdateChoice set above.
                foreach (RemoteProperty remoteProp in remotePropsToFlushBack)
                {
                    remoteProp.Flushback(forced: true, updateRemoteProp: false, allowQueryUser: true, destGroup: null);
                }

                IDEForm.Instance.PropertyPanel.RefreshPropertyGrid(this);
            }
            finally
            {
                // Clearing here also runs after an exception, so AllowPsetUpdates falls back to
                // true.
                this._psetUpdateChoice = null;
            }
        }

        protected NodeProperty GetEquivalentProperty(string propName)
        {
            NodeProperty convertedProp = GetProperty(propName) as NodeProperty;
            if (convertedProp != null)
            {
                return convertedProp;
            }

            // The "Off" prefixes are tested first because "input" and "output" also prefix
            // "inputOff3" and "outputOff3". For example, "inputOff3" maps to "outputOff3" and
            // "output5" maps to "input5".
            if (propName.StartsWith("inputOff"))
            {
                var idx = GetPropertyIndex("inputOff", propName);
                return GetProperty("outputOff" + idx) as NodeProperty;
            }
            else if (propName.StartsWith("input"))
            {
                var idx = GetPropertyIndex("input", propName);
                return GetProperty("output" + idx) as NodeProperty;
            }
            else if (propName.StartsWith("outputOff"))
            {
                var idx = GetPropertyIndex("outputOff", propName);
                return GetProperty("inputOff" + idx) as NodeProperty;
            }
            else if (propName.StartsWith("output"))
            {
                var idx = GetPropertyIndex("output", propName);
                return GetProperty("input" + idx) as NodeProperty;
            }

            return null;
        }

        private int GetPropertyIndex(string basePropName, string actualPropertyName)
        {
            int idx;
            // Removes every occurrence of the base and parses the rest: "output12" gives 12. A
            // non-numeric rest such as "outputX" gives 0, so the lookup targets "input0".
            if (int.TryParse(actualPropertyName.Replace(basePropName, String.Empty), out idx))
            {
                return idx;
            }

            return 0;
        }

        public virtual void ResetProperties()
        {
            // Sets every snapshot property to an empty string, whatever its type.
            foreach (var name in this.snapshotPropNames)
            {
                CreatorProperty prop;
                if (TryGetProperty(name, out prop))
                {
                    prop.SetValue(String.Empty);
                }
            }
        }

        /// <summary>The snapshot of the values the block starts with; it is never deleted.</summary>
        public const string DefaultSnapshotName = "Default Setting";

        /// <summary>The stored snapshots, by name in the order stored: the values of the snapshot properties.</summary>
        private readonly List<KeyValuePair<string, Dictionary<string, object>>> snapshots = new List<KeyValuePair<string, Dictionary<string, object>>>();

        /// <summary>
        /// Names come back in the order they were stored, with a re-stored name moved to the end.
        /// </summary>
        public string[] GetSnapshotNames()
        {
            return snapshots.Select(x => x.Key).ToArray();
        }

        /// <summary>The number after which a new default name ("Snapshot N") is free: one more than the highest one used.</summary>
        public int GetSnapshotNextIndex()
        {
            int next = 1;
            foreach (var snapshot in snapshots)
            {
                int n;
                // 9 is the length of "Snapshot ". With "Default Setting", "Snapshot 2" and
                // "Snapshot 5" stored, the result is 6; with no numbered snapshots it is 1.
                if (snapshot.Key.StartsWith("Snapshot ") && int.TryParse(snapshot.Key.Substring(9), out n) && n >= next)
                {
                    next = n + 1;
                }
            }
            return next;
        }

        /// <summary>Stores the values of the snapshot properties under the name (replacing a snapshot of that name).</summary>
        public void StoreSnapshot(string name)
        {
            var values = new Dictionary<string, object>();
            foreach (var propName in this.snapshotPropNames)
            {
                CreatorProperty prop;
                if (TryGetProperty(propName, out prop))
                {
                    values[propName] = prop.GetValue();
                }
            }
            // The old entry is deleted before the new one is added, so a name appears only once
            // and moves to the end of the list.
            DeleteSnapshot(name);
            snapshots.Add(new KeyValuePair<string, Dictionary<string, object>>(name, values));
        }

        /// <summary>Puts the values stored under the name back into the properties.</summary>
        public void RecallSnapshot(string name)
        {
            // An unknown name does nothing. Stored values whose property no longer exists are
            // skipped.
            foreach (var snapshot in snapshots.Where(x => x.Key == name))
            {
                foreach (var value in snapshot.Value)
                {
                    CreatorProperty prop;
                    if (TryGetProperty(value.Key, out prop))
                    {
                        prop.SetValue(value.Value);
                    }
                }
            }
        }

        public void DeleteSnapshot(string name)
        {
            // Removes every entry with this name; does nothing if there is none.
            snapshots.RemoveAll(x => x.Key == name);
        }
    }
}
