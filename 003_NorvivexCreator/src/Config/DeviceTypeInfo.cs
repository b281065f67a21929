/*
 * Builds a device-type record from one XML element: the "id" attribute becomes the numeric type, a
 * Name child gives the display name, and an Image child gives the image path. Bare image file
 * names are placed under a per-user application-data folder chosen from the current working
 * directory.
 */
using System;
using System.Xml;
using System.IO;
using Norvivex.LegoLib.Util;

namespace Norvivex.Creator.Config
{
    public class DeviceTypeInfo
    {
        public int DeviceType { get; set; }
        public string Name { get; set; }
        public string ImagePath { get; set; }

        private DeviceTypeInfo()
        {

        }

        public static DeviceTypeInfo Parse(XmlNode xmlNode)
        {
            if (null == xmlNode)
                return null;
            // DeviceType stays 0 when the element has no "id" attribute; Int32.Parse throws
            // FormatException on non-numeric text.
            DeviceTypeInfo pictureInfo = new DeviceTypeInfo();
            //attributes
            if (xmlNode.Attributes != null)
                foreach (XmlAttribute xmlAttr in xmlNode.Attributes)
                    if (xmlAttr.Name.EqualsIgnoreCase("id"))
                        pictureInfo.DeviceType = Int32.Parse(xmlAttr.Value);
            string currentPath = Directory.GetCurrentDirectory();
            // Splits on both slash kinds and drops empty pieces, then takes the second-to-last
            // segment. For example, "C:\Apps\Foo\bin" gives "Foo". Fewer than two segments throws
            // IndexOutOfRangeException.
            string[] currentPathSplit = currentPath.Split(new string[] { @"\", "/" }, StringSplitOptions.RemoveEmptyEntries);
            int splitLength = currentPathSplit.Length;
            string BaseFilePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Norvivex Professional\ControlSpace" + @"\" + currentPathSplit[splitLength - 2];
            //children
            foreach (XmlNode childNode in xmlNode)
            {
                if (childNode.Name.EqualsIgnoreCase("Name"))
                    pictureInfo.Name = childNode.InnerText;
                else if (childNode.Name.EqualsIgnoreCase("Image"))
                {
                  // Text containing any backslash is taken as a full path and kept as is; a bare
                  // name such as "amp.png" becomes BaseFilePath\Images\Nodes\amp.png.
                  if( childNode.InnerText.LastIndexOf("\\") >= 0)
                    pictureInfo.ImagePath = childNode.InnerText;
                  else
                    pictureInfo.ImagePath = BaseFilePath + @"\Images\Nodes\" + childNode.InnerText;
                }
            }
            return pictureInfo;
        }

    }
}
