/*
 * Loads speaker definitions once from speakers.xml under the startup path into a static list, and
 * answers lookups over it through a lazily created singleton. Each Speaker element yields a
 * SpeakerType holding index, type, name, description and image. The combo helpers count only
 * entries of one type, so a combo position is a speaker's rank among those of its type in file
 * order.
 */
using System;
using System.Collections;

namespace Norvivex.Creator.Nodes
{
	internal class SpeakerTypes
	{
		private static void LoadConfigs()
		{
			if (!hasLoadConfigs)
			{
				// The flag is set before the file is opened, so a failed load is not retried and
				// later callers see whatever was loaded.
				hasLoadConfigs = true;
                System.IO.FileStream fisConfig = System.IO.File.OpenRead(CONFIG_PATH);
                try
                {
                    System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                    // With no resolver, external DTDs or entities referenced by the file are not
                    // fetched.
                    doc.XmlResolver = null;
                    doc.Load(fisConfig);
                    System.Xml.XmlNode eleRoot = doc.DocumentElement;
                    foreach (System.Xml.XmlNode root in eleRoot)
                    {
                        if (root.NodeType == System.Xml.XmlNodeType.Element && root.Name == "Speaker")
                        {
                            SpeakerType spk = new SpeakerType();
                            System.Xml.XmlAttribute attrIndex = root.Attributes["index"];
                            // A missing attribute or child element causes a null dereference that
                            // lands in the catch; speakers parsed before it stay in the list.
                            spk.index = System.Xml.XmlConvert.ToInt32(attrIndex.Value);
                            System.Xml.XmlAttribute attrType = root.Attributes["type"];
                            spk.type = System.Xml.XmlConvert.ToInt32(attrType.Value);
                            spk.name = root["EQName"].InnerText;
                            spk.description = root["Description"].InnerText;
                            spk.image = root["Image"].InnerText;
                            configs.Add(spk);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message, "Error reading configuration file");
                }
                finally
                {
                    fisConfig.Close();
                }
			}
		}
		public static Norvivex.Creator.Nodes.SpeakerTypes Instance
		{
			get
			{
                if (instance == null)
				{
                    instance = new SpeakerTypes();
                }
				return instance;
			}
		}
		private SpeakerTypes()
		{
			LoadConfigs();
		}
		public Norvivex.Creator.Nodes.SpeakerType Find(string speakerName)
		{
			foreach (Norvivex.Creator.Nodes.SpeakerType type in configs)
			{
				if (type.name == speakerName)
				{
					return type;
				}
			}
			return null;
		}
		/// <summary>
		/// Example: entries of types 1,2,1,1 with indexes 5,7,9,3 and speakerType 1 give index 9
		/// combo position 1. An index not found gives -1.
		/// </summary>
		public int GetSpeakerComboIndex(int index, int speakerType)
		{
			int cindex = 0;
			foreach (Norvivex.Creator.Nodes.SpeakerType each in configs)
			{
				if (each.type == speakerType)
				{
					if (each.index == index)
					{
						return cindex;
					}
					cindex++;
				}
			}
			return -1;
		}
		/// <summary>
		/// Inverse of GetSpeakerComboIndex: with the same entries, combo position 2 of type 1 gives
		/// index 3.
		/// </summary>
		public int GetSpeakerIndex(int comboIndex, int speakerType)
		{
			int cindex = 0;
			foreach (Norvivex.Creator.Nodes.SpeakerType each in configs)
			{
				if (each.type == speakerType)
				{
					if (cindex == comboIndex)
					{
						return each.index;
					}
					cindex++;
				}
			}
			return -1;
		}
		public string[] GetSpeakerNames(int speakerType)
		{
			System.Collections.ArrayList ary = new System.Collections.ArrayList();
			foreach (Norvivex.Creator.Nodes.SpeakerType each in configs)
			{
				if (each.type == speakerType)
				{
					ary.Add(each.name);
				}
			}
			return (string[])ary.ToArray(typeof(string));
		}
		/// <summary>
		/// Appends one two-item list, image then name, per speaker of every type.
		/// </summary>
		public void GetSpeakerImageNames(ref System.Collections.ArrayList ArraySpeakerImageNames)
		{
			foreach (Norvivex.Creator.Nodes.SpeakerType each in configs)
			{
				System.Collections.ArrayList aryTmpSpeaker = new System.Collections.ArrayList();
				aryTmpSpeaker.Add(each.image);
				aryTmpSpeaker.Add(each.name);
				ArraySpeakerImageNames.Add(aryTmpSpeaker);
			}
		}
		public string GetSpeakerName(int iIndex)
		{
			// iIndex is a position in the whole list, not SpeakerType.index; a position outside
			// the list throws from ArrayList.
			if (configs[iIndex] != null)
			{
				return ((Norvivex.Creator.Nodes.SpeakerType)configs[iIndex]).name;
			}

			return null;
		}
		/// <summary>
		/// Returns the whole-list position of the first speaker with that image, or -1.
		/// </summary>
		public int GetIndexfromConfigs(string SpeakerImageName)
		{
			int iIndex = 0;
			foreach (Norvivex.Creator.Nodes.SpeakerType each in configs)
			{
				if (each.image == SpeakerImageName)
				{
					return iIndex;
				}
				iIndex++;
			}

			return -1;
		}
		public int GetSpeakerCount(int speakerType)
		{
            int nCount = 0;
			foreach (Norvivex.Creator.Nodes.SpeakerType each in configs)
			{
				if (each.type == speakerType)
				{
					nCount++;
				}
			}
			return nCount;
		}
		static Norvivex.Creator.Nodes.SpeakerTypes instance = null;

		static string CONFIG_PATH = System.Windows.Forms.Application.StartupPath + "./speakers.xml";

		/// <summary>
		/// Static and shared by every caller; LoadConfigs fills it.
		/// </summary>
		static System.Collections.ArrayList configs = new System.Collections.ArrayList();
		static bool hasLoadConfigs = false;
	}
	internal class SpeakerType
	{
		public int index;
		public int type;
		public string name;
		public string description;
		public string image;
		public SpeakerType()
		{
		}
	}
}
