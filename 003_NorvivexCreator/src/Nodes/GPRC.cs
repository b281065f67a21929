/*
 * Models a room node in an RC group of numbered rooms: main and BGM inputs plus one "RC n" input
 * per other room on the left, and a main output plus "RC Out" on the right. Port counts live in
 * properties, so each rebuild backs up links by port kind, updates the counts, re-creates the
 * ports and their label properties, then reattaches links by kind, index and room number. A
 * room-combine string shared by the group records open and closed walls and drives panel colors,
 * line paths, parameter sets and the netlist. The wizard and the group windows act on every room
 * with the same RC group number, where 0 means no group.
 */
namespace Norvivex.Creator.Nodes
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Linq;
  using System.Text;
  using System.Text.RegularExpressions;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Markup;
  using System.Windows.Media;
  using System.Windows.Shapes;
  using System.Windows.Interop;
  using System.Windows.Forms.Integration;
  using System.Xml;
  using Norvivex.Creator.Config;
  using Norvivex.Creator.General;
  using Norvivex.Creator.Nodes.Routes;
  using Norvivex.Creator.Nodes.Shared;
  using Norvivex.Creator.Nodes.SPModules.Views.GPRC;
  using Norvivex.Creator.Nodes.SPModules.ViewModels.GPRC;
  using Norvivex.Creator.PanelObjects.RCGroups;
  using Norvivex.Creator.PanelObjects.ParameterSets;
  using Norvivex.Creator.PanelObjects.ParameterSets.Views;
  using Norvivex.Creator.Properties;
  using Norvivex.Creator.Tree;
  using Norvivex.Creator.Views;
  using Norvivex.LegoLib;
  using IDE.Menus;
  using Northwoods.Go;
  using Serilog;

  /// <summary>
  /// Group Room Control
  /// </summary>
  public class GPRC : VariableNode
  {
    #region Propaties

    // Node Propaties
    public const string PROP_INPUT_COUNT                             = "inputCount";
    /// <summary>
    /// The PROP_ constants are property names given to GetProperty and GetPropertyValue. inputCount
    /// and bgmCount also fix the left port layout: main inputs come first, BGM inputs next, and RC
    /// inputs start at inputCount + bgmCount (see GetRcInputIndex).
    /// </summary>
    public const string PROP_BGM_COUNT                               = "bgmCount";
    /// <summary>
    /// bgmSrc holds "None" or "BGM n". The netlist writes these as N or n, and SelectedBgm reads n
    /// back out of the text.
    /// </summary>
    public const string PROP_BGM_SRC                                 = "bgmSrc";
    public const string PROP_ROOM_COUNT                              = "roomCount";
    /// <summary>
    /// maxRoomCount is kept equal on every room of a group. Changing roomCount raises it on all of
    /// them to at least the new value (see OnPropertyValueChanged).
    /// </summary>
    public const string PROP_MAX_ROOM_COUNT                          = "maxRoomCount";
    public const string PROP_LAST_ADDED_RC_GROUP_NUMBER              = "lastAddedRcGroupNumber";
    /// <summary>
    /// rcGroupNumber 0 means the node is in no RC group. A nonzero n is compared with RCGroup.Index
    /// by GetRcGroup, and AddRcGroup, GetRcGroupName and the move menu use it as RCProjectGroups[n
    /// - 1].
    /// </summary>
    public const string PROP_RC_GROUP_NUMBER                         = "rcGroupNumber";
    public const string PROP_BEFORE_RC_GROUP_NUMBER                  = "beforeRcGroupNumber";
    /// <summary>
    /// roomNumber is the node's number inside its group. RC input ports on the other rooms carry it
    /// in their labels, RenumberGprcRooms compacts it to 1, 2, 3 and so on, and a value below 1
    /// suppresses the RC Out port.
    /// </summary>
    public const string PROP_ROOM_NUMBER                             = "roomNumber";
    public const string PROP_ROOM_NAME                               = "roomName";
    public const string PROP_ROOM_PANEL_COLOR                        = "roomPanelColor";
    public const string PROP_WIZARD_ROOM_COUNT                       = "wizardRoomCount";
    public const string PROP_WIZARD_RC_GROUP_NUMBER                  = "wizardRcGroupNumber";
    /// <summary>
    /// roomLayoutState holds the layout canvas as Regex-escaped XAML from SerializeRoomState. An
    /// empty value means no layout exists, and offline that makes OpenRoomWindow show the layout
    /// editor.
    /// </summary>
    public const string PROP_ROOM_LAYOUT_STATE                       = "roomLayoutState";
    public const string PROP_ROOM_PATH                               = "roomPath";
    public const string PROP_COMBINE_LINE_PATH                       = "combineLinePath";
    public const string PROP_ROOM_NUMBER_CTRL                        = "roomNumberControl";
    /// <summary>
    /// roomCombine carries the same text on every room of a group. It is written either as wall
    /// pairs such as [1+2][2|3] or as room lists such as [1,2][3]; the parsing helpers near the end
    /// of the class handle both forms.
    /// </summary>
    public const string PROP_ROOM_COMBINE                            = "roomCombine";
    public const string PROP_CONTINUE_TO_BUILD                       = "continueToBuild";
    public const string PROP_BGM_LEVEL                               = "bgmLevel";
    public const string PROP_BGM_MUTE                                = "bgmMute";
    public const string PROP_INPUT_LEVEL                             = "inputLevel";
    public const string PROP_INPUT_MUTE                              = "inputMute";
    public const string PROP_OUTPUT_LEVEL                            = "level";
    public const string PROP_OUTPUT_MUTE                             = "mute";
    public const string PROP_LEFT_LABEL_LIST                         = "leftLabelList";
    public const string PROP_RIGHT_LABEL_LIST                        = "rightLabelList";
    /// <summary>
    /// Port label property names are this prefix plus a 1-based port number, so leftPortLabel3
    /// mirrors LeftPorts[2].Label.Text. UpdatePortLabelProperty keeps exactly one property per
    /// port, and OnPropertyValueChanged copies edits back onto the port.
    /// </summary>
    public const string PROP_LEFT_PORT_LABEL                         = "leftPortLabel";
    public const string PROP_RIGHT_PORT_LABEL                        = "rightPortLabel";
    /// <summary>
    /// combineGroupNumber is the 1-based position of the room's panel color in AdjacentColors, or 0
    /// when the color is none of them.
    /// </summary>
    public const string PROP_COMBINE_GROUP_NUMBER                    = "combineGroupNumber";

    // Max room count
    public const int MAX_RM_COUNT = 16;

    // Port Labal
    public const string LBL_SPACE     = " ";
    public const string LBL_MAIN_INPUT = "Input";
    public const string LBL_MAIN_OUTPUT = "Main Out";
    /// <summary>
    /// BGM is the label of BGM input ports and the prefix of their numbered labels, such as "BGM
    /// 1". FindAudioRouteConnectedToBgmPort finds BGM ports by this prefix, so a BGM port whose
    /// text does not start with it is not searched.
    /// </summary>
    public const string LBL_BGM_INPUT = "BGM";
    /// <summary>
    /// LBL_BGM_NONE is the stored bgmSrc value when no BGM source is chosen. GetBgmPortLabel also
    /// returns it when no port matches.
    /// </summary>
    public const string LBL_BGM_NONE = "None";
    public const string LBL_RC_OUTPUT = "RC Out";
    /// <summary>
    /// RC input ports are labelled LBL_RC, a space and the other room's number, for example "RC 3".
    /// Ports are found, de-duplicated and matched for link restore by this exact text.
    /// </summary>
    public const string LBL_RC = "RC";
    public const string LBL_FROM_AUDIO_ROUTE = "From Rm ";
    public const string LBL_TO_AUDIO_ROUTE = "To Rm ";

    /// <summary>
    /// DELIMITER joins the RC group and room numbers into RCGroupRemoteObjectDic keys; for example,
    /// group 2 room 3 gives "2,3".
    /// </summary>
    public const string DELIMITER = ",";

    /// <summary>
    /// The default color is a color name rather than a brush, so GetCombineGroupIndex matches it to
    /// no AdjacentColors entry and a room painted with it gets combine group number 0.
    /// </summary>
    public const string COMBINE_LINE_DEFAULT_COLOR = "LightGray";

    #endregion Propaties

    #region GPRC PortTypes

    /// <summary>
    /// Port kinds used by GprcIOInfo. On the left, MainIn ports come first, then BgmIn, then RcIn;
    /// on the right, MainOut is index 0 and RcOut index 1 (see GetLeftPortInfo and
    /// GetRightPortInfo).
    /// </summary>
    public enum GprcPortType { MainIn, MainOut, BgmIn, BgmOut, RcIn, RcOut }

    #endregion GPRC PortTypes

    #region private Propaties

    /// <summary>
    /// For backup the Non-RC properties before Changing RCGroup
    /// </summary>
    private Dictionary<string, object> propertyMap = new Dictionary<string, object>();

    /// <summary>
    /// For backup the Left Links information
    /// </summary>
    private Dictionary<int, GprcIOInfo> LeftPortInfo = new Dictionary<int, GprcIOInfo>();

    /// <summary>
    /// For backup the Right Links information
    /// </summary>
    private Dictionary<int, GprcIOInfo> RightPortInfo = new Dictionary<int, GprcIOInfo>();

    /// <summary>
    /// For backup the Top Links information
    /// </summary>
    private Dictionary<string, List<GraphLink>> TopPortInfo = new Dictionary<string, List<GraphLink>>();

    /// <summary>
    /// For backup the Bottom Links information
    /// </summary>
    private Dictionary<string, List<GraphLink>> BottomPortInfo = new Dictionary<string, List<GraphLink>>();

    /// <summary>
    /// Eight brushes for combined room groups. OnPropertyValueChanged gives the k-th multi-room
    /// group AdjacentColors[k], and GetCombineGroupIndex maps a brush text back to k + 1.
    /// </summary>
    public readonly List<SolidColorBrush> AdjacentColors = new List<SolidColorBrush>
      {
        new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFD70902")),
        new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFFF5B1F")),
        new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF5BA1D5")),
        new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFF7D600")),
        new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF00CC74")),
        new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF9C6CD2")),
        new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFD9A400")),
        new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF0123B6"))
      };

    #endregion

    #region public Propaties

    /// <summary>
    /// View models for every room of the group. CreateNodeWindow fills the list in room-number
    /// order and shares it with the group control panel; Open and Close walk it to add and remove
    /// level monitor modules.
    /// </summary>
    public List<SPModules.ViewModels.GPRC.GprcViewModel> NodeViewModels = new List<SPModules.ViewModels.GPRC.GprcViewModel>();

    /// <summary>
    /// Typed view of the base view model field; returns null when that field holds another type or
    /// nothing.
    /// </summary>
    public SPModules.ViewModels.GPRC.GprcViewModel NodeViewModel
    {
      get { return nodeViewModel as SPModules.ViewModels.GPRC.GprcViewModel; }
      set { nodeViewModel = value; }
    }

    /// <summary>
    /// Indicates whether the RoomConfig Panel's Wizard is showing
    /// </summary>
    public bool IsWizardShowing = false;

    /// <summary>
    /// Indicates whether the TxConnectedToBgm of the Gprc is connected.
    /// </summary>
    public AudioRouteTx TxConnectedToBgm = null;

    /// <summary>
    /// Cached control panel sizes. ClearGprcControlPanelSize resets all three to 0 after a room
    /// renumbering.
    /// </summary>
    public double ScrollingPanelWidth;
    public double HeaderLabelWidth;
    public double ScrollingPanelHeight;
    #endregion

    #region Constructor

    /// <summary>
    /// Room nodes are shown neither in tree form nor with logic hiding.
    /// </summary>
    public GPRC()
    {
      // Tree Form option
      SupportsTreeForm = false;

      // Hide logic hide option
      SupportsLogicHiding = false;
    }

    #endregion

    /// <summary>
    /// Open Room Layout Editing Window if selected gprc has layout data
    /// </summary>
    public void OpenRoomWindow()
    {
      // Get the gprc node that owns RC window objects
      var ownerNode = GetOwnerOfRcLayoutPanel(this);
      // A node outside any group, or in a group where no member owns windows yet, uses itself as
      // the owner.
      if (ownerNode == null)
        ownerNode = this;

      // One layout and combine window pair serves the whole group, so a window that is already
      // visible is brought forward instead of opening another.
      if (ownerNode.GprcLayoutWindow != null && ownerNode.GprcLayoutWindow.Visibility == System.Windows.Visibility.Visible)
      {
        ownerNode.GprcLayoutWindow.Activate();
        return;
      }

      // Check whether the other window is opened in this rc group
      if (ownerNode.GprcCombineWindow != null && ownerNode.GprcCombineWindow.Visibility == System.Windows.Visibility.Visible)
      {
        ownerNode.GprcCombineWindow.Activate();
        return;
      }

      // Creates the two windows on the first call and refreshes their canvas and properties on
      // later calls.
      ownerNode.InitializeRCWindows();

      // Check whether exists the room layout
      if (ownerNode.GetProperty(PROP_ROOM_LAYOUT_STATE).GetValue().ToString().Equals(string.Empty) && !IDEForm.Instance.IsOnline)
      {
        // An empty layout state while offline means no room layout has been drawn yet, so the
        // layout editor opens first.
        ownerNode.GprcLayoutWindow.Show();
        ownerNode.GprcLayoutWindow.Activate();
      }
      else
      {
        // With a stored layout, or whenever online, the combine window is shown and the layout
        // editor is kept hidden.
        ownerNode.GprcCombineWindow.Show();
        ownerNode.GprcCombineWindow.Activate();
        ownerNode.GprcLayoutWindow.Hide();
      }
    }

    
    #region Property

    /// <summary>
    /// Wraps a static dictionary, so every GPRC reads and replaces the same map.
    /// </summary>
    public Dictionary<string, GPRC> RCGroupRemoteObjectDic { get { return rcGroupRemoteObjectDic; } set { rcGroupRemoteObjectDic = value; } }

    #endregion

    /// <summary>
    /// Finds which room of a group holds the shared layout, combine or control window. The given
    /// node wins first if it has a layout or combine window, then if its control panel's view model
    /// belongs to it; after that comes the first other group member with any of the three windows.
    /// Returns null for a node in no group or when no member has a window.
    /// </summary>
    public static GPRC GetOwnerOfRcLayoutPanel(GPRC gprcInGroup)
    {
      if (gprcInGroup.GprcLayoutWindow != null || gprcInGroup.GprcCombineWindow != null)
        return gprcInGroup;

      if (gprcInGroup.NodeGui is GPRCControlPanel nodeGui && nodeGui.MyViewModel.Node == gprcInGroup)
        return gprcInGroup;

      var gprcList = GetGprcsInSameRcGroup(gprcInGroup, false);
      if (0 < gprcList.Count)
      {
        // GetGprcsInSameRcGroup lists members in the order IDEForm returns nodes, so with several
        // candidates the earliest one wins.
        return gprcList.FirstOrDefault(gprc => gprc.GprcLayoutWindow != null || gprc.GprcCombineWindow != null || gprc.NodeGui != null);
      }

      return null;
    }

    /// <summary>
    /// EUPC162-116
    /// Retreieve gprc nodes by RC Group Number & Room Number 
    /// </summary>
    public void RefreshRCGroupRemoteObjectDictionary()
    {
      // The map is rebuilt from scratch on each call, so rooms that have left a group drop out of
      // it.
      RCGroupRemoteObjectDic.Clear();

      var gprcList = IDEForm.Instance.GetAbstractNodes<GPRC>();
      foreach (var gprc in gprcList)
      {
        if (IDEForm.Instance.IsNodeInRCGroup(gprc))
        {
          var rcGroupNumber = (int)gprc.GetProperty(GPRC.PROP_RC_GROUP_NUMBER).GetValue();
          var roomNumber = (int)gprc.GetProperty(GPRC.PROP_ROOM_NUMBER).GetValue();

          // The key is "group,room", for example "2,3". If two nodes share a group and room
          // number, the later one in node order overwrites the earlier.
          RCGroupRemoteObjectDic[rcGroupNumber + DELIMITER + roomNumber] = gprc;
        }
      }
    }

    /// <summary>
    /// Group number 0 means the node belongs to no RC group; any other value counts as membership.
    /// </summary>
    public bool GprcInRcGroup(GPRC gprcNode)
    {
      Properties.CreatorProperty rcGroupNumberProp = gprcNode.GetProperty(GPRC.PROP_RC_GROUP_NUMBER);
      return (int)rcGroupNumberProp.GetValue() != 0 ? true : false;
    }

    /// <summary>
    /// Finds the group through membership in its remote owner objects, not through the group number
    /// property. Returns null when no group lists this node, a case that CountOfRoom,
    /// GetLeftPortInfo and GetLabelString do not handle.
    /// </summary>
    public RCGroup GetBelongingRcGroup()
    {
      return IDEForm.Instance.RCProjectGroups
        .FirstOrDefault(rcGroup =>
                        rcGroup
                          .GetRemoteOwnerObjects()
                          .Any(obj => obj == this)
                       );
    }

    /// <summary>
    /// Copies the node's label string into the room name.
    /// </summary>
    public void SetDefaultRoomName()
    {
      GetProperty(PROP_ROOM_NAME).SetValue(this.LabelString);
    }

    /// <summary>
    /// Searches this node's group, including itself. Returns null when the number is not used or
    /// the node has no group.
    /// </summary>
    public GPRC GetGprcByRoomNumber(int roomNumber)
    {
      return GetGprcsInSameRcGroup(this, true)
                  .Where(gprc => (int)gprc.GetProperty(PROP_ROOM_NUMBER).GetValue() == roomNumber)
                  .FirstOrDefault();
    }

    #region port points

    /// <summary>
    /// Sort the left ports according to the room numbers, and route ports according to the content changes of the left ports.
    /// </summary>
    public void UpdateRcPorts()
    {
      // Removing and adding ports can change the node's bounds, so they are saved here and put
      // back at the end.
      var currentBounds = Bounds;
      // RC inputs start after the main and BGM inputs; for example, 2 inputs and 1 BGM put the
      // first RC port at index 3.
      var firstRoomNumberPortLabelIndex = GetRcInputIndex();

      // left Port connections backup
      var map = new Dictionary<string, System.Collections.ArrayList>();
      // Each RC input port's links are copied and keyed by the port label, such as "RC 3". This
      // lets them follow the room to its new port position after the ports are sorted.
      for (int i = firstRoomNumberPortLabelIndex; i < LeftPorts.Count; i++)
      {
        NodePort target = LeftPorts[i];
        var temp = new System.Collections.ArrayList();
        foreach (GraphLink existingLink in target.Links)
        {
          var newLink = existingLink.CreateShallowCopy();
          newLink.FromNodePort = existingLink.FromNodePort;
          temp.Add(newLink);
        }
        // Only the first port with a given label is stored and cleared. A later port with the same
        // label is removed further down together with its links.
        if (!map.ContainsKey(target.Label.ToString()))
        {
          map.Add(target.Label.ToString(), temp);
          target.ClearLinks();
        }
      }

      // Sorting the left port according to the room number
      RemoveLeftPotrs(firstRoomNumberPortLabelIndex);
      // Re-adds one "RC n" port per other group member in ascending room order, starting at the
      // same index.
      this.AddRmInputs(firstRoomNumberPortLabelIndex);

      // left Port Restore the connections
      foreach (KeyValuePair<string, System.Collections.ArrayList> pair in map)
      {
        // A stored label that no longer has a port, for example a room that left the group, finds
        // no match, so its copied links are not re-added.
        for (int i = firstRoomNumberPortLabelIndex; i < LeftPorts.Count; i++)
        {
          NodePort target = LeftPorts[i];
          string key = pair.Key;
          if (target.Label.ToString().Equals(key))
          {
            foreach (GraphLink value in pair.Value)
            {
              value.ToNodePort = target;
              // Adding the copy to the logic layer of the linked node's document is what puts the
              // link back on the diagram.
              value.ToAbstractNode.View.GraphDoc.LogicLayer.Add(value);
            }
          }
        }
      }

      // After the left side is rebuilt, the label lists, the RC Out port and the per-port label
      // properties are updated to describe the new ports.
      this.UpdatePropOfLeftLabelList();
      this.AddRmOutputs();
      this.UpdatePropOfRightLabelList();
      this.UpdatePortLabelProperty();
      this.UpdatePortObjectsBounds();
      this.Bounds = currentBounds;
      InvalidateViews();
    }

    /// <summary>
    /// Same rebuild as UpdateRcPorts but without saving links. Links on removed RC ports are lost
    /// unless the caller backs them up first, as RenumberGprcRoomsForDeserializer does with
    /// BackupCurrentLinks.
    /// </summary>
    public void UpdateRcPortsForRemoveObject()
    {
      var currentBounds = Bounds;
      var firstRoomNumberPortLabelIndex = this.GetRcInputIndex();

      this.RemoveLeftPotrs(firstRoomNumberPortLabelIndex);
      this.AddRmInputs(firstRoomNumberPortLabelIndex);
      this.UpdatePropOfLeftLabelList();
      this.AddRmOutputs();
      this.UpdatePropOfRightLabelList();
      this.UpdatePortLabelProperty();
      this.UpdatePortObjectsBounds();
      this.Bounds = currentBounds;
      InvalidateViews();
    }

    /// <summary>
    /// left ports remove by the index
    /// </summary>
    public void RemoveLeftPort(int index)
    {
      // The label and the port are both children of the node, so both are removed before the list
      // entry.
      this.Remove(LeftPorts[index].Label);
      this.Remove(LeftPorts[index]);
      LeftPorts.RemoveAt(index);
    }

    /// <summary>
    /// left ports remove from start index to the end
    /// </summary>
    public void RemoveLeftPotrs(int startIndex)
    {
      // Walks from the last port down to startIndex so removals do not shift ports still to be
      // visited. For example, 6 ports and startIndex 3 remove indexes 5, 4 and 3, and startIndex 0
      // clears the side.
      for (int i = LeftPorts.Count; startIndex < i; i--)
      {
        this.Remove(LeftPorts[i - 1].Label);
        this.Remove(LeftPorts[i - 1]);
        LeftPorts.RemoveAt(i - 1);
      }
    }

    /// <summary>
    /// right ports remove from start index to the end
    /// </summary>
    public void RemoveRightPotrs(int startIndex)
    {
      // Same downward removal for the right side.
      for (int i = RightPorts.Count; startIndex < i; i--)
      {
        this.Remove(RightPorts[i - 1].Label);
        this.Remove(RightPorts[i - 1]);
        RightPorts.RemoveAt(i - 1);
      }
    }

    /// <summary>
    /// The parameter is the index of the first RC port, not a count. Other rooms are visited in
    /// ascending room number, and a port is added only when no left port already has that "RC n"
    /// label, so a repeated call adds nothing twice.
    /// </summary>
    public void AddRmInputs(int rmInputsCount)
    {
      var gprcInSameRcGroup = GetGprcsInSameRcGroup(this, true);
      // Sorting by room number makes RC ports appear as RC 1, RC 2 and so on, skipping this room's
      // own number.
      gprcInSameRcGroup.Sort((a, b) => (int)a.GetProperty(GPRC.PROP_ROOM_NUMBER).GetValue() - (int)b.GetProperty(GPRC.PROP_ROOM_NUMBER).GetValue());
      var addPortIndex = rmInputsCount;
      foreach (GPRC gprc in gprcInSameRcGroup)
      {
        if (gprc ==this)
          continue;

        var roomNumber = (int)gprc.GetProperty(GPRC.PROP_ROOM_NUMBER).GetValue();
        string labelText = $"{GPRC.LBL_RC} {roomNumber}";

        if (!LeftPorts.Any(port => port.Label.Text.Equals(labelText)))
        {
          AddNewLeftPort(addPortIndex, labelText);
          addPortIndex++;
        }
      }
    }

    public void AddRmOutputs()
    {
      // A node outside a group (room number below 1) gets no RC Out port.
      if ((int)this.GetProperty(GPRC.PROP_ROOM_NUMBER).GetValue() < 1)
        return;

      // A node that already carries an RC Out port is left as it is.
      if (RightPorts.Any(port => port.Label.Text.Equals(LBL_RC_OUTPUT)))
        return;

      int rmOutputsCount = 1;
      // RC Out always goes at right index 1, after the main output.
      AddNewRightPort(rmOutputsCount, LBL_RC_OUTPUT);
      rmOutputsCount++;
    }

    /// <summary>
    /// The index only feeds CreatePort. The new port is appended to LeftPorts, so callers must add
    /// ports in the order they should appear.
    /// </summary>
    public void AddNewLeftPort(int index, string portLabel)
    {
      var newPort = CreatePort(NodeInfo.LeftPortInfo, index);
      if (newPort != null)
      {
        InitializePortLabelFromProperty(newPort);
        newPort.Label.Text = portLabel;

        LeftPorts.Add(newPort);
        Add(newPort);
        Add(newPort.Label);
      }
    }

    public void AddNewRightPort(int index, string portLabel)
    {
      // Skips adding when the port already at that index has the same label, so a second call does
      // not duplicate the port. An index past the end counts as no label.
      string labelName = index < RightPorts.Count ? RightPorts[index].Label.Text : null;
      if (portLabel.Equals(labelName))
        return;

      var newPort = CreatePort(NodeInfo.RightPortInfo, index);
      if (newPort != null)
      {
        InitializePortLabelFromProperty(newPort);
        newPort.Label.Text = portLabel;

        RightPorts.Add(newPort);
        Add(newPort);
        Add(newPort.Label);
      }
    }
    
    /// <summary>
    /// Scans every GPRC in the IDE and keeps those with the target's group number. A target with
    /// group 0 gets an empty list even when other ungrouped nodes exist, and includingMyself
    /// decides whether the target itself is returned.
    /// </summary>
    public static List<GPRC> GetGprcsInSameRcGroup(GPRC target, bool includingMyself)
    {
      int rcGroupNumber = (int)target.GetProperty(PROP_RC_GROUP_NUMBER).GetValue();
      if (rcGroupNumber == 0)
        return new List<GPRC>();

      var gprcList = new List<GPRC>();
      var gprcs = IDEForm.Instance.GetAbstractNodes<GPRC>();
      foreach (GPRC gprc in gprcs)
      {
        if (((int)gprc.GetProperty(PROP_RC_GROUP_NUMBER).GetValue() == rcGroupNumber) && ((target != gprc) || includingMyself))
          gprcList.Add(gprc);
      }

      return gprcList;
    }

    /// <summary>
    /// Searches all GPRCs regardless of group and returns the first with that room number, so with
    /// several groups the result depends on IDE node order.
    /// </summary>
    public static GPRC GetGprcFromRoomNumber(int roomNum)
    {
      var gprcs = IDEForm.Instance.GetAbstractNodes<GPRC>();

      foreach (GPRC gprc in gprcs)
      {
        if (gprc == null)
          continue;

        var rmNumber = (int)gprc.GetProperty(PROP_ROOM_NUMBER).GetValue();
        if (rmNumber == roomNum)
          return gprc;
      }

      return null;
    }

    /// <summary>
    /// Filters to the group first, so the result is unique when room numbers are unique within a
    /// group; returns null when none matches.
    /// </summary>
    public static GPRC GetGprcFromRoomNumber(int rcGroupNum, int roomNum)
    {
      var gprcList = IDEForm.Instance.GetAbstractNodes<GPRC>().Where(gprc => (int)gprc.GetPropertyValue(GPRC.PROP_RC_GROUP_NUMBER) == rcGroupNum);
      foreach (GPRC gprc in gprcList)
      {
        if (gprc == null) continue;

        var rcGroup = (int)gprc.GetProperty(PROP_RC_GROUP_NUMBER).GetValue();
        var rmNumber = (int)gprc.GetProperty(PROP_ROOM_NUMBER).GetValue();
        if (rcGroup == rcGroupNum && rmNumber == roomNum)
        {
          return gprc;
        }
      }

      return null;
    }

    //EUPC162-116.2.Logic to read "CombineRoomsList" from "EncodedString".

    /// <summary>
    /// Returns a list of lists containing all the rooms that are combined by walls
    /// </summary>
    public static GPRC[][] GetListOfCombinedRoomsFromProperty(string roomCombineProp, int rcGroupNum)
    {
      // Turns the combine string into groups of room numbers, then replaces each number with the
      // node that has this group and room number. A number with no matching node leaves a null
      // entry in the inner array.
      int[][] combineRoomsList = GetListOfCombinedRoomsInRoomNumber(roomCombineProp);
      GPRC[][] combineRoomsListOfGprc = new GPRC[combineRoomsList.Length][];
      for (int i = 0; i < combineRoomsList.Length; i++)
      {
        int[] listOfRoom = combineRoomsList[i];
        GPRC[] gprcOfListOfRoomCombined = new GPRC[listOfRoom.Length];
        for (int j = 0; j < listOfRoom.Length; j++)
        {
          gprcOfListOfRoomCombined[j] = GetGprcFromRoomNumber(rcGroupNum, listOfRoom[j]); ;
        }
        combineRoomsListOfGprc[i] = gprcOfListOfRoomCombined;
      }
      return combineRoomsListOfGprc;
    }

    /// <summary>
    /// Resets the node to no group. Group and room numbers become 0, and the room name, layout,
    /// control, path and combine texts become empty.
    /// </summary>
    public void ClearRCGroupProperty()
    {
      GetProperty(PROP_RC_GROUP_NUMBER).SetValue(0);
      GetProperty(PROP_ROOM_NUMBER).SetValue(0);
      GetProperty(PROP_ROOM_NAME).SetValue(string.Empty);
      GetProperty(PROP_ROOM_PATH).SetValue(string.Empty);
      GetProperty(PROP_ROOM_NUMBER_CTRL).SetValue(string.Empty);
      GetProperty(PROP_ROOM_LAYOUT_STATE).SetValue(string.Empty);
      GetProperty(PROP_COMBINE_LINE_PATH).SetValue(string.Empty);
      GetProperty(PROP_ROOM_COMBINE).SetValue(string.Empty);
    }

    /// <summary>
    /// Clears only the layout, control, line path and combine texts; group number, room number and
    /// room name stay. Any property that does not exist is skipped.
    /// </summary>
    public void ClearRcPropsOfBelongingToSameGrp()
    {
      Properties.CreatorProperty prop = GetProperty(PROP_ROOM_LAYOUT_STATE);
      if (prop != null)
      {
        prop.SetValue(string.Empty);
      }

      prop = GetProperty(PROP_ROOM_PATH);
      if (prop != null)
      {
        prop.SetValue(string.Empty);
      }

      prop = GetProperty(PROP_ROOM_NUMBER_CTRL);
      if (prop != null)
      {
        prop.SetValue(string.Empty);
      }

      prop = GetProperty(PROP_COMBINE_LINE_PATH);
      if (prop != null)
      {
        prop.SetValue(string.Empty);
      }

      prop = GetProperty(PROP_ROOM_COMBINE);
      if (prop != null)
      {
        prop.SetValue(string.Empty);
      }
    }

    /// <summary>
    /// RC inputs are always removed. RC Out is removed only when the room number is below 1, that
    /// is, once the node has left its group.
    /// </summary>
    public void RemoveRmPortBothSides()
    {
      this.RemoveLeftPotrs(GetRcInputIndex());

      int roomNum = (int)this.GetProperty(PROP_ROOM_NUMBER).GetValue();
      if (roomNum < 1)
        this.RemoveRmOutputs();

      // Height is recomputed because the left side may now hold fewer ports.
      this.Height = CalculateBodyHeight();
      InvalidateViews();
    }

    /// <summary>
    /// Removes every right port from the RC Out index to the end, last first, leaving only the main
    /// output at index 0.
    /// </summary>
    public void RemoveRmOutputs()
    {
      int rcOutIndex = GetRcOutputIndex();
      for (int i = RightPorts.Count; rcOutIndex < i; i--)
      {
        this.Remove(RightPorts[i - 1]);
        this.Remove(RightPorts[i - 1].Label);
        RightPorts.RemoveAt(i - 1);
      }
    }

    public void RemoveAudioRoute()
    {
      // Needs an RC group with this node's group number to exist; every GPRC member of that group
      // is visited.
      var gprcList = GetRcGroup(this.GetPropertyValue(PROP_RC_GROUP_NUMBER).ToString()).GetRemoteOwnerObjects().OfType<GPRC>().ToList();
      foreach (var gprc in gprcList)
      {
        var tx = gprc.FindAudioRouteConnectedToBgmPort();
        if (tx != null)
        {
          var rx = tx.PeerRx;
          if (rx != null)
          {
            // Finds a DanteRx that feeds the BGM Rx through one of its left ports, and removes it.
            var danteRxLink = rx
                        .GetLeftPorts()
                        .SelectMany(port => port
                                              .Links
                                              .OfType<GraphLink>()
                                   )
                        .ToList()
                        .FirstOrDefault(link => link != null
                                             && link.FromAbstractNode is DanteRx
                                        );

            if (danteRxLink != null)
            {
              (danteRxLink.FromAbstractNode as DanteRx).Remove();
            }

            // Then finds a DanteTx fed by any peer Tx of that Rx and removes it.
            var linkForTx = rx
                              .GetPeerTxes()
                              .SelectMany(obj => obj
                                                  .GetRightPorts()
                                                  .SelectMany(port => port
                                                                        .Links
                                                                        .OfType<GraphLink>()
                                                             )

                                        )
                              .ToList()
                              .FirstOrDefault(link => link != null
                                                   && link.ToAbstractNode is DanteTx
                                        );

            if (linkForTx != null)
            {
              (linkForTx.ToAbstractNode as DanteTx).Remove();
            }

            // The Rx goes last, after the Dante nodes on both of its sides.
            rx.Remove();
          }
        }
      }
    }

    /// <summary>
    /// Returns the index of the first BGM input port
    /// </summary>
    public int GetBgmInputIndex()
    {
      // BGM ports directly follow the main inputs, so the first one sits at CountOfInput; for
      // example, 2 inputs put BGM 1 at index 2. -1 means there are no BGM ports.
      if (this.CountOfBgm > 0)      
        return this.CountOfInput;
      return -1;
    }    

    public int GetRcInputIndex()
    {
      // For example, 2 main inputs and 1 BGM input put the first RC port at left index 3.
      return this.CountOfInput + this.CountOfBgm;
    }

    public int GetRcOutputIndex()
    {
      // Right index 0 is the main output, so RC Out is fixed at 1, as in GetRightPortInfo.
      return 1; 
    }

    public int GetRcPortCount()
    {
      // The right side carries a single RC port, RC Out.
      return 1;
    }

    public string AddRoomNumberToRcPortsLabel(int roomNumber)
    {
      // Produces the same "RC n" text as the RC input ports; for example, 4 gives "RC 4".
      return $"{GPRC.LBL_RC} {roomNumber}";
    }

    public override string GetPortLabelForLinkedAudioRoute(NodePort port)
    {
      var node = port.ParentNode as GPRC;

      if (node == null)
      {
        return port.Label.Text;
      }

      // Prefixes the port label with group and room; for example, group 2, room 3 and label Main
      // Out give "2.3 Main Out". A port belonging to another node type keeps its plain label.
      var groupNumber = $"{node.GetProperty(PROP_RC_GROUP_NUMBER).GetValue()}.{node.GetProperty(PROP_ROOM_NUMBER).GetValue()}";
      var labelText = port.Label.Text;
      var spare = GPRC.LBL_SPACE;

      return groupNumber + spare + labelText;
    }

    /// <summary>
    /// This func creates dante label by GPRC
    /// </summary>
    public string CreateDanteTxPortLabel()
    {
      // For example, group 2, room 3 gives "2.3 RC Out", the same form
      // GetPortLabelForLinkedAudioRoute gives the RC Out port.
      return $"{GetProperty(PROP_RC_GROUP_NUMBER).GetValue()}.{GetProperty(PROP_ROOM_NUMBER).GetValue()}{GPRC.LBL_SPACE}RC Out";
    }

    /// <summary>
    /// Collects the audio-route nodes wired to this room: Rx nodes fed from the RC Out side and Tx
    /// nodes feeding any left port, each listed once.
    /// </summary>
    public List<SPModuleNode> FindAudioRouteConnectedToGprc()
    {
      var modules = new List<SPModuleNode>();

      // Find Rx connected to GPRC
      for (int i = GetRcOutputIndex(); i < this.RightPorts.Count; i++)
      {
        foreach (GraphLink link in this.RightPorts[i].Links)
        {
          var abNode = link.ToAbstractNode;
          if (abNode is AudioRouteRx)
          {
            var module = abNode as SPModuleNode;
            if (!modules.Contains(module))
              modules.Add(module);
          }
        }
      }

      // Fint TX connected to GPRC
      for (int i = 0; i < this.LeftPorts.Count; i++)
      {
        foreach (GraphLink link in this.LeftPorts[i].Links)
        {
          var abNode = link.FromAbstractNode;
          if (abNode is AudioRouteTx)
          {
            var module = abNode as SPModuleNode;
            if (!modules.Contains(module))
              modules.Add(module);
          }
        }
      }

      return modules;
    }

    /// <summary>
    /// Collects the Dante nodes around the RC ports: DanteTx nodes fed from RC Out together with
    /// all their DanteRx cousins, and DanteRx nodes feeding RC inputs.
    /// </summary>
    public List<SPModuleNode> FindDanteAudioRouteConnectedToGprc()
    {
      var modules = new List<SPModuleNode>();
      // Find Tx connected to GPRC
      int i = GetRcOutputIndex();
      for (; i < this.RightPorts.Count; i++)
      {
        foreach (GraphLink link in this.RightPorts[i].Links)
        {
          var abNode = link.ToAbstractNode;
          if (abNode is DanteTx)
          {
            var module = abNode as DanteTx;
            if (!modules.Contains(module))
            {
              modules.Add(module);
              // A DanteTx is added together with every DanteRx cousin the route manager reports
              // for its node ID, each once.
              foreach (var cousin in DanteRouteManager.Instance.GetDarRxCousins(module.NodeID))
                if (!modules.Contains(cousin))
                  modules.Add(cousin);
            }
          }
        }
      }

      int j = GetRcInputIndex();
      // Fint TX connected to GPRC
      for (; j < this.LeftPorts.Count; j++)
      {
        foreach (GraphLink link in this.LeftPorts[j].Links)
        {
          var abNode = link.FromAbstractNode;
          if (abNode is DanteRx)
          {
            string peerTxId;
            var module = abNode as DanteRx;
            peerTxId = module.GetProperty("peerTxNodeID").GetValue().ToString();
            if (!peerTxId.Equals(string.Empty))
            {
              if (!peerTxId.Equals("000000"))
              {
                // The peer DanteTx is added only when no other DanteRx in the IDE names the same
                // peer Tx id, so a Tx shared by several receivers is not listed from here.
                if (IDEForm.Instance.GetAbstractNodes<DanteRx>().Where(dante => dante.GetProperty("peerTxNodeID").GetValue().ToString().Equals(peerTxId)).ToList().Count() <= 1)
                {
                  var tx = Norvivex.Creator.Nodes.Routes.DanteRouteManager.Instance.GetTxFromNodeId(peerTxId);
                  if (tx != null && !modules.Contains(tx))
                    modules.Add(tx);
                }

              }
            }
            if (!modules.Contains(module))
              modules.Add(module);
          }
        }
      }

      return modules;
    }

    /// <summary>
    /// Same as the first half of FindDanteAudioRouteConnectedToGprc: DanteTx nodes on RC Out and
    /// their cousins, without the DanteRx side.
    /// </summary>
    public List<SPModuleNode> FindDanteTxAndPeerRx()
    {
      var modules = new List<SPModuleNode>();
      // Find Tx connected to GPRC
      for (int i = this.FindFirstIndexByTypeFromRightPorts(GprcPortType.RcOut); i < this.RightPorts.Count; i++)
      {
        foreach (GraphLink link in this.RightPorts[i].Links)
        {
          var abNode = link.ToAbstractNode;
          if (abNode is DanteTx)
          {
            var module = abNode as DanteTx;
            if (!modules.Contains(module))
            {
              modules.Add(module);
              foreach (var cousin in DanteRouteManager.Instance.GetDarRxCousins(module.NodeID))
                if (!modules.Contains(cousin))
                  modules.Add(cousin);
            }
          }
        }
      }
      return modules;
    }

    public AudioRouteTx FindAudioRouteConnectedToBgmPort()
    {
      // BGM ports are found by label prefix, so this works with whatever text the wizard gave them
      // as long as it starts with "BGM".
      var bgmPorts = LeftPorts.Where(port => port.Label.Text.StartsWith(LBL_BGM_INPUT)).ToList();
      if (bgmPorts.Count > 0)
      {
        var allLinks = bgmPorts
                        .SelectMany(port => port
                                              .Links
                                              .OfType<GraphLink>()
                                   )
                        .ToList();

        if (allLinks.Count < 1)
        {
          return null;
        }

        // With several BGM ports, the first link from an AudioRouteTx across them, in port order,
        // decides. Returns null when there is none.
        var gLink = allLinks.FirstOrDefault(link => link.FromAbstractNode is AudioRouteTx);
        if (gLink == null)
        {
          return null;
        }

        if (gLink.FromAbstractNode == null)
        {
          return null;
        }

        var audioRoute = gLink.FromAbstractNode as AudioRouteTx;
        if (audioRoute != null)
        {
          return audioRoute;
        }
        else
        {
          return null;
        }
      }
      return null;
    }

    /// <summary>
    /// Returns the first peer Tx of rx that drives a DanteTx, paired with that DanteTx; null when
    /// no peer Tx does.
    /// </summary>
    public Tuple<AudioRouteTx, DanteTx> FindDanteForPeerTxes(AudioRouteRx rx)
    {
      foreach (var peerTx in rx.GetPeerTxes())
      {
        var links = peerTx
                      .GetRightPorts()
                      .SelectMany(port => port
                                          .Links
                                          .OfType<GraphLink>()
                                 )
                      .ToList();

        if (links.Count >= 1)
        {
          var allLinks = links.Where(link => link.ToAbstractNode is DanteTx).ToList();
          if (allLinks.Count >= 1)
          {
            var darTx = allLinks
                          .FirstOrDefault(link => link.ToAbstractNode is DanteTx)
                          .ToAbstractNode as DanteTx;

            if (darTx != null)
            {
              return new Tuple<AudioRouteTx, DanteTx>(peerTx, darTx);
            }
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Follows the chain from the Rx to the DanteRx feeding it, its peer DanteTx, the AudioRouteTx
    /// feeding that DanteTx, and then that Tx's peer Rx, to find the Rx that starts a Dante-bridged
    /// route. An Rx without a DanteRx input is its own origin.
    /// </summary>
    public AudioRouteRx FindOriginalRx(AudioRouteRx rx)
    {
      if (rx == null)
      {
        return null;
      }

      var allLinks = rx
                      .GetLeftPorts()
                      .SelectMany(port => port
                                          .Links
                                          .OfType<GraphLink>()
                                 )
                      .ToList()
                      .Where(link => link.FromAbstractNode is DanteRx)
                      .ToList();

      if (allLinks.Count < 1)
      {
        return rx;
      }

      var dar = allLinks.FirstOrDefault(link => link.FromAbstractNode is DanteRx).FromAbstractNode as DanteRx;
      if (dar != null)
      {
        var peerTxNodeID = dar.GetProperty("peerTxNodeID").GetValue().ToString();
        if (!peerTxNodeID.Equals(string.Empty))
        {
          if (!peerTxNodeID.Equals("000000"))
          {
            var darTx = DanteRouteManager.Instance.GetTxFromNodeId(peerTxNodeID);
            if (darTx != null)
            {
              allLinks = darTx
                          .GetLeftPorts()
                          .SelectMany(port => port
                                              .Links
                                              .OfType<GraphLink>()
                                     )
                          .ToList()
                          .Where(link => link.FromAbstractNode is AudioRouteTx)
                          .ToList();

              if (allLinks.Count > 0)
              {
                var txRx = allLinks.FirstOrDefault(link => link.FromAbstractNode is AudioRouteTx).FromAbstractNode as AudioRouteTx;
                if (txRx != null)
                {
                  var audioRouteRx = txRx.PeerRx;
                  if (audioRouteRx != null)
                  {
                    // The chain came back to rx itself, so rx is the answer.
                    if (rx.NodeID.Equals(audioRouteRx.NodeID))
                    {
                      return audioRouteRx;
                    }
                    else
                    {
                      // Otherwise it recurses one hop further. The result is kept only when the
                      // recursion returns that same Rx, which happens when it has no DanteRx
                      // input; any other outcome gives null.
                      var temp = FindOriginalRx(audioRouteRx);
                      if (temp != null && temp.NodeID.Equals(audioRouteRx.NodeID))
                      {
                        return temp;
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Walks the same chain as FindOriginalRx but adds every Rx, DanteRx and DanteTx it passes to
    /// removeNodes, each once. Returns the Rx that has no DanteRx input (rx itself when it has
    /// none), or null when the chain breaks.
    /// </summary>
    public AudioRouteRx FindRemoveNodes(AudioRouteRx rx, List<AbstractNode> removeNodes)
    {
      if (!removeNodes.Contains(rx))
      {
        removeNodes.Add(rx);
      }

      var allLinks = rx
                      .GetLeftPorts()
                      .SelectMany(port => port
                                          .Links
                                          .OfType<GraphLink>()
                                 )
                      .ToList()
                      .Where(link => link.FromAbstractNode is DanteRx)
                      .ToList();

      if (allLinks.Count < 1)
      {
        return rx;
      }

      var dar = allLinks.FirstOrDefault(link => link.FromAbstractNode is DanteRx).FromAbstractNode as DanteRx;
      if (dar != null)
      {
        if (!removeNodes.Contains(dar))
        {
          removeNodes.Add(dar);
        }

        var peerTxNodeID = dar.GetProperty("peerTxNodeID").GetValue().ToString();
        if (!peerTxNodeID.Equals(string.Empty))
        {
          if (!peerTxNodeID.Equals("000000"))
          {
            var darTx = DanteRouteManager.Instance.GetTxFromNodeId(peerTxNodeID);
            if (darTx != null)
            {
              if (!removeNodes.Contains(darTx))
              {
                removeNodes.Add(darTx);
              }

              allLinks = darTx
                            .GetLeftPorts()
                            .SelectMany(port => port
                                                .Links
                                                .OfType<GraphLink>()
                                       )
                            .ToList()
                            .Where(link => link.FromAbstractNode is AudioRouteTx)
                            .ToList();

              // The null-conditional makes a DanteTx without an AudioRouteTx input end the walk
              // with null.
              var txRx = allLinks.FirstOrDefault(link => link.FromAbstractNode is AudioRouteTx)?.FromAbstractNode as AudioRouteTx;
              if (txRx != null)
              {
                var audioRouteRx = txRx.PeerRx;
                if (audioRouteRx != null)
                {
                  if (!removeNodes.Contains(audioRouteRx))
                  {
                    removeNodes.Add(audioRouteRx);
                  }

                  var temp = FindRemoveNodes(audioRouteRx, removeNodes);
                  if (temp != null && temp.NodeID.Equals(audioRouteRx.NodeID))
                  {
                    return temp;
                  }
                }
              }
            }
          }
        }
      }

      return null;
    }

    #endregion

    #region GPRC Operation
    /// <summary>
    /// Writes the same value to every room of the group, this one included.
    /// </summary>
    public void SetRoomCombineProperties(string value)
    {
      // set room combine properties to all groups
      var gprcList = GetGprcsInSameRcGroup(this, true);
      foreach (GPRC gprc in gprcList)
      {
        var prop = gprc.GetProperty(GPRC.PROP_ROOM_COMBINE);
        if (prop != null)
          prop.SetValue(value);
      }
    }

    /// <summary>
    /// Close all child windows which belongs to same group
    /// </summary>
    public void CloseAllChildWindow()
    {
      // Every room of the group may reference the shared windows, so each room's control panel is
      // closed and its layout and combine references are cleared.
      var gprcList = GetGprcsInSameRcGroup(this, true);
      foreach (GPRC gprc in gprcList)
      {
        if (gprc.NodeGui != null)
          gprc.NodeGui.Close();

        if (gprc.GprcLayoutWindow != null)
        {
          gprc.GprcLayoutWindow.Close();
          gprc.GprcLayoutWindow = null;
        }

        if (gprc.GprcCombineWindow != null)
        {
          gprc.GprcCombineWindow.Close();
          gprc.GprcCombineWindow = null;
        }
      }
    }

    /// <summary>
    /// Closes only this node's own windows.
    /// </summary>
    public void CloseChildWindow()
    {
      if (NodeGui != null)
        NodeGui.Close();

      if (GprcLayoutWindow != null)
      {
        GprcLayoutWindow.Close();
        GprcLayoutWindow = null;
      }

      if (GprcCombineWindow != null)
      {
        GprcCombineWindow.Close();
        GprcCombineWindow = null;
      }
    }

    #region "Room Combine Setup Dlg"

    /// <summary>
    /// Sorts the group's rooms and walks the expected sequence 1, 2, 3 and so on; the first room
    /// that breaks it is returned as the only entry. For example, rooms 1, 2, 4 return room 4, and
    /// rooms 1, 2, 3 return an empty list. Groups whose base object is not a GPRC also give an
    /// empty list.
    /// </summary>
    public List<System.Tuple<RCGroup, AbstractNode>> GetRoomList(RCGroup rcGroup)
    {
      var objects = new List<System.Tuple<RCGroup, AbstractNode>>();

      var rcGroupBaseObject = rcGroup.GetGroupBaseObject();

      int expectedRoomNumber = 1;
      if (rcGroupBaseObject is GPRC)
      {
        var gprcList = rcGroup.GetRemoteOwnerObjects().OfType<GPRC>().ToList();
        gprcList.Sort((a, b) => (int)a.GetProperty(GPRC.PROP_ROOM_NUMBER).GetValue() - (int)b.GetProperty(GPRC.PROP_ROOM_NUMBER).GetValue());

        foreach (var gprc in gprcList)
        {
          if ((int)gprc.GetPropertyValue(GPRC.PROP_ROOM_NUMBER) == expectedRoomNumber)
          {
            expectedRoomNumber++;
            continue;
          }

          objects.Add(new System.Tuple<RCGroup, AbstractNode>(rcGroup, gprc));
          break;
        }
      }

      return objects;
    }

    /// <summary>
    /// True when any parameter set holds a non-empty room combine value for any room of this node's
    /// group.
    /// </summary>
    public bool ContainsRoomCombineInPSet(GPRC gprcNode)
    {
      var gprcList = GetGprcsInSameRcGroup(this, true);
      foreach (GPRC gprc in gprcList)
      {
        for (int i = 0; i < IDEForm.Instance.ProjectParamSets.Count; ++i)
        {
          var remoteProperty = IDEForm.Instance.ProjectParamSets[i].GetRemoteProperty(gprc, GPRC.PROP_ROOM_COMBINE);
          if (remoteProperty != null && !remoteProperty.GetValue().ToString().Equals(string.Empty))
          {
            return true;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Removes a room from a parameter set entirely when that set holds a non-empty room combine
    /// value for it; other rooms stay.
    /// </summary>
    public void RemoveCombinedRoomFromPSet()
    {
      var gprcList = GetGprcsInSameRcGroup(this, true);
      foreach (GPRC gprc in gprcList)
      {
        for (int i = 0; i < IDEForm.Instance.ProjectParamSets.Count; ++i)
        {
          var remoteProperty = IDEForm.Instance.ProjectParamSets[i].GetRemoteProperty(gprc, GPRC.PROP_ROOM_COMBINE);
          if (remoteProperty != null && !remoteProperty.GetValue().ToString().Equals(string.Empty))
          {
            IDEForm.Instance.ProjectParamSets[i].RemoveRemoteObject(gprc);
          }
        }
      }
    }

    /// <summary>
    /// Builds a checkbox tree: one Room Settings node per given room, then a checked Room Combine
    /// node with one checked child per bracket group of the first room's combine value. Expects a
    /// non-empty list, a value in room-list form such as [1,2][3], and a node for every number in
    /// it.
    /// </summary>
    public CreatorTreeView CreateRCTreeOfPSet(List<GPRC> gprcs)
    {
      var treeView = new CreatorTreeView();
      treeView.Dock = System.Windows.Forms.DockStyle.Fill;
      treeView.CheckBoxes = true;

      //RoomSetting
      foreach (var gprc in gprcs)
      {
        var node = new CreatorTreeNode("Room Settings \"" + gprc.LabelString + "\"", gprc);
        treeView.Nodes.Add(node);
      }

      var combineNode = new CreatorTreeNode("Room Combine");
      treeView.Nodes.Add(combineNode);
      combineNode.Checked = true;
      combineNode.Expand();
      combineNode.AfterChecked += OnRoomCombineAfterChecked;

      string[] stringSeparators = new string[] { "]" };
      string[] result;
      // Dropping "[" and splitting on "]" turns [1,2][3] into "1,2" and "3".
      result = gprcs[0].GetProperty(GPRC.PROP_ROOM_COMBINE).GetValue().ToString().Replace("[", string.Empty).Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);

      foreach (var element in result.ToArray())
      {
        var roomNumbers = element.Split(',').Select(int.Parse).ToArray();
        string roomNumberText = string.Empty;
        string roomNameText = "(";
        // A group of more than one room is labelled Join, a single room Split.
        var op = roomNumbers.Length > 1 ? "Join" : "Split";
        for (int i = 0; i < roomNumbers.Length; i++)
        {
          roomNumberText = roomNumberText + roomNumbers[i];
          var gprc = GetGprcByRoomNumber(roomNumbers[i]);
          string roomName = gprc.GetProperty(GPRC.PROP_ROOM_NAME).GetValue().ToString();
          roomNameText = roomNameText + "\"" + roomName + "\"";

          if (i != (roomNumbers.Length - 1))
          {
            roomNumberText = roomNumberText + " & ";
            roomNameText = roomNameText + " & ";
          }
        }

        roomNumberText = roomNumberText + " ";
        roomNameText = roomNameText + ") ";

        // For example, rooms 1 and 2 named A and B give: 1 & 2 ("A" & "B") Join.
        var roomCombineNode = new CreatorTreeNode(roomNumberText + roomNameText + op);
        roomCombineNode.Checked = true;
        roomCombineNode.AfterChecked += OnJoinOrSplitAfterChecked;
        combineNode.Nodes.Add(roomCombineNode);
      }

      return treeView;
    }

    /// <summary>
    /// Checking or clearing Room Combine applies the same state to all its children.
    /// </summary>
    private void OnRoomCombineAfterChecked(object sender, EventArgs args)
    {
      var node = sender as CreatorTreeNode;
      if (node == null)
      {
        return;
      }

      foreach (CreatorTreeNode childNode in node.Nodes)
      {
        // The child handler is detached while the child changes, so it does not recompute this
        // parent and fire back.
        childNode.AfterChecked -= OnJoinOrSplitAfterChecked;
        childNode.Checked = node.Checked;
        childNode.AfterChecked += OnJoinOrSplitAfterChecked;
      }
    }

    /// <summary>
    /// Keeps the parent checked while at least one child is checked; clearing the last checked
    /// child clears the parent.
    /// </summary>
    private void OnJoinOrSplitAfterChecked(object sender, EventArgs args)
    {
      var node = sender as CreatorTreeNode;
      if (node == null)
      {
        return;
      }

      var parentNode = node.Parent as CreatorTreeNode;
      int totalChecked = 0;
      if (parentNode == null)
      {
        return;
      }

      foreach (CreatorTreeNode childNode in parentNode.Nodes)
      {
        if (true == childNode.Checked)
        {
          ++totalChecked;
        }
      }

      // The parent handler is detached so that setting the parent does not overwrite all the
      // children.
      parentNode.AfterChecked -= OnRoomCombineAfterChecked;
      parentNode.Checked = 0 < totalChecked;
      parentNode.AfterChecked += OnRoomCombineAfterChecked;
    }

    #endregion

    #endregion

    #region Paint

    /// <summary>
    /// For grouped rooms, draws "group.room" near the top right. The room name is drawn near the
    /// top left, trimmed to half the node width.
    /// </summary>
    public override void Paint(Graphics g, GoView view)
    {
      base.Paint(g, view);
      System.Drawing.Point rc_label_point = new System.Drawing.Point((int)this.Body.Right - 45, (int)this.Body.Top + 1);
      System.Drawing.Point rm_label_point = new System.Drawing.Point((int)this.Body.Left + 65, (int)this.Body.Top + MAX_RM_COUNT);

      if ( (int)this.GetProperty(GPRC.PROP_ROOM_NUMBER).GetValue() > 0)
      {
        var txt = this.GetProperty(GPRC.PROP_RC_GROUP_NUMBER).GetValue().ToString() + "." + this.GetProperty(GPRC.PROP_ROOM_NUMBER).GetValue().ToString();
        g.DrawString(txt, font, blackBrush, rc_label_point);
      }

      string newLabelText = IDEForm.Instance.TrimLabelToPixels(GetProperty(PROP_ROOM_NAME).GetValue().ToString(), (int)base.Width / 2, font);
      if (!newLabelText.Equals(string.Empty))
      {
        string strLabel = newLabelText;
        g.DrawString(strLabel, font, blackBrush, rm_label_point);
      }
    }

    /// <summary>
    /// The paint resources are created once per node and reused on every paint.
    /// </summary>
    private readonly SolidBrush blackBrush = new SolidBrush(System.Drawing.Color.Black);
    private readonly Font font = new Font(System.Drawing.FontFamily.GenericSansSerif, 10f, System.Drawing.FontStyle.Bold);
    #endregion Paint

    public override System.Windows.Forms.ContextMenu CreateContextMenu(bool fromGraphView)
    {
      if (View == null)
        return null;

      System.Windows.Forms.ContextMenu contextMenu = base.CreateContextMenu(fromGraphView);

      // Removes the inherited Change Channel Count entry from the menu.
      for (var i = 0; i < contextMenu.MenuItems.Count; ++i)
      {
        if (contextMenu.MenuItems[i].Text.Equals("Change Channel Count"))
        {
          contextMenu.MenuItems.RemoveAt(i);
        }
      }

      // The wizard can only be used offline.
      var wizardMenuItem = new MenuItemEx("Wizard", OpenWizard, System.Windows.Forms.Shortcut.None);
      {
        wizardMenuItem.Enabled = !IDEForm.Instance.IsOnline;
        contextMenu.MenuItems.Add(wizardMenuItem);
      }

      // Move To RCGroup goes after the last Add To Timer entry, or first when there is none (index
      // -1 + 1).
      int insertIndex = -1;
      for (int i = 0; i < contextMenu.MenuItems.Count; i++)
      {
        if (contextMenu.MenuItems[i].Text.Equals("Add To Timer"))
          insertIndex = i;
      }

      var moveToRCGroupMenu = new MenuItemEx("Move To RCGroup", null, System.Windows.Forms.Shortcut.None);
      contextMenu.MenuItems.Add(insertIndex + 1, moveToRCGroupMenu);

      // Create the "Move To RCGroup" submenu with the list of RCGroups
      foreach (RCGroup rcGroup in IDEForm.Instance.RCProjectGroups)
      {
        MenuItemEx renameMenu = new MenuItemEx(rcGroup.Index + ": " + rcGroup.LabelString, OnMenuMoveToRCGroup);

        // From the graph view, the view's own check decides; otherwise CanMoveToRCGroup checks
        // this node.
        if (fromGraphView)
          renameMenu.Enabled = View.CanCommandMoveToRCGroup(rcGroup);
        else
          renameMenu.Enabled = this.CanMoveToRCGroup(rcGroup);

        renameMenu.Tag = rcGroup;
        moveToRCGroupMenu.MenuItems.Add(renameMenu);
      }
      return contextMenu;
    }

    /// <summary>
    /// When the main IDE window is active, the view performs the command; otherwise this node is
    /// added directly.
    /// </summary>
    private void OnMenuAddToRCGroup(object sender, EventArgs e)
    {
      MenuItemEx menu = sender as MenuItemEx;
      if (View == null || menu == null || !(menu.Tag is RCGroup))
      {
        return;
      }

      if (IDEForm.Instance.ActiveWindow == IDEForm.Instance)
        View.CommandAddToRCGroup(menu.Tag as RCGroup);
      else
        this.AddToRCGroup(menu.Tag as RCGroup);
    }

    private void OnMenuMoveToRCGroup(object sender, EventArgs e)
    {
      MenuItemEx menu = sender as MenuItemEx;
      if (View == null || menu == null || !(menu.Tag is RCGroup))
      {
        return;
      }

      // The current group number is read before the move, because the direct path needs the group
      // being left, found as RCProjectGroups[number - 1].
      int rcGroupNumber_bf = (int)GetPropertyValue(GPRC.PROP_RC_GROUP_NUMBER);

      if (IDEForm.Instance.ActiveWindow == IDEForm.Instance)
        View.CommandMoveToRCGroup(menu.Tag as RCGroup);
      else
        this.MoveToRCGroup(IDEForm.Instance.RCProjectGroups[rcGroupNumber_bf - 1], menu.Tag as RCGroup);
    }

    /// <summary>
    /// Shows the configuration wizard modally and, when the user accepted a change, reshapes the
    /// group: BGM routes, group membership, room count, port sets and labels.
    /// </summary>
    private void OpenWizard(object sender, EventArgs eventArgs)
    {
      IsWizardShowing = true;

      GprcConfigWiz wizard = new GprcConfigWiz(this);
      var wind = new WindowInteropHelper(wizard);
      // The IDE window becomes the wizard's owner, and modeless keyboard interop is enabled so
      // this WPF window receives keyboard input beside the WinForms IDE.
      wind.Owner = IDEForm.Instance.Handle;
      ElementHost.EnableModelessKeyboardInterop(wizard);
      int rcGroupNumber_bf = (int)GetProperty(PROP_RC_GROUP_NUMBER).GetValue();

      var result = wizard.ShowDialog();
      // ShowDialog returns a nullable bool. Null is treated like OK, and only false leads to
      // closing the wizard.
      if (result ?? true)
      {
        // IsDirty compares the wizard with the node's room count, group number, input count and
        // BGM count. If none changed, only the labels are refreshed below.
        if (IsDirty(wizard))
        {
          // Open group windows would show ports and rooms that are about to change, so all of them
          // are closed first.
          CloseAllChildWindow();

          Dictionary<GPRC, int> originalLeftPortsCount = new Dictionary<GPRC, int>();
          Dictionary<GPRC, int> originalRightPortsCount = new Dictionary<GPRC, int>();

          // The group being left or edited, read before any membership change.
          var currGrp = GetBelongingRcGroup();
          var currGprcList = currGrp.GetRemoteOwnerObjects().OfType<GPRC>().ToList();

          var vm = wizard.DataContext as GprcConfigWizardViewmodel;
          RCGroup targetRCGroup = this.GetRcGroup(vm.RcGroupNumber);
          var targetGprcList = targetRCGroup.GetRemoteOwnerObjects().OfType<GPRC>().ToList();
          int originalGprcCountInGroup = targetGprcList.Count;

          // isChangedBgmCount and originalBgmCount are taken now because UpdateCountProps below
          // rewrites the property CountOfBgm reads, after which the old count is gone.
          bool isChangedBgmCount = this.IsChangedBgmCount(vm);
          int originalBgmCount = this.CountOfBgm;

          // Each room remembers the Tx on its BGM port before the ports are rebuilt;
          // TxConnectedToBgm is cleared again at the end.
          foreach (var gprc in currGprcList)
            gprc.TxConnectedToBgm = gprc.FindAudioRouteConnectedToBgmPort();

          if (0 == vm.BgmCount)
          {
            // With BGM switched off, the first room on this node's DSP that has a BGM Tx supplies
            // the route to tear down.
            var removeTx = currGrp.GetRemoteOwnerObjects().OfType<GPRC>().Where(gprc => gprc.OwnerDSP == this.OwnerDSP).Select(gprc => gprc.FindAudioRouteConnectedToBgmPort()).Where(tx => tx != null).FirstOrDefault();
            if (removeTx != null)
            {
              var removeRx = removeTx.PeerRx;

              int oldCount = removeRx.GetChannelCount();
              List<AbstractNode> removeNodes = new List<AbstractNode>();
              // When the Rx's own peer Txes reach no DanteTx, the Dante chain is walked through
              // FindRemoveNodes. Otherwise SetRemoveNodes below collects the Rx, its DanteTx and
              // the cousins.
              if (FindDanteForPeerTxes(removeRx) == null)
              {
                removeRx = FindRemoveNodes(removeRx, removeNodes);
              }

              SetRemoveNodes(vm.BgmCount, removeRx, oldCount < vm.BgmCount, removeNodes);
              if (0 == vm.BgmCount)
              {
                foreach (var node in removeNodes)
                {
                  node.Remove();
                }
              }
            }
          }

          // Moving to another group happens in stages. The target group's existing rooms are
          // rebuilt first; this node then leaves the old group and is rebuilt without RC ports;
          // finally it joins the target and new rooms are created up to the wizard's room count.
          if (IsChangedRcGroupNumber(vm)) // changed RCGroupNumber
          {
            // remove before RCGroup's Roomlist
            if (originalGprcCountInGroup > 0)
            {
              foreach (var gprc in targetGprcList) // the remained RCGroup's Gprc
              {
                // Links are copied and removed while the old counts still classify the ports;
                // RestoreLinks later matches them against the new layout.
                gprc.BackupCurrentLinks(true);
                gprc.BackupLogicLinks(true);

                // Add count property to each Gprc in the rcGroup
                gprc.UpdateCountProps(vm);

                // Remove all ports
                gprc.RemoveLeftPotrs(0);

                // Add ports
                gprc.UpdateLeftPorts(wizard, vm.RoomCount, true);
                gprc.UpdatePortLabelProperty();
                gprc.UpdatePropOfLeftLabelList();
                gprc.RestoreLinks();
                gprc.RestoreLogicLinks();
                gprc.UpdatePortLabels(wizard);
              }
            }

            // remove itself from before RC Group
            currGrp.RemoveRemoteObject(this);

            // The same backup, count update and rebuild for this node, with rcPort false so no RC
            // inputs are added while it is between groups.
            BackupCurrentLinks(true);
            BackupLogicLinks(true);

            // Add count property
            UpdateCountProps(vm);

            // Remove all ports
            RemoveLeftPotrs(0);

            // Add ports
            UpdateLeftPorts(wizard, vm.RoomCount, false);
            UpdatePortLabelProperty();
            UpdatePropOfLeftLabelList();
            RestoreLinks();
            RestoreLogicLinks();

            // Joins the target group by number, then adds rooms until the group has vm.RoomCount
            // of them.
            AddRcGroup(vm.RcGroupNumber);
            AddNewGprcNode(vm, currGprcList, targetRCGroup);
            UpdatePortLabels(wizard);

            var expandedGprcList = GetRcGroup(vm.RcGroupNumber).GetRemoteOwnerObjects().OfType<GPRC>().ToList();
            foreach (var gprc in expandedGprcList)
            {
              gprc.UpdatePortLabels(wizard);
            }
          }
          else if (IsChangedRoomCount(vm) || IsChangedInputCount(vm))
          {
            // With the group unchanged, existing rooms are rebuilt only if the input or BGM count
            // changed; a change to the room count alone just adds rooms.
            if (IsChangedInputCount(vm) || IsChangedBgmCount(vm))
            {
              foreach (var gprc in currGprcList)
              {
                gprc.BackupCurrentLinks(true);
                gprc.BackupLogicLinks(true);

                // Add count property
                gprc.UpdateCountProps(vm);

                // Remove all ports
                gprc.RemoveLeftPotrs(0);

                // Add ports
                gprc.UpdateLeftPorts(wizard, vm.RoomCount, true);
                gprc.UpdatePortLabelProperty();
                gprc.UpdatePropOfLeftLabelList();
                gprc.RestoreLinks();
                gprc.RestoreLogicLinks();
                gprc.UpdatePortLabels(wizard);
              }
            }

            // New rooms are created only when the wizard asks for more rooms than the group holds;
            // asking for fewer creates none.
            AddNewGprcNode(vm, currGprcList, targetRCGroup);
            var expandedGprcList = GetRcGroup(vm.RcGroupNumber).GetRemoteOwnerObjects().OfType<GPRC>().ToList();
            foreach (var gprc in expandedGprcList)
            {
              gprc.UpdatePortLabels(wizard);
            }
          }
          else
          {
            // Only the BGM count changed, so every room is rebuilt with its current RC ports.
            foreach (var gprc in currGprcList)
            {
              gprc.BackupCurrentLinks(true);
              gprc.BackupLogicLinks(true);

              // Add count property
              gprc.UpdateCountProps(vm);

              // Remove all ports
              gprc.RemoveLeftPotrs(0);

              // Add ports
              gprc.UpdateLeftPorts(wizard, vm.RoomCount, true);
              gprc.UpdatePortLabelProperty();
              gprc.UpdatePropOfLeftLabelList();
              gprc.RestoreLinks();
              gprc.RestoreLogicLinks();
              gprc.UpdatePortLabels(wizard);
            }
          }

          // BGM Count 변경되었을때 이 CombinRoom을 Connect하고 있는 모든 ports의 갯수
          var groupList = this.GetBelongingRcGroup();
          var newCurrGprcList = groupList.GetRemoteOwnerObjects().OfType<GPRC>();
          List<AudioRouteRx> audioRxList = new List<AudioRouteRx>();
          // When BGM goes from none to some, the group's base room sets up the BGM audio routes
          // for the group.
          if (isChangedBgmCount && originalBgmCount == 0)
          {
            GPRC first_added_gprc = groupList.GetGroupBaseObject() as GPRC;
            if (first_added_gprc != null)
            {
              groupList.SetBgmAudioRoutes(first_added_gprc);
            }
          }

          // Each distinct Rx behind any room's BGM Tx is collected once, so a shared route has its
          // channel count changed only once.
          foreach (var gprc in newCurrGprcList)
          {
            var tx = gprc.FindAudioRouteConnectedToBgmPort();
            if (tx != null)
            {
              var rx = tx.PeerRx;

              if (rx != null && !audioRxList.Contains(rx))
              { audioRxList.Add(rx); }
            }
          }

          // bump is true when the count grew; for example, 2 to 4 adds channels and 4 to 2 reduces
          // them.
          foreach (var rx in audioRxList)
            SetNewBgmCount(vm.BgmCount, rx, originalBgmCount < vm.BgmCount);

          // The spacing arrays are resized to the new port counts, keeping existing entries and
          // zero-filling new ones.
          this.LeftPortSpacingArray = UpdatePortSpacing(this.LeftPorts, this.LeftPortSpacingArray);
          this.RightPortSpacingArray = UpdatePortSpacing(this.RightPorts, this.RightPortSpacingArray);
          this.TopPortSpacingArray = UpdatePortSpacing(this.TopPorts, this.TopPortSpacingArray);
          this.BottomPortSpacingArray = UpdatePortSpacing(this.BottomPorts, this.BottomPortSpacingArray);

          foreach (var gprc in currGrp.GetRemoteOwnerObjects().OfType<GPRC>())
            gprc.TxConnectedToBgm = null;
        }
        else
        {
          // Nothing structural changed, so only the port labels are copied from the wizard into
          // every room.
          foreach (GPRC gprc in GetGprcsInSameRcGroup(this, true))
          {
            gprc.UpdatePortLabels(wizard);
            gprc.InitializePortLabelsFromProperties();
          }

          wizard.ViewModel = null;
          return;
        }
      }
      else
      {
        // A cancelled wizard is only closed.
        wizard.Close();
      }

      IsWizardShowing = false;
    }

    /// <summary>
    /// Sets a BGM Rx to bgmCount channels and relinks its peer Txes to the rooms' BGM ports. When a
    /// Dante hop exists, it also resizes the Dante stream, fills missing Tx-to-DanteTx links and
    /// repeats for each Rx behind the DanteRx cousins. A count of 0 skips the channel change but
    /// still relinks.
    /// </summary>
    public void SetNewBgmCount(int bgmCount, AudioRouteRx rx, bool bump)
    {
      if (rx == null)
        return;

      if (bgmCount != 0)
      {
        // Channel labels are built with the "BGM " prefix.
        if (bump)
          rx.BumpChannelCount(bgmCount, $"{LBL_BGM_INPUT} ");
        else
          rx.ReduceChannelCount(bgmCount, $"{LBL_BGM_INPUT} ");
      }

      // Registers the resized Rx so the route manager follows its connection changes.
      rx.OwnerDSP.expansionCardManager.audioRouteManager.RegisterForConnectionChanges(rx);
      DoLinkTxesToGprcBgm(rx);

      var danteInfo = FindDanteForPeerTxes(rx);
      if (danteInfo == null)
        return;

      var peerTx = danteInfo.Item1;
      var darTx = danteInfo.Item2;
      darTx.OwnerDSP.expansionCardManager.ChangeChannelCountOnCardStream(darTx, bgmCount, false);

      // Link the unlinked Tx ports to the Dante Tx
      for (int i = 0; i < peerTx.GetRightPorts().Length; i++)
      {
        // Any Tx port without a DanteTx link is linked to the DanteTx left port with the same
        // index i. Before that, the DanteTx's trigger-label property numbered i + 1 takes the Tx
        // port's label.
        NodePort txPort = peerTx.GetRightPort(i);
        if (!txPort.Links.Any(link => ((GraphLink)link).ToAbstractNode is DanteTx))
        {
          NodePort darPort = darTx.GetLeftPort(i);
          darTx.GetProperty($"{PropTriggerLabel}{i + 1}").SetValue(txPort.Label.Text);
          RCGroup.CreateLink(txPort, darPort, peerTx.OwnerDSP.CompositeView);
        }
      }

      // Every DanteRx cousin of the DanteTx feeds further Rx nodes. Each one other than rx gets
      // the same count by recursion, and cousin ports without an Rx link are linked to that Rx's
      // left port with the same index.
      foreach (DanteRx cousin in DanteRouteManager.Instance.GetDarRxCousins(darTx.NodeID))
      {
        for (int i = 0; i < cousin.GetRightPorts().Length; i++)
        {
          foreach (IGoLink link in cousin.GetRightPort(i).Links)
          {
            var abNode = ((GraphLink)link).ToAbstractNode;
            if (abNode is AudioRouteRx)
            {
              var cousinRx = abNode as AudioRouteRx;
              if (cousinRx == null)
                return;

              if (!cousinRx.NodeID.Equals(rx.NodeID))
              {
                SetNewBgmCount(bgmCount, cousinRx, bump);
                for (int j = 0; j < cousin.GetRightPorts().Length; j++)
                {
                  NodePort cousinPort = cousin.GetRightPort(j);
                  if (!cousinPort.Links.Any(txLink => ((GraphLink)txLink).ToAbstractNode is AudioRouteRx))
                  {
                    NodePort rxPort = cousinRx.GetLeftPort(j);
                    cousin.GetProperty($"{PropTriggerLabel}{j + 1}").SetValue(rxPort.Label.Text);
                    RCGroup.CreateLink(cousinPort, rxPort, cousin.OwnerDSP.CompositeView);
                  }
                }

                DoLinkTxesToGprcBgm(cousinRx);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Creates a BGM Tx for baseRx on the room's DSP. It is placed 30 units left of this node at
    /// the height of the room's first BGM port, linked to that room, and given a body width of 60.
    /// </summary>
    private void AddAudioRouteTx(AudioRouteRx baseRx, GPRC gprc)
    {
      if (baseRx == null)
        return;

      var audioRouteManager = gprc.OwnerDSP.expansionCardManager.audioRouteManager;
      if (audioRouteManager == null)
        return;

      var tx = audioRouteManager.CreateTX(baseRx, $"{LBL_BGM_INPUT} ");
      if (tx == null)
        return;

      float y = gprc.GetLeftPort(gprc.GetBgmInputIndex()).Location.Y;
      tx.Location = new PointF(this.Location.X - tx.Width - 30f, y);
      RCGroup.DoLinkTxToGprcBgm(tx, gprc);
      tx.SetBodyWidth(60f);
    }

    /// <summary>
    /// For each peer Tx of rx that already links to a GPRC, RCGroup.DoLinkTxToGprcBgm redoes the
    /// link to that room's BGM ports.
    /// </summary>
    private void DoLinkTxesToGprcBgm(AudioRouteRx rx)
    {
      foreach (var tx in rx.GetPeerTxes())
      {
        var gprcLink = tx
                        .GetRightPorts()
                        .SelectMany(port => port
                                              .Links
                                              .OfType<GraphLink>()
                                   )
                        .ToList()
                        .FirstOrDefault(txesLink => txesLink != null
                                                 && txesLink.ToAbstractNode is GPRC
                                        );

        if (gprcLink != null)
        {
          var gprc = gprcLink.ToAbstractNode as GPRC;
          if (gprc != null)
            RCGroup.DoLinkTxToGprcBgm(tx, gprc);
        }
      }
    }

    /// <summary>
    /// Collects, without duplicates, everything to delete with a BGM route: the Rx, the DanteTx
    /// behind its peer Txes, every DanteRx cousin of that DanteTx and, recursively, every Rx those
    /// cousins feed. The walk stops at an Rx whose peer Txes reach no DanteTx.
    /// </summary>
    private void SetRemoveNodes(int bgmCount, AudioRouteRx rx, bool bump, List<AbstractNode> removeNodes)
    {
      if (rx == null)
        return;

      if (!removeNodes.Contains(rx))
        removeNodes.Add(rx);

      var danteInfo = FindDanteForPeerTxes(rx);
      if (danteInfo == null)
        return;

      if (!removeNodes.Contains(danteInfo.Item2))
        removeNodes.Add(danteInfo.Item2);

      foreach (DanteRx cousin in DanteRouteManager.Instance.GetDarRxCousins(danteInfo.Item2.NodeID))
      {
        if (!removeNodes.Contains(cousin))
          removeNodes.Add(cousin);

        for (int i = 0; i < cousin.GetRightPorts().Length; i++)
        {
          foreach (IGoLink link in cousin.GetRightPort(i).Links)
          {
            var abNode = ((GraphLink)link).ToAbstractNode;
            if (abNode is AudioRouteRx)
            {
              var cousinRx = abNode as AudioRouteRx;
              if (cousinRx == null)
                return;

              if (!removeNodes.Contains(cousinRx))
                removeNodes.Add(cousinRx);

              SetRemoveNodes(bgmCount, cousinRx, bump, removeNodes);
            }
          }
        }
      }
    }

    /// <summary>
    /// Copies label texts from the wizard rows into leftPortLabel1 onwards (input rows, then BGM
    /// rows) and the first input row's output label into rightPortLabel1. For example, 2 inputs and
    /// 1 BGM fill leftPortLabel1 to 3, and OnPropertyValueChanged copies each changed label onto
    /// its port.
    /// </summary>
    private void UpdatePortLabels(GprcConfigWiz gprcConfigWiz)
    {
      var vm = gprcConfigWiz.DataContext as GprcConfigWizardViewmodel;
      if (vm == null)
        return;

      int portIndex = 1;
      if (0 < vm.InputCount)
      {
        for (int i = 0; i < vm.InputCount; i++)
        {
          var inputPort = gprcConfigWiz.PanelInputContent.Children[i] as GprcInOutChannel;
          if (inputPort != null)
          {
            UpdatePortLabel($"{PROP_LEFT_PORT_LABEL}{portIndex}", inputPort.LabelIn.Text);
            portIndex++;
          }
        }
      }

      if (0 < vm.BgmCount)
      {
        for (int i = 0; i < vm.BgmCount; i++)
        {
          var bgmPort = gprcConfigWiz.PanelBgmContent.Children[i] as GprcInChannel;
          if (bgmPort != null)
          {
            UpdatePortLabel($"{PROP_LEFT_PORT_LABEL}{portIndex}", bgmPort.LabelIn.Text);
            portIndex++;
          }
        }
      }

      if (0 < vm.InputCount)
      {
        var rightPort = gprcConfigWiz.PanelInputContent.Children[0] as GprcInOutChannel;
        if (rightPort != null)
          UpdatePortLabel("rightPortLabel1", rightPort.LabelOut.Text);
      }

      InitializePortLabelsFromProperties();
    }

    /// <summary>
    /// Writes only when the text differs, so unchanged labels are left alone; a missing property is
    /// skipped.
    /// </summary>
    private void UpdatePortLabel(string propName, string newValue)
    {
      var prop = GetProperty(propName);
      if (prop == null)
        return;

      if (!prop.GetValue().ToString().Equals(newValue))
        prop.SetValue(newValue);
    }

    /// <summary>
    /// Matches the group whose Index text equals the string, for example "2"; returns null when
    /// none matches or the string is not numeric.
    /// </summary>
    public RCGroup GetRcGroup(string number)
    {
      return IDEForm.Instance.RCProjectGroups.FirstOrDefault(rcGroup => number.Equals(rcGroup.Index.ToString()));
    }

    /// <summary>
    /// Adds as many new rooms as vm.RoomCount minus the target group's current size, so a
    /// difference of zero or less creates none. The node template is first filled with the wizard's
    /// counts and labels.
    /// </summary>
    private void AddNewGprcNode(GprcConfigWizardViewmodel vm, List<GPRC> gprces, RCGroup rcGroup)
    {
      int originalGprcCountInGroup = GetRcGroup(vm.RcGroupNumber).GetRemoteOwnerObjects().OfType<GPRC>().Count();

      int newNodeCount = vm.RoomCount - originalGprcCountInGroup;

      // The wizard values are written into this node's NodeInfo, which CreateInstance below
      // receives as the template for each new room.
      SetCountGprcProps(NodeInfo, vm);
      SetGprcLeftLabelProps(NodeInfo, vm);
      NodeInfo.LeftPortInfo.Count = NodeInfo.LeftPortInfo.LabelList.Length;

      List<GPRC> newGprces = new List<GPRC>();
      // New rooms go under the room placed lowest (largest Y) in the given list, which must not be
      // empty.
      GPRC mostY = gprces.FirstOrDefault(gprc => gprc.Location.Y == gprces.Max(obj => obj.Location.Y));
      float xPadding = 16f;
      float currentX = mostY.Location.X;
      // The gap between rooms is 16 times the room count; for example, 3 rooms give 48 units below
      // the previous node's height.
      float currentY = mostY.Location.Y + mostY.Height + (xPadding * vm.RoomCount);
      for (int i = 0; i < newNodeCount; i++)
      {
        var newGprc = AbstractNode.CreateInstance(this.NodeInfo, this.OwnerDSP) as GPRC;
        Document.Add(newGprc);
        newGprc.Location = new PointF(currentX, currentY);

        currentY = currentY + newGprc.Height + (xPadding * vm.RoomCount);

        newGprces.Add(newGprc);
      }

      // A new room joins the group only when the group accepts it; the label lists are then
      // refreshed on all members.
      foreach (var gprc in newGprces)
      {
        if (rcGroup.CanLink(gprc))
          rcGroup.AddRemoteObject(gprc);
      }

      var targetGprcList = rcGroup.GetRemoteOwnerObjects().OfType<GPRC>().ToList();
      foreach (var gprc in targetGprcList)
      {
        gprc.UpdatePropOfLeftLabelList();
        gprc.UpdatePropOfRightLabelList();
      }
    }

    /// <summary>
    /// A non-numeric group number in the wizard is stored as 0.
    /// </summary>
    private void SetCountGprcProps(NodeInfo info, Norvivex.Creator.Nodes.SPModules.ViewModels.GPRC.GprcConfigWizardViewmodel vm)
    {
      int groupNumber = 0;
      CreatorPropertyInfo prop = null;

      prop = info.NodePropertyInfoList.Find((CreatorPropertyInfo item) => item.Name.Equals(PROP_WIZARD_RC_GROUP_NUMBER));
      if (Int32.TryParse(vm.RcGroupNumber, out groupNumber))
      {
        prop.Value = groupNumber;
      }
      else
      {
        prop.Value = 0;
      }

      prop = info.NodePropertyInfoList.Find((CreatorPropertyInfo item) => item.Name.Equals(PROP_WIZARD_ROOM_COUNT));
      prop.Value = vm.RoomCount;

      prop = info.NodePropertyInfoList.Find((CreatorPropertyInfo item) => item.Name.Equals(PROP_INPUT_COUNT));
      prop.Value = vm.InputCount;

      prop = info.NodePropertyInfoList.Find((CreatorPropertyInfo item) => item.Name.Equals(PROP_BGM_COUNT));
      prop.Value = vm.BgmCount;

      prop = info.NodePropertyInfoList.Find((CreatorPropertyInfo item) => item.Name.Equals(PROP_CONTINUE_TO_BUILD));
      prop.Value = vm.ContinueToBuild;
    }

    /// <summary>
    /// The template's left labels become Input 1..n followed by BGM 1..m; for example, 2 inputs and
    /// 1 BGM give Input 1, Input 2, BGM 1.
    /// </summary>
    private void SetGprcLeftLabelProps(NodeInfo info, GprcConfigWizardViewmodel vm)
    {
      List<string> portLabels = new List<string>();
      CreatorPropertyInfo prop = null;

      prop = info.NodePropertyInfoList.Find((CreatorPropertyInfo item) => item.Name.Equals(PROP_LEFT_LABEL_LIST));
      for (int i = 1; i <= vm.InputCount; i++)
      {
        portLabels.Add("Input " + i);
      }

      for (int i = 1; i <= vm.BgmCount; i++)
      {
        portLabels.Add($"{LBL_BGM_INPUT} {i}");
      }

      info.LeftPortInfo.LabelList = portLabels.ToArray();
    }

    /// <summary>
    /// Stores the left port texts comma-joined and updates the template's left port count to match.
    /// </summary>
    public void UpdatePropOfLeftLabelList()
    {
      var prop = GetProperty(PROP_LEFT_LABEL_LIST);

      List<string> labels = GetLeftPorts().Select(port => port.Label.Text).ToList();
      NodeInfo.LeftPortInfo.Count = labels.Count;
      prop.SetValue(String.Join(",", labels));
    }

    /// <summary>
    /// Same for the right side.
    /// </summary>
    private void UpdatePropOfRightLabelList()
    {
      var prop = GetProperty(PROP_RIGHT_LABEL_LIST);

      List<string> labels = GetRightPorts().Select(port => port.Label.Text).ToList();
      NodeInfo.RightPortInfo.Count = labels.Count;
      prop.SetValue(String.Join(",", labels));
    }

    /// <summary>
    /// Adds the left ports in layout order: one per wizard input row, one per BGM row, and, with
    /// rcPort, one "RC n" port per other room of the wizard's target group in ascending number.
    /// Rows that are not of the expected control type are skipped.
    /// </summary>
    public void UpdateLeftPorts(GprcConfigWiz wizard, int roomCount, bool rcPort)
    {
      var vm = wizard.DataContext as GprcConfigWizardViewmodel;
      int portIndex = 0;
      for (int i = 0; i < vm.InputCount; i++)
      {
        var inputPort = wizard.PanelInputContent.Children[i] as GprcInOutChannel;
        if (inputPort != null)
        {
          AddNewLeftPort(portIndex, inputPort.LabelIn.Text.ToString());
          portIndex++;
        }
      }

      for (int i = 0; i < vm.BgmCount; i++)
      {
        var bgmPort = wizard.PanelBgmContent.Children[i] as GprcInChannel;
        if (bgmPort != null)
        {
          AddNewLeftPort(portIndex, bgmPort.LabelIn.Text.ToString());
          portIndex++;
        }
      }

      // The group comes from the wizard, so during a group move these are the target group's
      // rooms; this node's own number is skipped.
      if (rcPort)
      {
        var gprcList = GetRcGroup(vm.RcGroupNumber).GetRemoteOwnerObjects().OfType<GPRC>().ToList();
        List<int> roomNumberList = gprcList.Select(gprc => (int)gprc.GetPropertyValue(PROP_ROOM_NUMBER)).ToList();
        roomNumberList.Sort();
        foreach (int roomNumber in roomNumberList)
        {
          if ((int)GetPropertyValue(GPRC.PROP_ROOM_NUMBER) == roomNumber)
            continue;

          AddNewLeftPort(portIndex, $"{LBL_RC} {roomNumber}");
          portIndex++;
        }
      }
    }

    /// <summary>
    /// CountOfInput and CountOfBgm read these properties, so after this call port classification
    /// uses the new counts.
    /// </summary>
    public void UpdateCountProps(GprcConfigWizardViewmodel vm)
    {
      GetProperty(PROP_WIZARD_ROOM_COUNT).SetValue(vm.RoomCount);
      GetProperty(PROP_INPUT_COUNT).SetValue(vm.InputCount);
      GetProperty(PROP_BGM_COUNT).SetValue(vm.BgmCount);
    }

    /// <summary>
    /// Group n is RCProjectGroups[n - 1]; a non-numeric string does nothing.
    /// </summary>
    private void AddRcGroup(string newRcGroupNumber)
    {
      int newRcGroupIndex = 0;
      if (Int32.TryParse(newRcGroupNumber, out newRcGroupIndex))
      {
        // 새로운 RC Group에 추가
        IDEForm.Instance.RCProjectGroups[newRcGroupIndex - 1].AddRemoteObject(this);
      }
    }

    /// <summary>
    /// Returns an array sized to the port count, copying existing spacing and zero-filling the
    /// rest. For example, [1,0,2] with 5 ports gives [1,0,2,0,0] and with 2 ports gives [1,0]; a
    /// null array stays null.
    /// </summary>
    private static int[] UpdatePortSpacing(NodePortCollection ports, int[] currentSpacing)
    {
      if (currentSpacing == null)
        return null;

      var spacingArray = new int[ports.Count];
      for (var i = 0; i < ports.Count; ++i)
      {
        spacingArray[i] = currentSpacing.Length > i ? currentSpacing[i] : 0;
      }

      return spacingArray;
    }

    /// <summary>
    /// True when any of room count, group number, input count or BGM count in the wizard differs
    /// from the node.
    /// </summary>
    private bool IsDirty(GprcConfigWiz gprcConfigWiz)
    {
      var vm = gprcConfigWiz.DataContext as GprcConfigWizardViewmodel;
      if (vm == null)
        return false;

      if (IsChangedRoomCount(vm))
        return true;
      if (IsChangedRcGroupNumber(vm))
        return true;
      if (IsChangedInputCount(vm))
        return true;
      if (IsChangedBgmCount(vm))
        return true;

      return false;
    }

    /// <summary>
    /// The room count is compared with the actual number of rooms in this group, not with a stored
    /// property.
    /// </summary>
    private bool IsChangedRoomCount(GprcConfigWizardViewmodel vm)
    {
      if (vm == null)
        return false;

      int totalRoomCount = GetGprcsInSameRcGroup(this, true).Count;

      if (totalRoomCount != vm.RoomCount)
        return true;

      return false;
    }

    private bool IsChangedRcGroupNumber(GprcConfigWizardViewmodel vm)
    {
      if (vm == null)
        return false;

      // Compared as text, for example group 2 against "2".
      if (!GetProperty(PROP_RC_GROUP_NUMBER).GetValue().ToString().Equals(vm.RcGroupNumber))
        return true;

      return false;
    }

    public bool IsChangedInputCount(GprcConfigWizardViewmodel vm)
    {
      if (vm == null)
        return false;

      if (this.CountOfInput != vm.InputCount)
        return true;

      return false;
    }

    public bool IsChangedBgmCount(GprcConfigWizardViewmodel vm)
    {
      if (vm == null)
        return false;

      if (this.CountOfBgm != vm.BgmCount)
        return true;

      return false;
    }

    /// <summary>
    /// Returns whether the current room node is linked to Dante
    /// </summary>
    public bool ContainsLinkedDar(NodePort[] nodePorts)
    {
      // Checks left ports for links from a DanteRx with IsDar set and right ports for links to a
      // DanteTx with IsDar set; returns true on the first such link.
      foreach (var leftPort in nodePorts)
      {
        foreach (GraphLink link in leftPort.Links)
        {
          if (leftPort.PortAlign == PortAlign.LEFT)
          {
            if ((link.FromAbstractNode == null))
              continue;

            var darRx = link.FromAbstractNode as DanteRx;
            if ((darRx == null) || (!darRx.IsDar))
              continue;

            return true;
          }
          else if (leftPort.PortAlign == PortAlign.RIGHT && link.ToAbstractNode != null)
          {
            var darTx = link.ToAbstractNode as DanteTx;
            if (darTx == null || !darTx.IsDar)
              continue;

            return true;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Keeps all digits of the label, so "RC 12" gives 12. A label with no digits gives 0, and
    /// digits in two places are joined.
    /// </summary>
    public int GetRoomNumberFromPortLabel(string rcPortLabel)
    {
      int roomNumber = 0;
      Regex rgx = new Regex("[^0-9]");
      var portNo = rgx.Replace(rcPortLabel, string.Empty);
      Int32.TryParse(portNo, out roomNumber);
      return roomNumber;
    }

    /// <summary>
    /// Before RCGroup Changing, this backup properties of GPRC
    /// </summary>
    private void BackupProperties()
    {
      // Copies the title, trigger label, node ID and group number values into propertyMap,
      // replacing any earlier backup.
      propertyMap.Clear();

      CreatorProperty property;
      var titleProp = this.Properties.Where(prop => prop.Name.Equals("title") || prop.Name.Equals(GPRC.PropTriggerLabel) || prop.Name.Equals("nodeID") || prop.Name.Equals(PROP_RC_GROUP_NUMBER)).ToList();

      for (int i = 0; i < titleProp.Count; i++)
      {
        property = titleProp[i];
        propertyMap[property.Name] = property.GetValue();
      }
    }

    /// <summary>
    /// Before changing the RCGroup including the input count, backup the links information
    /// </summary>
    public void BackupCurrentLinks(bool clearLinks)
    {
      // Both maps are cleared first, so only the latest backup can be restored.
      LeftPortInfo.Clear();
      RightPortInfo.Clear();

      // Backup the Left and Right links
      foreach (NodePort nodePort in LeftPorts)
      {
        var existingLinks = new List<GraphLink>();
        foreach (IGoLink link in nodePort.Links)
        {
          // Only links with a To port are copied. The copy keeps the far From port, so
          // RestoreLinks only has to set this side.
          if (link.ToPort != null)
          {
            var existingLink = (GraphLink)link;
            var newLink = existingLink.CreateShallowCopy();
            newLink.FromNodePort = existingLink.FromNodePort;
            existingLinks.Add(newLink);
          }
        }

        GprcIOInfo info = new GprcIOInfo();
        // The port is classified by kind, number within kind and room using the current counts,
        // which must still describe the existing ports.
        info = GetLeftPortInfo(nodePort.Index);
        // Ports that cannot be classified, or carry no links, are neither stored nor cleared.
        if ((info != null) && !LeftPortInfo.ContainsKey(nodePort.Index) && 0 < existingLinks.Count)
        {
          info.Links = existingLinks;
          LeftPortInfo.Add(nodePort.Index, info);

          if (clearLinks)
          {
            nodePort.ClearLinks();
          }
        }
      }

      foreach (NodePort nodePort in RightPorts)
      {
        var existingLinks = new List<GraphLink>();
        foreach (IGoLink link in nodePort.Links)
        {
          if (link.FromPort != null)
          {
            var existingLink = (GraphLink)link;
            var newLink = existingLink.CreateShallowCopy();
            newLink.ToNodePort = existingLink.ToNodePort;
            existingLinks.Add(newLink);
          }
        }

        GprcIOInfo info = new GprcIOInfo();
        info = GetRightPortInfo(nodePort.Index);
        if ((info != null) && !RightPortInfo.ContainsKey(nodePort.Index) && 0 < existingLinks.Count)
        {
          info.Links = existingLinks;
          RightPortInfo.Add(nodePort.Index, info);

          if (clearLinks)
          {
            nodePort.ClearLinks();
          }
        }
      }
    }

    /// <summary>
    /// Before changing the RCGroup including the input count, backup the logic links information
    /// </summary>
    public void BackupLogicLinks(bool clearLinks)
    {
      // Logic ports are keyed by label text, so after a rebuild their links return to any port
      // with the same label.
      TopPortInfo.Clear();
      BottomPortInfo.Clear();

      // Backup the Top and Bottom links
      foreach (NodePort nodePort in TopPorts)
      {
        var existingLinks = new List<GraphLink>();
        foreach (IGoLink link in nodePort.Links)
        {
          if (link.ToPort != null)
          {
            var existingLink = (GraphLink)link;
            var newLink = existingLink.CreateShallowCopy();
            newLink.FromNodePort = existingLink.FromNodePort;
            existingLinks.Add(newLink);
          }
        }

        // The first port with a given label wins; a later duplicate keeps its links.
        if (!TopPortInfo.ContainsKey(nodePort.Label.Text) && 0 < existingLinks.Count)
        {
          TopPortInfo[nodePort.Label.Text] = existingLinks;

          if (clearLinks)
          {
            nodePort.ClearLinks();
          }
        }
      }

      foreach (NodePort nodePort in BottomPorts)
      {
        var existingLinks = new List<GraphLink>();
        foreach (IGoLink link in nodePort.Links)
        {
          if (link.ToPort != null)
          {
            var existingLink = (GraphLink)link;
            var newLink = existingLink.CreateShallowCopy();
            newLink.ToNodePort = existingLink.ToNodePort;
            existingLinks.Add(newLink);
          }
        }

        if (!BottomPortInfo.ContainsKey(nodePort.Label.Text) && 0 < existingLinks.Count)
        {
          BottomPortInfo[nodePort.Label.Text] = existingLinks;

          if (clearLinks)
          {
            nodePort.ClearLinks();
          }
        }
      }
    }

    /// <summary>
    /// Reattaches the saved logic links to ports with matching labels, skipping links whose far
    /// node no longer exists, then empties both maps.
    /// </summary>
    public void RestoreLogicLinks()
    {
      foreach (NodePort nodePort in TopPorts)
      {
        if (TopPortInfo.ContainsKey(nodePort.Label.Text))
        {
          foreach (GraphLink link in TopPortInfo[nodePort.Label.Text])
          {
            var linkedNode = IDEForm.Instance.FindNodeFromID(link.FromAbstractNode.NodeID);

            if (linkedNode != null)
            {
              link.ToNodePort = nodePort;
              link.ToAbstractNode.View.GraphDoc.LogicLayer.Add(link);
            }
          }
        }
      }

      foreach (NodePort nodePort in BottomPorts)
      {
        if (BottomPortInfo.ContainsKey(nodePort.Label.Text))
        {
          foreach (GraphLink link in BottomPortInfo[nodePort.Label.Text])
          {
            var linkedNode = IDEForm.Instance.FindNodeFromID(link.ToAbstractNode.NodeID);

            if (linkedNode != null)
            {
              link.FromNodePort = nodePort;
              link.FromAbstractNode.View.GraphDoc.LogicLayer.Add(link);
            }
          }
        }
      }

      TopPortInfo.Clear();
      BottomPortInfo.Clear();
    }

    /// <summary>
    /// Reattaches the links saved by BackupCurrentLinks. Each current port is classified with the
    /// new counts and gets the saved links of the old port with the same kind, number within kind
    /// and room. For example, when inputs go from 1 to 2, the BGM 1 port moves from index 1 to 2
    /// but keeps its links.
    /// </summary>
    public void RestoreLinks()
    {
      for (int i = 0; i < this.LeftPorts.Count; ++i)
      {
        var port = this.LeftPorts[i];
        GprcIOInfo newInfo = new GprcIOInfo();
        newInfo = GetLeftPortInfo(port.Index);
        if (newInfo != null)
        {
          var info = LeftPortInfo.FirstOrDefault(entry => entry.Value.PortType == newInfo.PortType && entry.Value.TypeIndex == newInfo.TypeIndex && entry.Value.RoomNumber == newInfo.RoomNumber);
          if (info.Value != null)
          {
            foreach (GraphLink link in info.Value.Links)
            {
              // A link whose far node was deleted in the meantime is dropped.
              var linkedNode = IDEForm.Instance.FindNodeFromID(link.FromAbstractNode.NodeID);

              if (linkedNode != null)
              {
                link.ToNodePort = port;
                if (link.ToAbstractNode != null)
                  link.ToAbstractNode.View.GraphDoc.LogicLayer.Add(link);
              }
            }
          }
        }
      }

      for (int i = 0; i < this.RightPorts.Count; i++)
      {
        NodePort port = this.RightPorts[i];
        GprcIOInfo newInfo = new GprcIOInfo();
        newInfo = GetRightPortInfo(port.Index);

        if (newInfo != null)
        {
          var info = RightPortInfo.FirstOrDefault(entry => entry.Value.PortType == newInfo.PortType && entry.Value.TypeIndex == newInfo.TypeIndex && entry.Value.RoomNumber == newInfo.RoomNumber);
          if (info.Value != null)
          {
            foreach (GraphLink link in info.Value.Links)
            {
              var linkedNode = IDEForm.Instance.FindNodeFromID(link.ToAbstractNode.NodeID);
              if (linkedNode != null)
              {
                link.FromNodePort = port;
                if (link.FromNodePort != null)
                  link.FromAbstractNode.View.GraphDoc.LogicLayer.Add(link);
              }
            }
          }
        }
      }

      // Both maps are emptied, so a second restore without a new backup does nothing.
      LeftPortInfo.Clear();
      RightPortInfo.Clear();
    }

    /// <summary>
    /// Variant used after renumbering, where renumberPeers maps old room numbers to new ones.
    /// Outside deserialization, the RC port of a renumbered room takes the links saved for its old
    /// number.
    /// </summary>
    public void RestoreLinks(Dictionary<int, int> renumberPeers, bool isDeserializing)
    {
      for (int i = 0; i < this.LeftPorts.Count; ++i)
      {
        var port = this.LeftPorts[i];
        GprcIOInfo newInfo = new GprcIOInfo();
        newInfo = GetLeftPortInfo(port.Index);
        if (newInfo != null)
        {
          var info = LeftPortInfo.FirstOrDefault(entry => entry.Value.PortType == newInfo.PortType && entry.Value.TypeIndex == newInfo.TypeIndex && entry.Value.RoomNumber == newInfo.RoomNumber);
          if (!isDeserializing) // Drag & Drop
          {
            // For example, with renumberPeers {3: 2}, the port now for room 2 looks up the backup
            // entry saved for room 3, matched by kind and room number only.
            if (renumberPeers.Values.Any(val => val == newInfo.RoomNumber))
            {
              var oldNumber = renumberPeers.FirstOrDefault(peer => peer.Value == newInfo.RoomNumber).Key;
              info = LeftPortInfo.FirstOrDefault(entry => entry.Value.PortType == newInfo.PortType && entry.Value.RoomNumber == oldNumber);
            }
          }

          if (info.Value != null)
          {
            foreach (GraphLink link in info.Value.Links)
            {
              var linkedNode = IDEForm.Instance.FindNodeFromID(link.FromAbstractNode.NodeID);

              if (linkedNode != null)
              {
                link.ToNodePort = port;
                if (link.ToAbstractNode != null)
                  link.ToAbstractNode.View.GraphDoc.LogicLayer.Add(link);
              }
            }
          }
        }
      }

      for (int i = 0; i < this.RightPorts.Count; i++)
      {
        NodePort port = this.RightPorts[i];
        GprcIOInfo newInfo = new GprcIOInfo();
        newInfo = GetRightPortInfo(port.Index);
        if (newInfo != null)
        {
          var info = RightPortInfo.FirstOrDefault(entry => entry.Value.PortType == newInfo.PortType && entry.Value.TypeIndex == newInfo.TypeIndex && entry.Value.RoomNumber == newInfo.RoomNumber);
          if (info.Value != null)
          {
            foreach (GraphLink link in info.Value.Links)
            {
              var linkedNode = IDEForm.Instance.FindNodeFromID(link.ToAbstractNode.NodeID);
              if (linkedNode != null)
              {
                link.FromNodePort = port;
                if (link.FromNodePort != null)
                  link.FromAbstractNode.View.GraphDoc.LogicLayer.Add(link);
              }
            }
          }
        }
      }

      LeftPortInfo.Clear();
      RightPortInfo.Clear();
    }

    /// <summary>
    /// Rewrites a room-list combine value through renumberPeers and sorts each group; for example,
    /// [1,3][4] with {3: 2, 4: 3} becomes [1,2][3]. Nodes that are not GPRCs and empty values are
    /// left alone.
    /// </summary>
    public void RenumberRoomCombine(AbstractNode node, Dictionary<int, int> renumberPeers)
    {
      string prop_roomCombine_value = string.Empty;
      CreatorProperty roomCombineProp = null;
      var gprc = node as GPRC;
      if (gprc != null)
      {
        roomCombineProp = gprc.GetProperty(PROP_ROOM_COMBINE);
        prop_roomCombine_value = roomCombineProp.GetValue().ToString();
      }

      if (prop_roomCombine_value.Equals(string.Empty))
        return;

      // Expects the room-list form: dropping "[" and splitting on "]" must leave comma-separated
      // numbers for int.Parse.
      string[] tokens = prop_roomCombine_value.Replace("[", string.Empty).Split(new char[] { ']' }, StringSplitOptions.RemoveEmptyEntries);
      string value = string.Empty;
      foreach (var roomCombineGroup in tokens)
      {
        List<int> roomList = new List<int>();
        var combinedRooms = roomCombineGroup.Split(',').Select(int.Parse).ToArray();
        foreach (var room in combinedRooms)
        {
          int mappedRoom = room;
          if (renumberPeers.ContainsKey(room))
          {
            mappedRoom = renumberPeers[room];
          }

          roomList.Add(mappedRoom);
        }

        roomList.Sort();
        var temp = "[";
        temp += string.Join(",", roomList);
        temp += "]";
        value += temp;
      }

      roomCombineProp.SetValue(value);
    }

    /// <summary>
    /// Compacts the group's room numbers to 1, 2, 3 and so on in their current order, and returns
    /// old-to-new pairs for rooms that moved. For example, rooms 2, 5, 7 become 1, 2, 3 with the
    /// map {2: 1, 5: 2, 7: 3}. Room labels in the stored layout canvas and each room's number
    /// control are updated along the way.
    /// </summary>
    public Dictionary<int, int> RenumberGprcRooms(RCGroup rcGroup)
    {
      Dictionary<int, int> rooms = new Dictionary<int, int>();
      List<GPRC> gprcList = rcGroup.GetRemoteOwnerObjects().OfType<GPRC>().ToList();
      if (gprcList.Count < 1)
        return rooms;

      gprcList.Sort((a, b) => (int)a.GetProperty(GPRC.PROP_ROOM_NUMBER).GetValue() - (int)b.GetProperty(GPRC.PROP_ROOM_NUMBER).GetValue());

      List<int> roomNumbers = new List<int>();
      // The pool holds 1 to MAX_RM_COUNT and each room takes the smallest remaining number, so a
      // group must have at most that many rooms.
      for (int i = 1; i <= GPRC.MAX_RM_COUNT; i++)
      {
        roomNumbers.Add(i); 
      }

      Canvas mainCanvas = null;

      foreach (var gprc in gprcList)
      {
        var minData = roomNumbers.Min();
        var roomProp = gprc.GetProperty(GPRC.PROP_ROOM_NUMBER);
        int oldNumber = (int)roomProp.GetValue();
        if (oldNumber != minData)
        {
          rooms[oldNumber] = minData;

          // The shared layout canvas is deserialized once, from the first room that needs a new
          // number.
          if (mainCanvas == null)
          {
            string stateProp = gprc.GetProperty(PROP_ROOM_LAYOUT_STATE).GetValue().ToString();
            mainCanvas = gprc.DeserializeRoomState(stateProp) as Canvas;
          }         

          // The room's label is the content control whose TextBlock shows the old number.
          if (mainCanvas != null)
          {
            //Render Canvas for number #, And Change it's value
            ContentControl contentControl = mainCanvas.Children
              .OfType<ContentControl>()
              .ToList()
              .FirstOrDefault(ctrl
                              => ctrl.Content is System.Windows.Controls.TextBlock
                              && (ctrl.Content as TextBlock).Text.Equals(oldNumber.ToString()));

            // Change the RC group number of the panel
            if (contentControl != null)
              rcGroup.SetNewRoomNumberForContentControl(gprc, contentControl, minData);

            Properties.CreatorProperty roomControlProp = gprc.GetProperty(PROP_ROOM_NUMBER_CTRL);
            // Gprc room number setting by GetProperty(PROP_ROOM_NUMBER_CTRL)
            string ctrlValue = roomControlProp.GetValue().ToString();
            // The room's own number control is deserialized, renumbered and written back into its
            // property.
            ContentControl roomNumberControl = gprc.DeserializeRoomState(ctrlValue) as ContentControl;

            if (roomNumberControl != null)
            {
              // Change the RC group number of the panel
              rcGroup.SetNewRoomNumberForContentControl(gprc, roomNumberControl, minData);

              ctrlValue = gprc.SerializeRoomState(roomNumberControl);
              roomControlProp.SetValue(ctrlValue);
            }
          }
        }

        roomProp.SetValue(minData);
        roomNumbers.Remove(minData);
      }

      // The updated canvas is serialized once and the same text is written to every room, keeping
      // the layout identical across the group.
      if (mainCanvas != null)
      {
        string propValue = string.Empty;
        foreach (var gprc in gprcList)
        {
          if (propValue.Equals(string.Empty))
          {
            propValue = gprc.SerializeRoomState(mainCanvas);
          }
          gprc.GetProperty(GPRC.PROP_ROOM_LAYOUT_STATE).SetValue(propValue);
        }
      }

      return rooms;
    }

    /// <summary>
    /// Renumbers a group after loading or dropping nodes, then repairs everything keyed by room
    /// number: right links, RC ports with their links, panel sizes, Dante labels, parameter set
    /// combine values and the group's combine string.
    /// </summary>
    public void RenumberGprcRoomsForDeserializer(RCGroup rcGroup)
    {
      Dictionary<int, int> rooms = RenumberGprcRooms(rcGroup);

      List<GPRC> gprcList = rcGroup.GetSameTypesInThisGroup<GPRC>();
      foreach (var gprc in gprcList)
      {
        // Right links are rebuilt on all rooms before any room's RC ports are rebuilt.
        gprc.RecreateRightLinks();
      }

      foreach (var gprc in gprcList)
      {
        gprc.RefreshRCGroupRemoteObjectDictionary();

        // Links are saved with clearing before the RC ports are rebuilt, then restored through the
        // old-to-new map.
        gprc.BackupCurrentLinks(true);
        gprc.UpdateRcPortsForRemoveObject();

        gprc.RestoreLinks(rooms, General.ProjectFile.ProjectFileDeserializer.IsDeserializing);
        gprc.ClearGprcControlPanelSize();

        DanteRouteManager.Instance.UpdateDanteLabels(gprc, rooms);

        // If it was added to the Parameter Set, delete the content of ProtpRmCmb Prop.
        if (IDEForm.Instance.IsNodeInParameterSet(gprc))
        {
          foreach (ParameterSet pset in IDEForm.Instance.ProjectParamSets.Cast<ParameterSet>().Where(pset => pset.GetRemoteOwners().Contains(gprc)))
          {
            foreach (RemoteProperty remoteProp in pset.GetRemoteProperties())
            {
              if (remoteProp.SrcProperty.Name.Equals(GPRC.PROP_ROOM_COMBINE))
              {
                remoteProp.SetValue(string.Empty);
              }
            }
          }
        }
      }
    
      // Only the base room's combine string is rewritten here.
      var mainGprc = rcGroup.GetGroupBaseObject() as GPRC;
      if (mainGprc != null)
        RenumberRoomCombine(mainGprc, rooms);
    }

    #region Property

    /// <summary>
    /// Returns the information of the selected left port
    /// </summary>
    public GprcIOInfo GetLeftPortInfo(int inIndex)
    {
      // Classifies a left port by index using the current counts. For example, with 2 inputs, 1
      // BGM, rooms 1, 2, 3 and this being room 2: indexes 0 and 1 are MainIn 1 and 2, index 2 is
      // BgmIn 1, index 3 is RcIn 1 for room 1, index 4 is RcIn 2 for room 3, and index 5 gives
      // null.
      int propIndex = -1;

      if (0 < this.CountOfInput)
      {
        for (int i = 0; i < this.CountOfInput; i++)
        {
          propIndex++;

          if (inIndex == propIndex)
            return new GprcIOInfo() { PortType = GprcPortType.MainIn, TypeIndex = i + 1, RoomNumber = 0, PortIndex = inIndex };
        }
      }

      if (0 < this.CountOfBgm)
      {
        for (int i = 0; i < this.CountOfBgm; i++)
        {
          propIndex++;

          if (inIndex == propIndex)
            return new GprcIOInfo() { PortType = GprcPortType.BgmIn, TypeIndex = i + 1, RoomNumber = 0, PortIndex = inIndex };
        }
      }

      // Not my own, but the RC of the rooms in the group
      var list = GetBelongingRcGroup().GetRemoteOwnerObjects().OfType<GPRC>().Where(gprc => gprc != this).Select(gprc => (int)gprc.GetPropertyValue(PROP_ROOM_NUMBER)).ToList();
      // The other rooms' numbers in ascending order, the same order AddRmInputs uses for RC ports,
      // so the i-th RC port maps to list[i].
      list.Sort();

      if (0 < this.CountOfRoom)
      {
        for (int i = 0; i < this.CountOfRoom; i++)
        {
          propIndex++;
          if (inIndex == propIndex)
          {
            // An index past the current ports, or beyond the other rooms, gives null.
            if (propIndex >= LeftPorts.Count)
            {
              break;
            }
            else if (inIndex < list.Count() + CountOfInput + CountOfBgm)
            {
              return new GprcIOInfo() { PortType = GprcPortType.RcIn, TypeIndex = i + 1, RoomNumber = list[i], PortIndex = inIndex };
            }
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Right index 0 is MainOut and 1 is RcOut, each with number 1 and room 0; anything else gives
    /// null.
    /// </summary>
    public GprcIOInfo GetRightPortInfo(int outIndex)
    {
      GprcIOInfo returnInfo = new GprcIOInfo();
      int propIndex = 0;
      if (outIndex == propIndex)
      {
        returnInfo.PortType = GprcPortType.MainOut;
        returnInfo.TypeIndex = 1;
        returnInfo.RoomNumber = 0;
        returnInfo.PortIndex = outIndex;
        return returnInfo;
      }

      propIndex++;
      if (outIndex == propIndex)
      {
        returnInfo.PortType = GprcPortType.RcOut;
        returnInfo.TypeIndex = 1;
        returnInfo.RoomNumber = 0;
        returnInfo.PortIndex = outIndex;
        return returnInfo;
      }

      return null;
    }

    #region CountOf

    /// <summary>
    /// The number of GPRC members in the group that lists this node; such a group must exist.
    /// </summary>
    public int CountOfRoom
    {
      get
      {
        return GetBelongingRcGroup().GetRemoteOwnerObjects().OfType<GPRC>().Count();
      }
    }

    /// <summary>
    /// Read from the inputCount property on every access, and 0 when it does not exist; setting
    /// writes the property value directly.
    /// </summary>
    public int CountOfInput
    {
      get
      {              
        if (TryGetProperty(PROP_INPUT_COUNT, out var prop))
        {
          return Convert.ToInt32(prop.Value);
        }

        return 0;
      }

      set
      {
        if (TryGetProperty(PROP_INPUT_COUNT, out var prop))
        {
          prop.Value = value;
        }
      }
    }

    /// <summary>
    /// Same for bgmCount.
    /// </summary>
    public int CountOfBgm
    {
      get
      {
        if (TryGetProperty(PROP_BGM_COUNT, out var prop))
        {
          return Convert.ToInt32(prop.Value);
        }
        return 0;
      }

      set
      { 
        if (TryGetProperty(PROP_BGM_COUNT, out var prop))
        {
          prop.Value = value;
        }
      }
    }

    #endregion

    #region GPRC soecific

    /// <summary>
    /// Subscribes to node removal so that a deleted room tears down its audio routes; Dispose
    /// unsubscribes.
    /// </summary>
    protected override void InitializeSubNode()
    {
      base.InitializeSubNode();
      NodeRemoved += OnNodeRemoved;
    }

    protected override void InitializePortLabelsFromProperties()
    {
      foreach (var port in LeftPorts)
      {
        InitializePortLabelFromProperty(port);
      }

      foreach (var port in RightPorts)
      {
        InitializePortLabelFromProperty(port);
      }
    }

    /// <summary>
    /// Fixes the label at half the body width with an ellipsis, and sets a tooltip with the full
    /// text only when TrimPortLabel would shorten it.
    /// </summary>
    private void InitializePortLabelFromProperty(NodePort port)
    {
      port.Label.StringTrimming = StringTrimming.EllipsisCharacter;
      port.Label.AutoResizes = false;
      port.Label.Width = (int)(this.NodeInfo.BodyInfo.Size.Width / 2); 
      port.Label.Height = 14.895831f; 
      port.Label.Alignment = (port.PortAlign == PortAlign.LEFT) ? GoObject.TopLeft : GoObject.TopRight;

      string trimedLabel = TrimPortLabel(port.Label.Text, (int)(this.NodeInfo.BodyInfo.Size.Width / 2));
      port.Label.tooltipText = port.Label.Text.Equals(trimedLabel) ? string.Empty : port.Label.Text;
    }

    /// <summary>
    /// The event fires for any removed node, so only this node's own removal triggers route
    /// removal, locking, closing and disposal.
    /// </summary>
    private void OnNodeRemoved(object sender, GraphDocEventArgs args)
    {
      if (args.Node == this)
      {
        RCGroup.RemoveAudioRoutes(args.Node as GPRC);

        IDEForm.Instance.DeclareNodeLocked(this);
        this.Close();
        this.Dispose();
      }
    }

    public override void Dispose()
    {
      NodeRemoved -= OnNodeRemoved;
      base.Dispose();
    }

    /// <summary>
    /// Going online hides a visible layout editor. The combine window refreshes its edit-button
    /// visibility either way, and going offline clears the meters.
    /// </summary>
    public override void OnOnlineStateChange(bool online)
    {
      base.OnOnlineStateChange(online);

      if (online)
      {
        if (GprcLayoutWindow != null)
        {
          if (GprcLayoutWindow.Visibility == System.Windows.Visibility.Visible)
            GprcLayoutWindow.Visibility = System.Windows.Visibility.Hidden;
        }        
      }

      if (this.GprcCombineWindow != null)
      {
        if (GprcCombineWindow.ViewModel != null)
          GprcCombineWindow.ViewModel.NotifyPropertyChanged("EditLayoutButtonVisibility");
      }

      if (this.NodeViewModel != null && !online)
        this.NodeViewModel.ClearMetering();
    }
    
    /// <summary>
    /// Returns the group's control panel only while it is visible, otherwise null.
    /// </summary>
    private SPModules.Views.GPRC.GPRCControlPanel FindRCControlPanel()
    {
      SPModules.Views.GPRC.GPRCControlPanel ctrlPanel = null;

      var node = GetOwnerOfRcLayoutPanel(this);
      if (node == null)
        return null;

      if (node.NodeGui != null)
      {
        if (node.NodeGui.Visibility == System.Windows.Visibility.Visible)
        {
          ctrlPanel = node.NodeGui as SPModules.Views.GPRC.GPRCControlPanel;
        }
      }

      return ctrlPanel;
    }

    public void ClearGprcControlPanelSize()
    {
      this.ScrollingPanelWidth = 0;
      HeaderLabelWidth = 0;
      ScrollingPanelHeight = 0;
    }

    /// <summary>
    /// Reads the number from a "BGM n" source, so "BGM 2" gives 2, while "None" or any unparsable
    /// text gives 0. Setting a value outside 1 to the BGM count stores 0.
    /// </summary>
    public int SelectedBgm
    {
      get
      {
        if (TryGetProperty(PROP_BGM_SRC, out var prop))
        {
          if (Int32.TryParse(prop.GetValue().ToString().Replace($"{LBL_BGM_INPUT} ", ""), out int source))
          {
            return source;
          }
        }

        return 0;
      }

      set
      {
        if (value <= 0 || value > (int)this[PROP_BGM_COUNT])
        {
          value = 0;
        }

        if (TryGetProperty(PROP_BGM_SRC, out var prop))
        {
          prop.SetValue(value);
        }
      }
    }

    /// <summary>
    /// Right port 0, the main output, shows the output mute state.
    /// </summary>
    public override void UpdatePortShape()
    {
      this.ChangePortMute(PortAlign.RIGHT, 0, (bool)this[PROP_OUTPUT_MUTE]);
    }

    /// <summary>
    /// Bolds and marks only the selected BGM port. BGM ports start at CountOfInput, and the
    /// selected one sits at CountOfInput + SelectedBgm - 1. For example, 2 inputs, 3 BGM and
    /// SelectedBgm 2 mark index 3; SelectedBgm 0 points before the BGM range, so none is marked.
    /// </summary>
    public void UpdateSelectedPortIndicator()
    {
      int bgmIndex = GetBgmInputIndex();

      for (int i = bgmIndex; i <= bgmIndex + (this.CountOfBgm - 1); ++i)
      {
        if (i < this.LeftPorts.Count)
        {
          this.LeftPorts[i].Label.Bold = ((i == this.SelectedBgm + this.CountOfInput - 1) ? true : false);
          this.LeftPorts[i].SelectedInput = ((i == this.SelectedBgm + this.CountOfInput - 1) ? true : false);
        }
      }
    }

    #endregion GPRC soecific

    #region Port points

    /// <summary>
    /// Adds 16 to the base height, the same 16 that the non-Gonzo port layout below adds to each
    /// port's offset.
    /// </summary>
    protected override float CalculateBodyHeight()
    {
      float add = 16f;
      return base.CalculateBodyHeight() + add;
    }

    /// <summary>
    /// Positions the left ports from top to bottom. The spacing entries of visible ports up to and
    /// including the current one push it down by PORT_PITCH each.
    /// </summary>
    protected override void UpdateLeftPorts()
    {
      if (LeftPorts.Count > 0)
      {
        float yPadding = 8;
        if (IDEForm.Instance.CurrentView != null)
          yPadding = IDEForm.Instance.CurrentView.GridCellSizeWidth / 2f;
        RectangleF bodyBounds = GetPortBaseBounds();
        int invisiblePortCount = 0;
        int spacingAdjustment = 0;
        //Add certain amount of space to left ports of room nodes.
        for (int i = 0; i < LeftPorts.Count; i++)
        {
          if (LeftPortSpacingArray != null && LeftPortSpacingArray.Length > i && LeftPorts[i].Visible)
          {
            spacingAdjustment += LeftPortSpacingArray[i];
          }

          NodePort port = LeftPorts[i];
          if (port != null)
          {
            if (!port.Visible)
            {
              invisiblePortCount++;
            }
            // On a Gonzo DSP, each port takes a fixed step of one grid cell width plus 48, snapped
            // to the cell size, and invisible ports keep their slot.
            if (OwnerDSP is Gonzo)
            {
              float y = bodyBounds.Top + 4f + i * 2 * yPadding + i * 48f; // 포트의 시작위치
              y += spacingAdjustment * PORT_PITCH;
              y = Norvivex.Creator.General.Utility.RoundToCellSize(y) + 2f + yPadding;
              port.Bounds = new RectangleF(bodyBounds.Left - port.Width - 1f, y, port.Width, port.Height);
            }
            else
            {
              // On other DSPs, ports stack by port height plus 4, invisible ports give up their
              // slot, and the result is snapped to half a cell.
              float y = bodyBounds.Top + (i - invisiblePortCount) * (port.Height + 4f);
              y += spacingAdjustment * PORT_PITCH;
              y = Norvivex.Creator.General.Utility.RoundToHalfCell(y) + 2f;
              y = y + 16f;
              port.Bounds = new RectangleF(bodyBounds.Left - port.Width, y, port.Width, port.Height);
            }

            if (port.Label != null)
            {
              NodePortLabel label = port.Label;
              // Left labels sit just inside the body, to the right of the port.
              label.Bounds = new RectangleF(port.Right + 2f, port.Top - 2f, label.Width, label.Height);
            }
          }
        }

      }
    }

    //Add certain amount of space to right port of room type nodes
    protected override void UpdateRightPorts()
    {
      // Mirror of UpdateLeftPorts for the right side; labels sit inside the body, to the left of
      // each port.
      if (RightPorts.Count > 0)
      {
        float yPadding = 8;
        if (IDEForm.Instance.CurrentView != null)
          yPadding = IDEForm.Instance.CurrentView.GridCellSizeWidth / 2f;
        RectangleF bodyBounds = GetPortBaseBounds();
        int invisiblePortCount = 0;
        int spacingAdjustment = 0;
        //Add certain amount of space to right ports of room nodes.
        for (int i = 0; i < RightPorts.Count; i++)
        {
          if (RightPortSpacingArray != null && RightPortSpacingArray.Length > i && RightPorts[i].Visible)
          {
            spacingAdjustment += RightPortSpacingArray[i];
          }

          NodePort port = RightPorts[i];
          if (port != null)
          {
            if (!port.Visible)
            {
              invisiblePortCount++;
            }
            if (OwnerDSP is Gonzo)
            {
              float y = bodyBounds.Top + 4f + i * 2 * yPadding + i * 48f; // 포트의 시작위치
              y += spacingAdjustment * PORT_PITCH;
              y = Norvivex.Creator.General.Utility.RoundToCellSize(y) + 2f + yPadding;
              port.Bounds = new RectangleF(bodyBounds.Right + 1f, y, port.Width, port.Height);
            }
            else
            {
              float y = bodyBounds.Top + (i - invisiblePortCount) * (port.Height + 4f);
              y += spacingAdjustment * PORT_PITCH;
              y = Norvivex.Creator.General.Utility.RoundToHalfCell(y) + 2f;
              y = y + 16f;
              port.Bounds = new RectangleF(bodyBounds.Right, y, port.Width, port.Height);
            }

            if (port.Label != null)
            {
              NodePortLabel label = port.Label;
              label.Bounds = new RectangleF(port.Left - 2f - label.Width, port.Top - 2f, label.Width, label.Height);
            }
          }
        }
      }

    }

    #endregion Port points

    /// <summary>
    /// Maps a source such as "BGM 2" to the label of that BGM port, found at index 2 + CountOfInput
    /// - 1 (index 3 with 2 inputs). "None", or a number with no port, gives "None"; text not of the
    /// form "BGM n" throws from int.Parse.
    /// </summary>
    public string GetBgmPortLabel(string bgmSrc)
    {
      if (bgmSrc.Equals(GPRC.LBL_BGM_NONE))
      {
        return GPRC.LBL_BGM_NONE;
      }
      int index = int.Parse(bgmSrc.Replace("BGM ", ""));
      foreach (NodePort port in LeftPorts)
      {
        if (port.Index == (index + CountOfInput-1))
        {
          return port.Label.Text;
        }
      }
      return GPRC.LBL_BGM_NONE;
    }

    /// <summary>
    /// Copies and clears the links of every right port, then adds them back to the links layer with
    /// the From side set to the port at the same position.
    /// </summary>
    public void RecreateRightLinks()
    {
      var storedRightLinks = new List<System.Collections.ArrayList>();
      foreach (NodePort target in this.RightPorts)
      {
        System.Collections.ArrayList info = new System.Collections.ArrayList();        
        foreach (GraphLink existingLink in target.Links)
        {
          GraphLink newLink = existingLink.CreateShallowCopy();
          newLink.ToNodePort = existingLink.ToNodePort;
          info.Add(newLink);
        }

        storedRightLinks.Add(info);
        target.ClearLinks();
      }

      foreach (var pair in storedRightLinks)
      {
        int portIndex = 0;
        foreach (var target in this.RightPorts)
        {
          foreach (GraphLink link in storedRightLinks[portIndex])
          {
            link.FromNodePort = target;
            link.FromAbstractNode.View.GraphDoc.LinksLayer.Add(link);
          }

          portIndex++;
        }
      }
    }

    /// <summary>
    /// Port label properties are copied onto the ports before the base handler runs; after it,
    /// specific properties update view models, windows and other rooms.
    /// </summary>
    protected override void OnPropertyValueChanged(object sender, Properties.CreatorPropertyEventArgs args)
    {
      if (args.Property == null)
        return;

      if (args.Property.Name.StartsWith(PROP_LEFT_PORT_LABEL))
      {
        var label = args.Property.Name.Replace(PROP_LEFT_PORT_LABEL, string.Empty);

        // The number after the prefix is 1-based, so leftPortLabel3 updates LeftPorts[2]. A number
        // past the current ports only refreshes the lists.
        int index = Int32.Parse(label) - 1;

        if (this.LeftPorts.Count > index)
        {
          this.LeftPorts[index].Label.Text = args.NewValue.ToString();
          string trimedLabel = TrimPortLabel(this.LeftPorts[index].Label.Text, (int)(this.NodeInfo.BodyInfo.Size.Width / 2));
          this.LeftPorts[index].Label.tooltipText = this.LeftPorts[index].Label.Text.Equals(trimedLabel) ? string.Empty : this.LeftPorts[index].Label.Text;
        }

        UpdatePropOfLeftLabelList();
        SyncActionPortLabels();
        SyncTriggerPortLabels();
      }
      else if (args.Property.Name.StartsWith(PROP_RIGHT_PORT_LABEL))
      {
        var label = args.Property.Name.Replace(PROP_RIGHT_PORT_LABEL, string.Empty);

        int index = Int32.Parse(label) - 1;

        if (this.RightPorts.Count > index)
        {
          this.RightPorts[index].Label.Text = args.NewValue.ToString();
          string trimedLabel = TrimPortLabel(this.RightPorts[index].Label.Text, (int)(this.NodeInfo.BodyInfo.Size.Width / 2));
          this.RightPorts[index].Label.tooltipText = this.RightPorts[index].Label.Text.Equals(trimedLabel) ? string.Empty : this.RightPorts[index].Label.Text;
        }

        UpdatePropOfRightLabelList();
      }

      base.OnPropertyValueChanged(sender, args);

      if (args.Property.Name.Equals(GPRC.PROP_BGM_MUTE))
      {
        if (this.NodeViewModel != null)
        {
          this.NodeViewModel.NotifyPropertyChanged("IconBgmMute");
        }
      }
      else if (args.Property.Name.Equals(GPRC.PROP_INPUT_MUTE))
      {
        if (this.NodeViewModel != null)
        {
          this.NodeViewModel.NotifyPropertyChanged("IconInputMute");
        }
      }
      else if (args.Property.Name.Equals(GPRC.PROP_OUTPUT_MUTE))
      {
        if (this.NodeViewModel != null)
        {
          this.NodeViewModel.NotifyPropertyChanged("IconOutputMute");
        }

        if (args.RefreshPortShape)
        {
          this.UpdatePortShape();
        }
      }
      else if (args.Property.Name.Equals(GPRC.PROP_ROOM_NAME))
      {
        InvalidateViews();
      }
      else if (args.Property.Name.Equals(GPRC.PROP_ROOM_COUNT))
      {
        // The group's maxRoomCount becomes the larger of the new count and the highest existing
        // maximum, on every room. For example, a new count of 4 with maxima 3 and 6 gives 6
        // everywhere.
        var gprcInSameRcGroup = GetGprcsInSameRcGroup(this, true);
        if (gprcInSameRcGroup.Count > 0)
        {
          int maxCount = gprcInSameRcGroup.Max(gprc => (int)gprc.GetPropertyValue(GPRC.PROP_MAX_ROOM_COUNT));
          var target = Math.Max((int)args.NewValue, maxCount);
          foreach (GPRC gprc in gprcInSameRcGroup)
          {
            gprc.GetProperty(GPRC.PROP_MAX_ROOM_COUNT).SetValue(target);
          }
        }
      }
      else if (args.Property.Name.Equals(GPRC.PROP_ROOM_COMBINE))
      {
        // An open combine window re-reads its combine colors only when a layout exists and no wall
        // or room mouse press is in progress.
        if ( (!GetProperty(PROP_ROOM_LAYOUT_STATE).GetValue().ToString().Equals(string.Empty)) && (this.GprcCombineWindow != null) && (!GprcCombineWindow.IsWallMouseDown) && (!GprcCombineWindow.IsRoomMouseDown))
        {
          GprcCombineWindow.InitializeCombineColor();
        }

        // Set the updated combine prop for all gprc nodes in the same group
        var gprcList = GetGprcsInSameRcGroup(this, false);
        // The new value is copied to the other rooms of the group.
        foreach (var gprc in gprcList)
          gprc.GetProperty(PROP_ROOM_COMBINE).SetValue(args.NewValue);

        // When no room owns the windows, or this room owns them but has no combine window, colors
        // are assigned here. Each combined group of two or more rooms gets the next AdjacentColors
        // brush and its 1-based combine group number.
        GPRC targetGprc = GetOwnerOfRcLayoutPanel(this);
        if (targetGprc == null || (targetGprc != null && this == targetGprc && targetGprc.GprcCombineWindow == null))
        {
          // set the ProtpRmCmbColor for all the gprcs
          int colorSwap = 0;
          var combineList = GetListOfCombinedRoomsInRoomNumber(args.NewValue.ToString()).Where(array => array.Length > 1).ToList();
          foreach (var list in combineList)
          {
            foreach (var room in list)
            {
              GPRC tarGprc = GetGprcByRoomNumber(room);
              if (tarGprc != null)
              {
                var brush = AdjacentColors[colorSwap];
                tarGprc.GetProperty(PROP_ROOM_PANEL_COLOR).SetValue(brush);
                tarGprc.GetProperty(PROP_COMBINE_GROUP_NUMBER).SetValue(GetCombineGroupIndex(brush.ToString()));
              }
            }
            colorSwap++;
          }
        }

        // Differentiate keeps only walls present in both the old and new values whose combined
        // state changed.
        var targetRoomInfoTuple = Differentiate(args.OldValue.ToString(), args.NewValue.ToString());

        // clear PROP_COMBINE_LINE_PATH of video for not combine room
        // this is the combine line path of room
        var combinedRooms = GetCombineRoomNumbers(args.NewValue.ToString());
        // For each wall that became split, a room no longer in any combined wall loses its line
        // path, and both rooms' panel colors are recomputed.
        foreach (var room in targetRoomInfoTuple)
        {
          if (!room.Item3)
          {
            if (!combinedRooms.Contains(room.Item1))
            {
              GPRC tarGprc = GetGprcByRoomNumber(room.Item1);
              if (tarGprc != null)
                tarGprc.GetProperty(PROP_COMBINE_LINE_PATH).SetValue(string.Empty);
            }
            if (!combinedRooms.Contains(room.Item2))
            {
              GPRC tarGprc = GetGprcByRoomNumber(room.Item2);
              if (tarGprc != null)
                tarGprc.GetProperty(PROP_COMBINE_LINE_PATH).SetValue(string.Empty);
            }
            SetCombineStrokeToPanelColor(room.Item1, combinedRooms);
            SetCombineStrokeToPanelColor(room.Item2, combinedRooms);
          }
        }
      }
      else if (args.Property.Name.Equals(GPRC.PROP_COMBINE_GROUP_NUMBER))
      {
        if (this.NodeViewModel != null)
        {
          this.NodeViewModel.NotifyPropertyChanged("CombineGroupVisibility");
        }
      }
      else if (args.Property.Name.Equals(PROP_BGM_COUNT))
      {
        // BGM Count changed : Bgm source is None(Exceeded Maximum value) 
        var gprcList = GetGprcsInSameRcGroup(this, false);
        // Other rooms whose BGM source number now exceeds the count fall back to None; for
        // example, a count of 2 turns "BGM 3" into None. None and unparsable sources stay as they
        // are.
        foreach (var gprc in gprcList)
        {
          Properties.CreatorProperty bgmSrcProp = gprc.GetProperty(PROP_BGM_SRC);
          string value = bgmSrcProp.GetValue() as string;
          if (!value.Equals(GPRC.LBL_BGM_NONE))
          {
            value = value.Replace("BGM ", "");
            if (Int32.TryParse(value, out int result))
            {
              if (Convert.ToInt32(args.NewValue) < result)
              {
                gprc.GetProperty(PROP_BGM_SRC).SetValue(GPRC.LBL_BGM_NONE);
              }
            }
          }
        }
      }
    }

    //Find out the Combine color index on RoomCombine property.
    public int GetCombineGroupIndex(string targetColor)
    {
      // Compares targetColor with each brush's ToString text and returns the 1-based position of
      // the first match, or 0 when none matches.
      for (var i = 0; i < AdjacentColors.Count; i++)
      {
        if (AdjacentColors[i].ToString().Equals(targetColor.ToString()))
        {
          return i + 1;
        }
      }
      return 0;
    }

    #region "Trim port and lebel"

    /// <summary>
    /// Rewrites each port's label text itself so it fits half the body width.
    /// </summary>
    public void TrimPortLabels()
    {
      foreach (NodePort leftPort in this.LeftPorts)
        leftPort.Label.Text = TrimPortLabel(leftPort.Label.Text, (int)(this.NodeInfo.BodyInfo.Size.Width / 2));

      foreach (NodePort rightPort in this.RightPorts)
        rightPort.Label.Text = TrimPortLabel(rightPort.Label.Text, (int)(this.NodeInfo.BodyInfo.Size.Width / 2));
    }

    /// <summary>
    /// Drops one trailing character at a time until a temporary label's measured width is below
    /// maxWidthPixels, so the result is the longest prefix that fits.
    /// </summary>
    public string TrimPortLabel(string label, int maxWidthPixels)
    {
      NodePortLabel l = new NodePortLabel();
      l.Text = label;
      while (l.Width >= maxWidthPixels)
      {
        label = label.Substring(0, label.Length - 1);
        l.Text = label;
      }

      return label;
    }

    #endregion

    #region "SetCombine Color Routine"

    /// <summary>
    /// Recomputes one room's panel color. A room still in a combined wall keeps its current panel
    /// color, or gets the default when that is empty. A room that is not combined takes the stroke
    /// of its stored line path, or the default when it has no path; a path that fails to
    /// deserialize leaves the color unchanged.
    /// </summary>
    private void SetCombineStrokeToPanelColor(int roomNumber, IEnumerable<int> combineNumbers)
    {
      GPRC gprcNode = GetGprcByRoomNumber(roomNumber);
      var linePath = gprcNode.GetPropertyValue(GPRC.PROP_COMBINE_LINE_PATH).ToString();
      var panelColor = gprcNode.GetPropertyValue(GPRC.PROP_ROOM_PANEL_COLOR).ToString();

      if (combineNumbers.Contains(roomNumber))
      {
        if (!string.IsNullOrEmpty(panelColor))
        {
          SetRoomPanelColor(new List<int> { roomNumber }, panelColor);
          return;
        }
        else
        {
          SetRoomPanelColor(new List<int> { roomNumber }, GPRC.COMBINE_LINE_DEFAULT_COLOR);
          return;
        }
      }
      else
      {
        if (!string.IsNullOrEmpty(linePath))
        {
          Path targetPath = DeserializeRoomState(linePath) as Path;
          if (targetPath != null)
          {
            SetRoomPanelColor(new List<int> { roomNumber }, targetPath.Stroke.ToString());
            return;
          }
        }
        else
        {
          SetRoomPanelColor(new List<int> { roomNumber }, GPRC.COMBINE_LINE_DEFAULT_COLOR);
        }
      }
    }

    #endregion "End of SetCombine Color Routine"

    #region "SerializeRoomState func 2"

    public override NodeWindow NodeGui
    {
      get { return base.NodeGui; }
      set { base.NodeGui = value; }
    }
    /// <summary>
    /// One owning room of the group holds the layout editor and combine windows (see
    /// GetOwnerOfRcLayoutPanel).
    /// </summary>
    public GprcLayoutControlPanel GprcLayoutWindow { get; set; }
    public GprcCombineControlPanel GprcCombineWindow { get; set; }

    /// <summary>
    /// Builds one control panel for the whole group: a view model per room in ascending room
    /// number, each assigned to its room. The panel is set as NodeGui on the other rooms, and Open
    /// assigns it to this room.
    /// </summary>
    protected override NodeWindow CreateNodeWindow()
    {
      if (this.NodeGui != null)
        return this.NodeGui;

      List<GPRC> gprcNodeList = new List<GPRC> { this };

      // The list is rebuilt on each call so it matches the group's current rooms.
      NodeViewModels.Clear();
      gprcNodeList.AddRange(GetGprcsInSameRcGroup(this, false));
      gprcNodeList.Sort((a, b) => (int)a.GetProperty(GPRC.PROP_ROOM_NUMBER).GetValue() - (int)b.GetProperty(GPRC.PROP_ROOM_NUMBER).GetValue());

      foreach (var gprc in gprcNodeList)
      {
        var vm = new SPModules.ViewModels.GPRC.GprcViewModel(gprc);
        NodeViewModels.Add(vm);
        gprc.NodeViewModel = vm;
      }

      var nodeGui = new GPRCControlPanel(NodeViewModels, this.NodeViewModel);
      nodeGui.Closed += new EventHandler(nodeGui_Closed);

      var wind = new WindowInteropHelper(nodeGui);
      wind.Owner = IDEForm.Instance.Handle;
      ElementHost.EnableModelessKeyboardInterop(nodeGui);

      foreach (var gprc in GetGprcsInSameRcGroup(this, false))
        gprc.NodeGui = nodeGui;

      return nodeGui;
    }

    public override void Open()
    {
      if (!CanOpen())
        return;

      NodeGui = CreateNodeWindow();

      if (this.NodeGui != null)
      {
        var ctrlPanel = this.NodeGui as GPRCControlPanel;
        if (ctrlPanel != null)
        {
          // IsShowing is true only while the window is being shown and activated.
          ctrlPanel.IsShowing = true;

          ctrlPanel.Show();
          ctrlPanel.Activate();
          ctrlPanel.IsShowing = false;
        }

        if (ctrlPanel.WindowState == System.Windows.WindowState.Minimized)
        {
          ctrlPanel.WindowState = System.Windows.WindowState.Normal;
        }
      }

      // Level monitoring is added for every room shown in the panel, by numeric node ID.
      foreach (var vm in NodeViewModels)
        vm.Node.NetworkNode.AddLevelMonitorModule(Int32.Parse(vm.Node.NodeID));
    }

    /// <summary>
    /// Closing one room closes the windows of the whole group, stops level monitoring for every
    /// room in NodeViewModels and clears each room's NodeGui.
    /// </summary>
    public override void Close()
    {
      CloseAllChildWindow();
      base.Close();

      foreach (var vm in NodeViewModels)
        vm.Node.NetworkNode.RemoveLevelMonitorModule(Int32.Parse(vm.Node.NodeID));

      var gprcList = GetGprcsInSameRcGroup(this, true);
      foreach (GPRC gprc in gprcList)
      {
        if (gprc.NodeGui != null)
        {
          gprc.NodeGui.Close();
        }
        gprc.NodeGui = null;

      }
    }

    public string GetLabelString()
    {
      // RC Group Label String
      int newRcGroupIndex = (int)GetProperty(PROP_RC_GROUP_NUMBER).GetValue();
      // For example, group 2 labelled Hall gives "RCGroup 2: Hall". The node must belong to a
      // group.
      return $"RCGroup {newRcGroupIndex}: {GetBelongingRcGroup().LabelString}";
    }

    /// <summary>
    /// Creates the layout editor on first use, loading its canvas from roomLayoutState when that is
    /// set. On every call it refreshes the room data and rebuilds the canvas handed to the combine
    /// window. It also stores the layout property, creates a combine value if none exists, and
    /// creates or refreshes the combine window with that canvas.
    /// </summary>
    public void InitializeRCWindows()
    {
      var layoutWindow = this.GprcLayoutWindow;
      if (layoutWindow == null)
      {
        var layoutViewModel = new SPModules.ViewModels.GPRC.GprcLayoutControlPanelViewModel(this);
        this.GprcLayoutWindow = layoutWindow = new SPModules.Views.GPRC.GprcLayoutControlPanel(layoutViewModel);
        var wind = new WindowInteropHelper(layoutWindow);
        wind.Owner = IDEForm.Instance.Handle;
        ElementHost.EnableModelessKeyboardInterop(layoutWindow);

        string stateProp = GetProperty(PROP_ROOM_LAYOUT_STATE).GetValue().ToString();
        if (!stateProp.Equals(string.Empty))
        {
          layoutWindow.MainCanvas = DeserializeRoomState(stateProp) as Canvas;
        }

        layoutWindow.SetOnMouseDownEvent(layoutWindow.MainCanvas);
        layoutWindow.baseCanvas.Children.Clear();
        layoutWindow.baseCanvas.Children.Add(layoutWindow.MainCanvas);
      }

      layoutWindow.RoomNumberPropertyToDictionary();
      layoutWindow.CheckExistenceOfRoom();
      layoutWindow.SendCanvas.Children.Clear();
      layoutWindow.CreateCanvasForNextWindow();

      // Set ProtpRmLt 
      layoutWindow.SetLayoutProperty();

      // Set ProtpRmCmb
      if (GetPropertyValue(PROP_ROOM_COMBINE).Equals(string.Empty))
        layoutWindow.CreateCombinePropValue();

      // Create Window2
      var combineWindow = GprcCombineWindow;
      if (combineWindow == null)
      {
        var viewmodel = new SPModules.ViewModels.GPRC.GprcCombineControlPanellViewModel(this);
        viewmodel.CombineCanvas = layoutWindow.SendCanvas;
        this.GprcCombineWindow = combineWindow = new SPModules.Views.GPRC.GprcCombineControlPanel(viewmodel);
        var wind = new WindowInteropHelper(combineWindow);
        wind.Owner = IDEForm.Instance.Handle;
        ElementHost.EnableModelessKeyboardInterop(combineWindow);
      }
      else
      {
        combineWindow.Refresh(layoutWindow.SendCanvas);
      }
    }
    #endregion "End of ProtpRmLt routine"

    #region "ProtpRmCmb routine"

    /// <summary>
    /// Converts a wall-pair value to room-list form; for example, combined walls (1,2) and (2,3)
    /// give [1,2,3].
    /// </summary>
    public string GetCombineRoomBrackets(string roomCombineProp)
    {
      return GetCombineRoomBrackets(GetCombineRoomLists(roomCombineProp));
    }

    /// <summary>
    /// Writes each list as [a,b,...] in list order, so [[1,2,3],[5]] gives [1,2,3][5].
    /// </summary>
    public static string GetCombineRoomBrackets(List<List<int>> combineRoomLists)
    {
      string value = string.Empty;
      foreach (var combineRoom in combineRoomLists)
      {
        var temp = combineRoom.ConvertAll(x => x.ToString());
        value += ("[" + string.Join(",", temp) + "]");
      }
      return value;
    }

    /// <summary>
    /// Groups the rooms joined by combined walls. For each combined wall, all rooms reachable from
    /// either end join an existing group that shares a room, or form a new group. Rooms touched
    /// only by split walls are left out; for example, combined walls (1,2) and (2,3) give
    /// [[1,2,3]].
    /// </summary>
    public static List<List<int>> GetCombineRoomLists(string roomCombineProp)
    {
      List<List<int>> object_list = new List<List<int>>();

      var combined_list = GetListOfCombinedWalls(roomCombineProp);
      foreach (var combinedRoom in combined_list)
      {
        List<int> current_object = new List<int>();
        bool is_added = false;

        List<int> list_a = new List<int>();
        // The rooms reachable from each end through combined walls, as found by
        // GetCombineRoomNumbers.
        list_a = GetCombineRoomNumbers(combinedRoom.Item1, combined_list, list_a);

        List<int> list_b = new List<int>();
        list_b = GetCombineRoomNumbers(combinedRoom.Item2, combined_list, list_b);

        // Looks for an existing group that shares a room with either end, so the rooms are added
        // to it instead of forming a new group.
        foreach (var roomNumberList in object_list)
        {
          if (list_a.Any(val => roomNumberList.Contains(val)))
          {
            current_object = roomNumberList;
            is_added = true;
          }

          if (!is_added)
          {
            foreach (var val in list_b)
            {
              if (roomNumberList.Contains(val))
              {
                current_object = roomNumberList;
                is_added = true;
              }
            }
          }
        }

        foreach (var val in list_a)
        {
          if (!current_object.Contains(val))
            current_object.Add(val);
        }

        foreach (var val in list_b)
        {
          if (!current_object.Contains(val))
            current_object.Add(val);
        }

        if (!is_added)
        {
          object_list.Add(current_object);
        }
      }
      return object_list;
    }

    /// <summary>
    /// Applies one wall change from the combine window; newValue holds the two room numbers, the
    /// new combined state and the line paths for each side. The wall is matched in either order and
    /// the whole string is rewritten in [a+b] / [a|b] form on every room. Line paths and panel
    /// colors are then updated for the affected rooms.
    /// </summary>
    public void UpdateCombineProperties(Tuple<int, int, bool, Path, Path> newValue)
    {
      var combineProp = GetProperty(PROP_ROOM_COMBINE);

      // combined item updated from dialog
      var info = ParseCombineProp(combineProp.GetValue().ToString());
      string tempVal = string.Empty;
      for (int i = 0; i < info.Length; ++i)
      {
        if (((info[i].Item1 == newValue.Item1) && (info[i].Item2 == newValue.Item2)) ||
            ((info[i].Item1 == newValue.Item2) && (info[i].Item2 == newValue.Item1)))
        {
          info[i] = new Tuple<int, int, bool>(info[i].Item1, info[i].Item2, newValue.Item3);
        }

        // ParseCombinePropToString writes combined walls with + and split ones with |, so
        // (1,2,true) gives [1+2].
        tempVal += ParseCombinePropToString(info[i]);
      }

      var gprcList = GetGprcsInSameRcGroup(this, true);

      // The property panels of all rooms are locked while the value changes and unlocked at the
      // end.
      foreach (GPRC target in gprcList)
        IDEForm.Instance.PropertyPanel.SetPanelLock(target, true);

      foreach (GPRC target in gprcList)
      {
        combineProp = target.GetProperty(PROP_ROOM_COMBINE);
        combineProp.SetValue(tempVal);
      }

      // A combined wall stores its path on every room joined to the first room; a split wall
      // stores each side's path on the rooms joined to that side.
      if (newValue.Item3) // Combine
      {
        SetCombineLinePathProperty(newValue.Item1, newValue.Item4, combineProp.GetValue().ToString());
      }
      else
      {
        SetCombineLinePathProperty(newValue.Item1, newValue.Item4, combineProp.GetValue().ToString());
        SetCombineLinePathProperty(newValue.Item2, newValue.Item5, combineProp.GetValue().ToString());
      }

      // re set ProtpRmCmbColor all the gprc
      List<int> roomNumberList = new List<int>(); ;
      if (newValue.Item3) // Combine
      {
        // On combine, every room joined to the first room takes the stroke color of its path.
        GetCombineRoomNumbers(newValue.Item1, GetListOfCombinedWalls(GetProperty(PROP_ROOM_COMBINE).GetValue().ToString()), roomNumberList);
        SetRoomPanelColor(roomNumberList, newValue.Item4.Stroke.ToString());
      }
      else
      {
        // On a split without paths, both rooms and everything still joined to the first room go
        // back to the default color.
        if ((newValue.Item4 == null) && (newValue.Item5 == null))
        {
          roomNumberList.Add(newValue.Item1);
          roomNumberList.Add(newValue.Item2);
          GetCombineRoomNumbers(newValue.Item1, GetListOfCombinedWalls(GetProperty(PROP_ROOM_COMBINE).GetValue().ToString()), roomNumberList);
          SetRoomPanelColor(roomNumberList, GPRC.COMBINE_LINE_DEFAULT_COLOR);
        }
        else if ((newValue.Item4 != null) && (newValue.Item5 == null))
        {
          // With only the first path, whichever side is still joined to other rooms takes that
          // path's color, and the opposite room is reset to the default.
          var combineRoom = GetListOfCombinedWalls(GetProperty(PROP_ROOM_COMBINE).GetValue().ToString());
          GetCombineRoomNumbers(newValue.Item1, combineRoom, roomNumberList);
          if (roomNumberList.Count > 0)
          {
            SetRoomPanelColor(roomNumberList, newValue.Item4.Stroke.ToString());
            roomNumberList.Clear();

            roomNumberList.Add(newValue.Item2);
            SetRoomPanelColor(roomNumberList, GPRC.COMBINE_LINE_DEFAULT_COLOR);
          }

          roomNumberList.Clear();
          GetCombineRoomNumbers(newValue.Item2, combineRoom, roomNumberList);
          if (roomNumberList.Count > 0)
          {
            SetRoomPanelColor(roomNumberList, newValue.Item4.Stroke.ToString());
            roomNumberList.Clear();

            roomNumberList.Add(newValue.Item1);
            SetRoomPanelColor(roomNumberList, GPRC.COMBINE_LINE_DEFAULT_COLOR);
          }
        }
        else if ((newValue.Item4 != null) && (newValue.Item5 != null))
        {
          // With both paths, each side's joined rooms take that side's stroke.
          GetCombineRoomNumbers(newValue.Item1, GetListOfCombinedWalls(GetProperty(PROP_ROOM_COMBINE).GetValue().ToString()), roomNumberList);
          SetRoomPanelColor(roomNumberList, newValue.Item4.Stroke.ToString());

          roomNumberList.Clear();
          GetCombineRoomNumbers(newValue.Item2, GetListOfCombinedWalls(GetProperty(PROP_ROOM_COMBINE).GetValue().ToString()), roomNumberList);
          SetRoomPanelColor(roomNumberList, newValue.Item5.Stroke.ToString());
        }
      }

      foreach (GPRC target in gprcList)
        IDEForm.Instance.PropertyPanel.SetPanelLock(target, false);
    }

    /// <summary>
    /// Sets the panel color text and the matching combine group number on each listed room of this
    /// group; numbers with no room are skipped.
    /// </summary>
    private void SetRoomPanelColor(List<int> numbers, string brush)
    {
      foreach (var number in numbers)
      {
        // a gprc can have the old and new color deremined by room combination
        GPRC gprc = GetGprcByRoomNumber(number);
        if (gprc != null)
        {
          gprc.GetProperty(GPRC.PROP_ROOM_PANEL_COLOR).SetValue(brush);
          gprc.GetProperty(GPRC.PROP_COMBINE_GROUP_NUMBER).SetValue(GetCombineGroupIndex(brush));
        }
      }
    }

    /// <summary>
    /// Resets every room of the group to the default color, and so to combine group 0.
    /// </summary>
    public void ClearRoomPanelColor()
    {
      List<int> roomNumberList = GetGprcsInSameRcGroup(this, true).Select(gprc => (int)gprc.GetPropertyValue(GPRC.PROP_ROOM_NUMBER)).ToList();
      SetRoomPanelColor(roomNumberList, GPRC.COMBINE_LINE_DEFAULT_COLOR);
    }

    /// <summary>
    /// Serializes the path once and stores it on every room joined to targetRoomNumber through
    /// combined walls. A room with no combined wall gets nothing stored.
    /// </summary>
    private void SetCombineLinePathProperty(int targetRoomNumber, Path combineLinePath, string roomCombineProp)
    {
      string stateProp = SerializeRoomState(combineLinePath);
      List<int> numbers = new List<int>();
      GetCombineRoomNumbers(targetRoomNumber, GetListOfCombinedWalls(roomCombineProp), numbers);
      foreach (var number in numbers)
      {
        GPRC gprc = GetGprcByRoomNumber(number);
        if (gprc != null)
        {
          gprc.GetProperty(PROP_COMBINE_LINE_PATH).SetValue(stateProp);
        }
      }
    }

    /// <summary>
    /// Empties the combine value on every room of the group.
    /// </summary>
    public void ClearRCPropOfBelongingToSameGrp()
    {
      var gprcList = GetGprcsInSameRcGroup(this, true);
      foreach (GPRC gprc in gprcList)
      {
        var prop = gprc.GetProperty(PROP_ROOM_COMBINE);
        if (prop != null)
          prop.SetValue(string.Empty);
      }
    }

    /// <summary>
    /// Writes a WPF object as XAML through XamlWriter in expression mode, then escapes the text
    /// with Regex.Escape, so DeserializeRoomState must unescape it. A failed save is logged, and
    /// whatever was written, possibly nothing, is returned escaped.
    /// </summary>
    public string SerializeRoomState(object obj)
    {
      var xmlSettings = new XmlWriterSettings
      {
        Indent = true,
        NewLineOnAttributes = false,
        ConformanceLevel = ConformanceLevel.Fragment
      };
      var sb = new StringBuilder();
      XmlWriter xw = null;
      try
      {
        xw = XmlWriter.Create(sb, xmlSettings);
        var sm = new XamlDesignerSerializationManager(xw);
        sm.XamlWriterMode = XamlWriterMode.Expression;
        XamlWriter.Save(obj, sm);
      }
      catch (Exception e)
      {
        ApplicationLog.Error(e);
      }
      finally
      {
        if (xw != null)
          xw.Close();
      }
      return Regex.Escape(sb.ToString());
    }

    /// <summary>
    /// Reverses SerializeRoomState: unescapes the text, loads the XML with no resolver so external
    /// references are not fetched, and builds the object with XamlReader. Empty input gives null,
    /// and load errors are logged and give null.
    /// </summary>
    public object DeserializeRoomState(string xmlText)
    {
      if (string.IsNullOrEmpty(xmlText))
      {
        return null;
      }

      var doc = new XmlDocument();
      doc.XmlResolver = null;
      try
      {
        doc.LoadXml(Regex.Unescape(xmlText));
      }
      catch (Exception e)
      {
        ApplicationLog.Error(e);
      }

      object ctrl = null;
      try
      {
        ctrl = XamlReader.Load(new XmlNodeReader(doc));
      }
      catch (Exception e)
      {
        ApplicationLog.Error(e);
      }
      return ctrl;
    }

    /// <summary>
    /// Parses each bracketed wall into (room, room, combined). A bracket that is not a wall pair,
    /// such as [1,2] or [3], gives a null entry.
    /// </summary>
    public static Tuple<int, int, bool>[] ParseCombineProp(string prop)
    {
      string[] list = Norvivex.Creator.General.Utility.GetStringEnclosedInBrackets(Norvivex.Creator.General.Utility.ShapeAllPartitioned(prop), new string[] { "[", "]" });
      Tuple<int, int, bool>[] info = new Tuple<int, int, bool>[list.Length];

      int index = 0;
      foreach (string s in list)
      {
        info[index] = ParseCombineInfo(s);
        index++;
      }

      return info;
    }

    public static string ParseCombinePropToString(Tuple<int, int, bool> t)
    {
      return string.Empty + "[" + t.Item1 + (t.Item3 ? "+" : "|") + t.Item2 + "]";
    }

    /// <summary>
    /// +, - and = mark a combined wall, while | and / mark a split one. Text with a comma, with no
    /// separator, or that does not split into exactly two parts gives null; for example, "2+5"
    /// gives (2, 5, true) and "3" gives null.
    /// </summary>
    private static Tuple<int, int, bool> ParseCombineInfo(string s)
    {
      if (s.Contains(","))
        return null;

      var split_token = ',';
      var is_combined = false;

      if (s.Contains("+"))
      {
        split_token = '+';
        is_combined = true;
      }
      else if (s.Contains("-"))
      {
        split_token = '-';
        is_combined = true;
      }
      else if (s.Contains("="))
      {
        split_token = '=';
        is_combined = true;
      }
      else if (s.Contains("|"))
      {
        split_token = '|';
        is_combined = false;
      }
      else if (s.Contains("/"))
      {
        split_token = '/';
        is_combined = false;
      }

      var split_list = s.Split(new char[] { split_token });
      if (split_list.Length != 2)
        return null;

      int room_number_l = int.Parse(split_list[0]);
      int room_number_r = int.Parse(split_list[1]);

      return new Tuple<int, int, bool>(room_number_l, room_number_r, is_combined);
    }

    /// <summary>
    /// Reads the room-list form, where each bracket becomes its comma-separated numbers: [1,2][3]
    /// gives [[1,2],[3]]. Any part that is not a number makes the whole result null.
    /// </summary>
    private static int[][] GetListOfCombineRoomsInRoomNumber_Obsolete(string roomCombineProp)
    {
      string[] elements = Norvivex.Creator.General.Utility.GetStringEnclosedInBrackets(Norvivex.Creator.General.Utility.ShapeAllPartitioned(roomCombineProp), new string[] { "[", "]" });
      int[][] returnArray = new int[elements.Length][];
      for (int i = 0; i < elements.Length; i++)
      {
        int[] info = ParseCombineInfo_Obsolete(elements[i]);
        if (info == null)
        {
          return null;
        }

        returnArray[i] = info;
      }
      return returnArray;
    }

    private static int[] ParseCombineInfo_Obsolete(string s)
    {
      string[] list = s.Split(new char[] { ',' });
      int[] room_number_list = new int[list.Length];

      for (int i = 0; i < list.Length; i++)
      {
        if (false == int.TryParse(list[i], out int a))
        {
          return null;
        }

        room_number_list[i] = a;
      }

      return room_number_list;
    }

    /// <summary>
    /// Returns the rooms that appear in any combined wall, in first-seen order; for example,
    /// [1+2][3|4][2+5] gives 1, 2, 5.
    /// </summary>
    public List<int> GetCombineRoomNumbers(string roomCombineProp)
    {
      Tuple<int, int>[] combinedValues = GetListOfCombinedWalls(roomCombineProp);

      List<int> finalizedScanList = new List<int>();
      if (combinedValues.Length != 0)
      {
        foreach (Tuple<int, int> room_combine_info in combinedValues)
        {
          if (false == finalizedScanList.Contains(room_combine_info.Item1))
          {
            finalizedScanList.Add(room_combine_info.Item1);
          }

          if (false == finalizedScanList.Contains(room_combine_info.Item2))
          {
            finalizedScanList.Add(room_combine_info.Item2);
          }
        }
      }

      return finalizedScanList;
    }

    /// <summary>
    /// Adds targetNo and every room reachable from it through combined walls to numbers, depth
    /// first. For example, target 3 with walls (1,2) and (2,3) adds 3, 2, 1, while a target in no
    /// wall adds nothing. numbers is both filled and returned.
    /// </summary>
    public static List<int> GetCombineRoomNumbers(int targetNo, Tuple<int, int>[] combinedValues, List<int> numbers)
    {
      List<int> result = numbers;
      foreach (var info in combinedValues)
      {
        if (targetNo == info.Item1)
        {
          if (!result.Contains(targetNo))
            result.Add(targetNo);
          if (!result.Contains(info.Item2))
            GetCombineRoomNumbers(info.Item2, combinedValues, result);
        }

        if (targetNo == info.Item2)
        {
          if (!result.Contains(targetNo))
            result.Add(targetNo);
          if (!result.Contains(info.Item1))
            GetCombineRoomNumbers(info.Item1, combinedValues, result);
        }
      }

      return result;
    }

    /// <summary>
    /// GetListOfCombinedWalls_Obsolete returns null, so a value that is not in wall-pair form, such
    /// as [1,2][3], gives null here.
    /// </summary>
    public static Tuple<int, int>[] GetListOfCombinedWalls(string roomCombineProp)
    {
      // Detect whether its the latest format.
      var combinedWalls = GetListOfCombinedWalls_Current(roomCombineProp);
      if (combinedWalls == null)
      {
        combinedWalls = GetListOfCombinedWalls_Obsolete(roomCombineProp);
      }

      return combinedWalls;
    }

    /// <summary>
    /// Returns only the combined walls and drops split ones. Any bracket that is not a wall pair
    /// makes the whole result null.
    /// </summary>
    public static Tuple<int, int>[] GetListOfCombinedWalls_Current(string roomCombineProp)
    {
      List<Tuple<int, int>> combinedRooms = new List<Tuple<int, int>>();
      string[] result = Norvivex.Creator.General.Utility.GetStringEnclosedInBrackets(Norvivex.Creator.General.Utility.ShapeAllPartitioned(roomCombineProp), new string[] { "[", "]" });
      foreach (var element in result)
      {
        var combineInfo = ParseCombineInfo(element);
        if (combineInfo == null)
        {
          return null;
        }

        if (combineInfo.Item3)
        {
          combinedRooms.Add(new Tuple<int, int>(combineInfo.Item1, combineInfo.Item2));
        }
      }
      return ToArray(combinedRooms);
    }

    private static T[] ToArray<T>(List<T> lst)
    {
      T[] Ts = new T[lst.Count];
      int index = 0;
      foreach (var val in lst)
      {
        Ts[index] = val;
        ++index;
      }
      return Ts;
    }


    public static Tuple<int, int>[] GetListOfCombinedWalls_Obsolete(string roomCombineProp)
    {
      return null;
    }

    /// <summary>
    /// Returns a list of lists containing all the rooms that are combined by walls
    /// </summary>
    public static int[][] GetListOfCombinedRoomsInRoomNumber(string roomCombineProp)
    {
      // Detect whether it is the latest format.
      int[][] returnArray = GetListOfCombineRoomsInRoomNumber_Current(roomCombineProp);
      // Wall-pair values are grouped by CombineInfo; when that parse fails, the room-list reader
      // is tried.
      if (returnArray == null)
      {
        returnArray = GetListOfCombineRoomsInRoomNumber_Obsolete(roomCombineProp);
      }

      return returnArray;
    }

    //EUPC162-116.2.Logic to read "CombineRoomsList" from "EncodedString".

    /// <summary>
    /// Returns a list of lists containing all the rooms that are combined by walls
    /// </summary>
    private static int[][] GetListOfCombineRoomsInRoomNumber_Current(string roomCombineProp)
    {
      // For example, [1+2][3|4][2+5] gives [[1,2,5],[3],[4]]. Rooms of split walls become
      // single-room groups, and rooms that appear in no wall are absent.
      CombineInfo combine = new CombineInfo();

      string[] elements = Norvivex.Creator.General.Utility.GetStringEnclosedInBrackets(Norvivex.Creator.General.Utility.ShapeAllPartitioned(roomCombineProp), new string[] { "[", "]" });

      foreach (var element in elements)
      {
        var info = ParseCombineInfo(element);
        if (info == null)
        {
          return null;
        }

        int room_number_l = info.Item1;
        int room_number_r = info.Item2;

        // Each pair is stored with the smaller room first.
        if (room_number_l > room_number_r)
        {
          Swap(ref room_number_l, ref room_number_r);
        }


        combine.Add(room_number_l, room_number_r, info.Item3 );
      }

      return combine.GetResult();
    }

    private static void Swap<T>(ref T lhs, ref T rhs)
    {
      T temp;
      temp = lhs;
      lhs = rhs;
      rhs = temp;
    }

    /// <summary>
    /// Partitions room numbers into groups joined by combined walls, keeping the groups in creation
    /// order.
    /// </summary>
    private class CombineInfo
    {
      List<List<int>> info = null;
      public CombineInfo()
      {
        info = new List<List<int>>();
      }

      /// <summary>
      /// A combined wall joins the two rooms' groups: it adds the missing room to the other room's
      /// group, merges two different groups into the first and drops the second, or starts a new
      /// group with both. A split wall only makes sure each room has some group.
      /// </summary>
      public void Add(int room_a, int room_b, bool combined)
      {
        var grp_a = FindGroup(room_a);
        var grp_b = FindGroup(room_b);

        if (combined)
        {
          if (grp_a != null)
          { // a is in group
            if (grp_b != null)
            { // b is in group
              if (grp_a != grp_b)
              {
                Merge(grp_a, grp_b);
                Remove(grp_b);
              }
            }
            else
            { // only b`s not in group
              grp_a.Add(room_b);
              return;
            }
          }
          else
          {
            if (grp_b != null)
            {// only a`s not in group
              grp_b.Add(room_a);
              return;
            }
            else
            { // both a and b are not in group
              grp_a = NewGroup(room_a);
              grp_a.Add(room_b);
            }
          }
        }
        else
        {
          if (grp_a == null)
          {
            NewGroup(room_a);
          }

          if (grp_b == null)
          {
            NewGroup(room_b);
          }
        }
      }

      /// <summary>
      /// Copies the groups into arrays in their current order.
      /// </summary>
      public int[][] GetResult()
      {
        List<int>[] list = ToArray(info);
        int[][] ret = new int[list.Length][];
        int seq = 0;
        foreach (List<int> val in list)
        {
          ret[seq] = GPRC.ToArray(val);
          ++seq;
        }
        return ret;
      }

      private List<int> NewGroup(int room)
      {
        var tmp = new List<int>() { room };
        info.Add(tmp);
        return tmp;
      }

      private List<int> FindGroup(int room)
      {
        return info.FirstOrDefault( mem => mem.Contains(room) );
      }

      private static void Merge(List<int> grp_a, List<int> grp_b)
      {
        foreach(var val in grp_b)
        {
          if (!grp_a.Contains(val))
          {
            grp_a.Add(val);
          }
        }
      }

      private void Remove(List<int> grp)
      {
        info.Remove(grp);
      }
    }

    /// <summary>
    /// Returns the walls present in both values whose combined state changed, with the new state;
    /// walls that were added or removed are skipped. For example, old [1|2][2+3] and new [1+2][2+3]
    /// give (1, 2, true).
    /// </summary>
    public static Tuple<int, int, bool>[] Differentiate(string old_prop, string new_prop)
    {
      Tuple<int, int, bool>[] v = GPRC.ParseCombineProp(old_prop);
      Sort(v);
      Tuple<int, int, bool>[] n = GPRC.ParseCombineProp(new_prop);
      Sort(n);

      List<Tuple<int, int, bool>> ret = new List<Tuple<int, int, bool>>();

      int v_idx = 0, n_idx = 0;
      // Both arrays are sorted by Dif, so this is a merge walk: equal pairs advance both sides,
      // otherwise the side holding the smaller pair advances.
      for (; (v_idx<v.Length) && (n_idx<n.Length) ; )
      {
        int dif_val = Dif(v[v_idx], n[n_idx]);
        if (0 == dif_val)
        {
          // modified
          if (v[v_idx].Item3 != n[n_idx].Item3)
          {
            ret.Add(n[n_idx]);
          }

          ++v_idx;
          ++n_idx;
        }
        else
        {
          if (dif_val < 0)
          {
            // removed
            ++v_idx;
          }
          else
          {
            // added
            ++n_idx;
          }
        }
      }
      return ret.ToArray();
    }

    private static void Sort(Tuple<int, int, bool>[] lst)
    {
      System.Array.Sort(lst, Dif);
    }

    /// <summary>
    /// Orders walls by first room, then by second room; the sign of the difference gives the order.
    /// </summary>
    private static int Dif(Tuple<int, int, bool> lhs, Tuple<int, int, bool> rhs)
    {
      int dif_l = lhs.Item1 - rhs.Item1;
      int dif_r = lhs.Item2 - rhs.Item2;

      if (0 == dif_l)
        return dif_r;

      return dif_l;
    }
    #endregion

    /// <summary>Made once: CreatePropertyList makes the graphics of a new block before its ports are read.</summary>
    protected override void InitializeGraphics()
    {
      if (Body == null)
        base.InitializeGraphics();
    }

    protected override void CreatePropertyList()
    {
      base.CreatePropertyList();
      // The port label properties follow the ports, so a new block makes them here.
      InitializeGraphics();
      UpdatePortLabelProperty();
    }

    /// <summary>
    /// Rebuilds the property list so the port label properties match the ports. It copies the first
    /// 31 entries, then leftPortLabel1 plus one clone per further left port, then rightPortLabel1
    /// plus one clone per further right port. The input count, BGM count and wizard room count
    /// entries must be present.
    /// </summary>
    protected override CreatorPropertyCollection MakeProperties(Norvivex.Creator.Config.CreatorPropertyInfo[] nodePropertyInfoList)
    {
      var propList = new List<CreatorPropertyInfo>(nodePropertyInfoList);
      var temp = new List<CreatorPropertyInfo>();

      CreatorPropertyInfo prop;
      CreatorPropertyInfo prop_in = propList.Find(prptyInfo => prptyInfo.Name.Equals(GPRC.PROP_INPUT_COUNT));
      CreatorPropertyInfo prop_bgm= propList.Find(prptyInfo => prptyInfo.Name.Equals(GPRC.PROP_BGM_COUNT));
      CreatorPropertyInfo prop_room = propList.Find(prptyInfo => prptyInfo.Name.Equals(GPRC.PROP_WIZARD_ROOM_COUNT));

      int in_count_temp = (int)(prop_in.Value);
      int bgm_count_temp = (int)(prop_bgm.Value);
      int room_count_temp = (int)prop_room.Value;

      // ~xxx_labelList 전까지의 Port Count 전까지의 props 복사
      for (int i = 0; i < 31; i++)
      {
        temp.Add(nodePropertyInfoList[i]);
      }

      prop = propList.Find(prptyInfo => prptyInfo.Name.Equals(GPRC.PROP_LEFT_PORT_LABEL + "1"));
      temp.Add(prop);
      var strLabels = this.NodeInfo.NodePropertyInfoList.Find(creatorPropertyInfoItem=> creatorPropertyInfoItem.Name.Equals(GPRC.PROP_LEFT_LABEL_LIST)).Value.ToString().Split(',');
      // The left count is the template's left label list plus one RC port per other room. For
      // example, labels Input 1, Input 2, BGM 1 with room count 4 give clones 2 to 6: six
      // properties for 3 plain ports and 3 RC ports.
      for (int i = 0; i < (strLabels.Length - 1) + (room_count_temp - 1); i++)
      {
        var strPortLabel = (2 + i).ToString();
        var newProp = prop.Clone("1", strPortLabel);
        temp.Add(newProp);
      }

      prop = propList.Find(prptyInfo => prptyInfo.Name.Equals(GPRC.PROP_RIGHT_PORT_LABEL + "1"));
      temp.Add(prop);
      // Right port label properties follow the template's right label list, so two labels give
      // rightPortLabel1 and 2.
      strLabels = this.NodeInfo.NodePropertyInfoList.Find(creatorPropertyInfoItem => creatorPropertyInfoItem.Name.Equals(GPRC.PROP_RIGHT_LABEL_LIST)).Value.ToString().Split(',');
      for (int i = 0; i < (strLabels.Length - 1); i++)
      {
        var strPortLabel = (2 + i).ToString();
        var newProp = prop.Clone("1", strPortLabel);
        temp.Add(newProp);
      }

      return base.MakeProperties(temp.ToArray());
    }

    #region Port Index & Label

    /// <summary>
    /// Get index from Left Ports by Left port type
    /// </summary>
    public int FindFirstIndexByTypeFromLeftPorts(GprcPortType type)
    {
      // Gives the first left index of a port kind from the count properties: MainIn 0, BgmIn the
      // input count, RcIn the input plus BGM count. For example, 2 inputs and 1 BGM give 2 and 3;
      // other kinds give 0.
      int index = 0;

      if (type == GprcPortType.MainIn)
        return index;

      index += (int)this.GetProperty(GPRC.PROP_INPUT_COUNT).GetValue();
      if (type == GprcPortType.BgmIn)
        return index;

      index += (int)this.GetProperty(GPRC.PROP_BGM_COUNT).GetValue();
      if (type == GprcPortType.RcIn)
        return index;

      return 0;
    }

    /// <summary>
    /// Get index from Right Ports by Right port type
    /// </summary>
    public int FindFirstIndexByTypeFromRightPorts(GprcPortType type)
    {
      // MainOut gives 0 and RcOut 1; other kinds give 0.
      int idx = 0;

      if (type == GprcPortType.MainOut)
        return idx;

      idx++;
      if (type == GprcPortType.RcOut)
        return idx;

      return 0;
    }

    public void UpdatePortLabelProperty()
    {
      // left port property ----------------------------------------------
      int index = 1;
      // Counts the label properties numbered from 1 up to the first gap.
      while (GetProperty($"{PROP_LEFT_PORT_LABEL}{index}") != null)
        index ++;

      int lastPropIndex = index - 1;
      int leftCount = this.LeftPorts.Count;
      // Missing properties are cloned from leftPortLabel1 and named Port Label L1, L2 and so on;
      // for example, 5 ports and 3 properties add leftPortLabel4 and 5. Extra properties are
      // removed from the top down.
      if (leftCount > lastPropIndex) // Add Prop
      {
        string rootPropName = "leftPortLabel1";
        var firstPortLabelProp = GetProperty(rootPropName);

        for (int i = 1; i <= leftCount; i++)
        {
          string propName = $"{PROP_LEFT_PORT_LABEL}{i}";

          if (GetProperty(propName) == null)
          {
            var info = firstPortLabelProp.Info.Clone(rootPropName, propName);
            info.DisplayName = $"Port Label L{i}";

            var prop = NodeProperty.CreateInstance(this, info);
            if (prop != null)
            {
              this.AddClonedProperty(prop);
              this.RebindPropertyEvents(prop);
            }
          }
        }
      }
      else if (leftCount < lastPropIndex) // Delete Prop
      {
        for (int i = lastPropIndex; i > leftCount; i--)
        {
          this.Properties.Remove(GetProperty($"{PROP_LEFT_PORT_LABEL}{i}"));
        }
      }

      // right port property ----------------------------------------------
      index = 1;
      while (GetProperty($"{PROP_RIGHT_PORT_LABEL}{index}") != null)
        index++;

      lastPropIndex = index - 1;
      int rightCount = this.RightPorts.Count;
      if (rightCount > lastPropIndex) // Add Prop
      {
        string rootPropName = "rightPortLabel1";
        var firstPortLabelProp = GetProperty(rootPropName);

        for (int i = 1; i <= rightCount; i++)
        {
          string propName = $"{PROP_RIGHT_PORT_LABEL}{i}";
          if (GetProperty(propName) == null)
          {
            var info = firstPortLabelProp.Info.Clone(rootPropName, propName);
            info.DisplayName = $"Port Label R{i}";

            var prop = NodeProperty.CreateInstance(this, info);
            if (prop != null)
            {
              this.AddClonedProperty(prop);
              this.RebindPropertyEvents(prop);
            }
          }
        }
      }
      else if (rightCount < lastPropIndex) // Delete Prop
      {
        for (int i = lastPropIndex;  i > rightCount; i--)
        {
          this.Properties.Remove(GetProperty($"{PROP_RIGHT_PORT_LABEL}{i}"));
        }
      }

      // set labels ----------------------------------------------
      for (int i = 0; i < this.LeftPorts.Count; i++)
      {
        // Then every label property takes its port's text and is shown in the property grid and
        // tree.
        var prop = GetProperty($"{PROP_LEFT_PORT_LABEL}{i + 1}");
        prop.SetValue(this.LeftPorts[i].Label.Text);

        prop.Browsable = true;
        prop.BrowsableTree = true;
      }

      for (int i = 0; i < this.RightPorts.Count; i++)
      {
        var prop = GetProperty($"{PROP_RIGHT_PORT_LABEL}{i + 1}");
        prop.SetValue(this.RightPorts[i].Label.Text);
        prop.Browsable = true;
        prop.BrowsableTree = true;
      }

      IDEForm.Instance.PropertyPanel.RefreshPropertyGrid();
    }

    #endregion Port Index & Label

    #region INetListableNew

    /// <summary>
    /// Offers two channels, Output and BGM Source, for a parameter set; Cancel gives null. A first
    /// selected index of 2 returns the bgmSrc property, any other selection the output level and
    /// mute properties, and no selection an empty array.
    /// </summary>
    public object[] SelectSubsetOfHiddenChannels(bool allowOnlyOneSelection)
    {
      var channelCount = 2;
      var channelNames = new string[channelCount];

      for (int i = 0; i < channelCount; i++)
      {
        if (i == 0)
          channelNames[i] = "Output";
        else
          channelNames[i] = "BGM Source";
      }

      var dlg = new SelectPSetItemsDialog(channelNames);
      if (allowOnlyOneSelection)
      {
        dlg.Text = "Select channel from " + this.LabelString;
      }
      else
      {
        dlg.Text = "Select channels from " + this.LabelString;
      }

      if (allowOnlyOneSelection)
      {
        dlg.AllowOnlyOneSelection = true;
      }

      if (dlg.ShowDialog(Norvivex.Creator.General.IDEForm.Instance) == System.Windows.Forms.DialogResult.Cancel)
      {
        return null;
      }

      var selectedIndex = dlg.GetPSetItemsIndexList(true);
      var returnArray = new List<object>();
      if (selectedIndex.Length > 0)
      {
        if (selectedIndex[0] == 2)
        {
          CreatorProperty bgmSrcProp = this.GetProperty(GPRC.PROP_BGM_SRC);
          returnArray.Add(bgmSrcProp);
        }
        else
        {
          CreatorProperty levelProp = this.GetProperty(GPRC.PROP_OUTPUT_LEVEL);
          returnArray.Add(levelProp);
          CreatorProperty muteProp = this.GetProperty(GPRC.PROP_OUTPUT_MUTE);
          returnArray.Add(muteProp);
        }
      }

      return returnArray.ToArray();
    }

    /// <summary>
    /// Updates the ProtpRmCmb property value to "Combine:" and "Split:" format.
    /// </summary>
    public string ParseNewFormat(string oldRoomCombine)
    {
      // Converts a wall-pair value, accepting braces in place of brackets, to room-list form. It
      // then adds a single-room bracket for every room of the group that is not in a combined
      // group, in room order; for example, walls [1+2][3|4] in a 4-room group give [1,2][3][4].
      string value = string.Empty;
      oldRoomCombine = oldRoomCombine.Replace("{", "[");
      oldRoomCombine = oldRoomCombine.Replace("}", "]");

      var combinedRoomList = GetCombineRoomLists(oldRoomCombine);
      
      value = this.GetCombineRoomBrackets(oldRoomCombine);

      var gprcList = GetGprcsInSameRcGroup(this, true);
      gprcList.Sort((a, b) => (int)a.GetProperty(GPRC.PROP_ROOM_NUMBER).GetValue() - (int)b.GetProperty(GPRC.PROP_ROOM_NUMBER).GetValue());

      foreach (var gprc in gprcList)
      {
        int roomNumber = (int)gprc.GetPropertyValue(GPRC.PROP_ROOM_NUMBER);
        if (!combinedRoomList.Any(list => list.Contains(roomNumber)))
        {
          value += $"[{roomNumber}]";
        }
      }

      return value;
    }

    /// <summary>
    /// Like ParseNewFormat, but the single-room brackets come only from rooms named in split walls
    /// of the value, sorted, not from the group's membership.
    /// </summary>
    public string ParseParameterSetFormat(string propRoomCombine)
    {
      string value = string.Empty;
      string convertCombine = propRoomCombine.Replace("{", "[").Replace("}", "]");
      var combinedRoomList = GetCombineRoomLists(convertCombine);

      value = GetCombineRoomBrackets(combinedRoomList);

      Tuple<int, int, bool>[] parseProp = ParseCombineProp(convertCombine);
      List<int> roomNumberList = new List<int>();
      foreach (var room in parseProp)
      {
        if (!room.Item3) // split
        {
          if (!combinedRoomList.Any(list => list.Contains(room.Item1)) && !roomNumberList.Contains(room.Item1))
          {
            roomNumberList.Add(room.Item1);
          }

          if (!combinedRoomList.Any(list => list.Contains(room.Item2)) && !roomNumberList.Contains(room.Item2))
          {
            roomNumberList.Add(room.Item2);
          }
        }
      }

      roomNumberList.Sort();
      foreach (int number in roomNumberList)
      {
        value += $"[{number}]";
      }

      return value;
    }

    /// <summary>
    /// False when the value uses + or | wall separators; room-list values contain neither.
    /// </summary>
    public bool IsValueOfCombineLatest(string roomCombineProp)
    {
      if (roomCombineProp.Contains("+") || roomCombineProp.Contains("|"))
        return false;

      return true;
    }

    /// <summary>
    /// Every room of the group in its own bracket, in room order: rooms 1, 2, 3 give [1][2][3].
    /// </summary>
    public string GetAllSplitValue()
    {
      string value = string.Empty;

      var gprcList = GetGprcsInSameRcGroup(this, true);
      gprcList.Sort((a, b) => (int)a.GetProperty(GPRC.PROP_ROOM_NUMBER).GetValue() - (int)b.GetProperty(GPRC.PROP_ROOM_NUMBER).GetValue());

      foreach (var gprc in gprcList)
      {
        int roomNumber = (int)gprc.GetPropertyValue(GPRC.PROP_ROOM_NUMBER);
        value += $"[{roomNumber}]";
      }

      return value;
    }

    public override string GetNetListNodeName()
    {
      return "StRC";
    }
    /// <summary>
    /// Removes spaces, hyphens and plus signs from the title, so "Room A-1" becomes "RoomA1".
    /// </summary>
    protected override string GetNetListTitle()
    {
      string title = TitleString;
      if (title != null)
      {
        title = title.Replace(" ", string.Empty);
        title = title.Replace("-", string.Empty);
        title = title.Replace("+", string.Empty);
      }

      return title;
    }

    /// <summary>
    /// Label of RCProjectGroups[n - 1] for group n; empty for group 0.
    /// </summary>
    private string GetRcGroupName()
    {
      var groupNumber = (int)GetProperty(PROP_RC_GROUP_NUMBER).GetValue();
      if (groupNumber == 0)
        return string.Empty;

      return IDEForm.Instance.RCProjectGroups[groupNumber - 1].LabelString;
    }

    /// <summary>
    /// Renames group n; group 0 is ignored.
    /// </summary>
    private void SetRcGroupName(int groupNumber, string labelString)
    {
      if (groupNumber == 0)
        return;

      IDEForm.Instance.RCProjectGroups[groupNumber - 1].LabelString = labelString;
    }

    /// <summary>
    /// The highest room number in the list, or 0 for an empty list.
    /// </summary>
    public int FindMaxRoomNumber(List<GPRC> targetGprcNodeList)
    {
      int maxRoomNumber = 0;

      foreach(var gprc in targetGprcNodeList)
      {
        if (maxRoomNumber < (int)gprc.GetProperty(PROP_ROOM_NUMBER).GetValue())
          maxRoomNumber = (int)gprc.GetProperty(PROP_ROOM_NUMBER).GetValue();
      }

      return maxRoomNumber;
    }

    /// <summary>
    /// For a grouped room, writes {group,"group name",room,"name 1",...,"name max"} followed by a
    /// comma. Room names are listed for every number from 1 to the highest, with an empty string
    /// for unused numbers; an ungrouped room writes nothing.
    /// </summary>
    private string SerializeRCGroupsToNetList(CreatorPropertyCollection properties)
    {
      var netListString = string.Empty;
      if (GprcInRcGroup(this))
      {
        netListString += "{";
        // Group and room numbers come from the given collection when it has them, otherwise from
        // the node.
        netListString += (FindProperty(properties, GPRC.PROP_RC_GROUP_NUMBER) != null) ? SerializePropertyValueToNetList(FindProperty(properties, GPRC.PROP_RC_GROUP_NUMBER)) + "," : SerializePropertyValueToNetList(this.GetProperty(GPRC.PROP_RC_GROUP_NUMBER)) + ",";
        netListString += "\"" + GetRcGroupName() + "\",";
        netListString += (FindProperty(properties, GPRC.PROP_ROOM_NUMBER) != null) ? SerializePropertyValueToNetList(FindProperty(properties, GPRC.PROP_ROOM_NUMBER)) : SerializePropertyValueToNetList(this.GetProperty(GPRC.PROP_ROOM_NUMBER));

        var rcGroupGprcNodeList = GetGprcsInSameRcGroup(this, true);
        int maxRoomNumber = FindMaxRoomNumber(rcGroupGprcNodeList);
        for (int i = 1; i <= maxRoomNumber; i++)
        {
          var labelNameString = string.Empty;
          foreach (var sameRcGprcNode in rcGroupGprcNodeList)
          {
            var roomNumber = (int)sameRcGprcNode.GetProperty(PROP_ROOM_NUMBER).GetValue();
            if (i == roomNumber)
            {
              labelNameString = SerializePropertyValueToNetList(FindProperty(sameRcGprcNode.Properties, GPRC.PROP_ROOM_NAME));
              break;
            }
          }

          netListString += ",\"" + labelNameString + "\"";
        }

        netListString += "},";
      }

      return netListString;
    }

    /// <summary>
    /// Builds key=StRC{inputs,bgm,[group
    /// tuple,]{combine}}:{bgmSrc,bgmLevel,bgmMute,inputLevel,inputMute,level,mute}. The text is
    /// then parsed back through DeserializeNetList, so the properties and the group name match what
    /// was written.
    /// </summary>
    public override string SerializeNetList(CreatorPropertyCollection properties)
    {
      string key = GetNetListKey();
      string netListString = GetNetListNodeName();

      netListString += "{";
      // When serializing for a parameter set, the counts come from the node's own properties.
      netListString += SerializePropertyValueToNetList(FindProperty(this.OwnerDSP.IsSerializingNetlistForParamSet ? this.Properties : properties, GPRC.PROP_INPUT_COUNT)) + ",";
      netListString += SerializePropertyValueToNetList(FindProperty(this.OwnerDSP.IsSerializingNetlistForParamSet ? this.Properties : properties, GPRC.PROP_BGM_COUNT)) + ",";      
      netListString += SerializeRCGroupsToNetList(properties);
      netListString += "{";
      netListString += SerializePropertyValueToNetList(FindProperty(properties, GPRC.PROP_ROOM_COMBINE));
      netListString += "}";
      netListString += "}";

      netListString += ":{";
      netListString += SerializePropertyValueToNetList(FindProperty(properties, GPRC.PROP_BGM_SRC)) + ",";
      netListString += SerializePropertyValueToNetList(FindProperty(properties, GPRC.PROP_BGM_LEVEL)) + ",";
      netListString += SerializePropertyValueToNetList(FindProperty(properties, GPRC.PROP_BGM_MUTE)) + ",";
      netListString += SerializePropertyValueToNetList(FindProperty(properties, GPRC.PROP_INPUT_LEVEL)) + ",";
      netListString += SerializePropertyValueToNetList(FindProperty(properties, GPRC.PROP_INPUT_MUTE)) + ",";
      netListString += SerializePropertyValueToNetList(FindProperty(properties, GPRC.PROP_OUTPUT_LEVEL)) + ",";
      netListString += SerializePropertyValueToNetList(FindProperty(properties, GPRC.PROP_OUTPUT_MUTE));
      netListString += "}";      

      DeserializeNetList(properties, netListString);

      return key + "=" + netListString;
    }

    /// <summary>
    /// Writes one property change as key&gt;index1&gt;index2=value. Level, mute and BGM-source
    /// properties use their netlist value, and room combine writes its raw text. Any other property
    /// is treated as an RC input and expanded into one entry per room index from 1 to InputCount -
    /// 1, joined by semicolons.
    /// </summary>
    public override string SerializeNetList(CreatorProperty property, object val)
    {
      if (property == null)
        return string.Empty;

      if (property.NetListIndex1 == null && property.NetListIndex2 == null)
        return string.Empty;

      string keyString = SerializeNetList();
      if (property.Name.Equals(GPRC.PROP_BGM_SRC) || property.Name.Equals(GPRC.PROP_BGM_LEVEL) || property.Name.Equals(GPRC.PROP_BGM_MUTE) ||
        property.Name.Equals(GPRC.PROP_INPUT_LEVEL) || property.Name.Equals(GPRC.PROP_INPUT_MUTE) || property.Name.Equals(GPRC.PROP_OUTPUT_LEVEL) || property.Name.Equals(GPRC.PROP_OUTPUT_MUTE))
      {
        if (property.NetListIndex1 != null)
        {
          keyString += ">" + property.NetListIndex1;
        }

        if (property.NetListIndex2 != null)
        {
          keyString += ">" + property.NetListIndex2;
        }

        if (val != null)
        {
          keyString += "=" + SerializePropertyValueToNetList(property, val);
        }
      }
      else if (property.Name.Equals(GPRC.PROP_ROOM_COMBINE))
      {
        if (property.NetListIndex1 != null)
        {
          keyString += ">" + property.NetListIndex1;
        }

        if (property.NetListIndex2 != null)
        {
          keyString += ">" + property.NetListIndex2;
        }

        // An empty combine value is sent as N.
        if (val.ToString().Equals(string.Empty))
          val = "N";

        keyString += "=" + val;
      }
      else //RC Input
      {
        // An index1 of 0 with an index2 up to 6 gives an empty result.
        if (int.Parse(property.NetListIndex1) == 0 && int.Parse(property.NetListIndex2) <= 6)
        {
          return string.Empty;
        }
        string netListString = string.Empty;
        for (int roomIndex = 1; roomIndex < this.InputCount; roomIndex++)
        {
          if (property.NetListIndex1 != null)
          {
            netListString += SerializeNetList() + ">" + roomIndex;
          }

          if (property.NetListIndex2 != null)
          {
            netListString += ">" + property.NetListIndex2;
          }

          if (val != null)
          {
            netListString += "=" + SerializePropertyValueToNetList(property, val) + ";";
          }
        }

        if (netListString.Length > 0)
        {
          // Drops the final semicolon.
          keyString = netListString.Remove(netListString.Length - 1, 1);
        }
      }
      
      return keyString;
    }

    /// <summary>
    /// A BGM source of "None" is written as N and "BGM 2" as 2; other properties use the base
    /// conversion.
    /// </summary>
    public override string SerializePropertyValueToNetList(CreatorProperty property, object val)
    {
      if (property == null)
        return string.Empty;

      string propName = property.Name;
      string strVal = string.Empty;
      if (propName.StartsWith(GPRC.PROP_BGM_SRC))
      {
        if (property.GetValue().ToString().Equals(GPRC.LBL_BGM_NONE))
        {
          strVal = "N";
        }
        else
        {
          strVal = property.GetValue().ToString().Replace($"{GPRC.LBL_BGM_INPUT} ", string.Empty);
        }
      }
      else
      {
        strVal = base.SerializePropertyValueToNetList(property, val);
      }
      
      return strVal;
    }

    /// <summary>
    /// Reads the text SerializeNetList writes. It drops the node name, splits on ':' into the
    /// structure part and the seven values, and strips one outer brace from each part.
    /// </summary>
    public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
    {
      if (propValuesNetList == null)
        return;

      propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf("{"));

      string[] netListTokens = propValuesNetList.Split(new char[] { ':' });

      for (int i = 0; i < netListTokens.Length; i++)
      {
        if (netListTokens[i].StartsWith("{"))
        {
          netListTokens[i] = netListTokens[i].Remove(0, 1);
        }
        if (netListTokens[i].EndsWith("}"))
        {
          netListTokens[i] = netListTokens[i].Remove(netListTokens[i].Length - 1, 1);
        }
      }

      CreatorProperty prop = null;

      {
        int index = 0;
        var netList = Norvivex.Creator.General.Utility.SplitWithBrackets(netListTokens[0]);

        // Input and BGM counts go into the node's own properties, not into the given collection.
        prop = AbstractNode.FindProperty(this.Properties, GPRC.PROP_INPUT_COUNT);
        prop.SetValue(DeserializePropertyValueFromNetList(prop, netList[index]));
        int inCount = int.Parse(netList[index]);
        index++;

        prop = AbstractNode.FindProperty(this.Properties, GPRC.PROP_BGM_COUNT);
        prop.SetValue(DeserializePropertyValueFromNetList(prop, netList[index]));
        int bgmCount = int.Parse(netList[index]);
        index++;


        // A group tuple has several comma-separated fields: group number, group name, room number,
        // then the room names for rooms 1 and up.
        string[] rcGroupValue = netList[index].Split(new[] { ',' });

        if (rcGroupValue.Length > 1)
        {
          prop = AbstractNode.FindProperty(properties, GPRC.PROP_RC_GROUP_NUMBER);
          if (prop != null)
            prop.SetValue(DeserializePropertyValueFromNetList(prop, rcGroupValue[0]));

          var groupLabelString = rcGroupValue[1];
          var rcGroupNumber = Int32.Parse(rcGroupValue[0]);
          if (groupLabelString != null)
            SetRcGroupName(rcGroupNumber, groupLabelString);

          // An empty room field reads as 0.
          int roomNumber = (rcGroupValue[2] != string.Empty) ? int.Parse(rcGroupValue[2]) : 0;
          prop = AbstractNode.FindProperty(properties, GPRC.PROP_ROOM_NUMBER);
          if (prop != null)
            prop.SetValue(DeserializePropertyValueFromNetList(prop, roomNumber.ToString()));

          // Room i's name is field i + 2; in 2,Hall,1,A,B, room 1 is A and room 2 is B.
          int rcGroupNameIndex = 2 + 1;
          int roomLastNumber = rcGroupValue.Length - rcGroupNameIndex;
          for (int i = 0; i <= roomLastNumber; i++)
          {
            var gprcNode = GetGprcByRoomNumber(i);
            if (gprcNode != null)
            {
              prop = AbstractNode.FindProperty(gprcNode.Properties, PROP_ROOM_NAME);
              if(prop != null)
                prop.SetValue(DeserializePropertyValueFromNetList(prop, rcGroupValue[i + (rcGroupNameIndex - 1)]));
            }
          }
        }
        else
        {
          // An ungrouped room gets group 0, room 0 and a room name read from "0". Each property is
          // taken from the node when the collection lacks it.
          prop = AbstractNode.FindProperty(properties, GPRC.PROP_RC_GROUP_NUMBER);
          if (prop == null)
            prop = GetProperty(GPRC.PROP_RC_GROUP_NUMBER);
          prop.SetValue(DeserializePropertyValueFromNetList(prop, "0"));

          prop = AbstractNode.FindProperty(properties, GPRC.PROP_ROOM_NUMBER);
          if (prop == null)
            prop = GetProperty(GPRC.PROP_ROOM_NUMBER);
          prop.SetValue(DeserializePropertyValueFromNetList(prop, "0"));

          prop = AbstractNode.FindProperty(properties, GPRC.PROP_ROOM_NAME);
          if (prop == null)
            prop = GetProperty(GPRC.PROP_ROOM_NAME);
          prop.SetValue(DeserializePropertyValueFromNetList(prop, "0"));
        }
        index++;
      }

      {
        int index = 0;
        // The seven values follow in the order SerializeNetList writes them.
        var netList = Norvivex.Creator.General.Utility.SplitWithBrackets(netListTokens[1]);

        prop = AbstractNode.FindProperty(properties, GPRC.PROP_BGM_SRC);
        prop.SetValue(DeserializePropertyValueFromNetList(prop, netList[index]));
        index++;

        prop = AbstractNode.FindProperty(properties, GPRC.PROP_BGM_LEVEL);
        prop.SetValue(DeserializePropertyValueFromNetList(prop, netList[index]));
        index++;

        prop = AbstractNode.FindProperty(properties, GPRC.PROP_BGM_MUTE);
        prop.SetValue(DeserializePropertyValueFromNetList(prop, netList[index]));
        index++;

        prop = AbstractNode.FindProperty(properties, GPRC.PROP_INPUT_LEVEL);
        prop.SetValue(DeserializePropertyValueFromNetList(prop, netList[index]));
        index++;

        prop = AbstractNode.FindProperty(properties, GPRC.PROP_INPUT_MUTE);
        prop.SetValue(DeserializePropertyValueFromNetList(prop, netList[index]));
        index++;

        prop = AbstractNode.FindProperty(properties, GPRC.PROP_OUTPUT_LEVEL);
        prop.SetValue(DeserializePropertyValueFromNetList(prop, netList[index]));
        index++;

        prop = AbstractNode.FindProperty(properties, GPRC.PROP_OUTPUT_MUTE);
        prop.SetValue(DeserializePropertyValueFromNetList(prop, netList[index]));
        index++;
      }

    }

    /// <summary>
    /// Inverse of SerializePropertyValueToNetList for the BGM source: N gives "None", and any other
    /// text n gives "BGM n".
    /// </summary>
    public override object DeserializePropertyValueFromNetList(CreatorProperty property, string netListVal)
    {
      if (property == null || netListVal == null)
      {
        return null;
      }

      if (property.Name.Equals(GPRC.PROP_BGM_SRC))
      {
        if(netListVal.Equals("N"))
        {
          return GPRC.LBL_BGM_NONE;
        }

        return $"{GPRC.LBL_BGM_INPUT} " + netListVal;
      }

      return base.DeserializePropertyValueFromNetList(property, netListVal);
    }
    #endregion INetListableNew

    /// <summary>
    /// Forwards new level values to the room's view model for its meters.
    /// </summary>
    protected override void UpdatedLevelValues()
    {
      if (this.NodeViewModel != null)
      {
        this.NodeViewModel.UpdateLevelMeters();
      }
    }

    /// <summary>
    /// Static, so all rooms share one map; RefreshRCGroupRemoteObjectDictionary rebuilds it.
    /// </summary>
    private static Dictionary<string, GPRC> rcGroupRemoteObjectDic = new Dictionary<string, GPRC>();
    
    #region GprcIOInfo

    /// <summary>
    /// Describes one port for link backup and restore: kind, number within kind (1-based), room for
    /// RC inputs (0 otherwise), the saved links and the port index it was classified at.
    /// </summary>
    public class GprcIOInfo
    {
      public GprcPortType PortType { get; set; }
      public string LabelName { get; set; }
      public int TypeIndex { get; set; }
      public int RoomNumber { get; set; }
      public List<GraphLink> Links { get; set; }
      public int PortIndex { get; set; }
    }

    #endregion GprcIOInfo

    #endregion Methods

    /// <summary>Whether this GPRC may go into the RC group: offline, of a kind the group takes, and not in it yet.</summary>
    public bool CanMoveToRCGroup(RCGroup rcGroup)
    {
      return rcGroup != null && !IDEForm.Instance.IsOnline &&
             rcGroup.CanLink(this) && !rcGroup.GetRemoteOwners().Contains(this);
    }

    /// <summary>Puts this GPRC alone into the RC group, when it may go there (see CanMoveToRCGroup).</summary>
    public void AddToRCGroup(RCGroup rcGroup)
    {
      if (CanMoveToRCGroup(rcGroup))
        rcGroup.AddRemoteObject(this);
    }

    /// <summary>Takes this GPRC out of its RC group and puts it into the other one.</summary>
    public void MoveToRCGroup(RCGroup fromGroup, RCGroup toGroup)
    {
      if (!CanMoveToRCGroup(toGroup))
        return;
      // A null fromGroup skips the removal step and only adds the node to toGroup.
      if (fromGroup != null)
        fromGroup.RemoveRemoteObject(this);
      toGroup.AddRemoteObject(this);
    }
  }
}
