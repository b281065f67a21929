/*
 * Models a parametric equalizer node whose per-band settings (type, frequency, Q or bandwidth,
 * gain, cut slope, bypass) are stored as indexed node properties such as freq3 or bypass3, with
 * the number of bands chosen by TypeNumber. Property-change hooks keep each band's Q and bandwidth
 * in step, show or lock fields according to the band type, and run a bypass-all switch that parks
 * each band's bypass state in a backup property and restores it later. Named snapshots capture a
 * fixed list of properties as RemoteProperty arrays that can be recalled, written to XML and read
 * back, and old attribute-style settings are mapped onto current property names. Netlist
 * serialization joins the bands into a colon-separated string, optionally followed by a peer
 * ArrayEQ band, and immediately parses that string back into the properties. Static helpers build
 * frequency axes and write frequency-level tables to text files.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Norvivex.Creator.Converters;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.PanelObjects.Groups;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Util;
using Norvivex.LegoLib;
using Norvivex.LegoLib.Util;


namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// A Parametric EQ is used to adjust the volume level of a speaker or sound system for specified frequencies.
    /// </summary>
    /// <remarks>
    /// Parametric EQ algorithms use band pass filters, low pass filters, or high pass filters to control the level of an audio signal.  
    /// You can control the center (or corner) frequency and bandwidth of the filter.
    /// </remarks>
    /// 
    public class ParametricEQ : MultibandEQ, IFileSerializableAdapter
    {
        #region Properties

        /// <summary>
        /// Name prefix of the per-band filter type property; the band number is appended, so band 2
        /// uses type2.
        /// </summary>
        public const string PROP_TYPE = "type";
        public const string PROP_FREQ = "freq";
        /// <summary>
        /// PROP_QBW and PROP_QW both hold QBW. With a band number appended it names that band's Q
        /// value. The bare name is the node-wide boolean that, when true, shows the BW fields
        /// instead of the Q fields.
        /// </summary>
        public const string PROP_QBW = "QBW"; 
        public const string PROP_QW = "QBW";

        /// <summary>
        /// Per-band bandwidth prefix. The change handler keeps BW3 in step with QBW3 through QToBW
        /// and BWToQ.
        /// </summary>
        public const string PROP_BW = "BW";
        public const string PROP_CUT = "cut";
        public const string PROP_BYPASS = "bypass";
        /// <summary>
        /// Per-band store for the bypass state a band had before bypass-all forced it on.
        /// </summary>
        public const string PROP_BYPASS_BACKUP = "bypassBackup";

        /// <summary>
        /// Optional peer ArrayEQ. When set, it adds one band to the netlist count, is serialized
        /// after the regular bands, and receives forwarded module updates.
        /// </summary>
        public ArrayEQ peerGonzoArrayEQ;

        /// <summary>
        /// Node-wide switch. IsBypassed reads it, and on a Gonzo so does IsActive; changing it
        /// saves or restores every band's bypass state.
        /// </summary>
        public const string PROP_BYPASS_ALL = "bypassAll";

        /// <summary>
        /// Fixed length of the band list built for SharedPeqSettings; entries past BandCount are
        /// padded with default PeqBand objects.
        /// </summary>
        const int MaxBandCount = 16;

        /// <summary>
        /// Re-entrancy guards for the QBW/BW pair. Each is set while one side writes the other, so
        /// the reciprocal change does not write back.
        /// </summary>
        private bool _fromQWChange;
        private bool _fromBWChange;

        /// <summary>
        /// Raised with null event arguments from PostDeserialize, after a file load completes.
        /// </summary>
        public event CreatorPropertyEventHandler LoadedFromFile;

        #endregion

        #region BandType enum

        /// <summary>
        /// Filter shape of a band. Its netlist codes are produced and parsed by
        /// SerializeBandTypeToNetListString and DeserializeBandTypeFromNetListString.
        /// </summary>
        [TypeConverter(typeof(SPEQTypeConverter))]
        public enum BandType 
        { 
            /// <summary>
            /// ArrayShelf has no case in the type side-effect switches, so selecting it leaves
            /// browsability and read-only flags as they were. The netlist writes its code for the
            /// peer ArrayEQ band.
            /// </summary>
            PEQ, HighShelf, LowShelf, Notch, LowPass, HighPass, ArrayShelf 
        }
        
        #endregion 

        #region BandwidthType enum

        /// <summary>
        /// Typedef for bandwidth type enumerator.
        /// </summary>
        [TypeConverter(typeof(BandwidthTypeConverter))] 
		public enum BandwidthType { Q, BW };

		#endregion

        #region CutType enum

        /// <summary>
        /// Typedef for cut type enumerator.
        /// </summary>
        [TypeConverter(typeof(CutTypeConverter))]
        public enum CutType { _6dBOct, _12dBOct, _18dBOct, _24dBOct, _36dBOct, _48dBOct };
		
		#endregion
        
        #region Constructors
        
        /// <summary>
        /// Instantiates parametric EQ object
        /// </summary>
        public ParametricEQ() : base() 
        {
            // Parametric EQ nodes are kept off the base class timer.
            AllowAddToTimer = false;
        }

        #endregion

        /// <summary>
        /// Reports the bypass-all switch, not the individual band bypass flags.
        /// </summary>
        protected override bool IsBypassed
        {
            get
            {
                return (bool)GetProperty(PROP_BYPASS_ALL).GetValue();
            }
        }

        #region Overriding AbstractNode methods

        /// <summary>
        /// Maps a snapshot name to the RemoteProperty array captured for it. Because this is a
        /// Hashtable, looking up an unknown name gives null rather than throwing.
        /// </summary>
        private Hashtable _snapshotMap = new Hashtable();
        /// <summary>
        /// Number for the next automatically named snapshot. It only grows, and it is separate from
        /// the value computed by GetSnapshotNextIndex.
        /// </summary>
        private int _snapshotCounter = 1;

        /// <summary>
        /// Builds the snapshot property list and captures the Default Setting snapshot once the
        /// node's properties exist.
        /// </summary>
        protected override void InitializeSubNode()
        {
            InitSnapshots();
        }

        protected override AbstractForm CreateNodeForm()
        {
            return new ParametricEQForm(this);
        }

        /// <summary>
        /// Hook for clamping bandwidth values to the current resolution
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected override void OnBeforePropertyValueChange(object sender, CreatorPropertyEventArgs args)
        {
            // Base validation runs first; if it cancels the change, the value is not rounded.
            base.OnBeforePropertyValueChange(sender, args);
            if (args.Cancel) return;

            // Only indexed names such as QBW4 or BW4 match, not the bare QBW toggle. For example,
            // a new value of 1.41421 is stored as 1.414.
            if (Regex.IsMatch(args.Property.Name, @"^QBW[0-9]+$") || Regex.IsMatch(args.Property.Name, @"^BW[0-9]+$"))
            {
                var value = (double)args.NewValue;
                args.NewValue = Math.Round(value, 3);
            }
        }

        #region helpme PEQ DiagVar

        /// <summary>
        /// On a power-match Gonzo, netlist updates whose first index is 6 are routed to the peer
        /// ArrayEQ instead of this node. All other updates go through the base class.
        /// </summary>
        public override bool UpdateModuleProperty(string netListVal, string netListIndex1, string netListIndex2, string netListIndex3)
        {
            var pwrGonzo = OwnerDSP as Gonzo;
            if (null == pwrGonzo || !pwrGonzo.IsPowerMatch || netListIndex1 != "6")
                return base.UpdateModuleProperty(netListVal, netListIndex1, netListIndex2, netListIndex3);

            // A second index of 4 carries the cut value, which the peer parses itself. Any other
            // index is mapped to a peer property by SetPeerProperty.
            if (netListIndex2 == "4")
            {
                if (null != peerGonzoArrayEQ)
                {
                    peerGonzoArrayEQ.carveUpCutProperty(netListVal);
                }
            }
            else
            {
                SetPeerProperty(netListIndex2, netListVal);
            }

            // Returns false after forwarding to the peer; other updates return the base result.
            return false;
        }

        /// <summary>
        /// When true, the bypass handlers below run even if this node is not the item selected in
        /// the property panel.
        /// </summary>
        public bool FirstPEQ { get; set; }
        #endregion

        #region helpme PEQ DiagVar

        /// <summary>
        /// Called when a value has changed.
        /// </summary>
        /// <param name="args">The event argument object.</param>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            // Base handling runs first, then the property name selects one branch below. After any
            // branch that does not return early, the form's snapshot name is blanked.
            base.OnPropertyValueChanged(sender, args);

            if (null == args || null == args.Property)
            {
                return;
            }
              
            #region Bandwidth and Q

            if (Regex.IsMatch(args.Property.Name, @"^QBW[0-9]+$"))
            {
                // The band number is parsed from the name, so QBW12 gives 12.
                int i = int.Parse(args.Property.Name.Replace("QBW", ""));
                CreatorProperty prop = GetProperty(PROP_BW + i);
                // A band's Q changed, so its bandwidth is recomputed; for example, QBW2 = 1.414
                // gives BW2 = 1.000.
                double newValue = QToBW((double)args.Property.GetValue());

                try
                {
                    // The flag is set before BW is written. If the write re-enters this handler
                    // for BW, that branch sees the flag and does not write QBW back. The finally
                    // block clears the flag even if SetValue throws.
                    _fromQWChange = true;
                    // Skipped when this Q change was itself caused by a BW change, which ends the
                    // round trip.
                    if (!_fromBWChange)
                    {
                        prop.SetValue(newValue);
                    }
                }
                finally
                {
                    _fromQWChange = false;
                }

            }
            else if (Regex.IsMatch(args.Property.Name, @"^BW[0-9]+$"))
            {
                int i = int.Parse(args.Property.Name.Replace("BW", ""));
                CreatorProperty prop = GetProperty("QBW" + i);
                // Mirror of the Q branch: BW1 = 1 gives QBW1 = 2^0.5 / (2^1 - 1) = 1.414.
                double newValue = BWToQ((double)args.Property.GetValue());
                try
                {
                    _fromBWChange = true;
                    if (!_fromQWChange)
                    {
                        prop.SetValue(newValue);
                    }
                }
                finally
                {
                    _fromBWChange = false;
                }
            }
           #endregion

            else if (args.Property.Name == "QBW")
            {
                // The node-wide QBW toggle. True shows each band's BW field and hides its Q field;
                // false does the reverse, for bands 1 through BandCount.
                bool newValue = (bool)(this["QBW"]);
                for (int i = 1; i <= BandCount; i++)
                {
                    if (newValue)
                    {
                        SetPropertyBrowsable(PROP_BW + i, true);
                        SetPropertyBrowsable("QBW" + i, false);
                    }
                    else
                    {
                        SetPropertyBrowsable("QBW" + i, true);
                        SetPropertyBrowsable(PROP_BW + i, false);
                    }
                }
            }
            //ByPass ALL for PEQ and HybridSpeaker's bandpass filters
            //byPass ALL that processes on(checked) or off(unchecked) for each band
            else if (args.Property.Name == PROP_BYPASS_ALL)
            {
                HybridSpeakerEQ hybridEQ = this as HybridSpeakerEQ;
                // A HybridSpeakerEQ can freeze its bandpass bypass state during a sweep; while
                // frozen, bypass-all changes are not propagated.
                if (null != hybridEQ && hybridEQ.FreezeBandpassBypassForSweep)
                    return;

                // Only the first PEQ, or the node selected in the property panel, propagates the
                // change. Other nodes receiving the same value leave their band states alone.
                if (!FirstPEQ && !IDEForm.Instance.PropertyPanel.IsSelectedItem(this))
                    return;

                bool newValue = (bool)(this[PROP_BYPASS_ALL]);
                for (int i = 1; i <= BandCount; i++)
                {
                    // Here backupPropName holds the bypassN name and propName holds the
                    // bypassBackupN name.
                    string backupPropName = PROP_BYPASS + i;
                    string propName = PROP_BYPASS_BACKUP + i;
                    // Turning bypass-all on saves each bypassN into bypassBackupN and forces
                    // bypassN true; turning it off restores bypassN from bypassBackupN. Example:
                    // band 2 is active and bypass-all goes on, giving bypassBackup2 = false and
                    // bypass2 = true. When bypass-all goes off, bypass2 is false again.
                    if (newValue)
                    {
                        bool value = (bool)(this[backupPropName]);
                        this[propName] = value;
                        this[backupPropName] = true;
                    }
                    else
                    {
                        bool value = (bool)(this[propName]);
                        this[backupPropName] = value;
                    }
                }
                // A HybridSpeakerEQ also saves and forces, or restores, its high-pass and low-pass
                // bandpass bypass flags through their Backup properties in the same way.
                if (this is HybridSpeakerEQ)
                {
                    if (newValue)
                    {
                        bool value = (bool)(this["bandpassBypassHiPass"]);
                        this["bandpassBypassHiPassBackup"] = value;
                        this["bandpassBypassHiPass"] = true;
                        value = (bool)(this["bandpassBypassLoPass"]);
                        this["bandpassBypassLoPassBackup"] = value;
                        this["bandpassBypassLoPass"] = true;
                    }
                    else
                    {
                        bool value = (bool)(this["bandpassBypassHiPassBackup"]);
                        this["bandpassBypassHiPass"] = value;
                        value = (bool)(this["bandpassBypassLoPassBackup"]);
                        this["bandpassBypassLoPass"] = value;
                    }

                }
            } //ByPass the selected ONE band
            else if (Regex.IsMatch(args.Property.Name, @"^bypass[0-9]+$"))
            {
                // Same selection gate as the bypass-all branch.
                if (!FirstPEQ && !IDEForm.Instance.PropertyPanel.IsSelectedItem(this))
                    return;

                bool allBypassed = (bool)(this[PROP_BYPASS_ALL]);
                bool newValue = (bool)(this[args.Property.Name]);
                // Un-bypassing one band while bypass-all is on first copies every band's current
                // bypassN, and both bandpass flags, into their backups, then clears bypass-all. If
                // clearing it re-enters the bypass-all branch, that branch restores the states
                // just saved, so the other bands stay bypassed and only this band plays.
                if (allBypassed && !newValue)
                {
                    for (int i = 1; i <= BandCount; i++)
                    {
                        string propName = PROP_BYPASS + i;
                        string backupPropName = PROP_BYPASS_BACKUP + i;

                        this[backupPropName] = this[propName];
                    }

                    this["bandpassBypassHiPassBackup"] = this["bandpassBypassHiPass"];
                    this["bandpassBypassLoPassBackup"] = this["bandpassBypassLoPass"];
                    this[PROP_BYPASS_ALL] = false;
                }
            }
            //bandpassBypassHiPass
            else if (args.Property.Name == "bandpassBypassHiPass")
            {
                if (!FirstPEQ && !IDEForm.Instance.PropertyPanel.IsSelectedItem(this))
                    return;

                bool allBypassed = (bool)(this[PROP_BYPASS_ALL]);
                bool newValue = (bool)(this[args.Property.Name]);
                // Un-bypassing the high-pass bandpass filter under bypass-all saves the band
                // states and the high-pass flag, then clears bypass-all, as in the per-band case.
                if (allBypassed && !newValue)
                {
                    for (int i = 1; i <= BandCount; i++)
                    {
                        string propName = PROP_BYPASS + i;
                        string backupPropName = PROP_BYPASS_BACKUP + i;

                        this[backupPropName] = this[propName];
                    }

                    this["bandpassBypassHiPassBackup"] = this["bandpassBypassHiPass"];
                    this[PROP_BYPASS_ALL] = false;
                }
            }
            //bandpassBypassLoPass
            else if (args.Property.Name == "bandpassBypassLoPass")
            {
                if (!FirstPEQ && !IDEForm.Instance.PropertyPanel.IsSelectedItem(this))
                    return;

                bool allBypassed = (bool)(this[PROP_BYPASS_ALL]);
                bool newValue = (bool)(this[args.Property.Name]);
                // Low-pass counterpart of the high-pass branch above: saves the band states and
                // the low-pass flag, then clears bypass-all.
                if (allBypassed && !newValue)
                {
                    for (int i = 1; i <= BandCount; i++)
                    {
                        string propName = PROP_BYPASS + i;
                        string backupPropName = PROP_BYPASS_BACKUP + i;

                        this[backupPropName] = this[propName];
                    }

                    this["bandpassBypassLoPassBackup"] = this["bandpassBypassLoPass"];
                    this[PROP_BYPASS_ALL] = false;
                }
            }
            else     
            {
                #region Per Band Property Side Effects
                // A type change shows gain or cut depending on the shape and locks fields the
                // shape does not use. Fields left editable still follow forceRo from
                // OverrideWritable.
                if (Regex.IsMatch(args.Property.Name, @"^type[0-9]+$"))
                {
                    bool forceRo = this.OverrideWritable();
                    int index = int.Parse(args.Property.Name.Replace("type", ""));

                    // PEQ edits Q/BW and gain. Shelves edit only gain. Notch edits Q/BW and cut,
                    // with gain locked. Low pass and high pass edit only cut, with gain hidden and
                    // cut shown.
                    switch ((BandType)args.Property.GetValue())
                    {
                        case BandType.PEQ:
                            SetPropertyBrowsable(PROP_GAIN + index, true);
                            SetPropertyBrowsable(PROP_CUT + index, false);
                            SetPropertyReadOnly("QBW" + index, forceRo);
                            SetPropertyReadOnly(PROP_BW + index, forceRo);
                            SetPropertyReadOnly(PROP_GAIN + index, forceRo);
                            SetPropertyReadOnly(PROP_CUT + index, true);
                            break;
                        case BandType.HighShelf:
                        case BandType.LowShelf:
                            SetPropertyBrowsable(PROP_GAIN + index, true);
                            SetPropertyBrowsable(PROP_CUT + index, false);
                            SetPropertyReadOnly("QBW" + index, true);
                            SetPropertyReadOnly(PROP_BW + index, true);
                            SetPropertyReadOnly(PROP_GAIN + index, forceRo);
                            SetPropertyReadOnly(PROP_CUT + index, true);
                            break;
                        case BandType.Notch:
                            SetPropertyBrowsable(PROP_GAIN + index, true);
                            SetPropertyBrowsable(PROP_CUT + index, false);
                            SetPropertyReadOnly("QBW" + index, forceRo);
                            SetPropertyReadOnly(PROP_BW + index, forceRo);
                            SetPropertyReadOnly(PROP_GAIN + index, true);
                            SetPropertyReadOnly(PROP_CUT + index, forceRo);
                            // A notch has no gain, so the gain is reset to 0 whenever the band
                            // becomes a notch.
                            this[PROP_GAIN + index] = 0.0;
                            break;
                        case BandType.LowPass:
                        case BandType.HighPass:
                            SetPropertyBrowsable(PROP_GAIN + index, false);
                            SetPropertyBrowsable(PROP_CUT + index, true);
                            SetPropertyReadOnly("QBW" + index, true);
                            SetPropertyReadOnly(PROP_BW + index, true);
                            SetPropertyReadOnly(PROP_GAIN + index, true);
                            SetPropertyReadOnly(PROP_CUT + index, forceRo);
                            break;
                    }
                }
                #endregion
                else if (Regex.IsMatch(args.Property.Name, @"^cut[0-9]+$"))
                {
                    // On a PowerShareX Gonzo, any cut other than 12 dB/oct on a plain parametric
                    // EQ is reset to 12 dB/oct; HybridSpeakerEQ is excluded.
                    var pwrGonzo = OwnerDSP as Gonzo;
                    if (null != pwrGonzo && pwrGonzo.IsPowerShareX && !(this is HybridSpeakerEQ))
                    {
                        int propKeyInt;
                        if (int.TryParse(args.Property.Name.Replace(PROP_CUT, ""), out propKeyInt))
                        {
                            CutType cutType = (CutType)args.Property.GetValue();
                            // This looks up the same cutN property that just changed. Any change
                            // notification caused by the reset carries 12 dB/oct and passes the
                            // check.
                            CreatorProperty cutProp = GetProperty(PROP_CUT + propKeyInt);
                           
                            if (CutType._12dBOct != cutType && cutProp != null)
                            {
                                cutProp.SetValue(CutType._12dBOct);
                            }
                        }
                    }
                }
            } 
            // An edit outside RecallSnapshot means the form no longer matches a named snapshot.
            // HybridSpeakerEQ keeps its displayed name.
            if (!(this is HybridSpeakerEQ)) BlankSnapshotName();
        }

        #endregion

        /// <summary>
        /// Execute side effects when the given property type is changed.
        /// Extracted for access by sibling classes
        /// </summary>
        /// <param name="index"></param>
        /// <param name="forceRo"></param>
        protected void DoTypeSideEffects(int index, bool forceRo)
        {
            // Applies the same browsability and read-only rules as the type branch of
            // OnPropertyValueChanged, using the band's current type value, with no change event
            // needed. CopyPropertiesFrom calls it for each band.
            switch ((BandType)GetProperty("type"+index).GetValue())
            {
                case BandType.PEQ:
                    SetPropertyBrowsable(PROP_GAIN + index, true);
                    SetPropertyBrowsable(PROP_CUT + index, false);
                    SetPropertyReadOnly("QBW" + index, forceRo);
                    SetPropertyReadOnly(PROP_BW + index, forceRo);
                    SetPropertyReadOnly(PROP_GAIN + index, forceRo);
                    SetPropertyReadOnly(PROP_CUT + index, true);
                    break;
                case BandType.HighShelf:
                case BandType.LowShelf:
                    SetPropertyBrowsable(PROP_GAIN + index, true);
                    SetPropertyBrowsable(PROP_CUT + index, false);
                    SetPropertyReadOnly("QBW" + index, true);
                    SetPropertyReadOnly(PROP_BW + index, true);
                    SetPropertyReadOnly(PROP_GAIN + index, forceRo);
                    SetPropertyReadOnly(PROP_CUT + index, true);
                    break;
                case BandType.Notch:
                    SetPropertyBrowsable(PROP_GAIN + index, true);
                    SetPropertyBrowsable(PROP_CUT + index, false);
                    SetPropertyReadOnly("QBW" + index, forceRo);
                    SetPropertyReadOnly(PROP_BW + index, forceRo);
                    SetPropertyReadOnly(PROP_GAIN + index, true);
                    SetPropertyReadOnly(PROP_CUT + index, forceRo);
                    this[PROP_GAIN + index] = 0.0;
                    break;
                case BandType.LowPass:
                case BandType.HighPass:
                    SetPropertyBrowsable(PROP_GAIN + index, false);
                    SetPropertyBrowsable(PROP_CUT + index, true);
                    SetPropertyReadOnly("QBW" + index, true);
                    SetPropertyReadOnly(PROP_BW + index, true);
                    SetPropertyReadOnly(PROP_GAIN + index, true);
                    SetPropertyReadOnly(PROP_CUT + index, forceRo);
                    break;
            }
        }

        /// <summary>
        /// Hook to allow child classes to override the read-only status of
        /// certain properties
        /// </summary>
        /// <returns>true if read only state should be overridden</returns>
        protected virtual bool OverrideWritable()
        {
            // The base node never forces read-only. forceRo is false, so fields that the band type
            // allows stay editable.
            return false;
        }

        /// <summary>
        /// Copies the set of CreatorProperties from another instance of this instance and set them as
        /// values for the corresponding properties of the destination AbstractNode instance. 
        /// </summary>
        /// <param name="fromCol">A set of saved properties</param>
        /// <param name="labelCopy">If true the label will be copied</param>
        public override void CopyPropertiesFrom(CreatorPropertyCollection fromCol, bool labelCopy)
        {
            // A null collection leaves the node unchanged.
            if (fromCol == null) return;
            

            // Starts from this node's QBW toggle and switches to the copied value if QBW is among
            // the copied properties.
            bool isQbw = (bool)this["QBW"];
            foreach(CreatorProperty from in fromCol)
            {
                CreatorProperty to = GetProperty(from.Name);

                // no property found
                if (to == null)
                {
                    continue;
                }

                //are they allowed to be copied?
                if (to.AllowCopy || (to.Name == "label" && labelCopy))
                {
                    // Copying never changes the node ID of a node on an ESP.
                    if (OwnerDSP is ESP && to.Name == "nodeID")
                        continue;

                    // On SummitD, EQGain and EQPolarity keep this node's own values.
                    if (OwnerDSP.IsSummitD && (to.Name == "EQGain" || to.Name == "EQPolarity"))
                        continue;

                    to.CopyFrom(from);
                    if (to.Name == "QBW")
                    {
                        isQbw = (bool)(from.GetValue());
                    }
                }
            }

            // Visibility and type rules are applied again for every band afterwards. The fields
            // then match the final toggle and types, whatever order the properties were copied in.
            for (int i = 1; i <= this.BandCount; i++)
            {
                SetPropertyBrowsable(PROP_BW + i, isQbw);
                SetPropertyBrowsable("QBW" + i, !isQbw);
            }

            bool forceRo = this.OverrideWritable();
            for (int i = 0; i < this.BandCount; i++)
            {
                DoTypeSideEffects(i + 1, forceRo);
            }
        }

        /// <summary>
        /// Converts Q to bandwidth, rounded to 3 decimals. With q = √2: A = 2, told = 4, dignums =
        /// 5, (5/2)^2/4 - 1 = 0.5625, its root is 0.75, adding 5/4 gives 2.0, log10 gives 0.30103,
        /// and dividing by .301 gives 1.000.
        /// </summary>
        public static double QToBW(double q) 
        {
            double A = Math.Pow(q, 2);
            double told = A * 2;
            double dignums = told + 1;

            return Math.Round(Math.Log10(Math.Sqrt(Math.Pow((dignums / A), 2) / 4 - 1) + dignums / told) / .301, 3);
        }

        /// <summary>
        /// Inverse of QToBW, without rounding: bw = 1 gives 1.41421, and bw = 2 gives 2 / 3 =
        /// 0.667.
        /// </summary>
        public static double BWToQ(double bw) 
        {
            return Math.Pow(2, bw * .5) / (Math.Pow(2, bw) - 1);
        }

		#endregion

		#region Snapshots/Parametric Configuration Sets

        /// <summary>
        /// Names of the properties captured by each snapshot, fixed when the node initializes.
        /// </summary>
        string[] _snapshotPropNames;

        private void InitSnapshots()
        {
            // Create a list of property names that will be monitored
            List<string> snapshotPropNames = new List<string>() { PROP_QW, PROP_BYPASS_ALL };
            // Two node-wide entries plus seven per band, so a five-band EQ has 2 + 7 × 5 = 37
            // names. BWN fields are not captured; the change handler recomputes them from QBWN.
            for (int i = 1, b = this.BandCount; i <= b; i++)
            {
                snapshotPropNames.Add(PROP_TYPE + i);
                snapshotPropNames.Add(PROP_FREQ + i);
                snapshotPropNames.Add(PROP_QBW + i);
                snapshotPropNames.Add(PROP_GAIN + i);
                snapshotPropNames.Add(PROP_CUT + i);
                snapshotPropNames.Add(PROP_BYPASS + i);
                snapshotPropNames.Add(PROP_BYPASS_BACKUP + i);
            }
            _snapshotPropNames = snapshotPropNames.ToArray();

            // The Default Setting snapshot records the values present at initialization.
            StoreSnapshotProperties("Default Setting");
        }

        private void StoreSnapshotProperties(string name)
        {
            // Each entry is a RemoteProperty linked to one of this node's properties. A name
            // already in the map is replaced.
            var list = new List<RemoteProperty>();
            foreach (string propName in _snapshotPropNames)
            {
                RemoteProperty rp = RemoteProperty.CreateInstance(
                    this, GetProperty(propName) as NodeProperty, LinkType.SNAPSHOT);
                list.Add(rp);
            }

            _snapshotMap[name] = list.ToArray();
        }

        public string StoreSnapshot()
        {
            // Auto names use the counter and then increment it, so the first call gives Snapshot
            // 1.
            string snapshotName = "Snapshot " + _snapshotCounter++;
            StoreSnapshotProperties(snapshotName);
            return snapshotName;
        }

        public string StoreSnapshot(string name)
        {
            StoreSnapshotProperties(name);
            return name;
        }

        public void DeleteSnapshot(string name)
        {
            // Unknown or null names are ignored.
            if ((name == null) || !_snapshotMap.ContainsKey(name))
            {
                return;
            }
            _snapshotMap.Remove(name);

        }

        //flag to override BlankSnapshot action
        private bool overrideBlankSnapshot = false;

        public void RecallSnapshot(string name)
        {
            // An unknown name gets null from the Hashtable, and the recall does nothing.
            var propList = _snapshotMap[name] as RemoteProperty[];
            if (propList == null)
            {
                return;
            }

            // Suppresses BlankSnapshotName while the stored values are written back, so the form
            // keeps showing the recalled name. The grid is refreshed before the flag is cleared.
            overrideBlankSnapshot = true;
            foreach (var rp in propList)
            {
                rp.Flushback(true, false, true, null);
            }
            IDEForm.Instance.PropertyPanel.RefreshPropertyGrid(this); 
            overrideBlankSnapshot = false;
        }

        private void BlankSnapshotName()
        {
            if (overrideBlankSnapshot) //make an exemption when recalling a snapshot
                return;

            // With no form, or a disposed one, there is no snapshot name to clear.
            if (null == NodeForm || NodeForm.IsDisposed)
				return;

			var peq = NodeForm as ParametricEQForm;
            if (peq != null) 
                peq.BlankSnapshotName();
        }

        /// <summary>
        /// Returns an array of registered snapshot names, sorted by 
        /// their snapshot numbers.
        /// </summary>
        public string[] GetSnapshotNames()
        {
            // The ordering comes from VariablePEQ.SortSnapshots.
            return VariablePEQ.SortSnapshots(_snapshotMap.Keys.OfType<string>());
        }

        public int GetSnapshotNextIndex()
        {
            // Finds the next free number for a Snapshot N name: the largest numeric suffix plus
            // one. Keys Default Setting, Snapshot 2 and Snapshot 7 give 8; with no numbered keys
            // the result is 1.
            var topIndex = 0;
            var keys = new ArrayList(_snapshotMap.Keys);
            foreach (var key in keys)
            {
                int keyVal = 0;
                // Names whose remainder is not an integer, such as Default Setting, fail TryParse
                // and are skipped.
                if (int.TryParse(((string)key).Replace("Snapshot ", ""), out keyVal) && keyVal > topIndex)
                {
                    topIndex = keyVal;
                }
            }

            return ++topIndex;
        }

        private RemoteProperty[] GetSnapshot(string name)
        {
            if ((name == null) || !_snapshotMap.ContainsKey(name))
            {
                return null;
            }

            return _snapshotMap[name] as RemoteProperty[];
        }

        private void SetSnapshot(string name,  RemoteProperty[] snapshots)
        {
            if (name == null)
            {
                return;
            }
            _snapshotMap[name] = snapshots;
        }

        /// <summary>
        /// Writes a Snapshots element holding one Snapshot element per entry, in sorted order, each
        /// with Property children carrying targetProp and targetValue. Nothing is written when
        /// there are no snapshots.
        /// </summary>
        public virtual void SerializeSnapshots(XmlTextWriter writer)
        {
            var names = GetSnapshotNames();
            if (names.Length == 0)
            {
                return;
            }

            writer.WriteStartElement("Snapshots");
            foreach (var snapName in names)
            {
                writer.WriteStartElement("Snapshot");
                writer.WriteAttributeString("name", snapName);
                var prList = GetSnapshot(snapName);

                foreach (var rp in prList)
                {
                    writer.WriteStartElement("Property");
                    writer.WriteAttributeString("targetProp", rp.SrcProperty.Name);
                    writer.WriteAttributeString("targetValue", rp.GetValueString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads the layout written by SerializeSnapshots. It creates one RemoteProperty per
        /// Property element and stores the array under the snapshot name, replacing any existing
        /// entry.
        /// </summary>
        public void DeserializeSnapshots(XmlNode xmlNode)
        {
            foreach (XmlNode currSnapShot in xmlNode.ChildNodes)
            {
                if (currSnapShot.Name != "Snapshot")
                {   // Skips placeholder node.
                    continue;
                }
                var props = new List<RemoteProperty>();
                if (currSnapShot.Attributes != null)
                {
                    var snapName = currSnapShot.Attributes["name"].Value;
                    foreach (XmlNode rpNode in currSnapShot.ChildNodes)
                    {
                        if (rpNode.Name != "Property")
                            continue;
                        if (rpNode.Attributes != null)
                        {
                            var targetProp = rpNode.Attributes["targetProp"].Value;
                            var targetValue = rpNode.Attributes["targetValue"].Value;
                            var propMatch = GetProperty(targetProp);
                            var rp = RemoteProperty.CreateInstance(this, propMatch as NodeProperty, LinkType.SNAPSHOT);
                            // The stored string is applied only when the property has a converter;
                            // otherwise no value from the file is applied to the RemoteProperty.
                            if (null != propMatch.Converter) rp.SetValue(null, propMatch.Converter.ConvertFromString(targetValue));
                            props.Add(rp);
                        }
                    }
                    SetSnapshot(snapName, props.ToArray());
                }
            }
        }

        #endregion

        #region HidePEQSharedSettingsProperties Members

        /// <summary>
        /// Packs the current bands into a list of MaxBandCount entries, padding past BandCount with
        /// default PeqBand objects. The list is returned with the band count and the node-wide QBW
        /// and bypass-all flags.
        /// </summary>
        internal SharedPeqSettings MakeSharedPeqSettings()
		{
			var bands = new List<PeqBand>(MaxBandCount);
			int i = 0;
			// The loop index carries on into the padding loop, so the real bands are followed by
			// 16 - BandCount defaults, for example 11 for a five-band EQ.
			for (; i < BandCount; i++)
			{
				bands.Add(new PeqBand(
					this.GetValue<double>(PROP_GAIN, i),
					this.GetValue<double>(PROP_FREQ, i),
					this.GetValue<double>(PROP_QBW, i),
					this.GetValue<bool>(PROP_BYPASS, i),
					this.GetValue<bool>(PROP_BYPASS_BACKUP, i),
					this.GetValue<BandType>(PROP_TYPE, i),
					this.GetValue<CutType>(PROP_CUT, i)
				));
			}
			for (; i < MaxBandCount; i++)
			{
				bands.Add(new PeqBand());
			}
		
			return new SharedPeqSettings(this, bands, BandCount, this.GetValue<bool>(PROP_QBW), this.GetValue<bool>(PROP_BYPASS_ALL));
		}

		#endregion

		#region IFileSerializableAdapter Members

		/// <summary>
		/// After a file load, listeners are notified first, then the property grid is refreshed.
		/// </summary>
		void IFileSerializableAdapter.PostDeserialize(FileLoadResults results)
        {
			InformListenersOfFileRead();
			IDEForm.Instance.PropertyPanel.RefreshPropertyGrid(this);
        }

        protected void InformListenersOfFileRead()
        {
            if (LoadedFromFile != null)
            {
                LoadedFromFile(this, null);
            }
        }

		/// <summary>
		/// Maps attribute-style settings onto current property names and returns RemoteProperty
		/// objects holding the parsed values.
		/// </summary>
		List<RemoteProperty> IFileSerializableAdapter.DeserializeOldSettings(XmlNode xmlNode)
		{
			var rpList = new List<RemoteProperty>();	

			if (xmlNode.Attributes != null)
			{
				foreach (XmlAttribute currAttrib in xmlNode.Attributes)
				{
					string propName = currAttrib.Name;
					string propValue = currAttrib.Value;

					string index = "0";

					// For BandN names, the single character after Band is the band number:
					// Band3Gain gives index 3, then 3Gain, then Gain3. Only one digit is read.
					if (propName.IndexOf("Band") == 0)
					{
						try
						{
							// A name of exactly Band has no fifth character; the resulting
							// exception is wrapped as Invalid Band Number.
							index = propName.Substring(4, 1);
						}
						catch (Exception e)
						{
							e.Data.Add("Exception type re-thrown", "Exception");
							throw new Exception("Invalid Band Number", e);
						}

						propName = propName.Replace("Band", "");
						propName = propName.Substring(1) + index;
					}

					// Attributes with no current counterpart are skipped.
					if (propName.Equals("TypeNumber") || propName.StartsWith("QPerWidth") || propName.Equals("Name") || propName.Equals("QBType")
						|| propName.Equals("VisibleBands") || propName.Equals("bypassButtonStateBack"))
					{
						continue;
					}

					// Bandwidth names gain a Q prefix, so BW3 becomes QBW3, the per-band Q
					// property.
					if (propName.StartsWith(ParametricEQ.PROP_BW))
					{
						propName = "Q" + propName;
					}
					else if (propName.StartsWith("Frequency"))
					{
						// Frequency3 becomes freq3: it is lowercased, cut to four letters and
						// given the band index again.
						propName = propName.ToLower().Substring(0, 4) + index;
					}
					else
					{
						// Other names only lowercase their first letter, so Gain3 becomes gain3
						// and Bypass3 becomes bypass3.
						propName = propName.ToLower().Substring(0, 1) + propName.Substring(1);
					}

					// Only Minus6 and Minus12 are accepted as cut values. They become the -6dB/oct
					// and -12dB/oct strings that the converter parses; any other value throws.
					if (propName.StartsWith(ParametricEQ.PROP_CUT))
					{
						if (propValue == "Minus6")
						{
							propValue = "-6dB/oct";
						}
						else if (propValue == "Minus12")
						{
							propValue = "-12dB/oct";
						}
						else
						{
							throw new Exception("Invalid Property Value [" + currAttrib.Name + " = " + currAttrib.Value + "]");
						}
					}

					var prop = GetProperty(propName);
					RemoteProperty rp = RemoteProperty.CreateInstance(this, prop as NodeProperty, LinkType.SNAPSHOT);
					// A property name that yields no RemoteProperty aborts the load, and the
					// message reports the original attribute name.
					if (rp == null)
					{
						throw new Exception("Invalid Property Name [" + currAttrib.Name + "]");
					}

					if (prop.Converter != null)
					{
						rp.SetValue(null, prop.Converter.ConvertFromString(propValue));
					}

					rpList.Add(rp);

					// For each band bypass read, a bypassBackupN entry set to false is added as
					// well. Index 0 means the attribute carried no band number.
					if (propName.StartsWith(ParametricEQ.PROP_BYPASS) && !StringUtil.EqualsIgnoreCase(index, "0"))
					{
						RemoteProperty bypassRp = RemoteProperty.CreateInstance(this, GetProperty(PROP_BYPASS_BACKUP + index)
							as NodeProperty, LinkType.SNAPSHOT);

						bypassRp.SetValue(null, false);
						rpList.Add(bypassRp);
					}
				}
			}

			// The result always ends with QBW set to false, which shows the Q fields, and
			// bypass-all set to false.
			RemoteProperty qBWRp = RemoteProperty.CreateInstance(this, GetProperty("QBW") as NodeProperty, LinkType.SNAPSHOT);
			qBWRp.SetValue(null, false);
			rpList.Add(qBWRp);

			RemoteProperty bypassAllRp = RemoteProperty.CreateInstance(this, GetProperty(ParametricEQ.PROP_BYPASS_ALL)
				as NodeProperty, LinkType.SNAPSHOT);
			bypassAllRp.SetValue(null, false);
			rpList.Add(bypassAllRp);

            return rpList;
		}

		#endregion

		#region ANetListable Members
		/// <summary>
		/// Band count by TypeNumber: 0 → 3, 1 → 5, 2 → 7, 3 → 9, 4 → 8. Any other value gives 0,
		/// and the per-band loops bounded by BandCount then run zero times.
		/// </summary>
		public override int BandCount
        {
            get
            {
                switch (TypeNumber)
                {
                    case 0:
                        return 3;
                    case 1:
                        return 5;
                    case 2:
                        return 7;
                    case 3:
                        return 9;
                    case 4:
                        return 8;
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// Maps a crossover filter type to a cut slope. It strips the But, Bes and Lin prefixes
        /// from the filter's netlist string and matches the number that remains. A string such as
        /// But24 leaves 24 and gives _24dBOct; anything unmatched falls back to _6dBOct.
        /// </summary>
        public ParametricEQ.CutType ConvertToCutType(Crossover.FilterType filterType)
        {
            var retVal = ParametricEQ.CutType._6dBOct;

            var str = Crossover.SerializeFilterTypeToNetListString(filterType);
            str = str.Replace("But", "");
            str = str.Replace("Bes", "");
            str = str.Replace("Lin", "");

            // Find characteristic number
            switch (str)
            {
                case "12":
                    retVal = ParametricEQ.CutType._12dBOct;
                    break;
                case "18":
                    retVal = ParametricEQ.CutType._18dBOct;
                    break;
                case "24":
                    retVal = ParametricEQ.CutType._24dBOct;
                    break;
                case "36":
                    retVal = ParametricEQ.CutType._36dBOct;
                    break;
                case "48":
                    retVal = ParametricEQ.CutType._48dBOct;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Determines if this node actually affects the system and has the potential to produce an audible
        /// change to RF or other ESP outputs.
        /// </summary>
        /// <returns>bool</returns>
        public override bool IsActive()
        {
            // A node not on a Gonzo is always active; on a Gonzo it is active only while
            // bypass-all is off.
            return !(OwnerDSP is Gonzo) || !(bool)(this[PROP_BYPASS_ALL]);
        }

        AbstractNode IFileSerializableAdapter.Node { get { return this; } }

        void IFileSerializableAdapter.PreSerialize()
        {

        }

        /// <summary>
        /// Sets the bands and bypassAll property of the object
        /// based on the input SharedPeqSettings object
        /// </summary>
        /// <param name="settings"></param>
        /// <returns>lists of properties that are set after assignment</returns>
        public IEnumerable<RemoteProperty> Initialize(SharedPeqSettings settings)
        {
            // Builds RemoteProperty entries from the shared settings through
            // FileSerializableHelper.CreateOrUpdate. bandIndex starts at 0 and runs over every
            // entry in settings.Bands, padding entries included.
            var properties = new List<RemoteProperty>();
            int bandIndex = 0;
            for (int i = 0; i < settings.Bands.Count; i++)
            {
                PeqBand band = settings.Bands[i];
                FileSerializableHelper.CreateOrUpdate(properties, this, PROP_BYPASS, bandIndex, band.Bypass);
                FileSerializableHelper.CreateOrUpdate(properties, this, PROP_BYPASS_BACKUP, bandIndex, band.BypassBackup);
                FileSerializableHelper.CreateOrUpdate(properties, this, PROP_CUT, bandIndex, band.GetCutString());
                FileSerializableHelper.CreateOrUpdate(properties, this, PROP_FREQ, bandIndex, band.Frequency);
                FileSerializableHelper.CreateOrUpdate(properties, this, PROP_GAIN, bandIndex, band.Gain);
                FileSerializableHelper.CreateOrUpdate(properties, this, PROP_QBW, bandIndex, band.Qbw);
                FileSerializableHelper.CreateOrUpdate(properties, this, PROP_TYPE, bandIndex, band.Type);
                bandIndex++;
            }
            // The node-wide flags are passed as their ToString text, after all band entries.
            FileSerializableHelper.CreateOrUpdate(properties, this, PROP_BYPASS_ALL, settings.BypassAll.ToString());
            FileSerializableHelper.CreateOrUpdate(properties, this, PROP_QBW, settings.Qbw.ToString());

            return properties;
        }
        public override string GetNetListNodeName()
        {
             // Gives SPEQ only for a Gonzo that is not PowerShareX, and PEQ otherwise.
             if (this.OwnerDSP is Gonzo && !(this.OwnerDSP as Gonzo).IsPowerShareX)
                return "SPEQ";
            else
                return "PEQ";
        }

        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            // Produces key=NAME{count}[extra]:{band}:...[:peer]. A three-band PEQ that is not on a
            // Gonzo gives PEQ{3} followed by three :{freq,QBW,gain,cut,type,bypass} groups. A peer
            // ArrayEQ adds one to the count and appends its own segment with the AS code.
            var propAliasName = this.GetNetListKey();

            //this is how you serialize multiple properties that are on the same node
            var retVal = this.GetNetListNodeName();
            var bandCount = this.BandCount;
            if (null != peerGonzoArrayEQ)
                bandCount += 1;

            //append {number of bands}
            retVal += "{" + bandCount + "}";

            //append sub-class specific data
            retVal += this.SubClassSerializeNetList(properties);

            // each node is enclosed in {}
            // nodes are separated by :
            for (int i = 1; i <= this.BandCount; i++)
            {
                // Bands are numbered from 1 in property names. Each band's six values are written
                // in the order that DeserializeNetListForBand reads them.
                retVal += ":{" + this.SerializeNetListForBand(i, properties) + "}";
            }

            if (null != peerGonzoArrayEQ)
            {
                retVal += ":" + peerGonzoArrayEQ.SerializeNetListForParametricEQ(SerializeBandTypeToNetListString(ParametricEQ.BandType.ArrayShelf));
            }

            //so we can reload the UI portion without bringing up dialogs
            this.DeserializeNetList(properties, retVal);

            // The string is parsed back into the same property collection before the key prefix is
            // added, so the parse sees a string that starts with the node name.
            return propAliasName + "=" + retVal;
        }

        /// <summary>
        /// Allow Sub-Class to override to serialize additional sub-type data
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        protected virtual string SubClassSerializeNetList(CreatorPropertyCollection properties)
        {
            // On a Gonzo, a fixed segment {"",F,0.0} follows the count; other hosts add nothing.
            if (OwnerDSP is Gonzo)
                return ":{" + "\"\"" + "," + "F" + "," + "0.0" + "}";
            else
                return "";
        }

        /// <summary>
        /// Allow Sub-Class to override to de-serialize additional sub-type data
        /// </summary>
        /// <param name="properties"></param>
        /// <param name="propValuesNetList"></param>
        protected virtual void SubClassDeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {            
        }
        
        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            // Drops everything before the first brace, splits on colons, and strips one leading
            // and one trailing brace from each piece. Bands are read from the end: with the pieces
            // 3, "",F,0.0, b1, b2, b3, the first band is at index 5 - 3 = 2.
            if (propValuesNetList == null) return;

            //have to remove the index and the button
            propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf("{"));

            // Since this String can be modified at both ends, we need to make sure
            // the data is normalized at this point
            string[] tempArray = propValuesNetList.Split(':');
            for (int i = 0; i < tempArray.Length; i++)
            {
                if (tempArray[i].StartsWith("{"))
                {
                    tempArray[i] = tempArray[i].Remove(0, 1);
                }
                if (tempArray[i].EndsWith("}"))
                {
                    tempArray[i] = tempArray[i].Remove(tempArray[i].Length-1,1);
                }
            }
            // Index 1 is the sub-class segment when one was written; otherwise it is the first
            // band, which the base implementation ignores.
            SubClassDeserializeNetList(properties, tempArray[1]);

            int bandCount = this.BandCount;
            if (null != peerGonzoArrayEQ) 
                bandCount += 1;
            
            // j starts bandCount pieces from the end, so the sub-class segment is skipped. With a
            // peer, bandCount includes it, but the loop stops at BandCount and leaves the last
            // piece for the peer.
            for (int i = 1, j = tempArray.Length-bandCount; i <= BandCount; i++, j++)
            {
                DeserializeNetListForBand(i, properties, tempArray[j]);
            }

            if (null != peerGonzoArrayEQ)
            {
                peerGonzoArrayEQ.DeserializeNetListForArrayEQ(tempArray[tempArray.Length - 1]);
            }

        }

        /// <summary>
        /// Formats one value as netlist text. Band types become their letter codes and cuts a
        /// negative number. Per-band Q or BW get three decimals (1.4142 → 1.414), integers get .0
        /// appended (5 → 5.0), and strings are double-quoted. Other values use the base formatting.
        /// </summary>
        public override string SerializePropertyValueToNetList(CreatorProperty property, object val)
        {
            if (property == null) return "";

            string name = property.Name;
            var retVal = "";

            if (val is BandType)
            {
                retVal = SerializeBandTypeToNetListString((BandType)val);
            }
            else if (val is CutType)
            {
                retVal = SerializeCutTypeToNetListString((CutType)val);
            }
            else if (val is double)
            {
                if (Regex.IsMatch(name, @"^QBW[0-9]+$") || Regex.IsMatch(name, @"^BW[0-9]+$"))
                {
                    retVal = ((double)val).ToString("0.000");
                }
                else
                {
                    retVal = base.SerializePropertyValueToNetList(property, val);
                }
            }
            else if (val is int)
            {
                retVal = (int)val + ".0";
            }
            else if (val is string)
            {
                retVal = "\"" + val + "\"";
            }

            else
                retVal = base.SerializePropertyValueToNetList(property, val);

            return retVal;
        }

        public void SetPeerProperty(string index2, string netListVal)
        {
            if (null == peerGonzoArrayEQ) return;

            // Maps a netlist second index onto the peer's property index: values above 5 are
            // reduced by one, so 6 becomes 5. The peer property is then looked up under first
            // index 1.
            if (int.Parse(index2) > 5)
                index2 =  (int.Parse(index2)-1).ToString();
            
            CreatorProperty peerProperty = peerGonzoArrayEQ.FindProperty("1", index2, null);
            if (null == peerProperty) return;
            
            object peerVal = peerGonzoArrayEQ.DeserializePropertyValueFromNetList(peerProperty, netListVal);
            // A value the peer cannot parse comes back as null and is not applied.
            if (peerVal != null) { peerProperty.SetValue(peerVal, false, false, false, true); }
        }

        public override object DeserializePropertyValueFromNetList(CreatorProperty property, string netListVal)
        {
            // Inverse of SerializePropertyValueToNetList for enum and integer properties; parse
            // failures are logged and give null. Integers are parsed as doubles and truncated, so
            // 5.0 gives 5.
            if (property == null || netListVal == null) return null;

            object val = null;

            if (property.PropertyType == typeof(BandType))
            {
                try { val = ParametricEQ.DeserializeBandTypeFromNetListString(netListVal); }
                catch (Exception e) { ApplicationLog.Error(e); }
            }
            else if (property.PropertyType == typeof(CutType))
            {
                try { val = ParametricEQ.DeserializeCutTypeFromNetListString(netListVal); }
                catch (Exception e) { ApplicationLog.Error(e); }
            }
            else if (property.PropertyType == typeof(int))
            {
                try { val = ((int)double.Parse(netListVal)); }
                catch (Exception e) { ApplicationLog.Error(e); }
            }
            else
                val = base.DeserializePropertyValueFromNetList(property, netListVal);

            return val;
        }

        /// <summary>
        /// Serializes all of the properties of the given band in this module
        /// </summary>
        /// 
        protected string SerializeNetListForBand(int bandNumber, CreatorPropertyCollection properties)
        {
            //arbitrary order - have to respect this order on deserialize
            return "" +
                SerializePropertyValueToNetList(FindProperty(properties, PROP_FREQ + bandNumber)) + ","
                + SerializePropertyValueToNetList(FindProperty(properties, PROP_QBW + bandNumber)) + ","
                + SerializePropertyValueToNetList(FindProperty(properties, PROP_GAIN + bandNumber)) + ","
                + SerializePropertyValueToNetList(FindProperty(properties, PROP_CUT + bandNumber)) + ","
                + SerializePropertyValueToNetList(FindProperty(properties, PROP_TYPE + bandNumber)) + ","
                + SerializePropertyValueToNetList(FindProperty(properties, PROP_BYPASS + bandNumber));
        }

        protected void DeserializeNetListForBand(int bandNumber, CreatorPropertyCollection properties, string propValuesNetList)
        {
            // Reads the six comma-separated values in the order SerializeNetListForBand writes
            // them: freq, QBW, gain, cut, type, bypass.
            if (propValuesNetList == null) return;

            int serIndex = 0;
            //split string at the commas into an array
            //now values are the same as the positions in the array
            string[] itemArr = propValuesNetList.Split(',');
            CreatorProperty prop = null;

            prop = FindProperty(properties, PROP_FREQ + bandNumber);
            // Each parsed value is passed straight to SetValue on the property found in the
            // collection.
            prop.SetValue(DeserializePropertyValueFromNetList(prop, itemArr[serIndex++]));
            prop = FindProperty(properties, PROP_QBW + bandNumber);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, itemArr[serIndex++]));
            prop = FindProperty(properties, PROP_GAIN + bandNumber);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, itemArr[serIndex++]));
            prop = FindProperty(properties, PROP_CUT + bandNumber);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, itemArr[serIndex++]));
            prop = FindProperty(properties, PROP_TYPE + bandNumber);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, itemArr[serIndex++]));
            prop = FindProperty(properties, PROP_BYPASS + bandNumber);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, itemArr[serIndex++]));
        }

        #endregion
        #region parametric/variable PEQ netlist serialization serialization

        /// <summary>
        /// Returns a short abbreviation of a BandType.
        /// </summary>
        public static string SerializeBandTypeToNetListString(BandType type)
        {
            // PEQ → B, HighShelf → HS, LowShelf → LS, Notch → N, LowPass → HC, HighPass → LC,
            // ArrayShelf → AS. DeserializeBandTypeFromNetListString uses the same pairs.
            switch (type)
            {
                case ParametricEQ.BandType.PEQ: return "B";
                case ParametricEQ.BandType.HighShelf: return "HS";
                case ParametricEQ.BandType.LowShelf: return "LS";
                case ParametricEQ.BandType.Notch: return "N";
                case ParametricEQ.BandType.LowPass: return "HC";
                case ParametricEQ.BandType.HighPass: return "LC";
                case ParametricEQ.BandType.ArrayShelf: return "AS";

            }
            // Only a value outside the defined enum members reaches this line and gets an empty
            // string.
            return "";
        }

        /// <summary>
        /// Returns a number corresponding to the CutType.
        /// </summary>
        public static string SerializeCutTypeToNetListString(CutType type)
        {
            switch (type)
            {
                case CutType._6dBOct: return "-6.0";
                case CutType._12dBOct: return "-12.0";
                case CutType._18dBOct: return "-18.0";
                case CutType._24dBOct: return "-24.0";
                case CutType._36dBOct: return "-36.0";
                case CutType._48dBOct: return "-48.0";
            }
            return "";
        }

        /// <summary>
        /// Returns the BandType represented by the string.
        /// </summary>
        public static BandType DeserializeBandTypeFromNetListString(string netListVal)
        {
            switch (netListVal)
            {
                case "B": return ParametricEQ.BandType.PEQ;
                case "HS": return ParametricEQ.BandType.HighShelf;
                case "LS": return ParametricEQ.BandType.LowShelf;
                case "N": return ParametricEQ.BandType.Notch;
                case "HC": return ParametricEQ.BandType.LowPass;
                case "LC": return ParametricEQ.BandType.HighPass;
                case "AS": return ParametricEQ.BandType.ArrayShelf;
            }
            // Unknown codes throw; DeserializePropertyValueFromNetList catches and logs the
            // exception.
            throw new Exception("Deserialize error: " + netListVal);
        }

        /// <summary>
        /// Returns the CutType represented by the string.
        /// </summary>
        public static CutType DeserializeCutTypeFromNetListString(string netListVal)
        {
             // The text is parsed as a number first, so -12 and -12.0 both give _12dBOct. Values
             // outside the six slopes throw.
             var cutVal = Double.Parse(netListVal);
 
            if (-6 == cutVal) return CutType._6dBOct;
            if (-12 == cutVal) return CutType._12dBOct;
            if (-18 == cutVal) return CutType._18dBOct;
            if (-24 == cutVal) return CutType._24dBOct;
            if (-36 == cutVal) return CutType._36dBOct;
            if (-48 == cutVal) return CutType._48dBOct;
            
            throw new Exception("Deserialize error: " + netListVal);
        }

        public static void DumpGraphData(double[] levels)
        {
            // Writes the given levels against a log-spaced 20 Hz to 20 kHz axis of the same
            // length, to a fixed text file path.
            var cnt = levels.Length;
            var freqs = new double[cnt];
            var minFreq = 20.0;
            var maxFreq = 20000.0;
            var logFreqs = true;

            ParametricEQ.GenerateFreqs(minFreq, maxFreq, logFreqs, cnt, freqs);
            ParametricEQ.SaveDataToFile(freqs, levels, @"C:\temp\dummySPEQData.txt", "");

        }

        //work backwards from what's supposed to be on the chart or form:
        //min freq, max freq, no of points, and logarithmic vs linear
        //generate frequency csv
        public static void GetCalculatedData(out double[] levels, out double[] freqs)
        {
            // Fills freqs with 500 log-spaced points from 20 Hz to 20 kHz and returns levels as a
            // zero-filled array of the same size.
            float minFreq = 20.0f;
            float maxFreq = 20000f;
            int cnt = 500;
            bool logScale = true;

            levels = new double[cnt];
            freqs = new double[cnt];

            ParametricEQ.GenerateFreqs(minFreq, maxFreq, logScale, cnt, freqs); //the graph is always log scale
        }

        public static void DumpCalculatedData(double[] levels, double[] freqs)
        {
            // Writes the given pairs to a fixed path with the default header.
            ParametricEQ.SaveDataToFile(freqs, levels, @"C:\temp\dummyCalcSPEQData.txt", "");
        }

        public virtual void DumpCalculatedData(AbstractForm form)
        {
            // Pushes a 500-point axis with all-zero levels to the graph when the form is a
            // ParametricEQForm, then writes the same data to a file. Subclasses may override this
            // method.
            float minFreq = 20f;
            float maxFreq = 20000f;
            int cnt = 500;
            bool logScale = true;
            bool updateUI = true;
            
            var levels = new double[cnt];
            var freqs = new double[cnt];

            ParametricEQ.GenerateFreqs(minFreq, maxFreq, logScale, cnt, freqs);
            var peqForm = form as ParametricEQForm;
            if (null != peqForm)
            {
                peqForm.UpdateGraph(freqs, levels, updateUI);
            }

            ParametricEQ.SaveDataToFile(freqs, levels, @"C:\temp\dummyCalcSPEQData.txt", "");                   

        }

        /// <summary>
        /// This routine generates a list of log or linearly spaced frequencies 
        /// given a start and end frequency.
        /// </summary>
        /// <param name="startFreq"></param>
        /// <param name="endFreq"></param>
        /// <param name="logScale"></param>
        /// <param name="numPoints"></param>
        /// <param name="freqs"></param>
        public static void GenerateFreqs(double startFreq, double endFreq, bool logScale, int numPoints, double[] freqs)
        {
            if (logScale)
            {
                // Log branch: exponent = 1 + i / result, and each point is 2 × 10^exponent. For 20
                // Hz to 20 kHz with 500 points, xCoeff = 3 and result = 499 / 3, so i = 0 gives 20
                // Hz and i = 499 gives 2 × 10^4 = 20 kHz.
                var xCoeff = Math.Log10(endFreq) - Math.Log10(startFreq);
                var result = (numPoints - 1) / xCoeff;
                for (int i = 0; i < numPoints; i++)
                {
                    var exponent = (i + result) / result; 
                    var y = Math.Pow(10, exponent);
                    freqs[i] = 2 * y;
                }
            }
            else
            {
                // Linear branch: points are evenly spaced and include both ends, so 20 to 20000
                // with 500 points steps by 19980 / 499 = 40.04 Hz.
                double deltaX = (endFreq - startFreq) / (numPoints - 1);
                for (int i = 0; i < numPoints; i++)
                {
                    freqs[i] = startFreq + (deltaX * i);
                }
            }
        }

        /// <summary>
        /// This routine saves computed freq-level data to a file
        /// </summary>
        /// <param name="freqs"></param>
        /// <param name="levels"></param>
        /// <param name="fileFullName"></param>
        /// <param name="header"></param>
        /// <returns>true if an error occurred</returns>
        public static Boolean SaveDataToFile(double[] freqs, double[] levels, string  fileFullName, string header)
        {
            // Returns true when writing failed, with the error logged, and false on success.
            bool retVal = false;
            TextWriter fw = null;
            try
            {
                // Overwrites the file, using the IDE's configured encoding.
                fw = new StreamWriter(fileFullName, false, IDEForm.Instance.Encoding);
                // An empty header writes the default four-line header; any other header is written
                // as a single line.
                if (header.Length == 0)
                {
                    fw.WriteLine("Level");
                    fw.WriteLine("Ch1");
                    fw.WriteLine("Index\tX\tY");
                    fw.WriteLine("\tHz\tdBu");
                }
                else
                {
                    fw.WriteLine(header);
                }
                for (int i = 0; i < freqs.Length; i++)
                {
                    // One row per frequency: a 1-based index, the frequency and the level to two
                    // decimals, separated by tabs. levels must be at least as long as freqs.
                    fw.WriteLine(((i + 1).ToString() + "\t" + freqs[i].ToString("0.00") + "\t" + levels[i].ToString("0.00")));
                }
               
            }
            catch (Exception e)
            {
                ApplicationLog.Error(e);
                retVal = true;
            }
            finally
            {
                // The writer is closed whether or not writing succeeded.
                if (fw != null)
                {
                    fw.Close();
                }
            }

            return retVal;
        }

        #endregion
    }
}
