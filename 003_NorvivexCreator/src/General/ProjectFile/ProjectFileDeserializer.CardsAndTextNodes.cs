using System;
using System.Drawing;
using System.Xml;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.General.ProjectFile
{
	/// <summary>
	/// Class that handles deserializing and restoring a saved SPDesigner project.
	/// 
	/// This is an internal class as it is an implementation detail of ProjectFile.
	/// </summary>
	internal static partial class ProjectFileDeserializer
	{
		#region Deserializing Cards

		/// <summary>
		/// Function that handles deserializing a set of Cards from an Xml node named
		/// "Cards". This must only be called after the ESPs have been de-serialized
		/// into nodeDictionary and CodeFileManager.
		/// </summary>
		private static void DeserializeCardsFrom(XmlNode xmlNode)
		{
			foreach (XmlNode cardXmlNode in xmlNode)
			{
				// Elements that are not Card, or that lack espNodeID, are ignored so one bad entry
				// does not stop the rest.
				if ((cardXmlNode.Name != "Card") || (cardXmlNode.Attributes == null) || (cardXmlNode.Attributes["espNodeID"] == null))
					continue;

				string espNodeID = cardXmlNode.Attributes["espNodeID"].Value;

				// A card whose ESP lookup yields null is skipped, so cards for processors missing
				// from the file are dropped.
				ESP espNode = (ESP)nodeDictionary[espNodeID];
				if (espNode != null)
				{
					espNode.expansionCardManager.DeserializeCardFrom(cardXmlNode);
				}
			}
		}

		#endregion

		#region Deserializing TextNodes

		/// <summary>
		/// Function that handles deserializing a text note that has been serialized.
		/// </summary>
		private static TextNote DeserializeTextNodeFrom(XmlNode xmlNode)
		{
			// A note is always returned, even with no attributes, carrying TextNote defaults.
			TextNote textNote = new TextNote();

			if (xmlNode.Attributes != null)
			{
				// Set the text of the node
				textNote.Text = xmlNode.Attributes["text"].Value;

				// Deserialize the owner node
				if (xmlNode.Attributes["espNodeID"] != null)
				{
					string espNodeID = xmlNode.Attributes["espNodeID"].Value;
					// The owner is assigned exactly as the lookup returns it, with no null check.
					textNote.OwnerNode = nodeDictionary[espNodeID];
				}
				else if (xmlNode.Attributes["gonzoNodeID"] != null)
				{
					string gonzoNodeID = xmlNode.Attributes["gonzoNodeID"].Value;
					textNote.OwnerNode = nodeDictionary[gonzoNodeID];
				}

				// Deserialize the other node properties
				XmlNode propertiesXmlNode = xmlNode["Properties"];

				if (propertiesXmlNode != null && propertiesXmlNode.Attributes != null)
				{
					string fontName = propertiesXmlNode.Attributes["name"].Value;
					float fontSize = float.Parse(propertiesXmlNode.Attributes["size"].Value);
					textNote.Font = new Font(fontName, fontSize);

					// The colour is a packed ARGB integer with alpha in the high byte, so
					// -16777216 (0xFF000000) restores opaque black.
					textNote.TextColor = Color.FromArgb(int.Parse(propertiesXmlNode.Attributes["color"].Value));
					textNote.BackgroundColor = Color.FromArgb(int.Parse(propertiesXmlNode.Attributes["bgColor"].Value));
					textNote.Italic = bool.Parse(propertiesXmlNode.Attributes["italic"].Value);
					textNote.Bold = bool.Parse(propertiesXmlNode.Attributes["bold"].Value);
					textNote.Underline = bool.Parse(propertiesXmlNode.Attributes["underline"].Value);
					textNote.StrikeThrough = bool.Parse(propertiesXmlNode.Attributes["strikeout"].Value);
					textNote.Height = float.Parse(propertiesXmlNode.Attributes["height"].Value);
					textNote.Width = float.Parse(propertiesXmlNode.Attributes["width"].Value);
					textNote.Bordered = bool.Parse(propertiesXmlNode.Attributes["bordered"].Value);
					textNote.TransparentBackground = bool.Parse(propertiesXmlNode.Attributes["transparentBg"].Value);
					textNote.BackPreferred = bool.Parse(propertiesXmlNode.Attributes["back"].Value);
					// Backward compatibility 2013 5.8.8
					if (propertiesXmlNode.Attributes["front"] != null)
					{
						// Files without the front attribute leave FrontPreferred at the TextNote
						// default.
						textNote.FrontPreferred = bool.Parse(propertiesXmlNode.Attributes["front"].Value);
					}
					// Backward compatibility 2014 5.9.6
					if (propertiesXmlNode.Attributes["zIndex"] != null)
					{
						// Files without zIndex keep the default layering order.
						textNote.ZIndex = Int32.Parse(propertiesXmlNode.Attributes["zIndex"].Value);
					}
					// Alignment values are restored as raw integers, with no range check here.
					textNote.Alignment = int.Parse(propertiesXmlNode.Attributes["alignment"].Value);
					textNote.VerticalAlignment = int.Parse(propertiesXmlNode.Attributes["verticalAlignment"].Value);

					// De-serialize the LocationIndex
					propertiesXmlNode = xmlNode["Location"];

					// Location is only read when Properties was present, so a note without
					// Properties keeps its default position.
					if (propertiesXmlNode != null && propertiesXmlNode.Attributes != null)
					{
						textNote.Left = float.Parse(propertiesXmlNode.Attributes["left"].Value);
						textNote.Top = float.Parse(propertiesXmlNode.Attributes["top"].Value);
					}
				}
			}
			return textNote;
		}

		#endregion
	}
}
