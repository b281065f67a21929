/*
 * Models a feedback-suppression processing node with sixteen filter bands whose settings live in
 * named node properties; the per-band properties end in a band number from 1 to 16. Construction
 * loads content presets from an XML file. Changes to the disable property go through
 * ToggleFilterBypass, which forces or restores system gain and the bypass flags through their
 * backup properties. SerializeNetList flattens the properties into a colon-separated list of
 * brace-wrapped sections, and DeserializeNetList reads that same section order back, so the two
 * must change together. The file-adapter members convert the bands to and from shared
 * parametric-EQ settings.
 */
using System.Xml;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Util;
using Northwoods.Go;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using style.net.lib;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// One named content preset. Index is its position among the attributed children of the Presets
    /// root, counted from 0, and Properties holds its per-property values.
    /// </summary>
    public struct FeedbackContentPresets
    {
        public int Index;
        public string Name;
        public List<FeedbackPresetProperty> Properties;

        public FeedbackContentPresets(int index, string name)
        {
            Index = index;
            Name = name;
            Properties = new List<FeedbackPresetProperty>();
        }

        public override string ToString()
        {
            return Index + ": " + Name;
        }
    }
    /// <summary>
    /// One property value set within a preset. The three values hold boxed doubles once parsed, and
    /// stay null when the XML node had no attributes.
    /// </summary>
    public struct FeedbackPresetProperty
    {
        public string Name;
        public object ValueRec;
        public object ValueLow;
        public object ValueHigh;

        public override string ToString()
        {
            return Name + " | rec: " + ValueRec + ", low: " + ValueLow + ", high: " + ValueHigh;
        }
    }
    public class FeedbackSuppression : SPModuleNode, IFileSerializableAdapter
    {
        /// <summary>
        /// Written to the netlist as its integer value, so Recommended, Low and High become 0, 1
        /// and 2; reordering the members changes the output.
        /// </summary>
        public enum SensitivityType
        {
            Recommended = 0,
            Low,
            High
        }

        // Names for non-repeating, predictable properties
        public const string PropDisable = "disable";
        public const string PropFilterBypass = "filterBypass";
        public const string PropFilterBypassBu = "filterBypassBU";
        public const string PropFilterFrequency = "filterFrequency";
        public const string PropFilterGain = "filterGain";
        public const string PropFilterQ = "filterQ";
        public const string PropFilterStatic = "filterStatic";
        public const string PropReleaseTime = "releaseTime";
        public const string PropSensitivity = "sensitivity";
        public const string PropSystemBypass = "bypass";
        public const string PropSystemBypassBu = "bypassBU";
        public const string PropQBW = "QBW";
        public const string PropSystemGain = "systemGain";
        public const string PropSystemGainBu = "systemGainBU";

        // Names for repeating properties using Command Funcs
        // NOTE: These must match the parser names
        public const string PropertyCmdActivate = "cmdActivate";
        public const string PropertyCmdBypassFilters = "cmdBypassFilters";
        public const string PropertyCmdClear = "cmdClear";
        public const string PropertyCmdLockFilters = "cmdLockFilters";
        public const string PropertyCmdUnlock = "cmdUnlock";

       public const string PROP_CHANNEL_LABEL_PREFIX = "label";

        /// <summary>
        /// Band numbers in property names run from 1 to NumFilters. Loops that count from 0 add
        /// NetlistFilterOffset to reach them, so with an offset of 1, index 0 maps to the suffix 1,
        /// as in filterGain1.
        /// </summary>
        public const int NumFilters = 16;
        public const int NetlistFilterOffset = 1;

        /// <summary>
        /// Node creation depends on ParseXmlPresets succeeding, since any exception it raises
        /// leaves the constructor.
        /// </summary>
        public FeedbackSuppression()
        {
            LeftPropNamePrefix = PROP_CHANNEL_LABEL_PREFIX;
            RightPropNamePrefix = PROP_CHANNEL_LABEL_PREFIX;
            AllowAddToTimer = false;
            ParseXmlPresets();
        }

        private readonly List<FeedbackContentPresets> presets = new List<FeedbackContentPresets>();

        public List<FeedbackContentPresets> ContentPresets
        {
            get
            {
                return presets;
            }
        }

        /// <summary>
        /// True as soon as any band reports active, and false when no band is active.
        /// </summary>
        public bool FiltersActive
        {
            get
            {
                for (int i = 0; i < NumFilters; i++)
                {
                    if (FilterActive(i + NetlistFilterOffset))
                    {
                        return true;
                    }
                }

                return false;
            }
        }
        /// <summary>
        /// Requires every one of the sixteen bands to be active.
        /// </summary>
        public bool AllFiltersActive
        {
            get
            {
                for (int i = 0; i < NumFilters; i++)
                {
                    if (!FilterActive(i + NetlistFilterOffset))
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// True when each active band has its bypass flag set. Inactive bands are ignored, so with
        /// no active bands the result is true. The cast expects the bypass property to hold a bool.
        /// </summary>
        public bool FiltersBypassed
        {
            get
            {
                for (int i = 0; i < NumFilters; i++)
                {
                    if (FilterActive(i + NetlistFilterOffset)
                        && (bool)GetProperty(PropFilterBypass + (i + NetlistFilterOffset)).GetValue() == false)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Follows the same rule as FiltersBypassed, but for the static flag: true unless some
        /// active band is not static, which includes the case of no active bands.
        /// </summary>
        public bool FiltersLocked
        {
            get
            {
                for (int i = 0; i < NumFilters; i++)
                {
                    if (FilterActive(i + NetlistFilterOffset)
                        && (bool)GetProperty(PropFilterStatic + (i + NetlistFilterOffset)).GetValue() == false)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        public bool IsDisabled
        {
            get { return (bool)GetProperty(PropDisable).GetValue(); }
        }

        /// <summary>
        /// Takes a band number from 1 to 16, not a zero-based index. FilterData.IsActiveFilter
        /// decides activity from that band's gain and frequency, both read as doubles.
        /// </summary>
        public bool FilterActive(int index)
        {
            return FilterData.IsActiveFilter(
                (double)GetProperty(PropFilterGain + index).GetValue(),
                (double)GetProperty(PropFilterFrequency + index).GetValue());
        }

        /// <summary>
        /// Loads presets from VELRINIXPresets.xml in the working directory on every construction; a
        /// missing file or a missing name, rec, low or high attribute throws, and values parse with
        /// the invariant culture.
        /// </summary>
        public void ParseXmlPresets()
        {
            var maxDoc = new XmlDocument();
            maxDoc.Load("VELRINIXPresets.xml");

            var index = 0;
            // A document whose root is not named Presets yields no presets rather than an error.
            XmlElement presetRoot = maxDoc["Presets"];
            if (presetRoot == null)
                return;

            foreach (XmlNode preset in presetRoot.ChildNodes)
            {
                // Non-element children such as comments have null Attributes, so they are skipped
                // without using up an index.
                if (preset.Attributes != null)
                {
                    var presetInfo = new FeedbackContentPresets(index++, preset.Attributes["name"].Value);

                    foreach (XmlNode presetProperty in preset.ChildNodes)
                    {
                        var property = new FeedbackPresetProperty();
                        // A child without attributes is still added to the preset, with a null
                        // name and null values.
                        if (presetProperty.Attributes != null)
                        {
                            property.Name = presetProperty.Attributes["name"].Value;
                            property.ValueRec = double.Parse(presetProperty.Attributes["rec"].Value, CultureInfo.InvariantCulture);
                            property.ValueLow = double.Parse(presetProperty.Attributes["low"].Value, CultureInfo.InvariantCulture);
                            property.ValueHigh = double.Parse(presetProperty.Attributes["high"].Value, CultureInfo.InvariantCulture);
                        }

                        presetInfo.Properties.Add(property);
                    }

                    presets.Add(presetInfo);
                }
            }
        }

        /// <summary>
        /// Disabling saves system gain, system bypass and each band bypass into their BU
        /// properties. It then forces gain to 0.0 and every bypass to true, and makes them
        /// read-only. Enabling copies the saved values back and unlocks them. Each backup is
        /// written before its property is forced; otherwise the saved value would already be the
        /// forced one.
        /// </summary>
        public void ToggleFilterBypass()
        {
            var disabled = (bool)GetProperty(PropDisable).GetValue();
            var systemGainProp = GetProperty(PropSystemGain);
            var systemGainBypassProp = GetProperty(PropSystemGainBu);
            var systemBypassProp = GetProperty(PropSystemBypass);
            var systemBypassBypassProp = GetProperty(PropSystemBypassBu);
            if (disabled)
            {
                systemGainBypassProp.SetValue(systemGainProp.GetValue());
                systemGainProp.SetValue(0.0);
                systemGainProp.ReadOnly = true;

                systemBypassBypassProp.SetValue(systemBypassProp.GetValue());
                systemBypassProp.SetValue(true);
                systemBypassProp.ReadOnly = true;

                // Band numbers 1 to 16 are used directly here, which matches i +
                // NetlistFilterOffset elsewhere.
                for (int i = 1; i <= NumFilters; i++)
                {
                    var bypassProp = GetProperty(PropFilterBypass + i);
                    var bypassBypassProp = GetProperty(PropFilterBypassBu + i);

                    bypassBypassProp.SetValue(bypassProp.GetValue());
                    bypassProp.SetValue(true);
                    bypassProp.ReadOnly = true;
                }
            }
            else
            {
                systemGainProp.SetValue(systemGainBypassProp.GetValue());
                systemGainProp.ReadOnly = false;

                if (systemBypassProp.GetValue() != systemBypassBypassProp.GetValue())
                {
                    systemBypassProp.SetValue(systemBypassBypassProp.GetValue());
                }

                systemBypassProp.ReadOnly = false;

                for (int i = 1; i <= NumFilters; i++)
                {
                    var bypassProp = GetProperty(PropFilterBypass + i);
                    var bypassBypassProp = GetProperty(PropFilterBypassBu + i);

                    bypassProp.SetValue(bypassBypassProp.GetValue());
                    bypassProp.ReadOnly = false;
                }
            }
        }

        protected override AbstractForm CreateNodeForm()
        {
            return new FeedbackSuppressionForm(this);
        }

        /// <summary>
        /// Gives each band's gain, frequency, Q and bypass properties a NetListIndex1 of the band
        /// number plus NetlistFilterOffset, so band 1 gets "2" and band 16 gets "17".
        /// </summary>
        protected override void InitializeSubNode()
        {
            base.InitializeSubNode();
            for (int i = 1; i <= NumFilters; i++)
            {
                var filterGainProp = GetProperty(PropFilterGain + i);
                var filterFreqProp = GetProperty(PropFilterFrequency + i);
                var filterQProp = GetProperty(PropFilterQ + i);
                var filterBypassProp = GetProperty(PropFilterBypass + i);

                filterGainProp.NetListIndex1 = (NetlistFilterOffset + i).ToString();
                filterFreqProp.NetListIndex1 = (NetlistFilterOffset + i).ToString();
                filterQProp.NetListIndex1 = (NetlistFilterOffset + i).ToString();
                filterBypassProp.NetListIndex1 = (NetlistFilterOffset + i).ToString();
            }
        }

        /// <summary>
        /// The base handler runs first. A change to disable triggers ToggleFilterBypass, and a
        /// change to system bypass only redraws the views.
        /// </summary>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);
            if (args.Property.Name.Equals(PropDisable))
            {
                ToggleFilterBypass();
            }
            if (args.Property.Name.Equals(PropSystemBypass))
            {
                InvalidateViews();
            }
        }

        /// <summary>
        /// Reads the section layout that SerializeNetList writes. Section 0 is the M or S type tag
        /// and is skipped, 1 is system bypass, 2 is release time and sensitivity, 3 to 18 are each
        /// band's gain, frequency, Q and bypass, 19 holds the sixteen static flags, 20 is system
        /// gain and 21 the five commands. A null string leaves the properties untouched.
        /// </summary>
        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            if (propValuesNetList == null)
            {
                return;
            }

            // Drops the node name before the first brace, so VELRINIX{M}:{...} becomes {M}:{...}.
            // A string with no brace makes IndexOf return -1, and Remove then throws.
            propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf( "{" ));

            var sectionArray = propValuesNetList.Split(':');

            // Strips at most one leading and one trailing brace per section, so {0.0000,1} becomes
            // 0.0000,1. A value containing a colon would split into extra sections and shift every
            // later index.
            for (var currSection = 0; currSection < sectionArray.Length; currSection++)
            {
                if (sectionArray[currSection].StartsWith("{"))
                {
                    sectionArray[currSection] = sectionArray[currSection].Remove(0, 1);
                }

                if (sectionArray[currSection].EndsWith("}"))
                {
                    sectionArray[currSection] = sectionArray[currSection].Remove(sectionArray[currSection].Length - 1, 1);
                }
            }

            //Then split each section into properties
            var currSectionPropArrayIndex = 1;
            // Starts at section 1, since section 0 holds only the type tag.
            var propArray = sectionArray[currSectionPropArrayIndex++].Split(',');
            CreatorProperty currNodeProperty = FindProperty(properties, PropSystemBypass);
            currNodeProperty.SetValue(DeserializePropertyValueFromNetList(currNodeProperty, propArray[0]));

            // done with globals, now do VELRINIX properties
            propArray = sectionArray[currSectionPropArrayIndex++].Split(',');
            currNodeProperty = FindProperty(properties, PropReleaseTime);
            currNodeProperty.SetValue(DeserializePropertyValueFromNetList(currNodeProperty, propArray[0]));

            currNodeProperty = FindProperty(properties, PropSensitivity);
            currNodeProperty.SetValue(DeserializePropertyValueFromNetList(currNodeProperty, propArray[1]));

            // Now filters
            for (var filterIndex = 0; filterIndex < NumFilters; filterIndex++)
            {
                var filterNum = filterIndex + NetlistFilterOffset;
                // Each band uses one section, so after this loop the index points at section 19.
                propArray = sectionArray[currSectionPropArrayIndex++].Split(',');
                currNodeProperty = FindProperty(properties, PropFilterGain + filterNum);
                currNodeProperty.SetValue(DeserializePropertyValueFromNetList(currNodeProperty, propArray[0]));

                currNodeProperty = FindProperty(properties, PropFilterFrequency + filterNum);
                currNodeProperty.SetValue(DeserializePropertyValueFromNetList(currNodeProperty, propArray[1]));

                currNodeProperty = FindProperty(properties, PropFilterQ + filterNum);
                currNodeProperty.SetValue(DeserializePropertyValueFromNetList(currNodeProperty, propArray[2]));

                currNodeProperty = FindProperty(properties, PropFilterBypass + filterNum);
                currNodeProperty.SetValue(DeserializePropertyValueFromNetList(currNodeProperty, propArray[3]));
            }

            // All sixteen static flags share one section and are read by position, with band 1 at
            // index 0.
            propArray = sectionArray[currSectionPropArrayIndex++].Split(',');
            for (int filter = 0; filter < NumFilters; filter++)
            {
                var filterNum = filter + NetlistFilterOffset;
                currNodeProperty = FindProperty(properties, PropFilterStatic + filterNum);
                currNodeProperty.SetValue(DeserializePropertyValueFromNetList(currNodeProperty, propArray[filter]));
            }

            propArray = sectionArray[currSectionPropArrayIndex++].Split(',');
            currNodeProperty = FindProperty(properties, PropSystemGain);
            currNodeProperty.SetValue(DeserializePropertyValueFromNetList(currNodeProperty, propArray[0]));

            // Now commands
            propArray = sectionArray[currSectionPropArrayIndex++].Split(',');
            // The command order here must match SerializeNetList: bypass filters, lock, clear,
            // unlock, activate.
            currNodeProperty = FindProperty(properties, PropertyCmdBypassFilters);
            currNodeProperty.SetValue(DeserializePropertyValueFromNetList(currNodeProperty, propArray[0]));

            currNodeProperty = FindProperty(properties, PropertyCmdLockFilters);
            currNodeProperty.SetValue(DeserializePropertyValueFromNetList(currNodeProperty, propArray[1]));

            currNodeProperty = FindProperty(properties, PropertyCmdClear);
            currNodeProperty.SetValue(DeserializePropertyValueFromNetList(currNodeProperty, propArray[2]));

            currNodeProperty = FindProperty(properties, PropertyCmdUnlock);
            currNodeProperty.SetValue(DeserializePropertyValueFromNetList(currNodeProperty, propArray[3]));

            currNodeProperty = FindProperty(properties, PropertyCmdActivate);
            currNodeProperty.SetValue(DeserializePropertyValueFromNetList(currNodeProperty, propArray[4]));
        }


        public override string GetNetListNodeName()
        {
            return "VELRINIX";
        }

        /// <summary>
        /// Builds the netlist key, an equals sign, then the node name with {M} or {S}, followed by
        /// the sections in the order DeserializeNetList expects.
        /// </summary>
        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            var netlistKey = GetNetListKey();

            var serializedNodeValue = GetNetListNodeName();

            // TypeNumber 0 marks the node M; any other value marks it S.
            if (TypeNumber == 0)
            {
                serializedNodeValue += "{M}";
            }
            else
            {
                serializedNodeValue += "{S}";
            }

            serializedNodeValue += ":{" + SerializePropertyValueToNetList(FindProperty(properties, PropSystemBypass)) + "}"; //global system properties

            var subPropList = ":{";    //Building properties string for VELRINIX configuration
            subPropList += SerializePropertyValueToNetList(FindProperty(properties, PropReleaseTime)); //writing VELRINIX properties with relevant ordering
            subPropList += ",";
            subPropList += SerializePropertyValueToNetList(FindProperty(properties, PropSensitivity));
            subPropList += "}";

            serializedNodeValue += subPropList;

            // Band fields are joined with a comma and a space, giving sections such as :{-3.0000,
            // 1000.0000, 0.7000, followed by the bypass value and a closing brace.
            for (int filterIndex = 1; filterIndex <= NumFilters; filterIndex++)
            {
                var filterPropList = ":{";

                filterPropList += SerializePropertyValueToNetList(FindProperty(properties, PropFilterGain + filterIndex)); //writing VELRINIX properties with relevant ordering
                filterPropList += ", ";
                filterPropList += SerializePropertyValueToNetList(FindProperty(properties, PropFilterFrequency + filterIndex));
                filterPropList += ", ";
                filterPropList += SerializePropertyValueToNetList(FindProperty(properties, PropFilterQ + filterIndex));
                filterPropList += ", ";
                filterPropList += SerializePropertyValueToNetList(FindProperty(properties, PropFilterBypass + filterIndex));
                filterPropList += "}";

                serializedNodeValue += filterPropList;
            }

            var filterStaticList = ":{";

            for (var filterIndex = 1; filterIndex <= NumFilters; filterIndex++)
            {
                var staticValue = SerializePropertyValueToNetList(FindProperty(properties, PropFilterStatic + filterIndex)); //writing VELRINIX properties with relevant ordering

                filterStaticList += staticValue;
                
                // The separator is left out after band 16, so the section ends without a trailing
                // comma.
                if (filterIndex != NumFilters)
                {
                    filterStaticList += ", ";
                }
            }

            filterStaticList += "}";

            serializedNodeValue += filterStaticList;

            var systemGainList = ":{";

            // System gain is formatted here with one decimal instead of going through
            // SerializePropertyValueToNetList, so 12 becomes 12.0 rather than 12.0000. The cast
            // requires the property to hold a double.
            var systemGainDbl = (double)FindProperty(properties, PropSystemGain).GetValue();
            var systemGainStr = systemGainDbl.ToString("0.0", CultureInfo.InvariantCulture);

            systemGainList += systemGainStr; //writing VELRINIX properties with relevant ordering
            systemGainList += "}";

            serializedNodeValue += systemGainList;

            var filterCmdList = ":{"; //Adding commands to properties list
            // Commands are read from the node's own properties through GetProperty, not from the
            // passed collection.
            filterCmdList += SerializePropertyValueToNetList(GetProperty(PropertyCmdBypassFilters)) + ",";
            filterCmdList += SerializePropertyValueToNetList(GetProperty(PropertyCmdLockFilters)) + ",";
            filterCmdList += SerializePropertyValueToNetList(GetProperty(PropertyCmdClear)) + ",";
            filterCmdList += SerializePropertyValueToNetList(GetProperty(PropertyCmdUnlock)) + ",";
            filterCmdList += SerializePropertyValueToNetList(GetProperty(PropertyCmdActivate));
            filterCmdList += "}";

            serializedNodeValue += filterCmdList;

            // Feeds the finished string back through DeserializeNetList, which sets each listed
            // property in the passed collection to the value its serialized text decodes to.
            DeserializeNetList(properties, serializedNodeValue);

            return netlistKey + "=" + serializedNodeValue;
        }

        /// <summary>
        /// Doubles get four decimals in the invariant culture, so 0.7 becomes 0.7000, and a
        /// SensitivityType becomes its integer, so High becomes 2. Other values fall back to the
        /// base formatting, and a null property gives an empty string.
        /// </summary>
        public override string SerializePropertyValueToNetList(CreatorProperty property, object val)
        {
            if (property == null)
            {
                return string.Empty;
            }

            if (val is double)
            {
                string dblString = ((double)val).ToString("0.0000", CultureInfo.InvariantCulture);
                return dblString;
            }

            if (val is SensitivityType)
            {
                return ((int)val).ToString();
            }

                return base.SerializePropertyValueToNetList(property, val);
        }

        /// <summary>
        /// Equals NumFilters and sizes the shared EQ band lists.
        /// </summary>
        public int BandCount => NumFilters;

        AbstractNode IFileSerializableAdapter.Node => this;
        /// <summary>
        /// No work is done before or after file serialization for this node, and
        /// DeserializeOldSettings returns null.
        /// </summary>
        void IFileSerializableAdapter.PostDeserialize(FileLoadResults results)
        {

        }

        void IFileSerializableAdapter.PreSerialize()
        {

        }

        List<RemoteProperty> IFileSerializableAdapter.DeserializeOldSettings(System.Xml.XmlNode xmlNode)
        {
            return null;
        }

        /// <summary>
        /// Produces one PeqBand per band in order from index 0, each typed as a peaking band with a
        /// 6 dB per octave cut. It then wraps them with the node's QBW flag and the bypass-filters
        /// command value.
        /// </summary>
        internal SharedPeqSettings MakeSharedPeqSettings()
        {
            var peqBands = new List<PeqBand>(BandCount);
            for (var i = 0; i < BandCount; i++)
            {
                peqBands.Add(
                    new PeqBand(
                        GetValue<double>(PropFilterGain, i),
                        GetValue<double>(PropFilterFrequency, i),
                        GetValue<double>(PropFilterQ, i),
                        GetValue<bool>(PropFilterBypass, i),
                        GetValue<bool>(PropFilterBypassBu, i),
                        ParametricEQ.BandType.PEQ,
                        ParametricEQ.CutType._6dBOct)
                    );
            }

            return new SharedPeqSettings(this, peqBands, BandCount, GetValue<bool>(PropQBW),
                GetValue<bool>(PropertyCmdBypassFilters));
        }

        /// <summary>
        /// Throws ArgumentException for settings with Qbw set. Bands in the settings fill indexes
        /// from 0 and are marked not static. Any remaining indexes up to BandCount get gain 0.0
        /// plus the plotter's deleted frequency and Q values, so with three bands given, indexes 3
        /// to 15 are reset.
        /// </summary>
        IEnumerable<RemoteProperty> IFileSerializableAdapter.Initialize(SharedPeqSettings settings)
        {
            if (settings.Qbw) // VELRINIX does not support Qbw
            {
                throw new ArgumentException("settngs.Qbw must be false.");
            }

            var props = new List<RemoteProperty>();
            int i = 0;
            for (; i < settings.Bands.Count; i++)
            {
                var band = settings.Bands[i];
                props.CreateOrUpdate(this, PropFilterBypass, i, band.Bypass);
                props.CreateOrUpdate(this, PropFilterBypassBu, i, band.BypassBackup);
                props.CreateOrUpdate(this, PropFilterFrequency, i, band.Frequency);
                props.CreateOrUpdate(this, PropFilterGain, i, band.Gain);
                // The band's Qbw field supplies the Q value.
                props.CreateOrUpdate(this, PropFilterQ, i, band.Qbw);
                props.CreateOrUpdate(this, PropFilterStatic, i, false);
            }

            for (; i < BandCount; i++)
            {
                props.CreateOrUpdate(this, PropFilterFrequency, i, VELRINIXParametricEQPlotter.DELETED_FREQUENCIES[0]);
                props.CreateOrUpdate(this, PropFilterGain, i, 0.0);
                props.CreateOrUpdate(this, PropFilterQ, i, VELRINIXParametricEQPlotter.DELETED_QS[1]);
            }
            
            // The bypass-all flag is stored as its string form, True or False.
            props.CreateOrUpdate(this, PropertyCmdBypassFilters, settings.BypassAll.ToString());
            return props;
        }
    }
}
