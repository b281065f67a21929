/*
 * Mixer node for four rooms, where three adjacent combine flags (combine1_2, combine2_3,
 * combine3_4) split the rooms into groups. Changing a combine flag runs UpdatedCombine, which sets
 * which per-room global and local-select properties are editable and then re-runs
 * UpdatedLocalSelect for every room. Selecting a room's local source runs UpdatedLocalSelect,
 * which normalises all four selectLocal flags. OnBeforePropertyValueChange refuses to clear a flag
 * if that would leave its group without a selection. The net list form stores OutputCount, four
 * room blocks and the combine flags, with GlobalType values written as "1" to "4".
 */
using System;
using System.Collections.Generic;
using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Properties;
using Norvivex.LegoLib;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.Nodes
{
	public class RCMixer : SPModuleNode
	{
		#region Properties Name
		/// <summary>
		/// A room number is appended to these prefixes, so PROP_LOCAL_SELECT + 3 gives
		/// "selectLocal3".
		/// </summary>
		public const string PROP_COMBINE = "combine";
		public const string PROP_GLOBAL_INPUT = "globalInput";
		public const string PROP_GLOBAL_SELECT = "selectGlobal";
		public const string PROP_LOCAL_INPUT = "localInput";
		public const string PROP_LOCAL_SELECT = "selectLocal";

		#endregion

		#region Define
		/// <summary>
		/// GlobalType is written to the net list shifted up by one: Global1 (0) becomes "1" and
		/// Global4 (3) becomes "4".
		/// </summary>
		public enum GlobalType {
			Global1 = 0,
			Global2,
			Global3,
			Global4,
		}
		#endregion

		#region Constructor
		public RCMixer () : base()
		{
			this.AllowAddToTimer = false; // 新增属性到 SPTimer时排除此属性，避免 工具箱中的此类控件自动编号出错
		}
		#endregion



		/// <summary>
		/// Holds the name of the selectLocal property whose change is being handled, or null when
		/// none is. While it is set, nested changes to other selectLocal properties are skipped and
		/// OnBeforePropertyValueChange does not apply its veto.
		/// </summary>
		private string _updatingBaseLocalSelect = null;

		protected override void OnPropertyValueChanged (object sender, CreatorPropertyEventArgs args)
		{
			base.OnPropertyValueChanged (sender, args);

			if (args == null || args.Property == null) {
				return;
			}

			// A change to any combineX_Y flag re-evaluates the whole layout and returns without
			// the selectLocal handling.
			if (Regex.IsMatch (args.Property.Name, "^combine[0-9]+_[0-9]+$")) {
				this.UpdatedCombine ();
				return;
			}

			if (Regex.IsMatch (args.Property.Name, "^selectLocal[0-9]+$")) {

				try {
					// The first selectLocal change to arrive claims the guard. A different
					// selectLocal property changing while the guard is held skips
					// UpdatedLocalSelect, so changes caused by that pass's own assignments do not
					// start passes of their own.
					if (_updatingBaseLocalSelect == null) {
						_updatingBaseLocalSelect = args.Property.Name;
					}

					if (_updatingBaseLocalSelect == args.Property.Name) {
						this.UpdatedLocalSelect (args.Property.Name);
					}
				}
				finally {
					// Only the call handling the claimed name releases the guard, and it does so
					// even if UpdatedLocalSelect throws.
					if (_updatingBaseLocalSelect == args.Property.Name) {
						_updatingBaseLocalSelect = null;
					}
				}
				return;
			}
		}

		protected override void OnBeforePropertyValueChange(object sender, CreatorPropertyEventArgs args) {

			base.OnBeforePropertyValueChange (sender, args);

			// The veto applies only when the guard is free and a selectLocal flag is being
			// cleared; setting a flag to true is always allowed.
			if (Regex.IsMatch (args.Property.Name, "^selectLocal[0-9]+$") && _updatingBaseLocalSelect == null) {
				if ((bool)args.NewValue == true) {
					return;
				}

				// 当 选择全部4个房间功能 都取消时，阻止用户设置相应的属性
				int index = int.Parse (args.Property.Name.Replace (PROP_LOCAL_SELECT, ""));

				// Current values are read through the indexer, and each named property must hold a
				// bool or the cast throws.
				bool selectLocal1 = (bool)this ["selectLocal1"];
				bool selectLocal2 = (bool)this ["selectLocal2"];
				bool selectLocal3 = (bool)this ["selectLocal3"];
				bool selectLocal4 = (bool)this ["selectLocal4"];

				bool combine1_2 = (bool)this ["combine1_2"];
				bool combine2_3 = (bool)this ["combine2_3"];
				bool combine3_4 = (bool)this ["combine3_4"];

				// In each case, clearing is cancelled when no other room in the same group would stay
				// selected, or when the room cannot be cleared in that layout at all.
				switch (index) {
				// Room 1 can only be grouped through combine1_2, so when that flag is off it
				// stands alone and clearing is always refused. For example, with only combine1_2
				// on, clearing selectLocal1 is refused unless selectLocal2 is true.
				case 1:
					if (combine1_2 && combine2_3 && combine3_4) {
						if (! selectLocal2 && ! selectLocal3 && ! selectLocal4) {
							args.Cancel = true;
						}
					} else if (combine1_2 && combine2_3 && !combine3_4) {
						if (! selectLocal2 && ! selectLocal3) {
							args.Cancel = true;
						}
					} else if (combine1_2 && !combine2_3 && !combine3_4) {
						if (! selectLocal2) {
							args.Cancel = true;
						}
					} else if (combine1_2 && !combine2_3 && combine3_4) {
						if (! selectLocal2) {
							args.Cancel = true;
						}
					} else if (!combine1_2 && !combine2_3 && !combine3_4) {
						args.Cancel = true;
					} else if (!combine1_2 && combine2_3 && combine3_4) {
						args.Cancel = true;
					} else if (!combine1_2 && combine2_3 && !combine3_4) {
						args.Cancel = true;
					} else {
						args.Cancel = true;
					}
					break;

				// Room 2 is in room 1's group when combine1_2 is on, or otherwise in room 3's
				// group when combine2_3 is on; with neither it stands alone. For example, with
				// combine2_3 and combine3_4 on and combine1_2 off, clearing is allowed if room 3
				// or room 4 stays selected.
				case 2:
					if (combine1_2 && combine2_3 && combine3_4) {
						if (! selectLocal1 && ! selectLocal3 && ! selectLocal4) {
							args.Cancel = true;
						}
					} else if (combine1_2 && combine2_3 && !combine3_4) {
						if (! selectLocal1 && ! selectLocal3) {
							args.Cancel = true;
						}
					} else if (combine1_2 && !combine2_3 && !combine3_4) {
						if (! selectLocal1) {
							args.Cancel = true;
						}
					} else if (combine1_2 && !combine2_3 && combine3_4) {
						if (! selectLocal1) {
							args.Cancel = true;
						}
					} else if (!combine1_2 && !combine2_3 && !combine3_4) {
						args.Cancel = true;
					} else if (!combine1_2 && combine2_3 && combine3_4) {
						if (! selectLocal3 && ! selectLocal4) {
							args.Cancel = true;
						}
					} else if (!combine1_2 && combine2_3 && !combine3_4) {
						if (! selectLocal3) {
							args.Cancel = true;
						}
					} else {
						args.Cancel = true;
					}
					break;

				// Room 3 joins upward through combine2_3 or downward through combine3_4. With only
				// combine1_2 on, the groups are 1-2, 3 and 4, so room 3 stands alone and the clear
				// is always refused.
				case 3:
					if (combine1_2 && combine2_3 && combine3_4) {
						if (! selectLocal1 && ! selectLocal2 && ! selectLocal4) {
							args.Cancel = true;
						}
					} else if (combine1_2 && combine2_3 && !combine3_4) {
						if (! selectLocal1 && ! selectLocal2) {
							args.Cancel = true;
						}
					} else if (combine1_2 && !combine2_3 && !combine3_4) {
						args.Cancel = true;
					} else if (combine1_2 && !combine2_3 && combine3_4) {
						if (! selectLocal4) {
							args.Cancel = true;
						}
					} else if (!combine1_2 && !combine2_3 && !combine3_4) {
						args.Cancel = true;
					} else if (!combine1_2 && combine2_3 && combine3_4) {
						if (! selectLocal2 && ! selectLocal4) {
							args.Cancel = true;
						}
					} else if (!combine1_2 && combine2_3 && !combine3_4) {
						if (! selectLocal2) {
							args.Cancel = true;
						}
					} else {
						if (! selectLocal4) {
							args.Cancel = true;
						}
					}
					break;

				// Room 4 has a partner only when combine3_4 is on. For example, with only
				// combine3_4 on, clearing it needs selectLocal3 to be true; when combine3_4 is off
				// the clear is always refused.
				case 4:
					if (combine1_2 && combine2_3 && combine3_4) {
						if (! selectLocal1 && ! selectLocal2 && ! selectLocal3) {
							args.Cancel = true;
						}
					} else if (combine1_2 && combine2_3 && !combine3_4) {
						args.Cancel = true;
					} else if (combine1_2 && !combine2_3 && !combine3_4) {
						args.Cancel = true;
					} else if (combine1_2 && !combine2_3 && combine3_4) {
						if (! selectLocal3) {
							args.Cancel = true;
						}
					} else if (!combine1_2 && !combine2_3 && !combine3_4) {
						args.Cancel = true;
					} else if (!combine1_2 && combine2_3 && combine3_4) {
						if (! selectLocal3) {
							args.Cancel = true;
						}
					} else if (!combine1_2 && combine2_3 && !combine3_4) {
						args.Cancel = true;
					} else {
						if (! selectLocal3) {
							args.Cancel = true;
						}
					}
					break;

				// Any other room number leaves the change allowed.
				default:
					break;
				}
			}
		}

		/// <summary>
		/// Applies the group layout to editability. In each group the lowest-numbered room keeps
		/// selectGlobal and globalInput editable while the others become read-only, and selectLocal
		/// is editable only for rooms in a group of two or more. For example, combine1_2 and
		/// combine3_4 on (groups 1-2 and 3-4) leaves the global settings editable on rooms 1 and 3
		/// and all four selectLocal flags editable. The final UpdatedLocalSelect calls run for
		/// rooms 1 to 4 in order, so the lowest selected room in a group wins. With groups 1-2, 3
		/// and 4 and both selectLocal1 and selectLocal2 true, the room-1 pass clears selectLocal2,
		/// so the room-2 pass returns early.
		/// </summary>
		private void UpdatedCombine()
		{
			// combine1_2 000 - combine2_3 - combine3_4

			bool combine1_2 = (bool)this ["combine1_2"];
			bool combine2_3 = (bool)this ["combine2_3"];
			bool combine3_4 = (bool)this ["combine3_4"];

			// The branches are tested in order, so each later test relies on the earlier ones
			// having failed. For example, reaching the branch that tests only combine1_2 already
			// implies that combine2_3 is off and combine3_4 is on.
			if (combine1_2 && combine2_3 && combine3_4) {
				// 111
				this.SetPropertyReadOnly ("selectLocal1", false);
				this.SetPropertyReadOnly ("selectGlobal1", false);
				this.SetPropertyReadOnly ("globalInput1", false);

				this.SetPropertyReadOnly ("selectLocal2", false);
				this.SetPropertyReadOnly ("selectGlobal2", true);
				this.SetPropertyReadOnly ("globalInput2", true);

				this.SetPropertyReadOnly ("selectLocal3", false);
				this.SetPropertyReadOnly ("selectGlobal3", true);
				this.SetPropertyReadOnly ("globalInput3", true);

				this.SetPropertyReadOnly ("selectLocal4", false);
				this.SetPropertyReadOnly ("selectGlobal4", true);
				this.SetPropertyReadOnly ("globalInput4", true);
			}

			else if (combine1_2 && combine2_3) {
				// 110
				this.SetPropertyReadOnly ("selectLocal1", false);
				this.SetPropertyReadOnly ("selectGlobal1", false);
				this.SetPropertyReadOnly ("globalInput1", false);

				this.SetPropertyReadOnly ("selectLocal2", false);
				this.SetPropertyReadOnly ("selectGlobal2", true);
				this.SetPropertyReadOnly ("globalInput2", true);

				this.SetPropertyReadOnly ("selectLocal3", false);
				this.SetPropertyReadOnly ("selectGlobal3", true);
				this.SetPropertyReadOnly ("globalInput3", true);

				this.SetPropertyReadOnly ("selectLocal4", true);
				this.SetPropertyReadOnly ("selectGlobal4", false);
				this.SetPropertyReadOnly ("globalInput4", false);
			} else if (combine1_2 && ! combine3_4) {
				// 100
				this.SetPropertyReadOnly ("selectLocal1", false);
				this.SetPropertyReadOnly ("selectGlobal1", false);
				this.SetPropertyReadOnly ("globalInput1", false);

				this.SetPropertyReadOnly ("selectLocal2", false);
				this.SetPropertyReadOnly ("selectGlobal2", true);
				this.SetPropertyReadOnly ("globalInput2", true);

				this.SetPropertyReadOnly ("selectLocal3", true);
				this.SetPropertyReadOnly ("selectGlobal3", false);
				this.SetPropertyReadOnly ("globalInput3", false);

				this.SetPropertyReadOnly ("selectLocal4", true);
				this.SetPropertyReadOnly ("selectGlobal4", false);
				this.SetPropertyReadOnly ("globalInput4", false);
			} else if (combine1_2) {
				// 101
				this.SetPropertyReadOnly ("selectLocal1", false);
				this.SetPropertyReadOnly ("selectGlobal1", false);
				this.SetPropertyReadOnly ("globalInput1", false);

				this.SetPropertyReadOnly ("selectLocal2", false);
				this.SetPropertyReadOnly ("selectGlobal2", true);
				this.SetPropertyReadOnly ("globalInput2", true);

				this.SetPropertyReadOnly ("selectLocal3", false);
				this.SetPropertyReadOnly ("selectGlobal3", false);
				this.SetPropertyReadOnly ("globalInput3", false);

				this.SetPropertyReadOnly ("selectLocal4", false);
				this.SetPropertyReadOnly ("selectGlobal4", true);
				this.SetPropertyReadOnly ("globalInput4", true);
			}

			else if (! combine2_3 && ! combine3_4) {
				// 000
				this.SetPropertyReadOnly ("selectLocal1", true);
				this.SetPropertyReadOnly ("selectGlobal1", false);
				this.SetPropertyReadOnly ("globalInput1", false);

				this.SetPropertyReadOnly ("selectLocal2", true);
				this.SetPropertyReadOnly ("selectGlobal2", false);
				this.SetPropertyReadOnly ("globalInput2", false);

				this.SetPropertyReadOnly ("selectLocal3", true);
				this.SetPropertyReadOnly ("selectGlobal3", false);
				this.SetPropertyReadOnly ("globalInput3", false);

				this.SetPropertyReadOnly ("selectLocal4", true);
				this.SetPropertyReadOnly ("selectGlobal4", false);
				this.SetPropertyReadOnly ("globalInput4", false);
			} else if (combine2_3 && combine3_4) {
				// 011
				this.SetPropertyReadOnly ("selectLocal1", true);
				this.SetPropertyReadOnly ("selectGlobal1", false);
				this.SetPropertyReadOnly ("globalInput1", false);

				this.SetPropertyReadOnly ("selectLocal2", false);
				this.SetPropertyReadOnly ("selectGlobal2", false);
				this.SetPropertyReadOnly ("globalInput2", false);

				this.SetPropertyReadOnly ("selectLocal3", false);
				this.SetPropertyReadOnly ("selectGlobal3", true);
				this.SetPropertyReadOnly ("globalInput3", true);

				this.SetPropertyReadOnly ("selectLocal4", false);
				this.SetPropertyReadOnly ("selectGlobal4", true);
				this.SetPropertyReadOnly ("globalInput4", true);
			} else if (combine2_3) {
				// 010
				this.SetPropertyReadOnly ("selectLocal1", true);
				this.SetPropertyReadOnly ("selectGlobal1", false);
				this.SetPropertyReadOnly ("globalInput1", false);

				this.SetPropertyReadOnly ("selectLocal2", false);
				this.SetPropertyReadOnly ("selectGlobal2", false);
				this.SetPropertyReadOnly ("globalInput2", false);

				this.SetPropertyReadOnly ("selectLocal3", false);
				this.SetPropertyReadOnly ("selectGlobal3", true);
				this.SetPropertyReadOnly ("globalInput3", true);

				this.SetPropertyReadOnly ("selectLocal4", true);
				this.SetPropertyReadOnly ("selectGlobal4", false);
				this.SetPropertyReadOnly ("globalInput4", false);
			}

			else {
				// 001
				this.SetPropertyReadOnly ("selectLocal1", true);
				this.SetPropertyReadOnly ("selectGlobal1", false);
				this.SetPropertyReadOnly ("globalInput1", false);

				this.SetPropertyReadOnly ("selectLocal2", true);
				this.SetPropertyReadOnly ("selectGlobal2", false);
				this.SetPropertyReadOnly ("globalInput2", false);

				this.SetPropertyReadOnly ("selectLocal3", false);
				this.SetPropertyReadOnly ("selectGlobal3", false);
				this.SetPropertyReadOnly ("globalInput3", false);

				this.SetPropertyReadOnly ("selectLocal4", false);
				this.SetPropertyReadOnly ("selectGlobal4", true);
				this.SetPropertyReadOnly ("globalInput4", true);
			}

			// 更新 选择本地功能的 相应属性的值

			this.UpdatedLocalSelect ("selectLocal1");
			this.UpdatedLocalSelect ("selectLocal2");
			this.UpdatedLocalSelect ("selectLocal3");
			this.UpdatedLocalSelect ("selectLocal4");
		}

		/// <summary>
		/// Makes the named room the only selected room in its group and forces every single-room
		/// group to be selected. Any other group with no selection gets its lowest room, and
		/// otherwise keeps its existing choice. It then writes all four flags back and makes each
		/// localInput read-only when its room is not selected. For example, with groups 1-2 and
		/// 3-4, selectLocal1 set and rooms 3 and 4 both clear, rooms 1 and 3 end up selected and
		/// rooms 2 and 4 clear.
		/// </summary>
		private void UpdatedLocalSelect(string propName)
		{
			// Null and any name that is not selectLocal followed by digits are ignored.
			if (propName == null || ! Regex.IsMatch(propName, "^selectLocal[0-9]+$")) {
				return;
			}

			// The method acts only when the named flag is currently true, so clearing a flag
			// leaves all selections as they are.
			if (! (bool)this[propName]) {
				return;
			}

			// Stripping the prefix gives the room number, so "selectLocal3" gives 3. A number
			// outside 1 to 4 reaches the default case, and the flags are written back unchanged.
			int index = int.Parse (propName.Replace (PROP_LOCAL_SELECT, ""));

			bool selectLocal1 = (bool)this ["selectLocal1"];
			bool selectLocal2 = (bool)this ["selectLocal2"];
			bool selectLocal3 = (bool)this ["selectLocal3"];
			bool selectLocal4 = (bool)this ["selectLocal4"];

			bool combine1_2 = (bool)this ["combine1_2"];
			bool combine2_3 = (bool)this ["combine2_3"];
			bool combine3_4 = (bool)this ["combine3_4"];

			switch (index) {
			case 1:
				// When all rooms are combined, the four rooms form one group and only room 1 stays
				// selected.
				if (combine1_2 && combine2_3 && combine3_4) {
					selectLocal1 = true;
					selectLocal2 = false;
					selectLocal3 = false;
					selectLocal4 = false;
				} else if (combine1_2 && combine2_3 && !combine3_4) {
					selectLocal1 = true;
					selectLocal2 = false;
					selectLocal3 = false;
					selectLocal4 = true;
				} else if (combine1_2 && !combine2_3 && !combine3_4) {
					selectLocal1 = true;
					selectLocal2 = false;
					selectLocal3 = true;
					selectLocal4 = true;
				} else if (combine1_2 && !combine2_3 && combine3_4) {
					selectLocal1 = true;
					selectLocal2 = false;
					if (! selectLocal3 && ! selectLocal4) {
						selectLocal3 = true;
					}
				} else if (!combine1_2 && !combine2_3 && !combine3_4) {
					// With no combines, every room is its own group and all four flags are forced
					// true.
					selectLocal1 = true;
					selectLocal2 = true;
					selectLocal3 = true;
					selectLocal4 = true;
				} else if (!combine1_2 && combine2_3 && combine3_4) {
					selectLocal1 = true;
					if (! selectLocal2 && ! selectLocal3 && ! selectLocal4) {
						selectLocal2 = true;
					}
				} else if (!combine1_2 && combine2_3 && !combine3_4) {
					selectLocal1 = true;
					selectLocal4 = true;
					if (! selectLocal2 && ! selectLocal3) {
						selectLocal2 = true;
					}
				} else {
					// The remaining layout is combine3_4 alone: rooms 1 and 2 are single and
					// forced on, and group 3-4 gets room 3 if neither room is selected.
					selectLocal1 = true;
					selectLocal2 = true;
					if (! selectLocal3 && ! selectLocal4) {
						selectLocal3 = true;
					}
				}
				break;

			case 2:
				if (combine1_2 && combine2_3 && combine3_4) {
					selectLocal1 = false;
					selectLocal2 = true;
					selectLocal3 = false;
					selectLocal4 = false;
				} else if (combine1_2 && combine2_3 && !combine3_4) {
					selectLocal1 = false;
					selectLocal2 = true;
					selectLocal3 = false;
					selectLocal4 = true;
				} else if (combine1_2 && !combine2_3 && !combine3_4) {
					selectLocal1 = false;
					selectLocal2 = true;
					selectLocal3 = true;
					selectLocal4 = true;
				} else if (combine1_2 && !combine2_3 && combine3_4) {
					selectLocal1 = false;
					selectLocal2 = true;
					if (! selectLocal3 && ! selectLocal4) {
						selectLocal3 = true;
					}
				} else if (!combine1_2 && !combine2_3 && !combine3_4) {
					selectLocal1 = true;
					selectLocal2 = true;
					selectLocal3 = true;
					selectLocal4 = true;
				} else if (!combine1_2 && combine2_3 && combine3_4) {
					selectLocal1 = true;
					selectLocal2 = true;
					selectLocal3 = false;
					selectLocal4 = false;
				} else if (!combine1_2 && combine2_3 && !combine3_4) {
					selectLocal1 = true;
					selectLocal2 = true;
					selectLocal3 = false;
					selectLocal4 = true;
				} else {
					selectLocal1 = true;
					selectLocal2 = true;
					if (! selectLocal3 && ! selectLocal4) {
						selectLocal3 = true;
					}
				}
				break;

			case 3:
				if (combine1_2 && combine2_3 && combine3_4) {
					selectLocal1 = false;
					selectLocal2 = false;
					selectLocal3 = true;
					selectLocal4 = false;
				} else if (combine1_2 && combine2_3 && !combine3_4) {
					selectLocal1 = false;
					selectLocal2 = false;
					selectLocal3 = true;
					selectLocal4 = true;
				} else if (combine1_2 && !combine2_3 && !combine3_4) {
					// Room 3 is alone here, so the 1-2 group gets room 1 only when neither of its
					// rooms is selected, which keeps an existing choice of room 2.
					if (! selectLocal1 && ! selectLocal2) {
						selectLocal1 = true;
					}
					selectLocal3 = true;
					selectLocal4 = true;
				} else if (combine1_2 && !combine2_3 && combine3_4) {
					if (! selectLocal1 && ! selectLocal2) {
						selectLocal1 = true;
					}
					selectLocal3 = true;
					selectLocal4 = false;
				} else if (!combine1_2 && !combine2_3 && !combine3_4) {
					selectLocal1 = true;
					selectLocal2 = true;
					selectLocal3 = true;
					selectLocal4 = true;
				} else if (!combine1_2 && combine2_3 && combine3_4) {
					selectLocal1 = true;
					selectLocal2 = false;
					selectLocal3 = true;
					selectLocal4 = false;
				} else if (!combine1_2 && combine2_3 && !combine3_4) {
					selectLocal1 = true;
					selectLocal2 = false;
					selectLocal3 = true;
					selectLocal4 = true;
				} else {
					selectLocal1 = true;
					selectLocal2 = true;
					selectLocal3 = true;
					selectLocal4 = false;
				}
				break;

			case 4:
				if (combine1_2 && combine2_3 && combine3_4) {
					selectLocal1 = false;
					selectLocal2 = false;
					selectLocal3 = false;
					selectLocal4 = true;
				} else if (combine1_2 && combine2_3 && !combine3_4) {
					// Group 1-2-3 keeps whichever rooms it already has, and room 1 is added only
					// when none is selected.
					if (! selectLocal1 && ! selectLocal2 && ! selectLocal3) {
						selectLocal1 = true;
					}
					selectLocal4 = true;
				} else if (combine1_2 && !combine2_3 && !combine3_4) {
					if (! selectLocal1 && ! selectLocal2) {
						selectLocal1 = true;
					}
					selectLocal3 = true;
					selectLocal4 = true;
				} else if (combine1_2 && !combine2_3 && combine3_4) {
					if (! selectLocal1 && ! selectLocal2) {
						selectLocal1 = true;
					}
					selectLocal3 = false;
					selectLocal4 = true;
				} else if (!combine1_2 && !combine2_3 && !combine3_4) {
					selectLocal1 = true;
					selectLocal2 = true;
					selectLocal3 = true;
					selectLocal4 = true;
				} else if (!combine1_2 && combine2_3 && combine3_4) {
					selectLocal1 = true;
					selectLocal2 = false;
					selectLocal3 = false;
					selectLocal4 = true;
				} else if (!combine1_2 && combine2_3 && !combine3_4) {
					selectLocal1 = true;
					selectLocal4 = true;
					if (! selectLocal2 && ! selectLocal3) {
						selectLocal2 = true;
					}
				} else {
					selectLocal1 = true;
					selectLocal2 = true;
					selectLocal3 = false;
					selectLocal4 = true;
				}
				break;

			default:
				break;
			}

			// Update
			this["selectLocal1"] = selectLocal1;
			this["selectLocal2"] = selectLocal2;
			this["selectLocal3"] = selectLocal3;
			this["selectLocal4"] = selectLocal4;

			// The four flags are written back through the indexer even when unchanged, and then a
			// room's localInput is editable exactly when its selectLocal flag is set.
			this.SetPropertyReadOnly ("localInput1", ! selectLocal1);
			this.SetPropertyReadOnly ("localInput2", ! selectLocal2);
			this.SetPropertyReadOnly ("localInput3", ! selectLocal3);
			this.SetPropertyReadOnly ("localInput4", ! selectLocal4);

		}

		protected override AbstractForm CreateNodeForm ()
		{
			return new RCMixerForm (this);
		}

		#region NetList

		public override string GetNetListNodeName() {
			return "RCMIXER";
		}

		/// <summary>
		/// Builds "key=RCMIXER{OutputCount}:{room1}:{room2}:{room3}:{room4}:{c1_2,c2_3,c3_4}".
		/// DeserializeNetList indexes these colon-separated blocks by position, so their order must
		/// not change.
		/// </summary>
		public override string SerializeNetList (CreatorPropertyCollection properties)
		{
			string key = GetNetListKey ();
			string value = GetNetListNodeName ();


			value += "{" + this.OutputCount + "}";

			value += ":{" + this.SerializeNetListForRoom (1, properties) + "}";

			value += ":{" + this.SerializeNetListForRoom (2, properties) + "}";

			value += ":{" + this.SerializeNetListForRoom (3, properties) + "}";

			value += ":{" + this.SerializeNetListForRoom (4, properties) + "}";

			value += ":{";
			value += this.SerializePropertyValueToNetList (AbstractNode.FindProperty (properties, "combine1_2")) + ",";
			value += this.SerializePropertyValueToNetList (AbstractNode.FindProperty (properties, "combine2_3")) + ",";
			value += this.SerializePropertyValueToNetList (AbstractNode.FindProperty (properties, "combine3_4"));
			value += "}";

			return key + "=" + value;
		}

		public override void DeserializeNetList (CreatorPropertyCollection properties, string propValuesNetList)
		{
			if (propValuesNetList == null) {
				return;
			}

			// Remove {channelCount}
			propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf ("{"));

			// After cutting text before the first '{', splitting on ':' and stripping the outer
			// braces, items[0] holds the output count, items[1] to items[4] hold the room blocks
			// and items[5] holds the combine flags.
			var items = propValuesNetList.Split (new char[]{ ':' });
			for (int i=0; i<items.Length; i++) {
				if (items[i].StartsWith("{")) {
					items[i] = items[i].Remove(0, 1);
				}
				if (items[i].EndsWith("}")) {
					items[i] = items[i].Remove(items[i].Length-1, 1);
				}
			}

			int index = 0;
			// The combine flags are restored first, the four room blocks follow, and items[0] is
			// skipped.
			var values = items [5].Split (new char[]{ ',' });
			CreatorProperty property;

			property = AbstractNode.FindProperty (properties, "combine1_2");
			property.SetValue (this.DeserializePropertyValueFromNetList (property, values [index]));
			index += 1;

			property = AbstractNode.FindProperty (properties, "combine2_3");
			property.SetValue (this.DeserializePropertyValueFromNetList (property, values [index]));
			index += 1;

			property = AbstractNode.FindProperty (properties, "combine3_4");
			property.SetValue (this.DeserializePropertyValueFromNetList (property, values [index]));

			// Parse values field.
			this.DeserializeNetListForRoom(1, properties, items[1]);
			this.DeserializeNetListForRoom(2, properties, items[2]);
			this.DeserializeNetListForRoom(3, properties, items[3]);
			this.DeserializeNetListForRoom(4, properties, items[4]);
		}

		/// <summary>
		/// GlobalType values go to the "1" to "4" form and everything else to the base conversion.
		/// A null property gives an empty field, so the caller's comma positions still line up.
		/// </summary>
		public override string SerializePropertyValueToNetList (CreatorProperty property, Object val)
		{
			if (property == null) {
				return "";
			}

			if (! (val is RCMixer.GlobalType)) {
				return base.SerializePropertyValueToNetList (property, val);
			}

			return SerializeGlobalTypeToNetListString ((RCMixer.GlobalType)val);
		}

		/// <summary>
		/// Only properties declared as GlobalType use the custom parse. A parse failure is logged
		/// and null is returned to the caller.
		/// </summary>
		public override Object DeserializePropertyValueFromNetList (CreatorProperty property, string netListVal)
		{
			if (property == null || netListVal == null) {
				return null;
			}

			Object result = null;

			if (property.PropertyType == typeof (RCMixer.GlobalType)) {
				try {
					result = DeserializeGlobalTypeFromNetListString (netListVal);
				} catch (Exception exception) {
					ApplicationLog.Error (exception);
				}
			} else {
				result = base.DeserializePropertyValueFromNetList (property, netListVal);
			}

			return result;
		}
			
		/// <summary>
		/// Each room has four fields in a fixed order, localInput, selectLocal, globalInput and
		/// selectGlobal, with the room number appended to each name (for example "localInput2").
		/// DeserializeNetListForRoom reads them in the same order.
		/// </summary>
		private string SerializeNetListForRoom(int roomNumber, CreatorPropertyCollection properties)
		{
			string roomValues = "";

			roomValues += this.SerializePropertyValueToNetList (AbstractNode.FindProperty(properties,PROP_LOCAL_INPUT + roomNumber)) + ",";
			roomValues += this.SerializePropertyValueToNetList (AbstractNode.FindProperty(properties,PROP_LOCAL_SELECT + roomNumber)) + ",";
			roomValues += this.SerializePropertyValueToNetList (AbstractNode.FindProperty(properties,PROP_GLOBAL_INPUT + roomNumber)) + ",";
			roomValues += this.SerializePropertyValueToNetList (AbstractNode.FindProperty(properties,PROP_GLOBAL_SELECT + roomNumber));

			return roomValues;
		}

		/// <summary>
		/// The room fields are read by position in the order SerializeNetListForRoom writes them. A
		/// block with fewer than four comma-separated values throws IndexOutOfRangeException.
		/// </summary>
		private void DeserializeNetListForRoom(int roomNumber, CreatorPropertyCollection properties, string propValuesNetList)
		{
			if (propValuesNetList == null) {
				return;
			}

			int index = 0;
			var values = propValuesNetList.Split (new char[]{ ',' });
			CreatorProperty property;

			property = AbstractNode.FindProperty(properties, PROP_LOCAL_INPUT + roomNumber);
			property.SetValue (this.DeserializePropertyValueFromNetList (property, values [index]));
			index += 1;

			property = AbstractNode.FindProperty(properties, PROP_LOCAL_SELECT + roomNumber);
			property.SetValue (this.DeserializePropertyValueFromNetList (property, values [index]));
			index += 1;

			property = AbstractNode.FindProperty(properties, PROP_GLOBAL_INPUT + roomNumber);
			property.SetValue (this.DeserializePropertyValueFromNetList (property, values [index]));
			index += 1;

			property = AbstractNode.FindProperty(properties, PROP_GLOBAL_SELECT + roomNumber);
			property.SetValue (this.DeserializePropertyValueFromNetList (property, values [index]));
		}

		/// <summary>
		/// Each member maps to its one-based number, and any other enum value gives an empty
		/// string.
		/// </summary>
		private static string SerializeGlobalTypeToNetListString (RCMixer.GlobalType type)
		{
			switch (type) {
			case RCMixer.GlobalType.Global1:
				return "1";
			case RCMixer.GlobalType.Global2:
				return "2";
			case RCMixer.GlobalType.Global3:
				return "3";
			case RCMixer.GlobalType.Global4:
				return "4";
			default:
				// Not support.
				return "";
			}
		}

		private static RCMixer.GlobalType DeserializeGlobalTypeFromNetListString (string netListVal)
		{
			// The text is parsed as a double under the current culture, so non-numeric text
			// throws. DeserializePropertyValueFromNetList catches and logs that exception.
			double val = double.Parse (netListVal);

			if (val == 1) {
				return RCMixer.GlobalType.Global1;
			} else if (val == 2) {
				return RCMixer.GlobalType.Global2;
			} else if (val == 3) {
				return RCMixer.GlobalType.Global3;
			} else if (val == 4) {
				return RCMixer.GlobalType.Global4;
			} else {
				// Any value other than exactly 1, 2, 3 or 4, such as 0 or 2.5, is rejected with an
				// exception.
				throw new Exception ("Deserialize error: " + netListVal);
			}
		}
		#endregion
	}
}
