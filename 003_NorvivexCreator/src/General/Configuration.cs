/*
 * Reads configuration.xml from the application folder once and exposes its contents through a
 * lazily created shared instance. The constructor calls LoadConfigs, which reads the root's
 * version attributes first and then hands the nodes, links and forms child elements to their
 * loaders. The results land in static fields, and the public properties return those fields.
 * LoadNodesConfigs turns each AbstractNode into node configs and property configs, expanding
 * property names that carry port markers into one entry per port. FormConfig wraps the three-level
 * table built from the forms section and looks values up by control, pattern and parameter.
 */
using System;
using System.IO;
using System.Collections;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;

namespace Norvivex.Creator.General
{
	public class Configuration
	{		
		/// <summary>
		/// Resolved once, against the folder the executable started from rather than the current
		/// working directory.
		/// </summary>
		private static string CONFIG_PATH = Path.Combine(Application.StartupPath, "configuration.xml");
		/// <summary>
		/// Created on first access to Instance; the loaded data itself lives in the static fields
		/// below, so every caller sees the same tables.
		/// </summary>
		private static Configuration instance = null;

		/// <summary>
		/// Holds the root attributes as boxed doubles under the keys "version" and "ESPCompatible";
		/// the version getters unbox them with a double cast.
		/// </summary>
		private static SortedList appConfigs = new SortedList();

		//还有 nodes, links, forms 定义......
		private static NodeConfigCollection nodesConfigs = null;
		/// <summary>
		/// Stays null until a forms element has been read, just as the node and property
		/// collections stay null until a nodes element finishes loading.
		/// </summary>
		private static FormConfig formsConfig = null;
		private static PropertyConfigCollection propertiesConfigs = null;
		private static SortedList linksConfigs = new SortedList();

		public static Configuration Instance
		{
			get
			{
				// Created without locking, and the first caller pays for reading and parsing the
				// file.
				if (instance == null)
				{
					instance = new Configuration();
				}
				return instance;
			}
		}

		private Configuration()
		{
			try
			{
				// A missing or unreadable file throws from File.OpenRead before LoadConfigs' own
				// try block, so it is reported here; parse errors are reported inside LoadConfigs
				// instead. Either way construction finishes and the instance is kept, with
				// unloaded sections left null.
				LoadConfigs();
			}
			catch (Exception ee)
			{
				MessageBox.Show("ERROR! error in reading [configuration.xml] file.\r\n\r\nError Message: " + 
					ee.Message);
			}
		}

		/// <summary>
		/// Null when no nodes section was loaded or loading it failed, because the collection is
		/// assigned only at the end of LoadNodesConfigs.
		/// </summary>
		public NodeConfigCollection NodesConfigs
		{
			get
			{
				return nodesConfigs;
			}
		}

		public PropertyConfigCollection PropertiesConfigs
		{
			get
			{
				return propertiesConfigs;
			}
		}

		public FormConfig FormsConfig
		{
			get
			{
				return formsConfig;
			}
		}

		private void LoadConfigs()
		{
			// Opened outside the try, so a failure to open reaches the constructor rather than the
			// catch below; once the file is open, the finally closes it.
			FileStream fileStream = File.OpenRead(CONFIG_PATH);

			try
			{
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.Load(fileStream);

				XmlNode xmlRoot = xmlDoc.DocumentElement;
				// Runs before the children are visited; if the root lacks either version
				// attribute, the resulting exception skips every section.
				LoadAppConfigs(xmlRoot);
				// Sections are dispatched by element name in document order and other names are
				// ignored. A repeated nodes or forms element replaces the earlier result, because
				// each loader builds fresh collections.
				foreach (XmlNode xmlNode in xmlRoot)
				{
					if (xmlNode.NodeType != XmlNodeType.Element)
					{
						continue;
					}

					if (xmlNode.Name == "nodes")
					{
						LoadNodesConfigs(xmlNode);
					}
					else if (xmlNode.Name == "links")
					{
						LoadLinksConfigs(xmlNode);
					}
					else if (xmlNode.Name == "forms")
					{
						LoadFormsConfigs(xmlNode);
					}
				}
			}
			catch (Exception ee)
			{
				// An error in one section stops the loop, so sections after it stay unloaded while
				// those already read keep their values.
				MessageBox.Show(ee.Message, "Error reading configuration file");
				Console.WriteLine(ee.Message);
				Console.WriteLine(ee.StackTrace);
			}
			finally
			{
				fileStream.Close();
			}
		}

		public double ProjectViersion
		{
			get
			{
				// Returns 0.0 when the key was never added, which happens when loading failed
				// before LoadAppConfigs stored it.
				if (appConfigs.ContainsKey("version"))
				{
					return (double)appConfigs["version"];
				}

				return 0.0;
			}
		}

		public double ESPCompatibleViersion
		{
			get
			{
				if (appConfigs.ContainsKey("ESPCompatible"))
				{
					return (double)appConfigs["ESPCompatible"];
				}

				return 0.0;
			}
		}

		private void LoadAppConfigs(XmlNode xmlNode)
		{
			XmlAttribute xmlAt = xmlNode.Attributes["version"];
			// XmlConvert parses with the invariant culture, so "1.5" reads as 1.5 whatever the
			// system locale; a missing attribute leaves xmlAt null and reading its Value throws.
			double version = XmlConvert.ToDouble(xmlAt.Value);
			// SortedList.Add throws on a duplicate key, so this succeeds only on the first load
			// into the shared list.
			appConfigs.Add("version", version);

			xmlAt = xmlNode.Attributes["ESPCompatible"];
			version = XmlConvert.ToDouble(xmlAt.Value);
			appConfigs.Add("ESPCompatible", version);
		}

		private void LoadLinksConfigs(XmlNode xmlNode)
		{
		}

		private void LoadFormsConfigs(XmlNode xmlNode)
		{
			// Builds a table from control name to pattern name to parameter name to value, the
			// layout that FormConfig's indexer walks.
			Hashtable ht1 = new Hashtable();
			
			foreach (XmlNode controlNode in xmlNode)
			{
				if (controlNode.NodeType != XmlNodeType.Element)
				{
					continue;
				}

				Hashtable ht2 = new Hashtable();
				// The element's own tag is the control key, not an attribute, so every element
				// directly under forms counts as a control.
				string controlName = controlNode.Name;

				foreach (XmlNode patternNode in controlNode)
				{
					// Only pattern elements contribute, and each needs a name attribute or reading
					// it throws.
					if (patternNode.NodeType != XmlNodeType.Element || patternNode.Name != "pattern")
					{
						continue;
					}

					string patternName = patternNode.Attributes["name"].Value;
					Hashtable ht3 = new Hashtable();

					foreach (XmlNode paramNode in patternNode)
					{
						if (paramNode.NodeType != XmlNodeType.Element || paramNode.Name != "param")
						{
							continue;
						}

						string		name = paramNode.Attributes["name"].Value;
						string		type = null;
						XmlAttribute typeAttrib = paramNode.Attributes["type"];

						if (typeAttrib != null)
						{
							type = typeAttrib.Value;
						}

						// Values stay raw strings unless the type attribute names Color or Cursor;
						// the comparison is exact, so "color" stays a string.
						string value = paramNode.InnerText;

						if (type != null && type == "Color")
						{
							Color color = ParseColor(value);
							// Hashtable.Add throws on a repeated param name within a pattern, as
							// do the later Adds for repeated pattern and control names.
							ht3.Add(name, color);
						}
						else if (type != null && type == "Cursor")
						{
							Cursor cursor = ParseCursor(value);
							ht3.Add(name, cursor);
						}
						else
						{
							ht3.Add(name, value);
						}
					}

					ht2.Add(patternName, ht3);
				}

				ht1.Add(controlName, ht2);
			}

			formsConfig = new FormConfig(ht1);
		}

		private Color ParseColor(string text)
		{
			// Without a comma the text goes to ColorConverter, which accepts a named color such as
			// Red.
			if (text.IndexOf(",") == -1) {
				return (Color)new ColorConverter().ConvertFromString(text);
			}
			
			string[] ss = text.Split(",".ToCharArray());
			// The comma form is red, green, blue with full opacity, so "255,128,0" gives an opaque
			// orange. Parts after the third are ignored, and fewer than three parts make the
			// indexing throw.
			Color color = Color.FromArgb(int.Parse(ss[0]), int.Parse(ss[1]), int.Parse(ss[2]));

			return color;
		}

		private Cursor ParseCursor(string text)
		{
			// Accepts the names of standard cursors, such as Hand, through the WinForms converter.
			return (Cursor)new CursorConverter().ConvertFromString(text);
		}

		private void LoadNodesConfigs(XmlNode xmlNode)
		{
			// Both lists accumulate across every AbstractNode and become the shared collections at
			// the end.
			ArrayList nodeConfigs = new ArrayList();
			ArrayList propertyConfigs = new ArrayList();
			foreach (XmlNode abstractNode in xmlNode)
			{
				if (abstractNode.NodeType != XmlNodeType.Element ||
					abstractNode.Name != "AbstractNode")
				{
					continue;
				}

				// Per-node state. The colors and Type attributes are captured when a Type element
				// is met, so Color elements must come before the Type elements they should affect.
				string className = "", icon = "", label = "", form = "", region = "";
				int index = 0, inports = 0, outports = 0;
				Color lcNormal = Color.Black, txtrctNormal = Color.Black, frmNormal = Color.Black, lcHighlight = Color.Black,
					txtrctHighlight = Color.Black, frmHighlight = Color.Black;
				double cpupower = 0.0;
				string netListType = "";
				
				// Holds only the node configs created from this AbstractNode; the port expansion
				// below uses them to work out allowed types per port.
				ArrayList arrayListNodeConfig = new ArrayList();
				
				// Starts at -1, so a Properties element seen before any Type element expands port
				// templates into nothing.
				int maxInports = -1;
				int maxOutports = -1;

				// Both attributes are required, and every Type under this element shares the same
				// class name and form.
				className = abstractNode.Attributes["class"].Value;
				form = abstractNode.Attributes["form"].Value;

				foreach (XmlNode childNode in abstractNode)
				{
					if (childNode.NodeType != XmlNodeType.Element)
					{
						continue;
					}
					
					if (childNode.Name == "Color")
					{
						// The attribute value selects which color slot the element text fills. One
						// Color element can therefore fill one normal slot and one highlight slot,
						// both from the same text.
						if (childNode.Attributes["normal"] != null)
						{
							if (childNode.Attributes["normal"].Value == "LABEL") {
								lcNormal = ParseColor(childNode.InnerText);
							}
							if (childNode.Attributes["normal"].Value == "TEXT") {
								txtrctNormal = ParseColor(childNode.InnerText);
							}
							if (childNode.Attributes["normal"].Value == "FRAME") {
								frmNormal = ParseColor(childNode.InnerText);
							}
						}
						
						if (childNode.Attributes["highlight"] != null)
						{
							if (childNode.Attributes["highlight"].Value == "LABEL") {
								lcHighlight = ParseColor(childNode.InnerText);
							}
							if (childNode.Attributes["highlight"].Value == "TEXT") {
								txtrctHighlight = ParseColor(childNode.InnerText);
							}
							if (childNode.Attributes["highlight"].Value == "FRAME") {
								frmHighlight = ParseColor(childNode.InnerText);
							}
						}
					} else if (childNode.Name == "Type")
					{
						// All eight attributes are required; a missing one throws and ends the
						// whole load.
						icon = childNode.Attributes["icon"].Value;
						label = childNode.Attributes["label"].Value;
						region = childNode.Attributes["region"].Value;
						netListType = childNode.Attributes["netlisttype"].Value;

						index = XmlConvert.ToInt32(childNode.Attributes["index"].Value);
						inports = XmlConvert.ToInt32(childNode.Attributes["inports"].Value);
						outports = XmlConvert.ToInt32(childNode.Attributes["outports"].Value);
						cpupower = XmlConvert.ToDouble(childNode.Attributes["cpupower"].Value);

						string netList = null;
						// The indexer returns the first NetList child element, or null when there
						// is none, which leaves netList null.
						if (childNode["NetList"] != null) {
							netList = childNode["NetList"].InnerText;
						}
						
						// Several Type elements under one AbstractNode produce several node
						// configs that share the class, form and colors captured so far.
						NodeConfig node = new NodeConfig(className, icon, label, form, index, inports, outports, cpupower, lcNormal, txtrctNormal,
							frmNormal, lcHighlight, txtrctHighlight, frmHighlight, region, netList, netListType);

						nodeConfigs.Add(node);
						arrayListNodeConfig.Add(node);
						
						// Tracks the widest port counts among this element's types, so inports of
						// 1, 2 and 4 give maxInports 4.
						if (node.InPorts > maxInports) { maxInports = node.InPorts; }
						if (node.OutPorts > maxOutports) { maxOutports = node.OutPorts; }
					}
					else if (childNode.Name == "Properties")
					{
						foreach (XmlNode propertyNode in childNode)
						{
							if (propertyNode.NodeType != XmlNodeType.Element || propertyNode.Name != "Property")
							{
								continue;
							}

							int pIndex = -1;
							string pName = null;
							string pPropertyClassType = null;
							string pType = null;
							string pDefault = null;
							string pMin = null;
							string pMax = null;
							string pStep = null;
							string pViewMin = null;
							string pViewMax = null;
							string pKind = null;
							string pFormat = null;
							string pCurve = null;
							// These defaults apply when no PropertyPanel element overrides them.
							string pCategory = "Properties";
							string pDesc = "Set the value of property";
							ArrayList pAllowedTypes = null;
							bool readOnly = false;
							bool browsable = true;
							int inLink = -1;
							
							ArrayList outLinks = null;

							
							ArrayList netListIndexes = null;
							ArrayList netListSubindexes = null;
							int nlInportIndexIncrease = 0;
							int nlInportSubIndexIncrease = 0;
							int nlOutportIndexIncrease = 0;
							int nlOutportSubIndexIncrease = 0;
				
							String bankName = null;
							
							//link
							bool isLinkable = false;
							Hashtable propLinkingTargets = null;
							Hashtable propLinkingLabels = null;

							bool bTreeBrowsable = true;
                            

							// The index and name attributes are required on every Property.
							pIndex = XmlConvert.ToInt32(propertyNode.Attributes["index"].Value);
							pName = propertyNode.Attributes["name"].Value;

							//custom page
							if (propertyNode.Attributes["customPage"] != null && propertyNode.Attributes["customTarget"] != null) {
								XmlConvert.ToInt32(propertyNode.Attributes["customPage"].Value);
								string targetStr = propertyNode.Attributes["customTarget"].Value;
								string[] ts = targetStr.Split("-".ToCharArray());
								if (ts != null && ts.Length > 0) {
									string srcControl = ts[0];
									int tabGroupIndex = int.Parse(ts[1]);
								}
							}

							string pTypes = null;
							if (propertyNode.Attributes["types"] != null)
							{
								pTypes = propertyNode.Attributes["types"].Value;
								// types is a comma-separated integer list, so "1,3" gives [1, 3];
								// a blank entry makes int.Parse throw.
								string[] ss = pTypes.Split(",".ToCharArray());
								if (ss != null && ss.Length > 0)
								{
									if (pAllowedTypes == null)
									{
										pAllowedTypes = new ArrayList();
									}

									for (int i = 0; i < ss.Length; i++)
									{
										pAllowedTypes.Add(int.Parse(ss[i]));
									}
								}
							}

							bTreeBrowsable = true;
							// XmlConvert.ToBoolean accepts only true, false, 1 and 0.
							if (propertyNode.Attributes["treeBrowsable"] != null) {
								bTreeBrowsable = XmlConvert.ToBoolean(propertyNode.Attributes["treeBrowsable"].Value);
							}


							foreach (XmlNode property_child_node in propertyNode)
							{
								if (property_child_node.NodeType != XmlNodeType.Element)
								{
									continue;
								}

								if (property_child_node.Name == "PropertyPanel")
								{
									if (property_child_node.Attributes["category"] != null)
									{
										pCategory = property_child_node.Attributes["category"].Value;
									}

									if (property_child_node.Attributes["comment"] != null)
									{
										pDesc = property_child_node.Attributes["comment"].Value;
									}

									if (property_child_node.Attributes["readonly"] != null)
									{
										// Exact, case-sensitive match, so "True" counts as false
										// here, unlike isLinkable below, which is lowercased
										// first.
										readOnly = property_child_node.Attributes["readonly"].Value == "true";
									}

									if (property_child_node.Attributes["browsable"] != null)
									{
										browsable = property_child_node.Attributes["browsable"].Value == "true";
									}
								}
								else if (property_child_node.Name == "Value")
								{
									// classtype is required on Value; every other attribute is
									// optional and stays null when absent.
									pPropertyClassType = property_child_node.Attributes["classtype"].Value;
									
									if (property_child_node.Attributes["default"] != null)
									{										
										pDefault = property_child_node.Attributes["default"].Value;
									}
									if (property_child_node.Attributes["min"] != null)
									{
										pMin = property_child_node.Attributes["min"].Value;
									}
									if (property_child_node.Attributes["max"] != null)
									{
										pMax = property_child_node.Attributes["max"].Value;
									}
									if (property_child_node.Attributes["step"] != null)
									{
										pStep = property_child_node.Attributes["step"].Value;
									}
									if (property_child_node.Attributes["viewMin"] != null)
									{
										pViewMin = property_child_node.Attributes["viewMin"].Value;
									}
									if (property_child_node.Attributes["viewMax"] != null)
									{
										pViewMax = property_child_node.Attributes["viewMax"].Value;
									}
									if (property_child_node.Attributes["kind"] != null)
									{
										pKind = property_child_node.Attributes["kind"].Value;
									}
									if (property_child_node.Attributes["format"] != null)
									{
										pFormat = property_child_node.Attributes["format"].Value;
									}
									if (property_child_node.Attributes["curve"] != null)
									{
										pCurve = property_child_node.Attributes["curve"].Value;
									}

									if (property_child_node.Attributes["inportlink"] != null) { 
										// inportlink holds a single integer, while outportlink
										// below holds a comma-separated list of integers.
										inLink = int.Parse(property_child_node.Attributes["inportlink"].Value);
									}
									
									if ( property_child_node.Attributes["outportlink"] != null){
										string linkStr = "";
										if ( property_child_node.Attributes["outportlink"] != null ) {
											linkStr = property_child_node.Attributes["outportlink"].Value;
											string[] strs = linkStr.Split(",".ToCharArray());
											if (strs != null && strs.Length > 0)
											{
												if (outLinks == null)
												{
													outLinks = new ArrayList();
												}

												for (int i = 0; i < strs.Length; i++)
												{
													outLinks.Add(int.Parse(strs[i]));
												}
											}

										}
									}
								}
								else if ( property_child_node.Name == "NetList")
								{
									string indexStr = "", subIndexStr = "";
									if ( property_child_node.Attributes["indexes"] != null ) {
										indexStr = property_child_node.Attributes["indexes"].Value;
										string[] strs = indexStr.Split(",".ToCharArray());
										if (strs != null && strs.Length > 0)
										{
											if (netListIndexes == null)
											{
												netListIndexes = new ArrayList();
											}

											for (int i = 0; i < strs.Length; i++)
											{
												netListIndexes.Add(int.Parse(strs[i]));
											}
										}
									}

									if ( property_child_node.Attributes["subindexes"] != null ) {
										subIndexStr = property_child_node.Attributes["subindexes"].Value;
										string[] strs = subIndexStr.Split(",".ToCharArray());
										if (strs != null && strs.Length > 0)
										{
											if (netListSubindexes == null)
											{
												netListSubindexes = new ArrayList();
											}

											for (int i = 0; i < strs.Length; i++)
											{
												netListSubindexes.Add(int.Parse(strs[i]));
											}
										}
									}

									// The four increase values are per-port strides applied when
									// port templates are expanded. They default to 0, which gives
									// every port the same net-list indexes.
									if ( property_child_node.Attributes["inportindexincrease"] != null ) {
										nlInportIndexIncrease = int.Parse(property_child_node.Attributes["inportindexincrease"].Value);
									}
									if ( property_child_node.Attributes["inportsubindexincrease"] != null ) {
										nlInportSubIndexIncrease = int.Parse(property_child_node.Attributes["inportsubindexincrease"].Value);
									}
									if ( property_child_node.Attributes["outportindexincrease"] != null ) {
										nlOutportIndexIncrease = int.Parse(property_child_node.Attributes["outportindexincrease"].Value);
									}
									if ( property_child_node.Attributes["outportsubindexincrease"] != null ) {
										nlOutportSubIndexIncrease = int.Parse(property_child_node.Attributes["outportsubindexincrease"].Value);
									}

								}
								else if ( property_child_node.Name == "Bank")
								{
									if ( property_child_node.Attributes["name"] != null) { 
										bankName = property_child_node.Attributes["name"].Value;
									}
								}
								else if ( property_child_node.Name == "Link") {
									if ( property_child_node.Attributes["isLinkable"] != null ) { 
										// Lowercased before comparing, so True and TRUE both
										// enable linking.
										isLinkable = property_child_node.Attributes["isLinkable"].Value.ToLower() == "true";
									}

									if ( property_child_node.Attributes["targets"] != null ) {
										string targetStr = property_child_node.Attributes["targets"].Value;
										// targets takes the form type|prop$prop;type|prop, so
										// "A|x$y;B|z" maps A to [x, y] and B to [z]. Blank
										// segments and empty lists are skipped.
										string[] tStrs = targetStr.Split(";".ToCharArray());
										foreach ( string tStr in tStrs) {
											if (tStr == null || tStr.Trim().Length == 0) continue;
											int idx = tStr.IndexOf("|");
											// An entry without a pipe makes IndexOf return -1, so
											// Substring throws and the load ends.
											string lntype = tStr.Substring(0, idx);
											string props = tStr.Substring(idx+1);
											if (lntype == null || lntype.Length == 0 || props == null || props.Length == 0) continue;
											ArrayList alTarget = new ArrayList();
											foreach (string prop in props.Split("$".ToCharArray()))
											{
												if (prop == null || prop.Trim().Length == 0) continue;
												alTarget.Add(prop);
											}
											if (alTarget.Count == 0) continue;
											if ( propLinkingTargets == null){
												propLinkingTargets = new Hashtable();
											}
											// A type repeated within one targets value makes
											// Hashtable.Add throw.
											propLinkingTargets.Add (lntype, alTarget);
										}
										
									}
								}
								else if ( property_child_node.Name == "Connection")
								{	
									// Any Connection element marks the property linkable, whatever
									// its attributes.
									string pname = null; isLinkable = true;
									if ( property_child_node.Attributes["target"] != null ) {
										pname = property_child_node.Attributes["target"].Value;
										// A blank target becomes null. Hashtable rejects a null
										// key, so prop and label need a non-blank target or their
										// Add throws.
										if ( pname.Trim().Length <= 0) { 
											pname = null;
										}
									}

									if ( property_child_node.Attributes["prop"] != null ) {
										string pt = property_child_node.Attributes["prop"].Value;
										if ( pt.Length > 0) {
											ArrayList alTarget = new ArrayList();
											string[] strs =pt.Split("$".ToCharArray());
											foreach (string str in strs)  {
												if (str == null || str.Trim().Length == 0) continue;
												alTarget.Add(str);
											}
											if (alTarget.Count > 0) {
												if (propLinkingTargets == null) {
													propLinkingTargets = new Hashtable();
												}
												propLinkingTargets.Add (pname, alTarget);
											}
										}
									}
									if ( property_child_node.Attributes["label"] != null ) {
										string pl = property_child_node.Attributes["label"].Value;
										if ( pl.Length > 0 ) {
											ArrayList alLabel = new ArrayList();
											string[] strs = pl.Split("$".ToCharArray());
											foreach (string str in strs)  {
												if ( str == null || str.Trim().Length == 0 ) continue;
												alLabel.Add(str);
											}
											if (alLabel.Count > 0) {
												if (propLinkingLabels == null) {
													propLinkingLabels = new Hashtable();
												}
												// Labels are keyed by the same target name as the
												// prop list, so the two tables line up per target.
												propLinkingLabels.Add (pname, alLabel);
											}
										}
									}
									
										
									
								}
							}



							// Names without a port marker yield exactly one property config
							// carrying the parsed values unchanged.
							if (pName.IndexOf("__IN_PORT__") == -1 && pName.IndexOf("__OUT_PORT__") == -1)
							{
								PropertyConfig propConfig = new PropertyConfig(
									pIndex, pName, pPropertyClassType, className, pDefault, pMin, pMax, pStep, pViewMin,
									pViewMax, pKind, pFormat, pCurve, pCategory, pDesc, pAllowedTypes, readOnly, browsable, inLink,
										outLinks, netListIndexes, netListSubindexes, bankName, isLinkable, propLinkingTargets, propLinkingLabels,
										bTreeBrowsable);

								propertyConfigs.Add(propConfig);
							}
							else if (pName.IndexOf("__IN_PORT__") != -1 && pName.IndexOf("__OUT_PORT__") == -1)
							{						
								// One config per input port, up to the widest type's count;
								// "Gain__IN_PORT__" with maxInports 3 yields Gain1, Gain2 and
								// Gain3.
								for (int pi = 1; pi <= maxInports; pi++)
								{
									string pn = pName.Replace("__IN_PORT__", "" + pi);
									// The default is substituted too, so a port-templated property
									// needs a default attribute; with a null default the Replace
									// call throws.
									string pdefault = pDefault.Replace("__IN_PORT__", "" + pi);

									ArrayList ats = null;
									if (pAllowedTypes != null)
									{
										ats = new ArrayList();
										// Copied per port, so adding node types does not alter the
										// shared pAllowedTypes list.
										ats.AddRange(pAllowedTypes);
									}	
									// Adds the Type of each node config here that has at least
									// this many inputs, once each; with inports of 1, 2 and 4,
									// port 2 adds the types with 2 and 4.
									foreach (NodeConfig nc in arrayListNodeConfig) {
										if (nc.InPorts >= pi) {
											if ( ats == null) { ats = new ArrayList(); }
											if ( !ats.Contains(nc.Type) ) {
												ats.Add(nc.Type);
											}
										}
									}

									ArrayList ninIndxs = null;
									if (netListIndexes != null) 
									{
										ninIndxs = new ArrayList();
										foreach (int i in netListIndexes) 
										{
											// Each index shifts by one stride per port, so indexes
											// 10 and 20 with stride 4 give 18 and 28 for port 3.
											ninIndxs.Add(i+ (pi-1)*nlInportIndexIncrease);
										}
									}
									// Left empty rather than null when there are no subindexes,
									// unlike the index list above.
									ArrayList ninSubIndxs = new ArrayList();

									if (netListSubindexes != null) 
									{
										ninSubIndxs = new ArrayList();
										foreach (int i in netListSubindexes) 
										{
											ninSubIndxs.Add(i+ (pi-1)*nlInportSubIndexIncrease);
										}
									}

									PropertyConfig propConfig = new PropertyConfig(
										pIndex, pn, pPropertyClassType, className, pdefault, pMin, pMax, pStep, pViewMin,
										pViewMax, pKind, pFormat, pCurve, pCategory, pDesc, ats, readOnly, browsable, inLink,
										outLinks, ninIndxs, ninSubIndxs, bankName, isLinkable, propLinkingTargets, propLinkingLabels,
										bTreeBrowsable);

									propertyConfigs.Add(propConfig);
								}
							}
							else if (pName.IndexOf("__IN_PORT__") == -1 && pName.IndexOf("__OUT_PORT__") != -1)
							{								
								for (int pi = 1; pi <=maxOutports; pi++)
								{
									string pn = pName.Replace("__OUT_PORT__", "" + pi);
									string pdefault =  pDefault.Replace("__OUT_PORT__", "" + pi);
			
									ArrayList ats = null;
									if (pAllowedTypes != null)
									{
										ats = new ArrayList();
										ats.AddRange(pAllowedTypes);
									}

									foreach (NodeConfig nc in arrayListNodeConfig) {
										if (nc.OutPorts >= pi) {
											if ( ats == null) { ats = new ArrayList(); }
											if ( !ats.Contains(nc.Type) ) {
												ats.Add(nc.Type);
											}
										}
									}
			
									ArrayList noutIndxs = null;
									if (netListIndexes != null) 
									{
										noutIndxs = new ArrayList();
										foreach (int i in netListIndexes) 
										{
											noutIndxs.Add(i + (pi-1)*nlOutportIndexIncrease);
										}
									}
									ArrayList noutSubIndxs = new ArrayList();

									if (netListSubindexes != null) 
									{
										noutSubIndxs = new ArrayList();
										foreach (int i in netListSubindexes) 
										{
											noutSubIndxs.Add(i + (pi-1)*nlOutportSubIndexIncrease);
										}
									}

									// Each output port gets its own one-element list holding its
									// zero-based number, so port 3 gets [2]. This replaces any
									// outportlink list parsed from Value.
									outLinks = new ArrayList();
									outLinks.Add(-1);
									for ( int iii = 0; iii < outLinks.Count; iii++) {
										outLinks[iii] = pi -1;
									}

									PropertyConfig propConfig = new PropertyConfig(
										pIndex, pn, pPropertyClassType, className, pdefault, pMin, pMax, pStep, pViewMin,
										pViewMax, pKind, pFormat, pCurve, pCategory, pDesc, ats, readOnly, browsable, inLink,
										outLinks, noutIndxs, noutSubIndxs, bankName, isLinkable, propLinkingTargets, propLinkingLabels,
										bTreeBrowsable);
										
									propertyConfigs.Add(propConfig);
								}
							}
							else if (pName.IndexOf("__IN_PORT__") != -1 && pName.IndexOf("__OUT_PORT__") != -1)
							{

							
								// Every pairing of input and output gets a config, so 2 inputs and
								// 3 outputs give 6 names; this branch passes outLinks through
								// unchanged.
								for (int inp = 1; inp <=maxInports; inp++)
								{
									for (int outp = 1; outp <= maxOutports; outp++)
									{

										string pn = pName.Replace("__IN_PORT__", "" + inp);
										pn = pn.Replace("__OUT_PORT__", "" + outp);
										string pdefault = pDefault.Replace("__IN_PORT__", "" + inp);
										pdefault = pdefault.Replace("__OUT_PORT__", "" + outp);
												
										ArrayList ats = null;
										if (pAllowedTypes != null)
										{
											ats = new ArrayList();
											ats.AddRange(pAllowedTypes);
										}

										foreach (NodeConfig nc in arrayListNodeConfig) {
											// A node type qualifies only if it has enough inputs
											// and enough outputs.
											if (nc.InPorts >= inp && nc.OutPorts >= outp) {
												if ( ats == null) { ats = new ArrayList(); }
												if ( !ats.Contains(nc.Type) ) {
													ats.Add(nc.Type);
												}
											}
										}
								
										ArrayList ninIndxs = null;
										if (netListIndexes != null) 
										{
											ninIndxs = new ArrayList();
											foreach (int i in netListIndexes) 
											{
												// Both strides add up: index 10, input stride 4 and
												// output stride 1 at input 2, output 3 give 10 + 4 +
												// 2 = 16.
												ninIndxs.Add(i + (inp-1)*nlInportIndexIncrease + (outp-1)*nlOutportIndexIncrease);
											}
										}
										ArrayList ninSubIndxs = new ArrayList();

										if (netListSubindexes != null) 
										{
											ninSubIndxs = new ArrayList();
											foreach (int i in netListSubindexes) 
											{
												ninSubIndxs.Add(i + (inp-1)*nlInportSubIndexIncrease + (outp-1)*nlOutportSubIndexIncrease);
											}
										}

										PropertyConfig propConfig = new PropertyConfig(
											pIndex, pn, pPropertyClassType, className, pdefault, pMin, pMax, pStep, pViewMin,
											pViewMax, pKind, pFormat, pCurve, pCategory, pDesc, ats, readOnly, browsable, inLink,
											outLinks, ninIndxs, ninSubIndxs, bankName, isLinkable, 
											propLinkingTargets, propLinkingLabels, bTreeBrowsable);

										propertyConfigs.Add(propConfig);
									}

									
								}
							}
						}
					}
					

				}
			}

			// Assigned only after every AbstractNode has been parsed, so an exception anywhere
			// leaves both collections at their previous values.
			nodesConfigs = new NodeConfigCollection((NodeConfig[])nodeConfigs.ToArray(typeof(NodeConfig)));
			propertiesConfigs = new PropertyConfigCollection((PropertyConfig[])propertyConfigs.ToArray(typeof(PropertyConfig)));
		}

		
	}

	/// <summary>
	/// Lookup over the table built by LoadFormsConfigs; the constructor stores the reference it is
	/// given.
	/// </summary>
	public class FormConfig
	{
		private Hashtable config = new Hashtable();

		public FormConfig(Hashtable settings)
		{
			config = settings;
		}

		/// <summary>
		/// Returns null when the control or the pattern is absent, and Hashtable's indexer also
		/// yields null for a missing param. Callers must check for null and cast to the stored
		/// type, which is string, Color or Cursor.
		/// </summary>
		public object this[string control, string pattern, string param]
		{
			get
			{
				Hashtable ht2 = (Hashtable)config[control];
				if (ht2 == null)
				{
					return null;
				}
				Hashtable ht3 = (Hashtable)ht2[pattern];
				if (ht3 == null)
				{
					return null;
				}
				return ht3[param];
			}
		}
	}
	
	
}
