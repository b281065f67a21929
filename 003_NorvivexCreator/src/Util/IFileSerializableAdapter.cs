using System.Collections.Generic;
using System.Xml;

using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Util
{
    /// <summary>
    /// A block whose settings are saved to and loaded from PEQ settings files
    /// (FileSerializableHelper).
    /// </summary>
    public interface IFileSerializableAdapter
    {
        AbstractNode Node { get; }

        /// <summary>Before the block's settings are written.</summary>
        void PreSerialize();

        /// <summary>After the links of a loaded file are made, before their values are written to the block.</summary>
        void PostDeserialize(FileLoadResults results);

        /// <summary>The links for a file of the older layout, whose settings are attributes of its root.</summary>
        List<RemoteProperty> DeserializeOldSettings(XmlNode xmlNode);

        /// <summary>The links that give the block the settings.</summary>
        IEnumerable<RemoteProperty> Initialize(SharedPeqSettings settings);
    }

    /// <summary>Also checks the bands of a loaded file against the limits of the block's form.</summary>
    public interface IBandFixupValidator
    {
        bool CanDelete(PeqBand band);
        void Clamp(PeqBand band);
        IEnumerable<string> Validate(PeqBand band);
    }

    /// <summary>What a loaded file gives: the links with the file's values and the number of bands read.</summary>
    public class FileLoadResults
    {
        public FileLoadResults()
        {
            Properties = new List<RemoteProperty>();
        }

        public List<RemoteProperty> Properties { get; private set; }
        public int TypePropertiesLoaded { get; set; }
    }
}
