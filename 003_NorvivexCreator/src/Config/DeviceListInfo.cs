/*
 * Collects device types and devices from an element's DeviceTypes and Devices children into two
 * lists, in document order. It hands them out as arrays or looks a device up by type number.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Norvivex.LegoLib.Util;

namespace Norvivex.Creator.Config
{
	public class DeviceListInfo
	{
		readonly List<DeviceInfo> deviceInfoList = new List<DeviceInfo>();
		readonly List<DeviceTypeInfo> deviceTypeInfoList = new List<DeviceTypeInfo>();

		DeviceListInfo()
		{
		}

		/// <summary>
		/// Returns null for a null node. Element names match ignoring case, and null parse results
		/// are dropped. Several DeviceTypes or Devices sections add to the same lists.
		/// </summary>
		public static DeviceListInfo Parse(XmlNode xmlNode)
		{
			if (xmlNode == null)
				return null;
			var info = new DeviceListInfo();
			foreach (XmlNode node in xmlNode)
			{
				if (StringUtil.EqualsIgnoreCase(node.Name, "DeviceTypes"))
				{
					foreach (XmlNode n in node)
					{
						if (StringUtil.EqualsIgnoreCase(n.Name, "DeviceType"))
						{
							DeviceTypeInfo deviceTypeInfo = DeviceTypeInfo.Parse(n);
							if (deviceTypeInfo != null)
							{
								info.deviceTypeInfoList.Add(deviceTypeInfo);
							}
						}
					}
				}
				else if (StringUtil.EqualsIgnoreCase(node.Name, "Devices"))
				{
					foreach (XmlNode n in node)
					{
						if (StringUtil.EqualsIgnoreCase(n.Name, "Device"))
						{
							var deviceInfo = DeviceInfo.Parse(n);
							if (deviceInfo != null)
							{
								info.deviceInfoList.Add(deviceInfo);
							}
						}
					}
				}
			}
			return info;
		}

		/// <summary>
		/// Calls ToArray, so each call returns a new array, and changing it leaves the stored list
		/// unchanged.
		/// </summary>
		public DeviceTypeInfo[] GetDeviceTypeInfo()
		{
			return this.deviceTypeInfoList.ToArray();
		}

		public DeviceInfo[] GetDeviceInfo()
		{
			return this.deviceInfoList.ToArray();
		}

		/// <summary>
		/// Returns the first top-level device with that TypeNumber, or null if none matches; nested
		/// Children are not searched.
		/// </summary>
		public DeviceInfo GetDeviceInfo(int typeNumber)
		{
			return this.deviceInfoList.FirstOrDefault(info => info.TypeNumber == typeNumber);
		}
	}
}
