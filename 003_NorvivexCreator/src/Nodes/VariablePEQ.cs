/*
 * Implements a parametric EQ node with up to 16 bands, each kept as numbered properties for type,
 * frequency, Q or bandwidth, gain, cut, bypass and a bypass backup, and each switchable between
 * active and inactive. Property-change handlers keep each band's Q and bandwidth in step and run
 * bypass-all through the per-band backups. They also show, hide or lock fields according to each
 * band's type. A dictionary of named snapshots captures these properties as remote links and
 * writes them back on recall, starting with a default snapshot taken at initialization. The node
 * also converts its bands to and from a colon-separated netlist string, loads older
 * attribute-based XML settings, and adds or removes bands at the end of the active range,
 * detaching itself from its parameter sets when it does so.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.PanelObjects.Groups;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Util;
using Group = Norvivex.Creator.PanelObjects.Groups.Group;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// EQ node built on MultibandEQ that also acts as its own IFileSerializableAdapter; per-band
    /// values live in properties named by appending a 1-based band number to the prefixes below,
    /// such as "freq3" or "type3".
    /// </summary>
    public class VariablePEQ : MultibandEQ, IFileSerializableAdapter
    {
        //Properties
        public const string PROP_TYPE = "type";
        public const string PROP_FREQ = "freq";
        /// <summary>
        /// "QBW" alone is the global Q/bandwidth flag, while "QBW3" is band 3's Q value; the regex
        /// checks in the change handlers rely on the trailing digits to tell the two apart.
        /// </summary>
        public const string PROP_QBW = "QBW";
        public const string PROP_QW = PROP_QBW;
        public const string PROP_BW = "BW";
        public const string PROP_CUT = "cut";
        public const string PROP_BYPASS = "bypass";
        /// <summary>
        /// Keeps a band's own bypass state while bypassAll forces every band to bypassed, so that
        /// state can be put back when bypassAll is cleared.
        /// </summary>
        public const string PROP_BYPASS_BACKUP = "bypassBackup";
        public const string PROP_BYPASS_ALL = "bypassAll";
        /// <summary>
        /// When true, BandCount counts the active bands instead of reading numBands, and
        /// CopyPropertiesFrom is allowed to paste numBands.
        /// </summary>
        public const string PROP_VAR_CHANNEL_COUNT = "varChannelCount";
        public const string PROP_BAND_ACTIVE = "bandActive";
        public const string PROP_NUM_BANDS = "numBands";
        public const string PROP_CHANNEL_LABEL_PREFIX = "label";

        /// <summary>
        /// Upper bound on bands; every per-band loop in this class covers at most this many slots,
        /// either 0 to 15 or 1 to 16.
        /// </summary>
        private const int MaxBandCount = 16;

        public bool FirstPEQ { get; set; }

        // if true, bw was changed because of a q/w change
        private bool fromQwChange;
        // if true, q/w was changed because of a bw change
        private bool fromBwChange;
        /// <summary>
        /// Maps a snapshot name to the property links captured when it was stored; storing under a
        /// name that already exists replaces the old entry.
        /// </summary>
        private readonly Dictionary<string, RemoteProperty[]> snapshotMap = new Dictionary<string, RemoteProperty[]>();
        /// <summary>
        /// Next number for an automatically named snapshot, so the first StoreSnapshot call without
        /// a name yields "Snapshot 1".
        /// </summary>
        private int snapshotCounter = 1;
        /// <summary>
        /// Names of the properties a snapshot captures; assigned once in
        /// RebuildDefaultSettingsSnapshop.
        /// </summary>
        private string[] snapshotPropNames;
        public event CreatorPropertyEventHandler LoadedFromFile;
        /// <summary>
        /// Name of the snapshot taken at initialization; SortSnapshots always places it first.
        /// </summary>
        public const string DefaultSettingsText = "Default Setting";

        /// <summary>
        /// While true, BlankSnapshotName does nothing; RecallSnapshot holds it true while stored
        /// values are written back.
        /// </summary>
        protected bool OverrideBlankSnapshot;

        /// <summary>
        /// Both channel-label prefixes use the same "label" prefix, and the node starts out as not
        /// the first PEQ and not addable to the timer.
        /// </summary>
        public VariablePEQ() :
            base()
        {
            LeftPropNamePrefix = PROP_CHANNEL_LABEL_PREFIX;
            RightPropNamePrefix = PROP_CHANNEL_LABEL_PREFIX;
            FirstPEQ = false;
            AllowAddToTimer = false;
        }

        /// <summary>
        /// Builds property values from shared settings. Band i of the settings becomes active slot
        /// i with all of its values, and each slot from Bands.Count up to 15 is marked inactive.
        /// The global bypassAll and QBW values are appended last. With 3 bands, slots 0 to 2
        /// receive values and slots 3 to 15 receive only bandActive false.
        /// </summary>
        public IEnumerable<RemoteProperty> Initialize(SharedPeqSettings settings)
        {
            var temp = new List<RemoteProperty>();
            int filters = 0;
            for (int i = 0; i < settings.Bands.Count; i++)
            {
                var band = settings.Bands[i];
                // enable filter
                temp.CreateOrUpdate(this, PROP_BAND_ACTIVE, filters, true);
                temp.CreateOrUpdate(this, PROP_BYPASS, filters, band.Bypass);
                temp.CreateOrUpdate(this, PROP_BYPASS_BACKUP, filters, band.BypassBackup);
                temp.CreateOrUpdate(this, PROP_CUT, filters, band.GetCutString());
                temp.CreateOrUpdate(this, PROP_FREQ, filters, band.Frequency);
                temp.CreateOrUpdate(this, PROP_GAIN, filters, band.Gain);
                temp.CreateOrUpdate(this, PROP_QBW, filters, band.Qbw);
                temp.CreateOrUpdate(this, PROP_TYPE, filters, band.Type);
                ++filters;
            }
            // disable the rest
            for (int i = settings.Bands.Count; i < VariablePEQ.MaxBandCount; i++)
            {
                temp.CreateOrUpdate(this, PROP_BAND_ACTIVE, i, false);
            }
            // The two global flags are passed as ToString text, such as "True", whereas the
            // per-band values are passed as typed values.
            temp.CreateOrUpdate(this, PROP_BYPASS_ALL, settings.BypassAll.ToString());
            temp.CreateOrUpdate(this, PROP_QBW, settings.Qbw.ToString());
            return temp;
        }

        /// <summary>
        /// Reads one band slot back into a PeqBand; an inactive slot becomes a deleted-band
        /// placeholder, so each slot keeps its position in the list.
        /// </summary>
        private PeqBand MakePeqBand(int i)
        {
            bool bandActive = this.GetValue<bool>(PROP_BAND_ACTIVE, i);
            if (!bandActive)
            {
                return PeqBand.MakeDeletedBand();
            }
            else
            {
                return new PeqBand(
                    gain: this.GetValue<double>(PROP_GAIN, i),
                    frequency: this.GetValue<double>(PROP_FREQ, i),
                    qbw: this.GetValue<double>(PROP_QBW, i),
                    bypass: this.GetValue<bool>(PROP_BYPASS, i),
                    bypassBackup: this.GetValue<bool>(PROP_BYPASS_BACKUP, i),
                    type: this.GetValue<ParametricEQ.BandType>(PROP_TYPE, i),
                    cutOff: this.GetValue<ParametricEQ.CutType>(PROP_CUT, i)
                );
            }
        }

        /// <summary>
        /// Counterpart of Initialize. All 16 slots are read, so the list always has 16 entries,
        /// with inactive slots as deleted bands. numBands comes from BandCount, which may recount
        /// the active bands and rewrite numBands as it does so.
        /// </summary>
        internal SharedPeqSettings MakeSharedPeqSettings()
        {
            var bands = new List<PeqBand>(MaxBandCount);
            for (int i = 0; i < MaxBandCount; i++)
            {
                bands.Add(this.MakePeqBand(i));
            }
            return new SharedPeqSettings(
                block: this,
                bands: bands,
                numBands: this.BandCount,
                qbw: this.GetValue<bool>(PROP_QBW),
                bypassAll: this.GetValue<bool>(PROP_BYPASS_ALL));
        }

        /// <summary>
        /// The node counts as bypassed exactly when its bypassAll flag is true.
        /// </summary>
        protected override bool IsBypassed => (bool)GetProperty(PROP_BYPASS_ALL).GetValue();

        /// <summary>
        /// The default snapshot is captured from the current values before any properties are
        /// hidden, so "Default Setting" holds the values the node has at initialization.
        /// </summary>
        protected override void InitializeSubNode()
        {
            RebuildDefaultSettingsSnapshop();

            HideUnusedProperties();
        }

        /// <summary>
        /// Shows the per-band properties of bands 1 to BandCount, hides those of higher bands and
        /// skips names the node lacks, then reapplies each visible band's type rules with forceRO
        /// false. With BandCount 4, bands 1 to 4 are browsable and bands 5 to 16 are hidden.
        /// </summary>
        private void HideUnusedProperties()
        {
            // Read once before the loop, because each read of BandCount can recount the active
            // bands and rewrite numBands.
            var bandNum = BandCount;
            for (var i = 1; i <= MaxBandCount; ++i)
            {
                // shows/hides the property depending on the number of bands present
                var show = i <= bandNum;
                CreatorProperty prop = GetProperty(PROP_FREQ + i);
                if (prop != null)
                    prop.Browsable = show;

                prop = GetProperty(PROP_TYPE + i);
                if (prop != null)
                    prop.Browsable = show;

                prop = GetProperty(PROP_GAIN + i);
                if (prop != null)
                    prop.Browsable = show;

                prop = GetProperty(PROP_CUT + i);
                if (prop != null)
                    prop.Browsable = show;

                prop = GetProperty(PROP_QBW + i);
                if (prop != null)
                    prop.Browsable = show;

                prop = GetProperty(PROP_BW + i);
                if (prop != null)
                    prop.Browsable = show;

                prop = GetProperty(PROP_BYPASS + i);
                if (prop != null) prop.Browsable = show;
            }
            for (int i = 0; i < BandCount; i++)
            {
                DoTypeSideEffects(i + 1, false);
            }
        }

        protected override AbstractForm CreateNodeForm()
        {
            return new VariablePEQForm(this);
        }

        /// <summary>
        /// Rounds any per-band QBW or BW value to three decimals before it is stored, so 1.23456
        /// becomes 1.235. This matches the three-decimal form used when these values go to the
        /// netlist. The global QBW flag has no digits and is not matched.
        /// </summary>
        protected override void OnBeforePropertyValueChange(object sender, CreatorPropertyEventArgs args)
        {
            base.OnBeforePropertyValueChange(sender, args);
            if (args.Cancel)
            {
                return;
            }

            if (Regex.IsMatch(args.Property.Name, @"^QBW[0-9]+$") ||
                Regex.IsMatch(args.Property.Name, @"^BW[0-9]+$"))
            {
                double value = (double)args.NewValue;
                args.NewValue = Math.Round(value, 3);
            }
        }

        /// <summary>
        /// Central reaction to property edits; each branch handles one family of properties. Every
        /// path ends by blanking the form's snapshot name, except the two bypass branches when they
        /// return early because the node is not selected.
        /// </summary>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);

            if (args == null || args.Property == null)
            {
                return;
            }

            // A change to QBWn is converted with ParametricEQ.QToBW and written to BWn.
            // fromQwChange stays set during that write, so if the BWn branch is re-entered it
            // skips writing QBWn back, and the two handlers cannot loop. The finally block clears
            // the flag even if the write throws.
            if (Regex.IsMatch(args.Property.Name, @"^QBW[0-9]+$"))
            {
                // Strips the prefix to get the band number, so "QBW12" gives 12.
                int band = int.Parse(args.Property.Name.Replace(PROP_QBW, ""));
                CreatorProperty peqBwProperty = GetProperty(PROP_BW + band);
                var newVal = ParametricEQ.QToBW((double)args.Property.GetValue());

                try
                {
                    fromQwChange = true;
                    if (!fromBwChange)
                        peqBwProperty.SetValue(newVal);
                }
                finally
                {
                    fromQwChange = false;
                }
            }
            else if (Regex.IsMatch(args.Property.Name, @"^BW[0-9]+$"))
            {
                // Mirror of the QBW branch: BWn is converted with ParametricEQ.BWToQ and written
                // to QBWn, guarded by fromBwChange.
                int band = int.Parse(args.Property.Name.Replace(PROP_BW, ""));
                CreatorProperty peqQbwProperty = GetProperty(PROP_QBW + band);
                var newVal = ParametricEQ.BWToQ((double)args.Property.GetValue());
                try
                {
                    fromBwChange = true;
                    if (!fromQwChange)
                        peqQbwProperty.SetValue(newVal);
                }
                finally
                {
                    fromBwChange = false;
                }
            }
            else if (args.Property.Name == PROP_QBW)
            {
                // The global flag only switches which column is browsable for bands 1 to
                // BandCount: true shows BWn and hides QBWn, false shows QBWn and hides BWn. No
                // values change.
                var hasQ = (bool)this[PROP_QBW];
                for (var i = 1; i <= BandCount; ++i)
                {
                    if (hasQ)
                    {
                        SetPropertyBrowsable(PROP_BW + i, true);
                        SetPropertyBrowsable(PROP_QBW + i, false);
                    }
                    else
                    {
                        SetPropertyBrowsable(PROP_QBW + i, true);
                        SetPropertyBrowsable(PROP_BW + i, false);
                    }
                }
            }
            else if (args.Property.Name == PROP_BYPASS_ALL)
            {
                // only do this when this is selected
                if (!IDEForm.Instance.PropertyPanel.IsSelectedItem(this))
                {
                    return;
                }
                // Turning bypassAll on saves each band's bypass into its backup and then forces
                // the band bypassed; turning it off restores each band from its backup. Across an
                // on-off cycle, a band that was not bypassed goes from false to true and back to
                // false.
                var val = (bool)this[PROP_BYPASS_ALL];
                for (var i = 1; i <= BandCount; ++i)
                {
                    var bandProp = PROP_BYPASS + i;
                    var bandBackupProp = PROP_BYPASS_BACKUP + i;
                    if (val)
                    {
                        var bandVal = (bool)this[bandProp];
                        this[bandBackupProp] = bandVal;
                        this[bandProp] = true;
                    }
                    else
                    {
                        var bandVal = (bool)this[bandBackupProp];
                        this[bandProp] = bandVal;
                    }
                }
            }
            else if (Regex.IsMatch(args.Property.Name, @"^bypass[0-9]+$"))
            {
                if (!IDEForm.Instance.PropertyPanel.IsSelectedItem(this))
                {
                    return;
                }
                // The pattern matches bypassN only, not bypassBackupN or bypassAll. Only
                // un-bypassing a band while bypassAll is on has an effect here. The current band
                // states, and the bandpass high and low pass bypasses, are copied into their
                // backups before bypassAll is cleared. Any later restore from the backups
                // therefore reproduces the states as they are now, including the band just
                // un-bypassed.
                var bypassAll = (bool)this[PROP_BYPASS_ALL];
                var val = (bool)this[args.Property.Name];
                if (bypassAll && !val)
                {
                    for (var i = 1; i <= BandCount; ++i)
                    {
                        var bandProp = PROP_BYPASS + i;
                        var bandBackupProp = PROP_BYPASS_BACKUP + i;
                        this[bandBackupProp] = this[bandProp];
                    }
                    this["bandpassBypassHiPassBackup"] = this["bandpassBypassHiPass"];
                    this["bandpassBypassLoPassBackup"] = this["bandpassBypassLoPass"];
                    this[PROP_BYPASS_ALL] = false;
                }
            }
            else if (Regex.IsMatch(args.Property.Name, @"^type[0-9]+$"))
            {
                // change gain and cutoff properties to match what should be shown for the particular type this band is now set to
                var forceRO = OverrideWritable();

                // Band number taken from the name, so "type5" gives 5. The per-type rules below
                // match DoTypeSideEffects, except that this branch leaves tree browsability alone.
                int index = int.Parse(args.Property.Name.Replace(PROP_TYPE, ""));
                switch ((ParametricEQ.BandType)args.Property.GetValue())
                {
                    // PEQ shows gain and hides cut. Q, BW and gain are editable unless forceRO is
                    // true, and cut is always locked.
                    case ParametricEQ.BandType.PEQ:
                        SetPropertyBrowsable(PROP_GAIN + index, true);
                        SetPropertyBrowsable(PROP_CUT + index, false);
                        SetPropertyReadOnly(PROP_QBW + index, forceRO);
                        SetPropertyReadOnly(PROP_BW + index, forceRO);
                        SetPropertyReadOnly(PROP_GAIN + index, forceRO);
                        SetPropertyReadOnly(PROP_CUT + index, true);
                        break;

                    // Shelves use gain but not Q, so Q and BW are locked while gain follows
                    // forceRO.
                    case ParametricEQ.BandType.HighShelf:
                    case ParametricEQ.BandType.LowShelf:
                        SetPropertyBrowsable(PROP_GAIN + index, true);
                        SetPropertyBrowsable(PROP_CUT + index, false);
                        SetPropertyReadOnly(PROP_QBW + index, true);
                        SetPropertyReadOnly(PROP_BW + index, true);
                        SetPropertyReadOnly(PROP_GAIN + index, forceRO);
                        SetPropertyReadOnly(PROP_CUT + index, true);
                        break;

                    // Notch locks gain and resets it to 0, while Q, BW and cut follow forceRO.
                    case ParametricEQ.BandType.Notch:
                        SetPropertyBrowsable(PROP_GAIN + index, true);
                        SetPropertyBrowsable(PROP_CUT + index, false);
                        SetPropertyReadOnly(PROP_QBW + index, forceRO);
                        SetPropertyReadOnly(PROP_BW + index, forceRO);
                        SetPropertyReadOnly(PROP_GAIN + index, true);
                        SetPropertyReadOnly(PROP_CUT + index, forceRO);
                        this[PROP_GAIN + index] = 0.0d;
                        break;

                    // Low pass and high pass hide gain and show cut. Only cut can be edited, and
                    // only when forceRO is false.
                    case ParametricEQ.BandType.LowPass:
                    case ParametricEQ.BandType.HighPass:
                        SetPropertyBrowsable(PROP_GAIN + index, false);
                        SetPropertyBrowsable(PROP_CUT + index, true);
                        SetPropertyReadOnly(PROP_QBW + index, true);
                        SetPropertyReadOnly(PROP_BW + index, true);
                        SetPropertyReadOnly(PROP_GAIN + index, true);
                        SetPropertyReadOnly(PROP_CUT + index, forceRO);
                        break;
                }
            }
            else if (Regex.IsMatch(args.Property.Name, @"^bandActive[0-9]+$"))
            {
                // Activating or deactivating a band changes BandCount, so browsability is
                // recomputed for all 16 bands.
                HideUnusedProperties();
            }

            BlankSnapshotName();
        }

        /// <summary>
        /// Applies the show, hide and read-only rules for one band, based on its current type
        /// value, and sets both grid and tree browsability. forceRO makes the normally editable
        /// fields read-only as well. Callers pass 1-based band numbers. A type outside the five
        /// handled cases leaves the band's properties unchanged.
        /// </summary>
        public void DoTypeSideEffects(int index, bool forceRO)
        {
            switch ((ParametricEQ.BandType)GetProperty(PROP_TYPE + index).GetValue())
            {
                case ParametricEQ.BandType.PEQ:
                    SetPropertyBrowsable(PROP_GAIN + index, true);
                    SetPropertyBrowsable(PROP_CUT + index, false);
                    SetPropertyBrowsableTree(PROP_GAIN + index, true);
                    SetPropertyBrowsableTree(PROP_CUT + index, false);
                    SetPropertyReadOnly(PROP_QBW + index, forceRO);
                    SetPropertyReadOnly(PROP_BW + index, forceRO);
                    SetPropertyReadOnly(PROP_GAIN + index, forceRO);
                    SetPropertyReadOnly(PROP_CUT + index, true);
                    break;

                case ParametricEQ.BandType.HighShelf:
                case ParametricEQ.BandType.LowShelf:
                    SetPropertyBrowsable(PROP_GAIN + index, true);
                    SetPropertyBrowsable(PROP_CUT + index, false);
                    SetPropertyBrowsableTree(PROP_GAIN + index, true);
                    SetPropertyBrowsableTree(PROP_CUT + index, false);
                    SetPropertyReadOnly(PROP_QBW + index, true);
                    SetPropertyReadOnly(PROP_BW + index, true);
                    SetPropertyReadOnly(PROP_GAIN + index, forceRO);
                    SetPropertyReadOnly(PROP_CUT + index, true);
                    break;

                case ParametricEQ.BandType.Notch:
                    SetPropertyBrowsable(PROP_GAIN + index, true);
                    SetPropertyBrowsable(PROP_CUT + index, false);
                    SetPropertyBrowsableTree(PROP_GAIN + index, true);
                    SetPropertyBrowsableTree(PROP_CUT + index, false);
                    SetPropertyReadOnly(PROP_QBW + index, forceRO);
                    SetPropertyReadOnly(PROP_BW + index, forceRO);
                    SetPropertyReadOnly(PROP_GAIN + index, true);
                    SetPropertyReadOnly(PROP_CUT + index, forceRO);
                    this[PROP_GAIN + index] = 0.0d;
                    break;

                case ParametricEQ.BandType.LowPass:
                case ParametricEQ.BandType.HighPass:
                    SetPropertyBrowsable(PROP_GAIN + index, false);
                    SetPropertyBrowsable(PROP_CUT + index, true);
                    SetPropertyBrowsableTree(PROP_GAIN + index, false);
                    SetPropertyBrowsableTree(PROP_CUT + index, true);
                    SetPropertyReadOnly(PROP_QBW + index, true);
                    SetPropertyReadOnly(PROP_BW + index, true);
                    SetPropertyReadOnly(PROP_GAIN + index, true);
                    SetPropertyReadOnly(PROP_CUT + index, forceRO);
                    break;
            }
        }

        /// <summary>
        /// Supplies the forceRO value for the type rules. It is false here, so only the band type
        /// decides what is editable; subclasses can return true to lock the editable fields too.
        /// </summary>
        protected virtual bool OverrideWritable()
        {
            return false;
        }

        /// <summary>
        /// Copies through the base class, then marks bands 1 to this node's numBands active on the
        /// copy. If the base copy is not a VariablePEQ, the as cast returns null and that null is
        /// returned.
        /// </summary>
        public override AbstractNode CreateCopyNode()
        {
            var varpeq = base.CreateCopyNode() as VariablePEQ;
            if (varpeq != null)
            {
                for (var i = 0; i < BandNumber; i++)
                {
                    varpeq.GetProperty(PROP_BAND_ACTIVE + (i + 1)).SetValue(true);
                }
            }

            return varpeq;
        }

        /// <summary>
        /// Pastes properties from another collection. A property is skipped when this node lacks
        /// it, when it is not copyable (unless it is the label and labelCopy is set), when it is
        /// varChannelCount, when it is numBands and this node has a fixed band count, or when it is
        /// nodeID and the owner DSP is an ESP. Afterwards Q/BW visibility and the type rules are
        /// reapplied, and a warning appears if the source had more bands.
        /// </summary>
        public override void CopyPropertiesFrom(CreatorPropertyCollection fromCol, bool labelCopy)
        {
            if (fromCol == null)
            {
                return;
            }
            var mismatch = false;
            // Starts from this node's own QBW flag and takes the source's value only if the flag
            // is actually copied.
            var qwVisible = (bool)this[PROP_QBW];
            foreach (CreatorProperty fromProp in fromCol)
            {
                if (fromProp.Name == PROP_NUM_BANDS)
                {
                    // Checked before any skip, so the warning still appears when numBands itself
                    // is not copied.
                    if ((int)fromProp.GetValue() > BandCount)
                    {
                        mismatch = true;
                    }
                }

                CreatorProperty toProp = GetProperty(fromProp.Name);
                if (toProp == null)
                {
                    continue;
                }
                if (!toProp.AllowCopy && (toProp.Name != PROP_CHANNEL_LABEL_PREFIX || !labelCopy))
                {
                    continue;
                }
                if (fromProp.Name == PROP_VAR_CHANNEL_COUNT)
                {
                    continue;
                }
                if (fromProp.Name == PROP_NUM_BANDS)
                {
                    if (!(bool)GetProperty(PROP_VAR_CHANNEL_COUNT).GetValue())
                    {
                        continue;
                    }
                }
                // don't want to paste the dsp's nodeid into the esp nodeid
                if ((OwnerDSP is ESP) && toProp.Name == "nodeID")
                {
                    continue;
                }

                toProp.CopyFrom(fromProp);

                if (toProp.Name == PROP_QBW)
                {
                    qwVisible = (bool)fromProp.GetValue();
                }
            }
            // Same rule as the global QBW branch: true shows BW, false shows QBW.
            for (int i = 1; i <= BandCount; ++i)
            {
                SetPropertyBrowsable(PROP_BW + i, qwVisible);
                SetPropertyBrowsable(PROP_QBW + i, !qwVisible);
            }
            var forceRO = OverrideWritable();
            for (int i = 0; i < BandCount; ++i)
            {
                DoTypeSideEffects(i + 1, forceRO); // Band numbers start a 1, but the graphfilter list index starts at 0, so adding just 1
            }
            if (mismatch)
            {
                MessageBox.Show("The original block contains more bands than this block can support. Not all parameters were copied over.");
            }
        }

        public override bool CanPasteParameter()
        {
            // Only a clipboard parameter source of exactly this runtime type can be pasted, so
            // this class and its subclasses do not accept each other's parameters.
            var param = IDEForm.Instance.EditClipboard.GetCopyParameterBase();
            return (AllowPasteParameter && param != null && param.GetType() == GetType());
        }

        /// <summary>
        /// After the base class handles the online change, an open, undisposed VariablePEQForm has
        /// its filter buttons rebuilt.
        /// </summary>
        public override void OnOnlineStateChange(bool online)
        {
            base.OnOnlineStateChange(online);
            if (NodeForm != null && !NodeForm.IsDisposed)
            {
                var frm = NodeForm as VariablePEQForm;
                if (frm != null)
                {
                    frm.InitFilterButtons();
                }
            }
        }

        /// <summary>
        /// Collects the names a snapshot captures: QBW and bypassAll, then type, freq, QBW, gain,
        /// cut, bypass and bypassBackup for each of the 16 bands, 114 names in all. The current
        /// values are then stored as the default snapshot. Per-band BW is not among them.
        /// </summary>
        private void RebuildDefaultSettingsSnapshop()
        {
            var snapshotNames = new List<string>();
            snapshotNames.Add(PROP_QBW);
            snapshotNames.Add(PROP_BYPASS_ALL);

            for (int i = 1; i <= MaxBandCount; i++)
            {
                snapshotNames.Add(PROP_TYPE + i);
                snapshotNames.Add(PROP_FREQ + i);
                snapshotNames.Add(PROP_QBW + i);
                snapshotNames.Add(PROP_GAIN + i);
                snapshotNames.Add(PROP_CUT + i);
                snapshotNames.Add(PROP_BYPASS + i);
                snapshotNames.Add(PROP_BYPASS_BACKUP + i);
            }
            snapshotPropNames = snapshotNames.ToArray();
            StoreSnapshotProperties(DefaultSettingsText);
        }

        /// <summary>
        /// Captures one SNAPSHOT link per listed property and stores the array under name.
        /// snapshotPropNames is assigned only in RebuildDefaultSettingsSnapshop, so this needs
        /// InitializeSubNode to have run first.
        /// </summary>
        private void StoreSnapshotProperties(string name)
        {
            var list = new List<RemoteProperty>();
            foreach (var propName in snapshotPropNames)
            {
                var prop = GetProperty(propName) as NodeProperty;
                var link = RemoteProperty.CreateInstance(this, prop, LinkType.SNAPSHOT);
                list.Add(link);
            }

            snapshotMap[name] = list.ToArray();
        }

        public string StoreSnapshot()
        {
            // Post-increment gives "Snapshot 1", then "Snapshot 2", and so on. The counter only
            // advances here: names stored through the other overload leave it unchanged, while
            // GetSnapshotNextIndex derives its number from the stored names.
            var name = "Snapshot " + snapshotCounter++;
            StoreSnapshotProperties(name);

            return name;
        }

        public string StoreSnapshot(string name)
        {
            // Stores under the caller's name, replacing any snapshot already held under it, and
            // returns that name.
            StoreSnapshotProperties(name);

            return name;
        }

        public void DeleteSnapshot(string name)
        {
            // Null and unknown names are ignored.
            if (name == null)
            {
                return;
            }
            if (!snapshotMap.ContainsKey(name))
            {
                return;
            }
            snapshotMap.Remove(name);
        }

        /// <summary>
        /// Writes a stored snapshot's values back through each link's Flushback, then refreshes the
        /// property grid. name must be a stored key, because the dictionary indexer is used.
        /// OverrideBlankSnapshot stays true meanwhile, so BlankSnapshotName, reached from the
        /// property-change handler, does not clear the form's snapshot name during the recall.
        /// </summary>
        public void RecallSnapshot(string name)
        {
            var props = snapshotMap[name];
            if (props == null)
            {
                return;
            }
            OverrideBlankSnapshot = true;
            foreach (var prop in props)
            {
                if (prop != null)
                {
                    prop.Flushback(true, false, true, null);
                }
            }
            IDEForm.Instance.PropertyPanel.RefreshPropertyGrid(this);
            OverrideBlankSnapshot = false;
        }

        /// <summary>
        /// Clears the snapshot name on an open VariablePEQForm, unless a recall is in progress.
        /// </summary>
        protected void BlankSnapshotName()
        {
            if (OverrideBlankSnapshot)
            {
                return;
            }
            if (NodeForm != null && !NodeForm.IsDisposed)
            {
                var frm = NodeForm as VariablePEQForm;
                if (frm != null)
                {
                    frm.BlankSnapshotName();
                }
            }
        }

        /// <summary>
        /// Uses a name's trailing digits as its sort key. "Snapshot 12" gives 2 + 1×10 = 12.
        /// "Default Setting" has no digits but equals the default name, so it gives 0. A name with
        /// no trailing digits, or whose digits add up to zero such as "Snapshot 0", gives
        /// int.MaxValue and sorts last.
        /// </summary>
        public static int GetSnapshotIndex(string name)
        {
            int i = name.Length - 1;
            int j = 1;
            int index = 0;
            while (i >= 0 && Char.IsDigit(name[i]))
            {
                index += (name[i] - '0') * j;
                j = j * 10;
                i--;
            }
            if ((index == 0) && (DefaultSettingsText != name))
            {
                return int.MaxValue;
            }

            return index;
        }

        public string[] GetSnapshotNames()
        {
            return SortSnapshots(snapshotMap.Keys);
        }

        /// <summary>
        /// Orders names by GetSnapshotIndex: the default first, then numbered snapshots in numeric
        /// order, then any other names. If the default is not first after sorting, it is prepended,
        /// so an empty input yields just "Default Setting".
        /// </summary>
        public static string[] SortSnapshots(IEnumerable<string> snapshots)
        {
            var sorted = snapshots.OrderBy(GetSnapshotIndex);
            if (DefaultSettingsText != sorted.FirstOrDefault())
            {
                return (new[] { DefaultSettingsText }).Concat(sorted).ToArray();
            }
            else
            {
                return sorted.ToArray();
            }
        }

        // returns the number following the highest snapshot number
        public int GetSnapshotNextIndex()
        {
            // Counts only names that become an integer once "Snapshot " is removed. With "Snapshot
            // 3", "Snapshot 7" and "Default Setting" stored, the highest number is 7 and 8 is
            // returned; with no numbered names, 1 is returned.
            var highestNum = 0;
            var list = new List<string>(snapshotMap.Keys);
            foreach (var snap in list)
            {
                int snapshotNumber;
                if (int.TryParse(snap.Replace("Snapshot ", ""), out snapshotNumber))
                {
                    if (snapshotNumber > highestNum)
                        highestNum = snapshotNumber;
                }
            }
            return highestNum + 1;
        }

        #region IFileSerializableAdapter Members

        void IFileSerializableAdapter.PreSerialize()
        {
            //nothing to do here
        }

        /// <summary>
        /// After loading, compares BandCount with results.TypePropertiesLoaded. With a fixed band
        /// count, a file holding more bands only produces a warning. With a variable count,
        /// SNAPSHOT links that set bandActive1 up to that number to true are added to
        /// results.Properties. In every case LoadedFromFile is raised and the property grid is
        /// refreshed.
        /// </summary>
        void IFileSerializableAdapter.PostDeserialize(FileLoadResults results)
        {
            if (!(bool)GetProperty(PROP_VAR_CHANNEL_COUNT).GetValue() && BandCount < results.TypePropertiesLoaded)
            {
                MessageBox.Show("This file contains more bands than this block can support. Not all bands were loaded.");
            }
            else if (BandCount < results.TypePropertiesLoaded)
            {
                for (var i = 1; i <= results.TypePropertiesLoaded; i++)
                {
                    var propName = $"{PROP_BAND_ACTIVE}{i}";
                    if (TryGetProperty(propName, out CreatorProperty prop))
                    {
                        var activeBandProperty = RemoteProperty.CreateInstance(this, prop as NodeProperty, LinkType.SNAPSHOT);
                        if (i <= results.TypePropertiesLoaded)
                        {
                            activeBandProperty.SetValue(true);
                        }
                        results.Properties.Add(activeBandProperty);
                    }
                }
            }
            InformListenersOfFileRead();
            IDEForm.Instance.PropertyPanel.RefreshPropertyGrid(this);
        }

        /// <summary>
        /// Raises LoadedFromFile with null event args, and only if a handler is attached.
        /// </summary>
        protected void InformListenersOfFileRead()
        {
            if (LoadedFromFile != null)
            {
                LoadedFromFile(this, null);
            }
        }

        AbstractNode IFileSerializableAdapter.Node
        {
            get { return this; }
        }

        /// <summary>
        /// Converts the attributes of the older XML settings into SNAPSHOT links on this node's
        /// current properties. It throws on an invalid band number, an unknown cut value or a name
        /// with no matching property. Two links that set the global QBW flag and bypassAll to false
        /// are always appended at the end.
        /// </summary>
        List<RemoteProperty> IFileSerializableAdapter.DeserializeOldSettings(XmlNode xmlNode)
        {
            var temp = new List<RemoteProperty>();
            if (xmlNode.Attributes != null)
                foreach (XmlAttribute attribute in xmlNode.Attributes)
                {
                    string key = attribute.Name;
                    string val = attribute.Value;
                    string band = "0";

                    // the "old" XML settings, specified by attributes, use bands formats such as
                    // "TypeNumber2", "Band2", etc
                    // in the "new" properties, its "Type2", "bypass2", etc. convert the old names here
                    if (key.IndexOf("Band") == 0)
                    {
                        try
                        {
                            // Only the single character after "Band" is read as the band number; a
                            // key that is exactly "Band" fails here and is rethrown as an invalid
                            // band number.
                            band = key.Substring(4, 1);
                        }
                        catch (Exception e)
                        {
                            e.Data.Add("Exception type re-thrown", "Exception");
                            throw new Exception("Invalid Band Number", e);
                        }
                        // Moves the band number to the end: "Band2Frequency" becomes "2Frequency",
                        // then "Frequency2".
                        key = key.Replace("Band", "");
                        key = key.Substring(1) + band;
                    }

                    // These old attributes have no counterpart and are dropped.
                    if (key.Equals("TypeNumber") ||
                        key.StartsWith("QPerWidth") ||
                        key.Equals("Name") ||
                        key.Equals("QBType") ||
                        key.Equals("VisibleBands") ||
                        key.Equals("bypassButtonStateBack"))
                    {
                        continue;
                    }

                    // Old bandwidth keys get a Q prefix, so "BW3" becomes "QBW3". Frequency keys
                    // are lowercased and cut to four letters plus the band, so "Frequency2"
                    // becomes "freq2". Any other key only has its first letter lowercased, so
                    // "Type2" becomes "type2".
                    if (key.StartsWith(PROP_BW))
                    {
                        key = "Q" + key;
                    }
                    else if (key.StartsWith("Frequency"))
                    {
                        // A frequency key without a Band prefix keeps band "0" and becomes
                        // "freq0".
                        key = key.ToLower().Substring(0, 4) + band;
                    }
                    else
                    {
                        key = key.ToLower().Substring(0, 1) + key.Substring(1);
                    }

                    // the following property values changed in QTF5.5. this workaround fixes project files that still use
                    // the values from 5.4
                    if (key.StartsWith(PROP_CUT))
                    {
                        // Only the two old cut names are accepted: "Minus6" becomes "-6dB/oct" and
                        // "Minus12" becomes "-12dB/oct". Any other cut value aborts the whole
                        // conversion.
                        if (val == "Minus6")
                        {
                            val = "-6dB/oct";
                        }
                        else if (val == "Minus12")
                        {
                            val = "-12dB/oct";
                        }
                        else
                        {
                            // else, an unknown value, so throw an exception
                            throw new Exception("Invalid Property Value [" + attribute.Name + " = " + attribute.Value + "]");
                        }
                    }

                    CreatorProperty nodeProperty = GetProperty(key);
                    var link = RemoteProperty.CreateInstance(this, nodeProperty as NodeProperty, LinkType.SNAPSHOT);
                    // A key that names no property produces no link and aborts the conversion.
                    if (link == null)
                    {
                        throw new Exception("Invalid Property Name [" + attribute.Name + "]");
                    }
                    // The attribute text is applied only when the property has a converter;
                    // otherwise the link is added without a value taken from the attribute.
                    if (nodeProperty.Converter != null)
                    {
                        link.SetValue(null, nodeProperty.Converter.ConvertFromString(val));
                    }
                    temp.Add(link);

                    // bypasses that were on, switch them off and set the backup
                    if (key.StartsWith(PROP_BYPASS) && !LegoLib.Util.StringUtil.EqualsIgnoreCase(band, "0"))
                    {
                        // A numbered bypass key also adds a bypassBackup link for the same band,
                        // set to false. A bypass key without a band number keeps band "0" and gets
                        // no such link.
                        RemoteProperty bypassBackup = RemoteProperty.CreateInstance(this,
                            GetProperty(PROP_BYPASS_BACKUP + band) as NodeProperty, LinkType.SNAPSHOT);
                        bypassBackup.SetValue(null, false);
                        temp.Add(bypassBackup);
                    }
                }

            // As these two links come last in the list, they follow any per-band values converted
            // above.
            var qwLink = RemoteProperty.CreateInstance(this, GetProperty(PROP_QBW) as NodeProperty, LinkType.SNAPSHOT);
            qwLink.SetValue(null, false);
            temp.Add(qwLink);
            var bypassAllLink = RemoteProperty.CreateInstance(this, GetProperty(PROP_BYPASS_ALL) as NodeProperty, LinkType.SNAPSHOT);
            bypassAllLink.SetValue(null, false);
            temp.Add(bypassAllLink);


            return temp;
        }

        #endregion IFileSerializableAdapter Members

        
        #region rt scripting support methods

        /// <summary>
        /// Direct view of numBands with no range check; reading BandCount may overwrite it.
        /// </summary>
        public int BandNumber
        {
            get
            {
                return (int)GetProperty(PROP_NUM_BANDS).GetValue();
            }
            set
            {
                GetProperty(PROP_NUM_BANDS).SetValue(value);
            }
        }

        /// <summary>
        /// With varChannelCount on, counts the active bands among 1 to 16 and writes the total into
        /// numBands as a side effect of the read; bands 1, 2 and 5 active give 3. With it off,
        /// numBands is returned unchanged.
        /// </summary>
        public override int BandCount
        {
            get
            {
                if ((bool)GetProperty(PROP_VAR_CHANNEL_COUNT).GetValue())
                {
                    int count = 0;
                    for (var i = 1; i <= MaxBandCount; i++)
                    {
                        if ((bool)GetProperty(PROP_BAND_ACTIVE + i).GetValue())
                            count++;
                    }
                    BandNumber = count;
                    return count;
                }
                else
                {
                    return BandNumber;
                }
            }
        }

        /// <summary>
        /// Activates the band after the current numBands and gives it defaults: gain 0, frequency
        /// 1000, QBW 1.0, PEQ type and not bypassed. With 3 bands, band 4 is set up. The global QBW
        /// flag is then set to its own value, the type rules are reapplied to all counted bands,
        /// and the node is removed from every parameter set that references it.
        /// </summary>
        public void AddFilter()
        {
            int oldNumBands = BandNumber;
            int bandToAdd = oldNumBands + 1;
            string propBandActive = PROP_BAND_ACTIVE + bandToAdd;
            this[propBandActive] = true;
            
            string propGain = PROP_GAIN + bandToAdd;
            GetProperty(propGain).SetValue(0.0d);
            
            string propFreq = PROP_FREQ + bandToAdd;
            GetProperty(propFreq).SetValue(1000);
            
            string propQBW = PROP_QBW + bandToAdd;
            GetProperty(propQBW).SetValue(1.0d);
            
            string propType = PROP_TYPE + bandToAdd;
            GetProperty(propType).SetValue(ParametricEQ.BandType.PEQ);
            
            string propBypass = PROP_BYPASS + bandToAdd;
            GetProperty(propBypass).SetValue(false);

            var qwProp = GetProperty(PROP_QBW);
            var qwVal = (bool)qwProp.GetValue();
            qwProp.SetValue(qwVal);
            // Reading BandCount here also recounts the active bands; with varChannelCount on, this
            // updates numBands to include the new band.
            for (int i = 0; i < BandCount; i++)
            {
                DoTypeSideEffects(i + 1, false); // Band numbers start a 1, but the graphfilter list
                                                 //index starts at 0, so adding just 1
            }

            ClearParameterSets();
        }

        /// <summary>
        /// Deactivates the band numbered numBands, reapplies the type rules to the remaining bands
        /// and detaches the node from its parameter sets. The deactivated band's values stay in its
        /// properties.
        /// </summary>
        public void DeleteFilter()
        {
            int bandToDelete = BandNumber;
            string propBandActive = PROP_BAND_ACTIVE + bandToDelete;
            this[propBandActive] = false;

            for (int i = 0; i < BandCount; i++)
            {
                DoTypeSideEffects(i + 1, false); // Band numbers start a 1, but the graphfilter list
                                                 //index starts at 0, so adding just 1
            }

            ClearParameterSets();
        }

        /// <summary>
        /// Returns the project's parameter sets whose remote owners include this node, compared by
        /// reference.
        /// </summary>
        private System.Collections.Generic.List<Norvivex.Creator.PanelObjects.ParameterSets.ParameterSet> FindParameterSets()
        {
            var list = new System.Collections.Generic.List<Norvivex.Creator.PanelObjects.ParameterSets.ParameterSet>();
            var all = IDEForm.Instance.ProjectParamSets;
            for (var i = 0; i < all.Count; i++)
            {
                if (all[i].GetRemoteOwners().OfType<AbstractNode>().Any(obj => obj == this))
                {
                    list.Add(all[i]);
                }
            }
            return list;
        }

        /// <summary>
        /// Removes the whole node from each parameter set that references it.
        /// </summary>
        private void ClearParameterSets()
        {
            var sets = FindParameterSets();
            foreach (var set in sets)
            {
                set.RemoveRemoteObject(this);
            }
        }

        /// <summary>
        /// Adds the links for one band's properties to each parameter set that already references
        /// this node.
        /// </summary>
        private void AddBandToPSet(int band)
        {
            var sets = FindParameterSets();
            foreach (var set in sets)
            {
                set.AddRemoteObject(GetProperty(PROP_BAND_ACTIVE + band) as NodeProperty);
                set.AddRemoteObject(GetProperty(PROP_TYPE + band) as NodeProperty);
                set.AddRemoteObject(GetProperty(PROP_FREQ + band) as NodeProperty);
                set.AddRemoteObject(GetProperty(PROP_QBW + band) as NodeProperty);
                set.AddRemoteObject(GetProperty(PROP_QBW + band) as NodeProperty);
                set.AddRemoteObject(GetProperty(PROP_BW + band) as NodeProperty);
                set.AddRemoteObject(GetProperty(PROP_GAIN + band) as NodeProperty);
                set.AddRemoteObject(GetProperty(PROP_CUT + band) as NodeProperty);
                set.AddRemoteObject(GetProperty(PROP_BYPASS + band) as NodeProperty);
                set.AddRemoteObject(GetProperty(PROP_BYPASS_BACKUP + band) as NodeProperty);
            }
        }

        /// <summary>
        /// Counterpart of AddBandToPSet: looks up each of the band's property links in those sets
        /// and removes it.
        /// </summary>
        private void RemoveBandFromPset(int band)
        {
            var sets = FindParameterSets();
            foreach (var set in sets)
            {
                set.RemoveRemoteProperty(set.GetRemoteProperty(this, PROP_BAND_ACTIVE + band));
                set.RemoveRemoteProperty(set.GetRemoteProperty(this, PROP_TYPE + band));
                set.RemoveRemoteProperty(set.GetRemoteProperty(this, PROP_FREQ + band));
                set.RemoveRemoteProperty(set.GetRemoteProperty(this, PROP_QBW + band));
                set.RemoveRemoteProperty(set.GetRemoteProperty(this, PROP_QBW + band));
                set.RemoveRemoteProperty(set.GetRemoteProperty(this, PROP_BW + band));
                set.RemoveRemoteProperty(set.GetRemoteProperty(this, PROP_GAIN + band));
                set.RemoveRemoteProperty(set.GetRemoteProperty(this, PROP_CUT + band));
                set.RemoveRemoteProperty(set.GetRemoteProperty(this, PROP_BYPASS + band));
                set.RemoveRemoteProperty(set.GetRemoteProperty(this, PROP_BYPASS_BACKUP + band));
            }
        }

        #endregion

        /// <summary>
        /// Only a node owned by a Gonzo DSP can be inactive, and only while bypassAll is true;
        /// under any other owner the node reports active.
        /// </summary>
        public override bool IsActive()
        {
            var bypassAll = false;
            if (OwnerDSP is Gonzo)
                bypassAll = (bool)this[PROP_BYPASS_ALL];
            if (!bypassAll)
                return true;
            return false;
        }

        /// <summary>
        /// Decides whether a band counts as dirty. It returns false if the band's type, gain or
        /// bypass property is missing, or if the band is bypassed. It returns true for notch, low
        /// pass and high pass regardless of gain. Otherwise it returns true only for non-zero gain,
        /// so a PEQ at gain 0 is not dirty and one at 0.5 is.
        /// </summary>
        public bool BandIsDirty(int index)
        {
            CreatorProperty typeProp;
            CreatorProperty gainProp;
            CreatorProperty bypassProp;
            TryGetProperty(PROP_TYPE + index, out typeProp);
            TryGetProperty(PROP_GAIN + index, out gainProp);
            TryGetProperty(PROP_BYPASS + index, out bypassProp);
            if (bypassProp != null && typeProp != null && gainProp != null)
            {
                if ((bool)bypassProp.GetValue())
                {
                    return false;
                }
                var type = (ParametricEQ.BandType)typeProp.GetValue();
                if (type == ParametricEQ.BandType.Notch ||
                    type == ParametricEQ.BandType.LowPass ||
                    type == ParametricEQ.BandType.HighPass)
                {
                    return true;
                }
                if ((double)gainProp.GetValue() != 0)
                {
                    return true;
                }
            }
            return false;
        }

        #region netlist

        /// <summary>
        /// The netlist node name is "SPEQ" under a Gonzo DSP and "PEQ" otherwise.
        /// </summary>
        public override string GetNetListNodeName()
        {
            if (OwnerDSP is Gonzo)
            {
                return "SPEQ";
            }
            return "PEQ";
        }

        /// <summary>
        /// Builds "key=NAME{bands,width}", then the subclass segment, then one ":{...}" segment per
        /// counted band. With two bands, a non-Gonzo owner and TypeNumber 4, the result is
        /// "key=PEQ{2,1}:{...}:{...}".
        /// </summary>
        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            var netList = GetNetListKey();
            var nodeName = GetNetListNodeName();
            var numBands = BandCount;
            var filterWidth = 0; // 0 is for narrow and 2 is for wide
            // && binds tighter than ||, so this reads as TypeNumber from 0 to 3, or exactly 5; the
            // result is width 2 in those cases, 1 for 4 and 0 for any other value.
            if (TypeNumber >= 0 && TypeNumber <= 3 ||
                TypeNumber == 5)
            {
                filterWidth = 2;
            }
            if (TypeNumber == 4)
            {
                filterWidth = 1;
            }
            nodeName += "{" + numBands + "," + filterWidth + "}";
            nodeName = nodeName + SubClassSerializeNetList(properties);
            for (var i = 1; i <= BandCount; i++)
            {
                nodeName += ":{" + SerializeNetListForBand(i, properties) + "}";
            }

            netList = netList + "=" + nodeName;
            return netList;
        }

        /// <summary>
        /// Adds a segment after the header for Gonzo owners holding an empty quoted string, F and
        /// 0.0; other owners add nothing.
        /// </summary>
        protected virtual String SubClassSerializeNetList(CreatorPropertyCollection properties)
        {
            // for the gonzo eq command, the out destination is required, but since there's no ui for that,
            // just store a blank value and ignore it when sending
            if (this.OwnerDSP is Gonzo)
            {
                return @":{"""",F,0.0}";
            }
            return @"";
        }

        /// <summary>
        /// Hook for subclasses; it receives the second colon-separated segment with its braces
        /// removed.
        /// </summary>
        protected virtual void SubClassDeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {

        }

        /// <summary>
        /// Parses a string in the SerializeNetList form. Text before the first "{" is dropped, the
        /// rest is split on ':', and one leading "{" and one trailing "}" are removed from each
        /// piece. The first piece is the header, and the second goes to the subclass hook.
        /// </summary>
        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            if (propValuesNetList == null)
                return;

            propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf("{"));
            var subBands = propValuesNetList.Split(':');
            int valIndex;
            for (valIndex = 0; valIndex < subBands.Length; valIndex++)
            {
                if (subBands[valIndex].StartsWith("{"))
                    subBands[valIndex] = subBands[valIndex].Remove(0, 1);
                if (subBands[valIndex].EndsWith("}"))
                    subBands[valIndex] = subBands[valIndex].Remove(subBands[valIndex].Length - 1, 1);
            }
            if (subBands.Length > 1)
                SubClassDeserializeNetList(properties, subBands[1]);
            // The count comes from this node, not from the header piece, and bands are read from
            // the last BandCount pieces. Pieces "2,1", "a", "b" with two bands start at piece 1,
            // so band 1 reads "a". A Gonzo string has an extra segment, giving four pieces, so
            // reading starts at piece 2.
            int bandsToDeselect = BandCount;
            valIndex = subBands.Length - bandsToDeselect;
            for (var band = 1; band <= BandCount; band++) //start at 1 for SET_PARAM command indices
            {
                DeserializeNetListForBand(band, properties, subBands[valIndex]);
                valIndex++;
            }
        }

        /// <summary>
        /// Formats one value for the netlist. Band and cut types use ParametricEQ's names. Per-band
        /// QBW or BW doubles get three decimals in the invariant culture, so 2 gives "2.000". Ints
        /// get ".0" appended, so 1000 gives "1000.0". Strings are wrapped in double quotes, and
        /// anything else goes to the base class. A null property gives an empty string.
        /// </summary>
        public override string SerializePropertyValueToNetList(CreatorProperty property, object val)
        {
            if (property == null)
                return "";
            var name = property.Name;
            string serializedProp;
            if (val is ParametricEQ.BandType)
            {
                serializedProp = ParametricEQ.SerializeBandTypeToNetListString((ParametricEQ.BandType)val);
            }
            else if (val is ParametricEQ.CutType)
            {
                serializedProp = ParametricEQ.SerializeCutTypeToNetListString((ParametricEQ.CutType)val);
            }
            else if ((val is double) && (Regex.IsMatch(name, @"^QBW[0-9]+$") || Regex.IsMatch(name, @"^BW[0-9]+$")))
            {
                // q is sent as a float with three decimals, e.g. 1.000
                serializedProp = ((double)val).ToString("0.000", CultureInfo.InvariantCulture);
            }
            else if (val is int)
            {
                serializedProp = (int)val + ".0";
            }
            else if (val is string)
            {
                serializedProp = "\"" + val + "\"";
            }
            else
            {
                serializedProp = base.SerializePropertyValueToNetList(property, val);
            }
            return serializedProp;
        }

        /// <summary>
        /// Reverses the formatting above for band types, cut types and ints; a parse failure is
        /// logged and yields null. Ints are parsed as doubles in the invariant culture and
        /// truncated, so "1000.0" gives 1000 and "2.7" gives 2. Other types go to the base class,
        /// and a null property or value gives null.
        /// </summary>
        public override object DeserializePropertyValueFromNetList(CreatorProperty property, string netListVal)
        {
            if (property == null || netListVal == null)
                return null;
            object val = null;
            if (property.PropertyType == typeof(ParametricEQ.BandType))
            {
                try
                {
                    val = ParametricEQ.DeserializeBandTypeFromNetListString(netListVal);
                }
                catch (Exception e)
                {
                    ApplicationLog.Error(e);
                }
            }
            else if (property.PropertyType == typeof(ParametricEQ.CutType))
            {
                try
                {
                    val = ParametricEQ.DeserializeCutTypeFromNetListString(netListVal);
                }
                catch (Exception e)
                {
                    ApplicationLog.Error(e);
                }
            }
            else if (property.PropertyType == typeof(int))
            {
                try
                {
                    val = (int)double.Parse(netListVal, CultureInfo.InvariantCulture);
                }
                catch (Exception e)
                {
                    ApplicationLog.Error(e);
                }
            }
            else
            {
                val = base.DeserializePropertyValueFromNetList(property, netListVal);
            }
            return val;
        }

        /// <summary>
        /// Writes one band as six comma-separated values in the fixed order freq, QBW, gain, cut,
        /// type, bypass. DeserializeNetListForBand reads them in the same order, so the two methods
        /// must change together.
        /// </summary>
        protected string SerializeNetListForBand(int bandNumber, CreatorPropertyCollection properties)
        {
            var netListBand = "";
            netListBand += "" + SerializePropertyValueToNetList(FindProperty(properties, PROP_FREQ + bandNumber)) + ",";
            netListBand += SerializePropertyValueToNetList(FindProperty(properties, PROP_QBW + bandNumber)) + ",";
            netListBand += SerializePropertyValueToNetList(FindProperty(properties, PROP_GAIN + bandNumber)) + ",";
            netListBand += SerializePropertyValueToNetList(FindProperty(properties, PROP_CUT + bandNumber)) + ",";
            netListBand += SerializePropertyValueToNetList(FindProperty(properties, PROP_TYPE + bandNumber)) + ",";
            netListBand += SerializePropertyValueToNetList(FindProperty(properties, PROP_BYPASS + bandNumber));
            return netListBand;
        }

        /// <summary>
        /// Sets the band's six properties from one comma-separated piece, in the serialized order.
        /// The piece must hold at least six fields, and each named property must exist in
        /// properties.
        /// </summary>
        private void DeserializeNetListForBand(int bandNumber, CreatorPropertyCollection properties, string propValuesNetList)
        {
            if (propValuesNetList == null)
                return;

            var index = 0;
            var netListPropVals = (propValuesNetList.Split(','));
            CreatorProperty prop = FindProperty(properties, PROP_FREQ + bandNumber);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, netListPropVals[index]));
            index++;
            prop = FindProperty(properties, PROP_QBW + bandNumber);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, netListPropVals[index]));
            index++;
            prop = FindProperty(properties, PROP_GAIN + bandNumber);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, netListPropVals[index]));
            index++;
            prop = FindProperty(properties, PROP_CUT + bandNumber);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, netListPropVals[index]));
            index++;
            prop = FindProperty(properties, PROP_TYPE + bandNumber);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, netListPropVals[index]));
            index++;
            prop = FindProperty(properties, PROP_BYPASS + bandNumber);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, netListPropVals[index]));
        }

        #endregion
    }
}
