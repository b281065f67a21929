/*
 * Reads speaker presets from XML and writes them back as Speaker elements. SpeakerInfo.Parse
 * builds one preset by reading an element's attributes first and then its children. It hands each
 * known child to the matching section parser and gathers IIR numbers and excursion second-order
 * sections on the way. SpeakersInfo.Parse calls it for each Speaker child, groups the results by
 * Type and sorts each group by Index with SpeakerComparer; its getters then look up or filter
 * those groups. SerializeAsSeqFile writes a parsed preset, and SerializeDefaultSeqFile writes a
 * fixed flat preset, in the element layout Parse reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Norvivex.LegoLib;
using System.Drawing.Design;
using Norvivex.LegoLib.Util;
using System.Xml;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.Config
{
    /// <summary>
    /// Holds one preset. Every setter except Version's is private, so after Parse only Version can
    /// change. A base set of DSP sections and a second PSX set exist side by side; the PSX ones
    /// stay null unless a Variant element of type PSX supplies them.
    /// </summary>
    public class SpeakerInfo
    {
        /// <summary>
        /// Private, so instances come only from Parse. excursionIIRInfo is not reset here and keeps
        /// its default null until Parse finds second-order sections.
        /// </summary>
        private SpeakerInfo()
        {
            // A preset counts as a Norvivex preset unless the XML says otherwise, either as an
            // attribute or as a child element.
            IsNorvivexPreset = true;
            smartBassInfo = null;
            dynamicEQInfo = null;
            peqInfo = null;
            peqInfoPSX = null;
            delayInfo = null;
            delayInfoPSX = null;
            bandpassInfo = null;
            bandpassInfoPSX = null;
            navInfo = null;
            limiterInfo = null;
            limiterInfoPSX = null;
            IIRList = null;
            Image = null;
            Description = null;
            EQName = null;
            Version = null;
            Type = 0;
            Index = 0;
        }

        /// <summary>
        /// Sort key within a Type group and the key GetSpeakerInfo(index, type) matches; it is 0
        /// when the attribute is missing.
        /// </summary>
        public int Index { get; private set; }
        /// <summary>
        /// Group key in SpeakersInfo; presets with no type attribute fall into group 0.
        /// </summary>
        public int Type { get; private set; }
        public bool IsNorvivexPreset { get; private set; }
        /// <summary>
        /// The only property with a public setter, so a caller can change the version between Parse
        /// and SerializeAsSeqFile.
        /// </summary>
        public string Version { get; set; }
        public string EQName { get; private set; }
        public string Description { get; private set; }
        public string Image { get; private set; }
        /// <summary>
        /// Not null after Parse: it is an empty array when there is no IIR element. Entries keep
        /// the order they appear in the file, with NaN wherever a value could not be read.
        /// </summary>
        public float[] IIRList { get; private set; }

        public LimiterInfo limiterInfo { get; private set; }
        public LimiterInfo limiterInfoPSX { get; private set; }
        public NavInfo navInfo { get; private set; }
        public BandpassInfo bandpassInfo { get; private set; }
        public BandpassInfo bandpassInfoPSX { get; private set; }
        public DelayInfo delayInfo { get; private set; }
        public DelayInfo delayInfoPSX { get; private set; }
        public PEQInfo peqInfo { get; private set; }
        public PEQInfo peqInfoPSX { get; private set; }
        public SmartBassInfo smartBassInfo { get; private set; }
        public DynamicEQInfo dynamicEQInfo { get; private set; }
        /// <summary>
        /// Null unless at least one ExcursionIIR child produced second-order sections.
        /// </summary>
        public ExcursionIIRInfo excursionIIRInfo { get; private set; }

        /// <summary>
        /// Returns null only for a null node. Malformed index, type or isNorvivexPreset values make
        /// int.Parse or bool.Parse throw out of this method, while bad IIR values are logged and
        /// kept as NaN. A child that appears twice overwrites the earlier one, except IIR and
        /// ExcursionIIR, which accumulate.
        /// </summary>
        public static SpeakerInfo Parse(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return null;
            }

            SpeakerInfo speakerInfo = new SpeakerInfo();

            if (xmlNode.Attributes != null)
            {
                // Attributes with other names are skipped.
                foreach (XmlAttribute attribute in xmlNode.Attributes)
                {
                    if (StringUtil.EqualsIgnoreCase(attribute.Name, "index"))
                    {
                        // int.Parse throws FormatException or OverflowException on a non-integer
                        // or out-of-range value, which aborts the whole parse.
                        speakerInfo.Index = int.Parse(attribute.Value);
                    }
                    else if (StringUtil.EqualsIgnoreCase(attribute.Name, "type"))
                    {
                        speakerInfo.Type = int.Parse(attribute.Value);
                    }
                    else if (StringUtil.EqualsIgnoreCase(attribute.Name, "isNorvivexPreset"))
                    {
                        // A later "isNorvivexPreset" child element overrides this attribute,
                        // because children are read after all attributes.
                        speakerInfo.IsNorvivexPreset = bool.Parse(attribute.Value);
                    }
                    else if (StringUtil.EqualsIgnoreCase(attribute.Name, "version"))
                    {
                        speakerInfo.Version = attribute.Value;
                    }
                }
            }

            // Shared by every IIR child, so two IIR elements concatenate their values rather than
            // replace each other.
            List<float> iirList = new List<float>();

            // A single instance receives every ExcursionIIR child and is attached to the preset
            // only if it ends up holding sections.
            ExcursionIIRInfo info = new ExcursionIIRInfo();

            // Enumerating an XmlNode also yields text and comment nodes. Their names start with
            // '#', so none of the branches below match them.
            foreach (XmlNode childNode in xmlNode)
            {
                if (StringUtil.EqualsIgnoreCase(childNode.Name, "EQName"))
                {
                    speakerInfo.EQName = childNode.InnerText;
                }
                else if (StringUtil.EqualsIgnoreCase(childNode.Name, "Description"))
                {
                    speakerInfo.Description = childNode.InnerText;
                }
                else if (StringUtil.EqualsIgnoreCase(childNode.Name, "isNorvivexPreset"))
                {
                    speakerInfo.IsNorvivexPreset = bool.Parse(childNode.InnerText);
                }
                else if (StringUtil.EqualsIgnoreCase(childNode.Name, "Image"))
                {
                    speakerInfo.Image = childNode.InnerText;
                }
                else if (StringUtil.EqualsIgnoreCase(childNode.Name, "Navigation"))
                {
                    speakerInfo.navInfo = NavInfo.Parse(childNode);
                }
                else if (StringUtil.EqualsIgnoreCase(childNode.Name, "Band-pass"))
                {
                    speakerInfo.bandpassInfo = BandpassInfo.Parse(childNode);
                }
                else if (StringUtil.EqualsIgnoreCase(childNode.Name, "Delay"))
                {
                    speakerInfo.delayInfo = DelayInfo.Parse(childNode);
                }
                else if (StringUtil.EqualsIgnoreCase(childNode.Name, "PEQ"))
                {
                    speakerInfo.peqInfo = PEQInfo.Parse(childNode);
                }
                else if (StringUtil.EqualsIgnoreCase(childNode.Name, "Limiter"))
                {
                    speakerInfo.limiterInfo = LimiterInfo.Parse(childNode);
                }
                else if (StringUtil.EqualsIgnoreCase(childNode.Name, "IIR"))
                {
                    // Values are comma separated. An empty piece, such as the one after a trailing
                    // comma, fails float.Parse below and becomes NaN.
                    foreach (string iirString in childNode.InnerText.Split(",".ToCharArray()))
                    {
                        // Strips line breaks, tabs and spaces so the values may be spread over
                        // several indented lines.
                        string trimmedString = iirString.Trim("\r\n\t ".ToCharArray());

                        // Exactly eight hex digits are taken as the 32 raw bits of a float, most
                        // significant byte first. An eight-digit decimal such as 12345678 also
                        // matches this test and is read as bits, not as a number.
                        if (trimmedString.Length == 8 &&
                            Regex.IsMatch(trimmedString, "^[0-9a-fA-F]+$"))
                        {
                            List<byte> byteList = new List<byte>();
                            // Each pair of digits becomes one byte in written order; for 3F800000
                            // the list is 3F, 80, 00, 00.
                            for (int i = 0; i < trimmedString.Length; i += 2)
                            {
                                /* 
                                 * Convert hex string by byte.
                                 */
                                 byteList.Add(Convert.ToByte(trimmedString.Substring(i, 2), 16));
                            }
                            // BitConverter reads bytes in machine order. On a little-endian
                            // machine the list becomes 00, 00, 80, 3F and ToSingle returns 1.0; on
                            // a big-endian machine the written order already fits.
                            if (BitConverter.IsLittleEndian)
                            {
                                /*
                                 * Pay attention about Endian of binary data!
                                 */
                                byteList.Reverse();
                            }
                            iirList.Add(BitConverter.ToSingle(byteList.ToArray(), 0));
                        }
                        else
                        {
                            try
                            {
                                // float.Parse without a culture argument follows the current
                                // culture, so the accepted decimal separator depends on system
                                // settings.
                                iirList.Add(float.Parse(trimmedString));
                            }
                            catch (Exception ex)
                            {
                                // The failure is logged and NaN is added in its place, so the
                                // values after it keep their positions in IIRList.
                                ApplicationLog.Error(ex);
                                iirList.Add(float.NaN);
                            }
                        }
                    }
                }
                else if (StringUtil.EqualsIgnoreCase(childNode.Name, "SmartBass"))
                {
                    speakerInfo.smartBassInfo = SmartBassInfo.Parse(childNode);
                }
                else if (StringUtil.EqualsIgnoreCase(childNode.Name, "DynamicEQ"))
                {
                    speakerInfo.dynamicEQInfo = DynamicEQInfo.Parse(childNode);
                }
                else if (StringUtil.EqualsIgnoreCase(childNode.Name, "ExcursionIIR"))
                {
                    // Sections are read into the shared info object; whether the preset gets that
                    // object is decided after the loop.
                    info.ParseSOS(childNode);
                }
                else if (StringUtil.EqualsIgnoreCase(childNode.Name, "Variant"))
                {
                    // Stays empty when the Variant has no type attribute, and such a Variant is
                    // then ignored.
                    string variantType = "";

                    if (childNode.Attributes != null)
                    {
                        foreach (XmlAttribute attribute in childNode.Attributes)
                        {
                            if (StringUtil.EqualsIgnoreCase(attribute.Name, "type"))
                            {
                                variantType = attribute.Value;
                            }
                        }
                    }

                    // == is an exact, case-sensitive comparison, so only the value PSX is
                    // accepted; Variants of any other type and their contents are skipped.
                    if (variantType == "PSX")
                    {
                        // Only Band-pass, Delay, PEQ and Limiter are read inside the variant; its
                        // other children are ignored.
                        foreach (XmlNode variantChildNode in childNode.ChildNodes)
                        {
                            if (StringUtil.EqualsIgnoreCase(variantChildNode.Name, "Band-pass"))
                            {
                                speakerInfo.bandpassInfoPSX = BandpassInfo.Parse(variantChildNode);
                            }
                            else if (StringUtil.EqualsIgnoreCase(variantChildNode.Name, "Delay"))
                            {
                                speakerInfo.delayInfoPSX = DelayInfo.Parse(variantChildNode);
                            }
                            else if (StringUtil.EqualsIgnoreCase(variantChildNode.Name, "PEQ"))
                            {
                                speakerInfo.peqInfoPSX = PEQInfo.Parse(variantChildNode);
                            }
                            else if (StringUtil.EqualsIgnoreCase(variantChildNode.Name, "Limiter"))
                            {
                                speakerInfo.limiterInfoPSX = LimiterInfo.Parse(variantChildNode);
                            }
                        }
                    }
                }
            }

            // Converted even when empty, so callers get a zero-length array rather than null.
            speakerInfo.IIRList = iirList.ToArray();

            // Leaves excursionIIRInfo null when no sections were found, which is what lets
            // GetSmartBassSpeakerInfo exclude the preset.
            if (info.SecondOrderSections.Count > 0)
            {
                speakerInfo.excursionIIRInfo = info;
            }

            return speakerInfo;
        }

        /// <summary>
        /// Writes one complete Speaker element for a flat preset: both band-pass filters bypassed
        /// at 20.0 and 20000.0, a PEQ with no bands, zero delay and fixed limiter values. The
        /// version argument is written unchanged. Start and end calls are balanced, so the writer
        /// is left at the depth it had on entry.
        /// </summary>
        public static void SerializeDefaultSeqFile(XmlTextWriter writer, string version)
        {
            {
                string speakerVersion = version;

                writer.WriteStartElement("Speaker");
                writer.WriteAttributeString("type", "0");
                writer.WriteAttributeString("version", speakerVersion);
                writer.WriteElementString("EQName", "Flat");
                writer.WriteElementString("Description", "");
                // false.ToString() gives False, which bool.Parse accepts, so this preset reloads
                // with IsNorvivexPreset false.
                writer.WriteElementString("isNorvivexPreset", false.ToString());
                
                // All eight navigation attributes are written with empty values.
                writer.WriteStartElement("Navigation");

                writer.WriteAttributeString("level1", "");
                writer.WriteAttributeString("level2", "");
                writer.WriteAttributeString("level3", "");
                writer.WriteAttributeString("level4", "");

                writer.WriteAttributeString("label1", "");
                writer.WriteAttributeString("label2", "");
                writer.WriteAttributeString("label3", "");
                writer.WriteAttributeString("label4", "");

                writer.WriteEndElement();

                writer.WriteStartElement("Band-pass");
                {
                    writer.WriteStartElement("HighPass");
                    writer.WriteAttributeString("freq", "20.0");
                    writer.WriteAttributeString("filterType", "BW(24)");
                    writer.WriteAttributeString("bypass", "True");
                    writer.WriteEndElement();
                    writer.WriteStartElement("LowPass");
                    writer.WriteAttributeString("freq", "20000.0");
                    writer.WriteAttributeString("filterType", "BW(24)");
                    writer.WriteAttributeString("bypass", "True");
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();

                writer.WriteStartElement("PEQ");
                writer.WriteAttributeString("UsingBandwidth", "False");
                writer.WriteEndElement();
                
                writer.WriteStartElement("Delay");
                writer.WriteAttributeString("alignmentDelay", "0");
                writer.WriteAttributeString("bypassAlignmentDelay", "False");
                writer.WriteEndElement();

                writer.WriteStartElement("Limiter");
                writer.WriteAttributeString("peakThreshold", "142.0");
                writer.WriteAttributeString("peakAttack", "1.5");
                writer.WriteAttributeString("peakRelease", "100.0");
                writer.WriteAttributeString("rmsThreshold", "100.0");
                writer.WriteAttributeString("rmsAttack", "1000.0");
                writer.WriteAttributeString("rmsRelease", "2000.0");
                writer.WriteEndElement();

                // Closes Speaker, whose inner elements were each closed above.
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes this preset as one Speaker element in the layout Parse reads. The order is name,
        /// description and preset flag as child elements, then navigation, band-pass, whichever of
        /// PEQ, delay and limiter are set, and a PSX Variant when any PSX section exists. Index,
        /// Image, IIR values, SmartBass, DynamicEQ and ExcursionIIR are not written. navInfo and
        /// bandpassInfo are read without a null check, so the preset needs both sections set.
        /// </summary>
        public void SerializeAsSeqFile(XmlTextWriter writer)
        {
            {
                #region Speaker Default Properties.

                writer.WriteStartElement("Speaker");
                // The type is written as 0 whatever Type holds, so the written preset is parsed
                // back into group 0.
                writer.WriteAttributeString("type", "0");
                writer.WriteAttributeString("version", this.Version);
                writer.WriteElementString("EQName", this.EQName);
                writer.WriteElementString("Description", this.Description);
                // bool.ToString gives True or False, both of which bool.Parse accepts on reload.
                writer.WriteElementString("isNorvivexPreset", this.IsNorvivexPreset.ToString());
                
                writer.WriteStartElement("Navigation");
                {
                    writer.WriteAttributeString("level1", this.navInfo.Level1);
                    writer.WriteAttributeString("level2", this.navInfo.Level2);
                    writer.WriteAttributeString("level3", this.navInfo.Level3);
                    writer.WriteAttributeString("level4", this.navInfo.Level4);

                    writer.WriteAttributeString("label1", this.navInfo.Label1);
                    writer.WriteAttributeString("label2", this.navInfo.Label2);
                    writer.WriteAttributeString("label3", this.navInfo.Label3);
                    writer.WriteAttributeString("label4", this.navInfo.Label4);
                }
                writer.WriteEndElement();

                // The Band-pass element is written even when both filters are null, and is then
                // left empty.
                writer.WriteStartElement("Band-pass");
                if (this.bandpassInfo.HighpassInfo != null)
                {
                    writer.WriteStartElement("HighPass");
                    writer.WriteAttributeString("freq", this.bandpassInfo.HighpassInfo.Frequency.ToString());
                    writer.WriteAttributeString("filterType", this.bandpassInfo.HighpassInfo.FilterType);
                    writer.WriteAttributeString("bypass", this.bandpassInfo.HighpassInfo.Bypass.ToString());
                    writer.WriteEndElement();
                }
                if (this.bandpassInfo.LowpassInfo != null)
                {
                    writer.WriteStartElement("LowPass");
                    writer.WriteAttributeString("freq", this.bandpassInfo.LowpassInfo.Frequency.ToString());
                    writer.WriteAttributeString("filterType", this.bandpassInfo.LowpassInfo.FilterType);
                    writer.WriteAttributeString("bypass", this.bandpassInfo.LowpassInfo.Bypass.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();

                if (this.peqInfo != null)
                {
                    writer.WriteStartElement("PEQ");
                    writer.WriteAttributeString("UsingBandwidth", this.peqInfo.UsingBandwidth.ToString());
                    writer.WriteAttributeString("EQGain", this.peqInfo.EQGain.ToString());
                    writer.WriteAttributeString("EQPolarity", this.peqInfo.EQPolarity.ToString());
                    // Band indices are numbered from 1 by position in BandList, so three bands get
                    // 1, 2 and 3 regardless of any value the band objects hold.
                    int k = 1;
                    foreach (PEQBandInfo band in this.peqInfo.BandList)
                    {
                        writer.WriteStartElement("Band");
                        writer.WriteAttributeString("index", k.ToString());
                        writer.WriteAttributeString("type", band.BandType);
                        writer.WriteAttributeString("freq", band.Frequency.ToString());
                        writer.WriteAttributeString("gain", band.Gain.ToString());
                        writer.WriteAttributeString("width", band.Width.ToString());
                        writer.WriteAttributeString("bypass", band.Bypass.ToString());
                        writer.WriteEndElement();
                        k++;
                    }
                    writer.WriteEndElement();
                }
                

                if (this.delayInfo != null)
                {
                    writer.WriteStartElement("Delay");
                    // Only alignmentDelay is written here, while the default preset also writes
                    // bypassAlignmentDelay.
                    writer.WriteAttributeString("alignmentDelay", this.delayInfo.AlignmentDelay.ToString());
                    writer.WriteEndElement();
                }

                if (this.limiterInfo != null)
                {
                    writer.WriteStartElement("Limiter");
                    writer.WriteAttributeString("peakThreshold", this.limiterInfo.PeakThreshold.ToString());
                    writer.WriteAttributeString("peakAttack", this.limiterInfo.PeakAttack.ToString());
                    writer.WriteAttributeString("peakRelease", this.limiterInfo.PeakRelease.ToString());
                    writer.WriteAttributeString("rmsThreshold", this.limiterInfo.RMSThreshold.ToString());
                    writer.WriteAttributeString("rmsAttack", this.limiterInfo.RMSAttack.ToString());
                    writer.WriteAttributeString("rmsRelease", this.limiterInfo.RMSRelease.ToString());
                    writer.WriteEndElement();
                }

                // The Variant element appears only when at least one PSX section is set, so a
                // preset parsed without one is written without one.
                if (this.bandpassInfoPSX != null || this.peqInfoPSX != null || this.delayInfoPSX != null || this.limiterInfoPSX != null)
                {
                    writer.WriteStartElement("Variant");
                    writer.WriteAttributeString("type", "PSX");
                    #region Variant PSX Properties.

                    if (this.bandpassInfoPSX != null)
                    {
                        writer.WriteStartElement("Band-pass");
                        if (this.bandpassInfoPSX.HighpassInfo != null)
                        {
                            writer.WriteStartElement("HighPass");
                            writer.WriteAttributeString("freq", this.bandpassInfoPSX.HighpassInfo.Frequency.ToString());
                            writer.WriteAttributeString("filterType", this.bandpassInfoPSX.HighpassInfo.FilterType);
                            writer.WriteAttributeString("bypass", this.bandpassInfoPSX.HighpassInfo.Bypass.ToString());
                            writer.WriteEndElement();
                        }
                        if (this.bandpassInfoPSX.LowpassInfo != null)
                        {
                            writer.WriteStartElement("LowPass");
                            writer.WriteAttributeString("freq", this.bandpassInfoPSX.LowpassInfo.Frequency.ToString());
                            writer.WriteAttributeString("filterType", this.bandpassInfoPSX.LowpassInfo.FilterType);
                            writer.WriteAttributeString("bypass", this.bandpassInfoPSX.LowpassInfo.Bypass.ToString());
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                    }

                    if (this.peqInfoPSX != null)
                    {
                        writer.WriteStartElement("PEQ");
                        writer.WriteAttributeString("UsingBandwidth", this.peqInfoPSX.UsingBandwidth.ToString());
                        writer.WriteAttributeString("EQGain", this.peqInfoPSX.EQGain.ToString());
                        writer.WriteAttributeString("EQPolarity", this.peqInfoPSX.EQPolarity.ToString());
                        int k = 1;
                        foreach (PEQBandInfo band in this.peqInfoPSX.BandList)
                        {
                            writer.WriteStartElement("Band");
                            writer.WriteAttributeString("index", k.ToString());
                            writer.WriteAttributeString("type", band.BandType);
                            writer.WriteAttributeString("freq", band.Frequency.ToString());
                            writer.WriteAttributeString("gain", band.Gain.ToString());
                            writer.WriteAttributeString("width", band.Width.ToString());
                            writer.WriteAttributeString("bypass", band.Bypass.ToString());
                            writer.WriteEndElement();
                            k++;
                        }
                        writer.WriteEndElement();
                    }

                    if (this.delayInfoPSX != null)
                    {
                        writer.WriteStartElement("Delay");
                        writer.WriteAttributeString("alignmentDelay", this.delayInfoPSX.AlignmentDelay.ToString());
                        writer.WriteEndElement();
                    }

                   // The PSX limiter carries four attributes the base limiter does not:
                   // peakEnabled, clipThreshold, clipEnabled and indicatorOffset.
                   if (this.limiterInfoPSX != null)
                   {
                       writer.WriteStartElement("Limiter");
                       writer.WriteAttributeString("peakThreshold", this.limiterInfoPSX.PeakThreshold.ToString());
                       writer.WriteAttributeString("peakAttack", this.limiterInfoPSX.PeakAttack.ToString());
                       writer.WriteAttributeString("peakRelease", this.limiterInfoPSX.PeakRelease.ToString());
                       writer.WriteAttributeString("peakEnabled", this.limiterInfoPSX.PeakEnabled.ToString());
                       writer.WriteAttributeString("rmsThreshold", this.limiterInfoPSX.RMSThreshold.ToString());
                       writer.WriteAttributeString("rmsAttack", this.limiterInfoPSX.RMSAttack.ToString());
                       writer.WriteAttributeString("rmsRelease", this.limiterInfoPSX.RMSRelease.ToString());
                       writer.WriteAttributeString("clipThreshold", this.limiterInfoPSX.ClipThreshold.ToString());
                       writer.WriteAttributeString("clipEnabled", this.limiterInfoPSX.ClipEnabled.ToString());
                       writer.WriteAttributeString("indicatorOffset", this.limiterInfoPSX.IndicatorOffset.ToString());
                       writer.WriteEndElement();
                   }

                    #endregion
                    // Closes Variant; Speaker is closed after it.
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();

                #endregion
            }
        }

        /// <summary>
        /// Returns the EQName text, which is null when the XML had no EQName element.
        /// </summary>
        public override string ToString()
        {
            return this.EQName;
        }
    }

    /// <summary>
    /// Holds all presets of one file grouped by Type. Each group is a list sorted by Index once
    /// during Parse and only copied out afterwards.
    /// </summary>
    public class SpeakersInfo
    {
        /// <summary>
        /// Maps SpeakerInfo.Type to the presets of that type, held in ascending Index order once
        /// Parse has finished.
        /// </summary>
        private readonly Dictionary<int, List<SpeakerInfo>> speakerInfoMap = new Dictionary<int, List<SpeakerInfo>>();

        private SpeakersInfo()
        {
            Version = string.Empty;
        }

        public string Version { get; private set; }

        /// <summary>
        /// Returns null only for a null node. Children other than Speaker are skipped, and any
        /// exception from SpeakerInfo.Parse stops the whole load.
        /// </summary>
        public static SpeakersInfo Parse(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return null;
            }

            SpeakersInfo speakersInfo = new SpeakersInfo();

            if (xmlNode.Attributes != null)
            {
                foreach (XmlAttribute attribute in xmlNode.Attributes)
                {
                    if (StringUtil.EqualsIgnoreCase(attribute.Name, "version"))
                    {
                        speakersInfo.Version = attribute.Value;
                    }
                }
            }

            foreach (XmlNode childNode in xmlNode)
            {
                if (StringUtil.EqualsIgnoreCase(childNode.Name, "Speaker"))
                {
                    SpeakerInfo speakerInfo = SpeakerInfo.Parse(childNode);
                    if (speakerInfo != null)
                    {
                        // Looks up the existing group or starts a new list; storing it back
                        // afterwards is what inserts a new group and only repeats the entry for an
                        // existing one.
                        List<SpeakerInfo> speakerInfoList = speakersInfo.speakerInfoMap.ContainsKey(speakerInfo.Type) ? 
                            speakersInfo.speakerInfoMap[speakerInfo.Type] : new List<SpeakerInfo>();
                        speakerInfoList.Add(speakerInfo);

                        speakersInfo.speakerInfoMap[speakerInfo.Type] = speakerInfoList;
                    }
                }
            }

            // Sorting runs once, after all presets are in. List.Sort is not stable, so two presets
            // with the same Index may end up in either order.
            foreach (List<SpeakerInfo> speakerInfoList in speakersInfo.speakerInfoMap.Values)
            {
                speakerInfoList.Sort(new SpeakerComparer());
            }

            return speakersInfo;
        }

        /// <summary>
        /// Returns a new array on each call, so changes to it do not touch the map; an unknown type
        /// yields null rather than an empty array.
        /// </summary>
        public SpeakerInfo[] GetSpeakerInfo(int type)
        {
            if (!this.speakerInfoMap.ContainsKey(type)) return null; 
            return this.speakerInfoMap[type].ToArray();
        }

        /// <summary>
        /// Searches only the given Type group. With duplicate Index values it returns the first one
        /// in sorted order, and it returns null when the type or index is absent.
        /// </summary>
        public SpeakerInfo GetSpeakerInfo(int index , int type)
        {
            if (!this.speakerInfoMap.ContainsKey(type)) return null;
            return this.speakerInfoMap[type].FirstOrDefault(info => { return info.Index == index; });
        }

        /// <summary>
        /// Collects presets from every group that have SmartBass, Limiter and excursion IIR data
        /// all present. Groups follow the dictionary's enumeration order and each keeps its Index
        /// order. The result is empty, not null, when none qualify.
        /// </summary>
        public SpeakerInfo[] GetSmartBassSpeakerInfo()
        {
            List<SpeakerInfo> speakerInfoList = new List<SpeakerInfo>();
            foreach (List<SpeakerInfo> infos in this.speakerInfoMap.Values)
            {
                IEnumerable<SpeakerInfo> sbInfos = infos.Where(info => { return info.smartBassInfo != null && info.limiterInfo != null && info.excursionIIRInfo != null; });
                speakerInfoList.AddRange(sbInfos);
            }

            return speakerInfoList.ToArray();
        }

        /// <summary>
        /// Same collection pattern as the SmartBass getter, with a DynamicEQ element as the only
        /// requirement.
        /// </summary>
        public SpeakerInfo[] GetDynamicEQSpeakerInfo()
        {
            List<SpeakerInfo> speakerInfoList = new List<SpeakerInfo>();
            foreach (List<SpeakerInfo> infos in this.speakerInfoMap.Values)
            {
                IEnumerable<SpeakerInfo> dynamicInfos = infos.Where(info => { return info.dynamicEQInfo != null; });
                speakerInfoList.AddRange(dynamicInfos);
            }

            return speakerInfoList.ToArray();
        }
    }

    /// <summary>
    /// Orders presets by ascending Index and places nulls after all presets. For Index 3 and Index
    /// 1, CompareTo is positive, so the preset with Index 1 sorts first.
    /// </summary>
    class SpeakerComparer : IComparer, IComparer<SpeakerInfo>
    {
        public int Compare(object obj1, object obj2)
        {
            // as yields null for objects of any other type, so they sort together with nulls at
            // the end.
            SpeakerInfo speaker1 = obj1 as SpeakerInfo;
            SpeakerInfo speaker2 = obj2 as SpeakerInfo;

            if (speaker1 == null && speaker2 == null)
            {
                return 0;
            }
            else if (speaker1 == null)
            {
                // Returning 1 when only the first argument is null puts nulls last.
                return 1;
            }
            else if (speaker2 == null)
            {
                return -1;
            }
            return speaker1.Index.CompareTo(speaker2.Index);
        }

        /// <summary>
        /// This overload is the one List&lt;SpeakerInfo&gt;.Sort uses in SpeakersInfo.Parse; it
        /// follows the same rules as the object version.
        /// </summary>
        public int Compare(SpeakerInfo x, SpeakerInfo y)
        {
            if (x == null && y == null)
            {
                return 0;
            }
            else if (x == null)
            {
                return 1;
            }
            else if (y == null)
            {
                return -1;
            }
            return x.Index.CompareTo(y.Index);
        }
    }
}
