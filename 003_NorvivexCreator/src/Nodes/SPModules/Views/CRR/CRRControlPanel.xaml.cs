/*
 * Builds the CRR control panel window: at construction it fills two areas with level panels, each
 * holding a slider, level text box, mute button and one or two meters. Every panel binds two-way
 * to entries in the view model's PropertyDictionary and MeterLevelDictionary. Sources (program and
 * teleconference far ends) go in the left area, and the mixes and master volume go in the right;
 * each panel is mono or stereo according to the node. When the node belongs to an RC group, the
 * combine area is shown and the room number drop-down lists the group members found in the node's
 * remote object dictionary. Buttons open the room-combine windows or a matrix form, and closing
 * the window first closes the node's child windows.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Shapes;
using System.Windows.Threading;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Endpoints.Views;
using Norvivex.Creator.Nodes.SPModules.ViewModels.CRR;
using Norvivex.Creator.Nodes.Shared;
using static Norvivex.Creator.Nodes.SPModules.Views.CRR.CRRControlPanel;
using static Norvivex.Creator.Nodes.SPModules.Views.CRR.InOutChannel;

namespace Norvivex.Creator.Nodes.SPModules.Views.CRR
{
    /// <summary>
    /// An interaction logic for CRRControlPanel.xaml.
    /// </summary>
    public partial class CRRControlPanel : StandardSPModuleNodeWindow
    {
        /// <summary>
        /// Chooses which container a new panel's Viewbox is added to: InputPanelsLeftArea for
        /// sources, InputPanelsRightArea for mixes and outputs.
        /// </summary>
        private enum addAreaType { LeftArea, RightArea };

        /// <summary>
        /// Read through viewModel on every access, so it tracks whatever ViewModel currently holds;
        /// if ViewModel is not a CRRViewModel, viewModel is null and any use of Node throws.
        /// </summary>
        private Norvivex.Creator.Nodes.CRR Node { get { return viewModel.Node; } }
        /// <summary>
        /// The as-cast yields null rather than throwing when the base class holds another view
        /// model type.
        /// </summary>
        private CRRViewModel viewModel { get { return ViewModel as CRRViewModel; } }

        /// <summary>
        /// InitializeComponent must run first, because InitializeGUIComponents uses the named XAML
        /// elements (combineOption, the two input areas, roomNumberDropDown and the layout labels)
        /// that it creates.
        /// </summary>
        public CRRControlPanel(CRRViewModel wzd)
            : base(wzd)
        {
            InitializeComponent();
            InitializeGUIComponents();
        }

        /// <summary>
        /// Visibility of the area containing 'Set Rooms' Button
        /// </summary>
        public static readonly DependencyProperty CombineOptionVisibilityProperty = DependencyProperty.Register(
            "CombineOptionVisibility",
            typeof(Visibility),
            typeof(CRRControlPanel),
            new PropertyMetadata(Visibility.Hidden));

        /// <summary>
        /// CLR wrapper over the registered dependency property; going through GetValue/SetValue
        /// keeps bindings and styles on it in effect, and unset it reads Hidden.
        /// </summary>
        public Visibility CombineOptionVisibility
        {
            get { return (Visibility)GetValue(CombineOptionVisibilityProperty); }
            set { SetValue(CombineOptionVisibilityProperty, value); }
        }

        /// <summary>
        /// Order: the meter panels are built first, then the combine area's visibility is set. The
        /// room list is only filled when IsNodeInRCGroup is true, the same test that makes the
        /// combine area visible, so an unfilled drop-down is never shown.
        /// </summary>
        private void InitializeGUIComponents()
        {
            InitializeMeterPanel();

            SetVisibilityOfCombineOptionArea();

            if (IDEForm.Instance.IsNodeInRCGroup(Node))
            {
                UpdateRoomNumbersDropDown();
            }
        }

        /// <summary>
        /// Hidden rather than Collapsed, so the area keeps its layout space when the node is not in
        /// an RC group.
        /// </summary>
        private void SetVisibilityOfCombineOptionArea()
        {
            combineOption.Visibility = IDEForm.Instance.IsNodeInRCGroup(Node) ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// Adds panels in a fixed order, and the call order is the child order inside each area:
        /// program, then telecons 1..CountOfTelecon on the left; program mix, mic mix, pre-AEC mics
        /// (only with mics), then master volume on the right. Every element name and dictionary key
        /// is built from a fixed stem, plus the telecon number where there is one.
        /// </summary>
        private void InitializeMeterPanel()
        {
            // Program
            if (Node.IsProgramSrcEnabled())
            {
                // Port labels are stored under one-based property names, so a first program port
                // at index 2 reads "leftPortLabel3".
                int firstIndex = Node.FindFirstIndexByTypeFromLeftPorts(Norvivex.Creator.Nodes.CRR.CrrPortType.Program);
                string panelLabel = Node.GetProperty("leftPortLabel" + (firstIndex + 1)).GetValue().ToString();

                if (Node.IsProgramSrcStereo())
                {
                    // For a stereo source, the pair is labelled from the first port's label minus
                    // its last space-separated word, so "Prog In L" becomes "Prog In"; a label
                    // with no space is kept whole.
                    if (panelLabel.LastIndexOf(" ") != -1) { panelLabel = panelLabel.Substring(0, panelLabel.LastIndexOf(" ")); }

                    // Stereo variant: separate L and R meter keys feed the two meters, while level
                    // and mute share one key for the pair.
                    AddStereoPanel("programViewbox"
                                  , "levelTextBoxProgram"
                                  , "programPanel"
                                  , panelLabel
                                  , "buttonMuteProgram"
                                  , "groupBoxProgram"
                                  , "levelSliderProgram"
                                  , "levelMeterProgramL"
                                  , "levelMeterProgramR"
                                  , "PropertyDictionary[programLevel].Value"
                                  , "PropertyDictionary[programMute].Value"
                                  , "MeterLevelDictionary[programLevelL]"
                                  , "MeterLevelDictionary[programLevelR]"
                                  , addAreaType.LeftArea);
                }
                else
                {
                    AddMonauralPanel("programViewbox"
                                    , "levelTextBoxProgram"
                                    , "programPanel"
                                    , panelLabel
                                    , "buttonMuteProgram"
                                    , "groupBoxProgram"
                                    , "levelSliderProgram"
                                    , "levelMeterProgram"
                                    , "PropertyDictionary[programLevel].Value"
                                    , "PropertyDictionary[programMute].Value"
                                    , "MeterLevelDictionary[programLevel]"
                                    , addAreaType.LeftArea);
                }
            }

            // Telecon
            for (int i = 1; i <= Node.CountOfTelecon; i++)
            {
                // bool.Parse accepts only "True" or "False" (any case) and throws FormatException
                // on any other text; true builds a stereo panel for this far end, false a mono
                // one.
                if (bool.Parse(Node.GetProperty("telSrc" + i).GetValue().ToString()))
                {
                    // Each name and key carries the telecon number, so i = 2 gives
                    // "teleconPanel2", "teleconLevel2" and meter keys
                    // "teleconLevelL2"/"teleconLevelR2" (L/R before the number).
                    AddStereoPanel("teleconViewbox" + i
                                  , "levelTextBoxTelecon" + i
                                  , "teleconPanel" + i
                                  , Node.GetFarEndLabel(i)
                                  , "buttonMuteTelecon" + i
                                  , "groupBoxTelecon" + i
                                  , "levelSliderTelecon" + i
                                  , "levelMeterTeleconL" + i
                                  , "levelMeterTeleconR" + i
                                  , "PropertyDictionary[teleconLevel" + i + "].Value"
                                  , "PropertyDictionary[teleconMute" + i + "].Value"
                                  , "MeterLevelDictionary[teleconLevelL" + i + "]"
                                  , "MeterLevelDictionary[teleconLevelR" + i + "]"
                                  , addAreaType.LeftArea);
                }
                else
                {
                    AddMonauralPanel("teleconViewbox" + i
                                    , "levelTextBoxTelecon" + i
                                    , "teleconPanel" + i
                                    , Node.GetFarEndLabel(i)
                                    , "buttonMuteTelecon" + i
                                    , "groupBoxTelecon" + i
                                    , "levelSliderTelecon" + i
                                    , "levelMeterTelecon" + i
                                    , "PropertyDictionary[teleconLevel" + i + "].Value"
                                    , "PropertyDictionary[teleconMute" + i + "].Value"
                                    , "MeterLevelDictionary[teleconLevel" + i + "]"
                                    , addAreaType.LeftArea);
                }
            }

            // Adjust Layout when both Program and Telecon are disabled.
            if (!bool.Parse(Node.GetProperty("prgEnable").GetValue().ToString()) && Node.CountOfTelecon == 0)
            {
                // No sources at all: the input label and Panel are hidden, and the output label
                // and Panel2 move into grid column 0 so the outputs take the first column. The
                // test reads "prgEnable" directly instead of calling IsProgramSrcEnabled.
                labelInSource.Visibility = Visibility.Hidden;
                Panel.Visibility = Visibility.Hidden;
                labelOutControl.SetValue(Grid.ColumnProperty, 0);
                Panel2.SetValue(Grid.ColumnProperty, 0);
            }

            // Program Mix
            if (Node.IsProgramMixStereo()) //Checks Program Mix Stereo/Monarual
            {
                // The program mix is always shown, labelled "Non-Mic Mix", in stereo or mono per
                // IsProgramMixStereo.
                AddStereoPanel("programMixPanelViewbox"
                                , "levelTextBoxProgramMix"
                                , "programMixPanel"
                                , "Non-Mic Mix"
                                , "buttonMuteProgramMix"
                                , "groupBoxProgramMix"
                                , "levelSliderProgramMix"
                                , "levelMeterProgramMixL"
                                , "levelMeterProgramMixR"
                                , "PropertyDictionary[programMixLevel].Value"
                                , "PropertyDictionary[programMixMute].Value"
                                , "MeterLevelDictionary[programMixLevelL]"
                                , "MeterLevelDictionary[programMixLevelR]"
                                , addAreaType.RightArea);
            }
            else
            {
                AddMonauralPanel("programMixPanelViewbox"
                                    , "levelTextBoxProgramMix"
                                    , "programMixPanel"
                                    , "Non-Mic Mix"
                                    , "buttonMuteProgramMix"
                                    , "groupBoxProgramMix"
                                    , "levelSliderProgramMix"
                                    , "levelMeterProgramMix"
                                    , "PropertyDictionary[programMixLevel].Value"
                                    , "PropertyDictionary[programMixMute].Value"
                                    , "MeterLevelDictionary[programMixLevel]"
                                    , addAreaType.RightArea);
            }

            // Mic Mix 
            AddMonauralPanel("micMixPanelViewbox"
                            , "levelTextBoxMicMix"
                            , "micMixPanel"
                            , "Mic Mix"
                            , "buttonMuteMicMix"
                            , "groupBoxMicMix"
                            , "levelSliderMicMix"
                            , "levelMeterMicMix"
                            , "PropertyDictionary[micMixLevel].Value"
                            , "PropertyDictionary[micMixMute].Value"
                            , "MeterLevelDictionary[micMixLevel]"
                            , addAreaType.RightArea);


            // Pre AEC Mics
            if (Node.ActualCountOfMic > 0)
            {
                // Added only when ActualCountOfMic is above zero, so with no mics the right area
                // goes straight from mic mix to master volume.
                AddMonauralPanel("preAECMicsPanelViewbox"
                                , "levelTextBoxPreAECMics"
                                , "preAECMicsPanel"
                                , "Pre-AEC Mics"
                                , "buttonPreAECMics"
                                , "groupBoxPreAECMics"
                                , "levelSliderPreAECMics"
                                , "levelMeterPreAECMics"
                                , "PropertyDictionary[preAecMicsLevel].Value"
                                , "PropertyDictionary[preAecMicsMute].Value"
                                , "MeterLevelDictionary[preAecMicsLevel]"
                                , addAreaType.RightArea);
            }


            // Master Volume
            if (Node.IsMasterVolumeStereo()) //Checks MasterVolume Stereo/Monarual
            {

                // Master volume comes last in the right area; its Viewbox name is what gives it
                // the 15-unit left margin in the Add methods.
                AddStereoPanel("masterVolumePanelViewbox"
                                , "levelTextBoxMasterVolume"
                                , "masterVolumePanel"
                                , "Master Volume"
                                , "buttonMuteMasterVolume"
                                , "groupBoxMasterVolume"
                                , "levelSliderMasterVolume"
                                , "levelMeterMasterVolumeL"
                                , "levelMeterMasterVolumeR"
                                , "PropertyDictionary[masterVolume].Value"
                                , "PropertyDictionary[masterMute].Value"
                                , "MeterLevelDictionary[masterVolumeL]"
                                , "MeterLevelDictionary[masterVolumeR]"
                                , addAreaType.RightArea);
            }
            else
            {
                AddMonauralPanel("masterVolumePanelViewbox"
                                , "levelTextBoxMasterVolume"
                                , "masterVolumePanel"
                                , "Master Volume"
                                , "buttonMuteMasterVolume"
                                , "groupBoxMasterVolume"
                                , "levelSliderMasterVolume"
                                , "levelMeterMasterVolume"
                                , "PropertyDictionary[masterVolume].Value"
                                , "PropertyDictionary[masterMute].Value"
                                , "MeterLevelDictionary[masterVolume]"
                                , addAreaType.RightArea);
            }
        }

        /// <summary>
        /// Wraps a StereoInputPanel in a 120-wide Viewbox, names its inner parts, binds gain, mute
        /// and both meters to DataContext and appends it to the chosen area. Binding.Source is the
        /// DataContext object at call time, so DataContext must already be set when the constructor
        /// runs; a later DataContext change does not re-point these bindings.
        /// </summary>
        private void AddStereoPanel(
                                    string viewBoxName
                                  , string levelTextBoxName
                                  , string stereoPanelControlName
                                  , string stereoPanelLabelName
                                  , string muteButtonName
                                  , string groupBoxName
                                  , string levelSliderName
                                  , string levelMeterLeftName
                                  , string levelMeterRightName
                                  , string levelTextBoxBindingPath
                                  , string muteButtonBindingPath
                                  , string meterLeftBindingPath
                                  , string meterRightBindingPath
                                  , addAreaType areaType)
        {
            // A fixed width of 120 makes the Viewbox scale the panel to that width. Only
            // "masterVolumePanelViewbox" gets a 15-unit left margin, matched by exact name.
            Viewbox viewbox = new Viewbox()
            {
                Margin = new Thickness(viewBoxName == "masterVolumePanelViewbox" ? 15 : 0, 0, 0, 0),
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Width = 120,
                Name = viewBoxName
            };

            // The stereoPanelLabelName argument is display text shown as the panel's Label, not an
            // element name.
            StereoInputPanel stereoPanel = new StereoInputPanel()
            {
                Margin = new Thickness(6, 4, 6, 4),
                Name = stereoPanelControlName,
                Label = stereoPanelLabelName
            };

            //Set Binding 
            Binding gainBinding = new Binding()
            {
                Source = DataContext,
                Path = new PropertyPath(levelTextBoxBindingPath),
                Mode = BindingMode.TwoWay,
                Converter = new DoubleConverter()
            };

            // Mute and meter bindings have no converter, unlike gain, which goes through
            // DoubleConverter.
            Binding muteBinding = new Binding()
            {
                Source = DataContext,
                Path = new PropertyPath(muteButtonBindingPath),
                Mode = BindingMode.TwoWay
            };

            // The meter bindings are TwoWay like the others, so any value the panel writes to its
            // meter properties flows back into MeterLevelDictionary.
            Binding meterLeftBinding = new Binding()
            {
                Source = DataContext,
                Path = new PropertyPath(meterLeftBindingPath),
                Mode = BindingMode.TwoWay
            };

            // Same as the left meter but bound to the R key, which the callers build as the mono
            // key with "R" inserted.
            Binding meterRightBinding = new Binding()
            {
                Source = DataContext,
                Path = new PropertyPath(meterRightBindingPath),
                Mode = BindingMode.TwoWay
            };


            // Inner controls get per-panel names, such as "levelSliderTelecon2", so panels of the
            // same kind do not share names.
            stereoPanel.LevelTextBox.Name = levelTextBoxName;
            stereoPanel.MuteButton.Name = muteButtonName;
            stereoPanel.InputGroupBox.Name = groupBoxName;
            stereoPanel.LevelSlider.Name = levelSliderName;
            stereoPanel.LevelMeterLeft.Name = levelMeterLeftName;
            stereoPanel.LevelMeterRight.Name = levelMeterRightName;

            // Bindings go on the panel's own dependency properties, not on the inner TextBox,
            // Button, slider or meters.
            stereoPanel.SetBinding(StereoInputPanel.GainValueProperty, gainBinding);
            stereoPanel.SetBinding(StereoInputPanel.MutedProperty, muteBinding);
            stereoPanel.SetBinding(StereoInputPanel.MeterValueLeftProperty, meterLeftBinding);
            stereoPanel.SetBinding(StereoInputPanel.MeterValueRightProperty, meterRightBinding);

            //Add Children
            viewbox.Child = stereoPanel;

            // The enum has two values and both are handled, so every call appends the Viewbox to
            // exactly one area.
            switch (areaType)
            {
                case addAreaType.LeftArea:
                    InputPanelsLeftArea.Children.Add(viewbox);
                    break;
                case addAreaType.RightArea:
                    InputPanelsRightArea.Children.Add(viewbox);
                    break;
            }
        }

        /// <summary>
        /// Mono counterpart of AddStereoPanel: the same Viewbox, naming and bindings, but around an
        /// InputPanel with one meter and one meter key. The same DataContext-at-call-time rule
        /// holds.
        /// </summary>
        private void AddMonauralPanel(
                                        string viewBoxName
                                      , string levelTextBoxName
                                      , string monauralPanelControlName
                                      , string monauralPanelLabelName
                                      , string muteButtonName
                                      , string groupBoxName
                                      , string levelSliderName
                                      , string levelMeterName
                                      , string levelTextBoxBindingPath
                                      , string muteButtonBindingPath
                                      , string meterBindingPath
                                      , addAreaType areaType)
        {
            // Identical to the stereo Viewbox, including the master-volume margin, so mono and
            // stereo panels line up at the same width.
            Viewbox viewbox = new Viewbox()
            {
                Margin = new Thickness(viewBoxName == "masterVolumePanelViewbox" ? 15 : 0, 0, 0, 0),
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Width = 120,
                Name = viewBoxName
            };

            // As in the stereo case, the label argument becomes the visible Label text.
            InputPanel monauralPanel = new InputPanel()
            {
                Margin = new Thickness(6, 4, 6, 4),
                Name = monauralPanelControlName,
                Label = monauralPanelLabelName
            };

            //Set Binding 
            Binding gainBinding = new Binding()
            {
                Source = DataContext,
                Path = new PropertyPath(levelTextBoxBindingPath),
                Mode = BindingMode.TwoWay,
                Converter = new DoubleConverter()
            };

            // Two-way mute, so toggling the panel writes the dictionary value and a changed value
            // updates the button.
            Binding muteBinding = new Binding()
            {
                Source = DataContext,
                Path = new PropertyPath(muteButtonBindingPath),
                Mode = BindingMode.TwoWay
            };

            // A single meter key, such as "MeterLevelDictionary[micMixLevel]", feeds the only
            // meter.
            Binding meterBinding = new Binding()
            {
                Source = DataContext,
                Path = new PropertyPath(meterBindingPath),
                Mode = BindingMode.TwoWay
            };


            // Renames the inner parts the same way as the stereo panel, minus the left/right meter
            // pair.
            monauralPanel.LevelTextBox.Name = levelTextBoxName;
            monauralPanel.MuteButton.Name = muteButtonName;
            monauralPanel.InputGroupBox.Name = groupBoxName;
            monauralPanel.LevelSlider.Name = levelSliderName;
            monauralPanel.LevelMeter.Name = levelMeterName;

            // Only three bindings; there is no MeterValueLeft/Right on a mono InputPanel.
            monauralPanel.SetBinding(InputPanel.GainValueProperty, gainBinding);
            monauralPanel.SetBinding(InputPanel.MutedProperty, muteBinding);
            monauralPanel.SetBinding(InputPanel.MeterValueProperty, meterBinding);

            //Add Children
            viewbox.Child = monauralPanel;

            // Same area selection as the stereo method, so mono and stereo panels interleave in
            // call order.
            switch (areaType)
            {
                case addAreaType.LeftArea:
                    InputPanelsLeftArea.Children.Add(viewbox);
                    break;
                case addAreaType.RightArea:
                    InputPanelsRightArea.Children.Add(viewbox);
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the room list from scratch: it clears the items, refreshes the remote object
        /// dictionary and adds each room 1..6 whose "group,room" key is present. idx counts the
        /// items added, so it equals the new item's index, and the current room is selected when
        /// reached. Example: group 2, room 3, keys "2,1" and "2,3" present gives items [1, 3], and
        /// SelectedIndex becomes 1. If the current room has no key, this loop selects nothing.
        /// </summary>
        public void UpdateRoomNumbersDropDown()
        {
            int idx = -1;
            roomNumberDropDown.Items.Clear();
            // Both values are unboxed with (int), so each dictionary Value must hold a boxed int;
            // any other type throws InvalidCastException.
            int rcGroupNumber = (int)viewModel.PropertyDictionary["rcGroupNumber"].Value;
            int roomNumber = (int)viewModel.PropertyDictionary["roomNumber"].Value;

            // Room Number is loaded when program cannot acquire all group members,
            // Therefore, It Updates whole dictionary to update Room Numbers as possible.
            Node.RefreshRCGroupRemoteObjectDictionary();

            // Load group members Node and update RoomNumber
            for (int currentRoomNumber = 1; currentRoomNumber <= 6; currentRoomNumber++)
            {
                // Keys have the form "<group>,<room>" with no spaces, such as "2,3"; only rooms 1
                // to 6 are probed.
                if (Node.RCGroupRemoteObjectDic.ContainsKey(rcGroupNumber + "," + currentRoomNumber))
                {
                    roomNumberDropDown.Items.Add(currentRoomNumber);
                    idx++;
                    if (currentRoomNumber == roomNumber)
                    {
                        roomNumberDropDown.SelectedIndex = idx;
                    }
                }
            }

            // Disabled in Online mode.
            if (IDEForm.Instance.IsOnline)
            {
                // This method only ever disables the drop-down; offline it leaves IsEnabled as it
                // was.
                roomNumberDropDown.IsEnabled = false;
            }
        }

        /// <summary>
        /// The node's child windows are closed before the base close handler runs.
        /// </summary>
        protected override void PART_CLOSE_Click(object sender, RoutedEventArgs e)
        {
            Node.CloseAllChildWindow();
        
            base.PART_CLOSE_Click(sender, e);
        }
        /// <summary>
        /// Shows the room-combine UI for a node, or for the node that owns its RC layout panel if
        /// there is one. An already visible layout window is activated first, then a visible RC
        /// window. Otherwise both windows are initialised and one is shown: the RC window when
        /// "roomLayoutState" is non-empty or the IDE is online, else the layout window. A null node
        /// does nothing.
        /// </summary>
        public void OpenRoomWindow(Norvivex.Creator.Nodes.CRR node)
        {
            if (node == null)
                return;

            // A null owner means the node keeps its own windows.
            Norvivex.Creator.Nodes.CRR owner = Norvivex.Creator.Nodes.CRR.GetOwnerOfRcLayoutPanel(node);
            if (owner != null)
                node = owner;

            // The layout window is checked first, so it wins if both windows are visible.
            if (node.RCLayoutWindow != null && node.RCLayoutWindow.Visibility == Visibility.Visible)
            {
                node.RCLayoutWindow.Activate();
            }
            else if (node.RCWindow != null && node.RCWindow.Visibility == Visibility.Visible)
            {
                node.RCWindow.Activate();
            }
            else
            {
                // Only after this call are RCWindow and RCLayoutWindow used without a null check.
                node.InitializeRCWindows();

                // A saved layout state or online mode goes straight to the RC window and hides the
                // layout window; with neither, the layout window is shown for setting up the
                // layout.
                if (!node.GetProperty("roomLayoutState").GetValue().ToString().Equals(string.Empty) || IDEForm.Instance.IsOnline)
                {
                    node.RCWindow.Show();
                    node.RCWindow.Activate();
                    node.RCLayoutWindow.Hide();
                }
                else
                {
                    node.RCLayoutWindow.Show();
                    node.RCLayoutWindow.Activate();
                }
            }
        }

        /// <summary>
        /// Handler for the combine area's button; it opens the room window for this panel's node.
        /// </summary>
        private void RoomCombineButton_Click(object sender, RoutedEventArgs e)
        {
            OpenRoomWindow(Node);
        }

        /// <summary>
        /// An "advancedMode" of true opens the CRR matrix form and false the speaker matrix form;
        /// bool.Parse throws on any other text.
        /// </summary>
        private void MatrixButton_Click(object sender, RoutedEventArgs e)
        {
            if (bool.Parse(Node.GetProperty("advancedMode").GetValue().ToString()))
                Node.OpenCrrMatrixForm();
            else
                Node.OpenSpeakerMatrixForm();
        }
    }
}
