/*
 * Loads project-level settings from XML into the shared static Project state: network addressing,
 * DNS and proxy values, Dante and dynamic-routing flags, display toggles, the stored password
 * digest, contact and comment fields, and text notes placed onto graph documents. Network values
 * fall back to built-in defaults when missing or invalid. Many other fields keep their earlier
 * values when their element or attribute is absent, so the result depends on what Project held
 * before loading. DeserializeProjectInfoFrom reports through its out parameter whether the file
 * disabled Dante.
 */
using System.Linq;
using System.Windows;
using System.Xml;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using Northwoods.Go;

namespace Norvivex.Creator.General.ProjectFile;

internal static partial class ProjectFileDeserializer
{
	private static void DeserializeProjectNetworkAddressFrom(XmlNode xmlNode)
	{
		XmlNode gatewayAddressNode = xmlNode["GatewayAddress"];
		XmlNode gatewayMaskNode = xmlNode["GatewayMask"];
		XmlNode networkAddressPrefixNode = xmlNode["NetworkAddressPrefix"];
		XmlNode dns1Node = xmlNode["DNS1IpAddress"];
		XmlNode dns2Node = xmlNode["DNS2IpAddress"];
		XmlNode proxyServerAddressNode = xmlNode["ProxyServerIpAddress"];
		XmlNode proxyServerPortNode = xmlNode["ProxyServerPort"];
		XmlNode useProxyServerNode = xmlNode["UseProxyServer"];
		int gatewayMask = 24;
		string networkAddressPrefix = "192.168.0.0";
		string gatewayAddress = "192.168.0.1";
		if (gatewayMaskNode != null)
		{
			if (int.TryParse(gatewayMaskNode.InnerText, out int parsedGatewayMask))
			{
				gatewayMask = parsedGatewayMask;
			}
		}
		if (networkAddressPrefixNode != null)
		{
			string innerText = networkAddressPrefixNode.InnerText;
			if (Utility.IsValidIpAddressFormat(innerText))
			{
				networkAddressPrefix = innerText;
			}
		}
		if (gatewayAddressNode != null)
		{
			string innerText = gatewayAddressNode.InnerText;
			if (Utility.IsValidIpAddressFormat(innerText))
			{
				gatewayAddress = innerText;
			}
		}
		// DNS and proxy addresses share one rule. A valid address is stored, empty text clears it,
		// and a missing element clears it. Non-empty text that fails the format check leaves the
		// value Project already held.
		if (dns1Node != null)
		{
			string innerText = dns1Node.InnerText;
			if (Utility.IsValidIpAddressFormat(innerText))
			{
				Project.ProjectDNS1IPAddress = innerText;
			}
			else if (string.IsNullOrEmpty(innerText))
			{
				Project.ProjectDNS1IPAddress = string.Empty;
			}
		}
		else
		{
			Project.ProjectDNS1IPAddress = string.Empty;
		}
		if (dns2Node != null)
		{
			string innerText = dns2Node.InnerText;
			if (Utility.IsValidIpAddressFormat(innerText))
			{
				Project.ProjectDNS2IPAddress = innerText;
			}
			else if (string.IsNullOrEmpty(innerText))
			{
				Project.ProjectDNS2IPAddress = string.Empty;
			}
		}
		else
		{
			Project.ProjectDNS2IPAddress = string.Empty;
		}
		if (proxyServerAddressNode != null)
		{
			string innerText = proxyServerAddressNode.InnerText;
			if (Utility.IsValidIpAddressFormat(innerText))
			{
				Project.ProjectProxyServerIPAddress = innerText;
			}
			else if (string.IsNullOrEmpty(innerText))
			{
				Project.ProjectProxyServerIPAddress = string.Empty;
			}
		}
		else
		{
			Project.ProjectProxyServerIPAddress = string.Empty;
		}
		if (proxyServerPortNode != null)
		{
			// The port is copied verbatim as text, unlike the address fields.
			Project.ProjectProxyServerPort = proxyServerPortNode.InnerText;
		}
		else
		{
			Project.ProjectProxyServerPort = string.Empty;
		}
		if (useProxyServerNode != null)
		{
			// string.Equals is ordinal and case-sensitive, so "True" or "TRUE" turns the proxy
			// off.
			Project.ProjectUseProxyServer = useProxyServerNode.InnerText.Equals("true");
		}
		else
		{
			Project.ProjectUseProxyServer = false;
		}
		// The mask is written unconditionally. The prefix and gateway are written only when they
		// differ from the current values, so their setters run only on a real change. The prefix
		// goes through Project.ProjectNetworkAddress rather than NetworkAddress.
		Project.NetworkAddress.GatewayMask = gatewayMask;
		if (!Project.NetworkAddress.NetworkAddressPrefix.Equals(networkAddressPrefix))
		{
			Project.ProjectNetworkAddress = networkAddressPrefix;
		}
		if (!Project.NetworkAddress.GatewayAddress.Equals(gatewayAddress))
		{
			Project.NetworkAddress.GatewayAddress = gatewayAddress;
		}
	}

	/// <summary>
	/// ignoreDante becomes true only when danteEnable is exactly "false". A missing Network element
	/// or attribute leaves it false.
	/// </summary>
	private static void DeserializeProjectInfoFrom(XmlNode xmlNode, out bool ignoreDante)
	{
		ignoreDante = false;
		XmlNode networkNode = xmlNode["Network"];
		if (networkNode != null && networkNode.Attributes != null)
		{
			if (networkNode.Attributes["danteEnable"] != null)
			{
				string value = networkNode.Attributes["danteEnable"].Value;
				ignoreDante = value.Equals("false");
			}
			if (networkNode.Attributes["dynamicRoutingEnable"] != null)
			{
				bool isDynamicRoutingMode = networkNode.Attributes["dynamicRoutingEnable"].Value.Equals("true");
				if (Project.IsDynamicRoutingMode != isDynamicRoutingMode)
				{
					Project.IsDynamicRoutingMode = isDynamicRoutingMode;
				}
			}
			else
			{
				// Without a dynamicRoutingEnable attribute, routing follows the Dante flag. For
				// example, danteEnable="false" gives ignoreDante true and dynamic routing off,
				// while no danteEnable attribute gives routing on.
				Project.IsDynamicRoutingMode = !ignoreDante;
			}
			// This runs after the routing flag is settled and only when a Network element with
			// attributes exists.
			Project.UpdateSystemCommandState();
		}
		XmlNode miscNode = xmlNode["Misc"];
		if (miscNode != null && miscNode.Attributes != null)
		{
			if (miscNode.Attributes["logicVisibleGlobal"] != null)
			{
				// Convert.ToBoolean accepts "true" or "false" in any letter case and throws
				// FormatException on other text, which would abort the rest of this method.
				bool logicVisibleGlobal = System.Convert.ToBoolean(miscNode.Attributes["logicVisibleGlobal"].Value);
				Project.LogicVisibleGlobal = logicVisibleGlobal;
			}
			if (miscNode.Attributes["logicVisibleSp"] != null)
			{
				bool logicVisibleSp = System.Convert.ToBoolean(miscNode.Attributes["logicVisibleSp"].Value);
				Project.LogicVisibleSp = logicVisibleSp;
			}
			if (miscNode.Attributes["showBeamConfig"] != null)
			{
				bool showBeamConfig = System.Convert.ToBoolean(miscNode.Attributes["showBeamConfig"].Value);
				Project.AlwaysShowBeamConfigDestinationWindow = showBeamConfig;
			}
		}
		else
		{
			// A missing Misc element resets both logic-visibility flags but leaves the beam-config
			// window setting unchanged.
			Project.LogicVisibleGlobal = false;
			Project.LogicVisibleSp = false;
		}
		// The password's digest as the writer keeps it (SerializeProjectInfoTo).
		XmlNode passwordNode = xmlNode["Password"];
		if (passwordNode != null && passwordNode.Attributes["md5"] != null)
		{
			Project.ProjectInformation.Password = passwordNode.Attributes["md5"].Value;
		}
		// Each contact block copies only the attributes present, and absent ones keep their prior
		// values. The business manager maps to Email1 and Telephone1, the engineer to slot 2, and
		// the customer to slot 3 plus address, fax and cell phone.
		XmlNode contactNode = xmlNode["BusinessManeger"];
		if (contactNode != null && contactNode.Attributes != null)
		{
			if (contactNode.Attributes["name"] != null)
			{
				Project.ProjectInformation.BusinessManager = contactNode.Attributes["name"].Value;
			}
			if (contactNode.Attributes["email"] != null)
			{
				Project.ProjectInformation.Email1 = contactNode.Attributes["email"].Value;
			}
			if (contactNode.Attributes["tel"] != null)
			{
				Project.ProjectInformation.Telephone1 = contactNode.Attributes["tel"].Value;
			}
		}
		contactNode = xmlNode["Engineer"];
		if (contactNode != null && contactNode.Attributes != null)
		{
			if (contactNode.Attributes["name"] != null)
			{
				Project.ProjectInformation.Engineer = contactNode.Attributes["name"].Value;
			}
			if (contactNode.Attributes["email"] != null)
			{
				Project.ProjectInformation.Email2 = contactNode.Attributes["email"].Value;
			}
			if (contactNode.Attributes["tel"] != null)
			{
				Project.ProjectInformation.Telephone2 = contactNode.Attributes["tel"].Value;
			}
		}
		contactNode = xmlNode["Customer"];
		if (contactNode != null && contactNode.Attributes != null)
		{
			if (contactNode.Attributes["name"] != null)
			{
				Project.ProjectInformation.Customer = contactNode.Attributes["name"].Value;
			}
			if (contactNode.Attributes["email"] != null)
			{
				Project.ProjectInformation.Email3 = contactNode.Attributes["email"].Value;
			}
			if (contactNode.Attributes["address"] != null)
			{
				Project.ProjectInformation.Address = contactNode.Attributes["address"].Value;
			}
			if (contactNode.Attributes["tel"] != null)
			{
				Project.ProjectInformation.Telephone3 = contactNode.Attributes["tel"].Value;
			}
			if (contactNode.Attributes["fax"] != null)
			{
				Project.ProjectInformation.Fax = contactNode.Attributes["fax"].Value;
			}
			if (contactNode.Attributes["cellPhone"] != null)
			{
				Project.ProjectInformation.CellPhone = contactNode.Attributes["cellPhone"].Value;
			}
		}
		// contactNode is reused here for the six comment attributes, which fill Comment1 to
		// Comment6 by number.
		contactNode = xmlNode["Comments"];
		if (contactNode != null && contactNode.Attributes != null)
		{
			if (contactNode.Attributes["comment1"] != null)
			{
				Project.ProjectInformation.Comment1 = contactNode.Attributes["comment1"].Value;
			}
			if (contactNode.Attributes["comment2"] != null)
			{
				Project.ProjectInformation.Comment2 = contactNode.Attributes["comment2"].Value;
			}
			if (contactNode.Attributes["comment3"] != null)
			{
				Project.ProjectInformation.Comment3 = contactNode.Attributes["comment3"].Value;
			}
			if (contactNode.Attributes["comment4"] != null)
			{
				Project.ProjectInformation.Comment4 = contactNode.Attributes["comment4"].Value;
			}
			if (contactNode.Attributes["comment5"] != null)
			{
				Project.ProjectInformation.Comment5 = contactNode.Attributes["comment5"].Value;
			}
			if (contactNode.Attributes["comment6"] != null)
			{
				Project.ProjectInformation.Comment6 = contactNode.Attributes["comment6"].Value;
			}
		}
	}

	/// <summary>
	/// Only child elements named "Note" become notes, and other children are skipped. The ToList
	/// call finishes reading every note before any is added to a layer. An explicit doc receives
	/// all notes. Otherwise each note goes to its owner node's composite view document, or to the
	/// project view document when it has no owner.
	/// </summary>
	public static void DeserializeTextNotesFrom(XmlNode xmlNode, GraphDoc doc = null)
	{
		foreach (TextNote item in (from subNode in xmlNode.Cast<XmlNode>()
			where subNode.Name == "Note"
			select DeserializeTextNodeFrom(subNode)).ToList())
		{
			GraphDoc document = null;
			if (doc != null)
			{
				document = doc;
			}
			else
			{
				// With doc null, notes from one call can land in different documents depending on
				// their owners.
				document = (item.OwnerNode != null) ? item.OwnerNode.CompositeView.GraphDoc : Project.ProjectView.GraphDoc;
			}
			AddTextNoteToDocument(document, item);
		}
	}

	/// <summary>
	/// This is the single place where deserialized notes enter a document's NotesLayer.
	/// </summary>
	private static void AddTextNoteToDocument(GraphDoc document, TextNote note)
	{
		document.NotesLayer.Add(note);
	}
}
