using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Util
{
    /// <summary>
    /// Saves and loads the shared EQ settings of a block as a PEQ settings file: a root element
    /// holding &lt;Property name= value=/&gt; entries; the bands are numbered from 1
    /// (type1, gain1, freq1, QBW1, bypass1, bypassBackup1, cut1 ...), and QBW and bypassAll
    /// give the Q/bandwidth mode and the bypass of all bands.
    /// </summary>
    public static class FileSerializableHelper
    {
        private const string ROOT = "PEQSettings";

        /// <summary>"O" for true and "F" for false, as the netlist writes a switch.</summary>
        public static string ToOF(bool value)
        {
            return value ? "O" : "F";
        }

        /// <summary>
        /// Adds the link of the block's property of the band (bandIndex 0 is band 1) with the
        /// value, or gives the link already in the list the value.
        /// </summary>
        public static void CreateOrUpdate(this List<RemoteProperty> properties, AbstractNode node, string propName, int bandIndex, object value)
        {
            CreateOrUpdate(properties, node, propName + (bandIndex + 1).ToString(CultureInfo.InvariantCulture), value);
        }

        /// <summary>Adds or updates the link of the block's property with the value (a string is converted).</summary>
        public static void CreateOrUpdate(this List<RemoteProperty> properties, AbstractNode node, string propName, object value)
        {
            NodeProperty property = node != null ? node.GetProperty(propName) as NodeProperty : null;
            if (property == null)
                return;
            RemoteProperty link = properties.FirstOrDefault(p => p.SrcProperty == property);
            if (link == null)
            {
                link = RemoteProperty.CreateInstance(node, property, LinkType.SNAPSHOT);
                properties.Add(link);
            }
            link.SetValue(null, ConvertValue(property, value), false, false, false, true);
        }

        private static object ConvertValue(CreatorProperty property, object value)
        {
            string text = value as string;
            if (text != null && property.PropertyType != typeof(string))
                return property.Converter.ConvertFromString(null, CultureInfo.InvariantCulture, text);
            if (value != null && property.PropertyType != value.GetType() && value is IConvertible && !property.PropertyType.IsEnum)
                return Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture);
            return value;
        }

        /// <summary>
        /// Asks for a file and writes the settings to it; the bands that a variable PEQ marks
        /// deleted are left out. Returns whether the file was written.
        /// </summary>
        public static bool SaveToFile(SharedPeqSettings settings, IWin32Window owner, string filter, string errorKey, string title)
        {
            SaveFileDialog dialog = new SaveFileDialog
            {
                RestoreDirectory = true,
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                Filter = filter
            };
            if (dialog.ShowDialog(owner) != DialogResult.OK)
                return false;
            try
            {
                IFileSerializableAdapter adapter = settings.Block as IFileSerializableAdapter;
                if (adapter != null)
                    adapter.PreSerialize();
                WriteSettings(settings, dialog.FileName);
                return true;
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                ErrorMessageFactory.Instance.ShowMessage(IDEForm.Instance, errorKey, title, MessageBoxButtons.OK, MessageBoxIcon.None, true, null, false);
                return false;
            }
        }

        /// <summary>Writes the settings file (no XML declaration: the root is the document's first node).</summary>
        public static void WriteSettings(SharedPeqSettings settings, string fileName)
        {
            XmlWriterSettings writerSettings = new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true, Encoding = new UTF8Encoding(false) };
            using (XmlWriter writer = XmlWriter.Create(fileName, writerSettings))
            {
                writer.WriteStartElement(ROOT);
                int number = 1;
                foreach (PeqBand band in settings.Bands.Where(b => !b.IsDeleted))
                {
                    string n = number.ToString(CultureInfo.InvariantCulture);
                    WriteProperty(writer, ParametricEQ.PROP_TYPE + n, band.Type.ToString());
                    WriteProperty(writer, MultibandEQ.PROP_GAIN + n, band.Gain.ToString("R", CultureInfo.InvariantCulture));
                    WriteProperty(writer, ParametricEQ.PROP_FREQ + n, band.Frequency.ToString("R", CultureInfo.InvariantCulture));
                    WriteProperty(writer, ParametricEQ.PROP_QBW + n, band.Qbw.ToString("R", CultureInfo.InvariantCulture));
                    WriteProperty(writer, ParametricEQ.PROP_BYPASS + n, band.Bypass.ToString());
                    WriteProperty(writer, ParametricEQ.PROP_BYPASS_BACKUP + n, band.BypassBackup.ToString());
                    WriteProperty(writer, ParametricEQ.PROP_CUT + n, band.CutOff.ToString());
                    number++;
                }
                WriteProperty(writer, ParametricEQ.PROP_QBW, settings.Qbw.ToString());
                WriteProperty(writer, ParametricEQ.PROP_BYPASS_ALL, settings.BypassAll.ToString());
                writer.WriteEndElement();
            }
        }

        private static void WriteProperty(XmlWriter writer, string name, string value)
        {
            writer.WriteStartElement("Property");
            writer.WriteAttributeString("name", name);
            writer.WriteAttributeString("value", value);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads the file into the settings (bands out of the validator's limits are reported and
        /// clamped), links the block's properties to the read values and writes them to the
        /// block. A file of the older layout gives its links through the block itself. Returns
        /// whether the file was loaded.
        /// </summary>
        public static bool LoadFromFile(SharedPeqSettings settings, IBandFixupValidator validator, string filter, string errorKey, string title, string fileName)
        {
            IFileSerializableAdapter adapter = settings.Block as IFileSerializableAdapter;
            if (adapter == null)
                return false;
            try
            {
                XmlDocument document = new XmlDocument();
                document.XmlResolver = null;
                document.Load(fileName);
                XmlElement root = document.DocumentElement;

                FileLoadResults results = new FileLoadResults();
                if (root.SelectNodes("Property").Count == 0 && root.Attributes.Count > 0)
                {
                    results.Properties.AddRange(adapter.DeserializeOldSettings(root));
                    results.TypePropertiesLoaded = results.Properties.Count(p => Regex.IsMatch(p.Name, "^" + ParametricEQ.PROP_TYPE + "[0-9]+$"));
                }
                else
                {
                    ReadSettings(root, settings);
                    if (validator != null)
                    {
                        List<string> messages = new List<string>();
                        foreach (PeqBand band in settings.Bands)
                        {
                            messages.AddRange(validator.Validate(band).Where(m => !string.IsNullOrEmpty(m)));
                            validator.Clamp(band);
                        }
                        if (messages.Count > 0)
                            MessageBox.Show(string.Join(Environment.NewLine, messages.ToArray()), title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    results.Properties.AddRange(adapter.Initialize(settings));
                    results.TypePropertiesLoaded = settings.Bands.Count;
                }

                adapter.PostDeserialize(results);
                foreach (RemoteProperty property in results.Properties)
                    property.Flushback(true, false, false);
                return true;
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                ErrorMessageFactory.Instance.ShowMessage(IDEForm.Instance, errorKey, title, MessageBoxButtons.OK, MessageBoxIcon.None, true, null, false);
                return false;
            }
        }

        /// <summary>Fills the settings with the bands (in the order of their numbers) and flags of a settings file.</summary>
        public static void ReadSettings(XmlElement root, SharedPeqSettings settings)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (XmlNode node in root.SelectNodes("Property"))
            {
                XmlAttribute name = node.Attributes["name"];
                XmlAttribute value = node.Attributes["value"];
                if (name != null && value != null)
                    values[name.Value] = value.Value;
            }

            List<int> numbers = values.Keys
                .Select(k => Regex.Match(k, "^" + ParametricEQ.PROP_TYPE + "([0-9]+)$"))
                .Where(m => m.Success)
                .Select(m => int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture))
                .OrderBy(n => n)
                .ToList();
            settings.Bands.Clear();
            foreach (int n in numbers)
            {
                string i = n.ToString(CultureInfo.InvariantCulture);
                settings.Bands.Add(new PeqBand(
                    ReadDouble(values, MultibandEQ.PROP_GAIN + i, 0.0),
                    ReadDouble(values, ParametricEQ.PROP_FREQ + i, 1000.0),
                    ReadDouble(values, ParametricEQ.PROP_QBW + i, 1.0),
                    ReadBool(values, ParametricEQ.PROP_BYPASS + i),
                    ReadBool(values, ParametricEQ.PROP_BYPASS_BACKUP + i),
                    ReadEnum(values, ParametricEQ.PROP_TYPE + i, ParametricEQ.BandType.PEQ),
                    ReadEnum(values, ParametricEQ.PROP_CUT + i, ParametricEQ.CutType._6dBOct)));
            }
            settings.Qbw = ReadBool(values, ParametricEQ.PROP_QBW);
            settings.BypassAll = ReadBool(values, ParametricEQ.PROP_BYPASS_ALL);
        }

        private static double ReadDouble(Dictionary<string, string> values, string name, double defaultValue)
        {
            string text;
            double value;
            return values.TryGetValue(name, out text) && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        private static bool ReadBool(Dictionary<string, string> values, string name)
        {
            string text;
            bool value;
            return values.TryGetValue(name, out text) && bool.TryParse(text, out value) && value;
        }

        private static T ReadEnum<T>(Dictionary<string, string> values, string name, T defaultValue) where T : struct
        {
            string text;
            if (!values.TryGetValue(name, out text))
                return defaultValue;
            T value;
            if (Enum.TryParse(text, out value))
                return value;
            object converted = TypeDescriptor.GetConverter(typeof(T)).ConvertFromString(text);
            return converted is T ? (T)converted : defaultValue;
        }
    }
}
