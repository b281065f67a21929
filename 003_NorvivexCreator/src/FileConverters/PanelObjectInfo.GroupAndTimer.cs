/*
 * Reads group and timer entries from an XML project file into converter info objects, each calling
 * base.Deserialize before reading its own attributes. GroupInfo parses level, mute and grouping
 * type into its properties and also records them as text property infos under the Group constants.
 * Its assign step turns each "node" child of "nodes" into an assign entry keyed by the old refid.
 * TimerInfo reads the "repeat" child: it maps the pattern, keeps the first date as text and, for
 * weekly timers, builds seven comma-joined day flags.
 */
using System;
using System.ComponentModel;
using System.Xml;

namespace Norvivex.Creator.FileConverters {
	internal class GroupInfo : PanelObjectInfo {
		#region private attributes

		private double _level = 0.0;
		private bool _mute = false;
		private Norvivex.Creator.PanelObjects.Groups.Group.GroupType _groupingType;

		#endregion

		#region construction

		public GroupInfo() {
		}

		public GroupInfo(string classShortName, int index) : base(classShortName, index) {
		}

		#endregion

		protected override void Deserialize(XmlNode xmlNode) {
			base.Deserialize(xmlNode);

			// A missing "level" or "mute" attribute makes .Value throw NullReferenceException, and
			// text that does not parse throws FormatException.
			Level = Double.Parse(xmlNode.Attributes["level"].Value);
			Mute = bool.Parse(xmlNode.Attributes["mute"].Value);

			int groupTypeInt = int.Parse(xmlNode.Attributes["groupingType"].Value);
			// Any integer other than Both, Fader or Mute, including values outside the enum,
			// becomes None.
			if ((Norvivex.Creator.PanelObjects.Groups.Group.GroupType)groupTypeInt == Norvivex.Creator.PanelObjects.Groups.Group.GroupType.Both) {
				GroupingType = Norvivex.Creator.PanelObjects.Groups.Group.GroupType.Both;
			} else if ((Norvivex.Creator.PanelObjects.Groups.Group.GroupType)groupTypeInt == Norvivex.Creator.PanelObjects.Groups.Group.GroupType.Fader) {
				GroupingType = Norvivex.Creator.PanelObjects.Groups.Group.GroupType.Fader;
			} else if ((Norvivex.Creator.PanelObjects.Groups.Group.GroupType)groupTypeInt == Norvivex.Creator.PanelObjects.Groups.Group.GroupType.Mute) {
				GroupingType = Norvivex.Creator.PanelObjects.Groups.Group.GroupType.Mute;
			} else {
				GroupingType = Norvivex.Creator.PanelObjects.Groups.Group.GroupType.None;
			}

			// The converter turns the enum value into its name text for the property info below.
			TypeConverter typeConverter = TypeDescriptor.GetConverter(typeof(Norvivex.Creator.PanelObjects.Groups.Group.GroupType));

			AddPropertyInfoList(new PropertyInfo(Norvivex.Creator.PanelObjects.Groups.Group.PROP_LEVEL, Level.ToString(), -1));
			AddPropertyInfoList(new PropertyInfo(Norvivex.Creator.PanelObjects.Groups.Group.PROP_MUTE, Mute.ToString(), -1));
			AddPropertyInfoList(new PropertyInfo(Norvivex.Creator.PanelObjects.Groups.Group.PROP_GROUPING_TYPE, typeConverter.ConvertToString(GroupingType), -1));
		}

		protected override void DeserializeAssign(XmlNode xmlNode) {
			// Without a "nodes" element no assign entries are added, and children not named "node"
			// are skipped.
			if (xmlNode["nodes"] != null) {
				foreach (XmlNode child in xmlNode["nodes"]) {
					if (child.Name == "node") {
						AssignPropertyInfo info = new AssignPropertyInfo();
						// The refid from the old file is kept as OrgRefID, and every entry targets
						// a Node with a CONTROL link.
						info.OrgRefID = int.Parse(child.Attributes["refid"].Value);
						info.TargetType = Norvivex.Creator.PanelObjects.AssignTargetType.Node.ToString();
						info.TargetLinkType = Norvivex.Creator.General.LinkType.CONTROL.ToString();
						AddAssignPropertyInfoList(info);
						}
					}
				}
		 }

		#region properites

		public double Level {
			get { return _level; }
			set { _level = value; }
		}

		public bool Mute {
			get { return _mute; }
			set { _mute = value; }
		}

		public Norvivex.Creator.PanelObjects.Groups.Group.GroupType GroupingType {
			get { return _groupingType; }
			set { _groupingType = value; }
		}

		#endregion
		}

	internal class TimerInfo : PanelObjectInfo {
		#region private attributes

		/// <summary>
		/// Holds DateTime.ToString text of the first "date" child, not a DateTime value.
		/// </summary>
		private string _dateTime;
		private string _repeatType;
		/// <summary>
		/// Holds seven comma-joined booleans indexed by DayOfWeek, Sunday first, e.g.
		/// "False,True,False,False,False,False,False" for a weekly timer dated on a Monday.
		/// </summary>
		private string _dayOfWeekFlags;

		#endregion

		#region construction

		public TimerInfo() {
		}

		public TimerInfo(string classShortName, int index) : base(classShortName, index) {
		}

		#endregion

		#region properites

		public string DateTime {
			get { return _dateTime; }
			set { _dateTime = value; }
		}

		public string RepeatType {
			get { return _repeatType; }
			set { _repeatType = value; }
		}

		public string DayOfWeekFlags {
			get { return _dayOfWeekFlags; }
			set { _dayOfWeekFlags = value; }
		}

		#endregion

		protected override void Deserialize(XmlNode xmlNode) {
			base.Deserialize(xmlNode);

			if (xmlNode["repeat"] != null) {
				XmlNode childNode = xmlNode["repeat"];

				string repeatPattern = childNode.Attributes["pattern"].Value;
				// Any other pattern leaves _repeatType unchanged.
				if (repeatPattern == "ONCE") {
					_repeatType = "Once";
				} else if (repeatPattern == "DAILY") {
					_repeatType = "Daily";
				} else if (repeatPattern == "WEEKLY") {
					_repeatType = "Weekly";
				}

				bool[] dayOfWeekFlags = {false, false, false, false, false, false, false};
				foreach (XmlNode dateNode in childNode) {
					if (dateNode.Name == "date") {
						DateTime timerDT;
						// Files newer than 1.001 are parsed without a culture argument, and a
						// parse failure propagates; older files use AppMain.SystemCulture and fall
						// back.
						if (ProjectFileConverter.LoadingOldVersion > 1.001) {
							timerDT = (DateTime)TypeDescriptor.GetConverter(typeof(DateTime)).ConvertFromString(dateNode.InnerText);
						} else {
							try {
								try {
								timerDT = (DateTime)TypeDescriptor.GetConverter(typeof(DateTime)).ConvertFromString(null, Norvivex.Creator.General.AppMain.SystemCulture, dateNode.InnerText);
								} catch (Exception) {
									// An unreadable old date becomes 1 January 2004, and the timer
									// is forced to Once.
									timerDT = new DateTime(2004, 01, 01);
									_repeatType = "Once";
								}
							} finally {
								// The finally block runs whether or not parsing failed, so the
								// first old-format date shows the warning even when it parsed.
								if ( !ProjectFileConverter.FormatExceptionAlreadyOccered ) {
									string message = "This file contains timers with date and times that may not have imported properly.  \n";
									message += "Please check all timer settings and correct the date and times as necessary.";
									System.Windows.Forms.MessageBox.Show(Norvivex.Creator.General.IDEForm.Instance, message, Norvivex.Creator.General.IDEForm.Instance.Config.ApplicationInfo.Name, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
								}
								// Only show the warning once when converting a project file with lots of timers
								ProjectFileConverter.FormatExceptionAlreadyOccered = true;
							}
						}
						// Only the first date is stored; later dates only affect the weekly flags.
						if (DateTime == null)
							DateTime = timerDT.ToString();
						// A weekly timer forced to Once by a failed parse stops marking days from
						// that point on.
						if (_repeatType == "Weekly")
							dayOfWeekFlags[(int)timerDT.DayOfWeek] = true;
					}
				}
				// The flags are written even for non-weekly timers, giving seven False values, and
				// they are appended to any value the field already held.
				foreach (bool day in dayOfWeekFlags) {
					if (_dayOfWeekFlags == null)
						_dayOfWeekFlags = day.ToString();
					else
						_dayOfWeekFlags = _dayOfWeekFlags + "," + day.ToString();
				}
			}
		}

	}
}
