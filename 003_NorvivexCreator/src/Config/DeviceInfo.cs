/*
 * Describes a device node type read from XML: a 48 by 48 body, a hidden title, an editable label,
 * left and right sound ports, optional top and bottom digital network ports, and any nested
 * devices. The constructor registers title, label and node ID properties. Parse then fills port
 * counts, names and the image from the element, adding AmpLink inputs after the ordinary left
 * ports. IsAmpLinkPort relies on that port layout to tell AmpLink inputs apart.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Shared;
using Northwoods.Go;
using System.IO;

namespace Norvivex.Creator.Config
{
	public class DeviceInfo: NodeInfo
	{
		CreatorPropertyInfo labelPropInfo;
		CreatorPropertyInfo titlePropInfo;
		/// <summary>
		/// Called from the constructor. The title and label properties are kept in fields so Parse
		/// can set their Category and Value from the name element.
		/// </summary>
		void InitializeInfos()
		{
			TitleInfo = new TextBoxInfo();
			TitleInfo.Visible = false;
			LabelInfo = new TextBoxInfo();
			LabelInfo.Editable = true;
			LabelInfo.FontSize = 10;

			BodyInfo = new BodyInfo();
			BodyInfo.Size = new System.Drawing.SizeF(48, 48);

			FrameInfo = new FrameInfo();
			FrameInfo.SelectedColor = System.Drawing.Color.RoyalBlue;

			LeftPortInfo = new PortInfo()
			{
				Align = PortAlign.LEFT,
				Kind = PortKind.SOUND,
			};
			RightPortInfo = new PortInfo()
			{
				Align = PortAlign.RIGHT,
				Kind = PortKind.SOUND,
			};

			titlePropInfo = new CreatorPropertyInfo()
			{
				Name = "title",
				DisplayName = "Title",
				Browsable = false,
				BrowsableTree = false,
				ValueType = System.Type.GetType("System.String"),
			};
			base.AddCreatorPropertyInfo(titlePropInfo);


			labelPropInfo = new CreatorPropertyInfo()
			{
            	Name = "label",
            	DisplayName = "Label",
            	AllowCopy = false,
            	BrowsableTree = false,
            	ValueType = System.Type.GetType("System.String"),
			};
			base.AddCreatorPropertyInfo(labelPropInfo);

			// Read-only, hidden and excluded from copying, with a default of "000000".
			var nodeIDInfo = new CreatorPropertyInfo()
			{
				Name = "nodeID",
				DisplayName = "Node ID",
				AllowCopy = false,
				Browsable = false,
				BrowsableTree = false,
				ReadOnly = true,
				ValueType = System.Type.GetType("System.String"),
				Value = "000000",

			};
			base.AddCreatorPropertyInfo(nodeIDInfo);


		}

		protected DeviceInfo() 
		{
			Children = EmptyChildren;
			Show = true;
			ClassName = "Norvivex.Creator.Nodes.DeviceNode";

			InitializeInfos();
		}

		protected override NodeInfo MakeBaseClone()
		{
			return new DeviceInfo(this);
		}

		public int AmpLinkIn { get; private set; }
		/// <summary>
		/// Copies AmpLinkIn, DeviceType and Show, but resets Children to empty, so a copy made here
		/// carries no nested devices.
		/// </summary>
		public DeviceInfo(DeviceInfo other): base(other)
		{
			this.AmpLinkIn = other.AmpLinkIn;
			Children = EmptyChildren;
			DeviceType = other.DeviceType;
			Show = other.Show;
		}

		public int DeviceType { get; set; }
		
		public bool Show { get; set; }

		public IEnumerable<DeviceInfo> Children { get; private set; }

		public static readonly IEnumerable<DeviceInfo> EmptyChildren = new DeviceInfo[0];

		/// <summary>
		/// True only for a NodePort of the given parent whose index falls in the last AmpLinkIn
		/// left ports. For example, in=4 and ampLinkIn=2 give 6 left ports, so indices 4 and 5
		/// match. Returns false when AmpLinkIn is 0 or less.
		/// </summary>
		public bool IsAmpLinkPort(AbstractNode parent, IGoPort port)
		{
			var nodePort = port as Norvivex.Creator.Nodes.Shared.NodePort;
			if (0 >= AmpLinkIn || null == nodePort || nodePort.ParentNode != parent)
			{
				return false;
			}
			return LeftPortInfo.Count - AmpLinkIn <= nodePort.Index;
		}

		public static DeviceInfo Parse(XmlNode xmlNode)
		{
			if (xmlNode == null)
				return null;

			// get current path
			var ProjectFilePath = System.IO.Directory.GetCurrentDirectory();

			var FolderPath = ProjectFilePath;

			string path;
			char[] del = { '\\', '/' };
			string[] token;

			token = FolderPath.Split(del, System.StringSplitOptions.RemoveEmptyEntries);
			int tcount = token.Length;

			// Images sit under the local application data directory, in a subfolder named after
			// the second-to-last segment of the working directory; e.g. a working directory ending
			// in \Site\bin selects Site. The working directory needs at least two segments for
			// this indexing.
			path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + @"\Norvivex Professional\ControlSpace\" + token[tcount - 2];

			var info = new DeviceInfo();
			if (xmlNode.Attributes != null)
			{
				foreach (XmlAttribute attr in xmlNode.Attributes)
				{
					// Attribute names are matched ignoring case and parsed with int.Parse, which
					// throws on non-integer text; unknown attributes are ignored.
					switch (attr.Name.ToLower())
					{
					case "amplinkin":
						info.AmpLinkIn = int.Parse(attr.Value);
						break;
					case "id":
						info.TypeNumber = int.Parse(attr.Value);
						break;
					case "in":
						info.LeftPortInfo.Count = int.Parse(attr.Value);
						break;
					case "out":
						info.RightPortInfo.Count = int.Parse(attr.Value);
						break;
					case "top":
						info.TopPortInfo = new PortInfo()
						{
							Align = PortAlign.TOP,
							Kind = PortKind.DIGITAL_NETWORK,
							Count = int.Parse(attr.Value),
						};
						break;
					case "bottom":
						info.BottomPortInfo = new PortInfo()
						{
							Align = PortAlign.BOTTOM,
							Kind = PortKind.DIGITAL_NETWORK,
							Count = int.Parse(attr.Value),
						};
						break;
					}
				}
			}
			// Runs after every attribute has been read, so the in count is known whatever the
			// attribute order. The AmpLink inputs are appended after the ordinary ones, and labels
			// mark only those; e.g. in=2 and ampLinkIn=1 give labels "", "", "AmpLink".
			if (0 < info.AmpLinkIn)
			{
				info.LeftPortInfo.Count += info.AmpLinkIn;
				info.LeftPortInfo.LabelInfo = new TextBoxInfo();
				info.LeftPortInfo.LabelList = Enumerable.Repeat(string.Empty, info.LeftPortInfo.Count - info.AmpLinkIn).Concat(Enumerable.Repeat("AmpLink", info.AmpLinkIn)).ToArray();
			}

			foreach (XmlNode node in xmlNode)
			{
				switch (node.Name.ToLower())
				{
				case "type":
					info.DeviceType = int.Parse(node.InnerText);
					break;
				// The name becomes the title text, the label text and the Category of both
				// properties. The label value gets " 1" appended, so "Amp" gives "Amp 1".
				case "name":
					info.TitleInfo.Text = node.InnerText; 
					info.titlePropInfo.Category = node.InnerText;
					info.titlePropInfo.Value = node.InnerText;
					info.LabelInfo.Text = node.InnerText;
					info.labelPropInfo.Category = node.InnerText;
					info.labelPropInfo.Value = node.InnerText + " 1";
					break;
				case "image":
					// Text containing a backslash is used as a path as is; a bare file name is
					// looked up in Images\Nodes under the folder computed above.
					if (node.InnerText.LastIndexOf("\\") >= 0)
					{
						info.BodyInfo.ImagePath = node.InnerText;
						break;
					}
					info.BodyInfo.ImagePath = path + @"\Images\Nodes\" + node.InnerText;
					break;
				case "show":
					info.Show = bool.Parse(node.InnerText);
					break;
				case "devices":
					ParseDevices(info, node);
					break;
				}
			}
			return info;
		}

		/// <summary>
		/// Replaces Children with one recursively parsed DeviceInfo per device child, matched
		/// ignoring case. A later devices element replaces an earlier one.
		/// </summary>
		private static void ParseDevices(DeviceInfo parent, XmlNode data)
		{
			parent.Children = data.ChildNodes.OfType<XmlNode>()
				.Where(child => "device" == child.Name.ToLower())
				.Select(x => Parse(x))
				.ToArray();
		}
	}
}
