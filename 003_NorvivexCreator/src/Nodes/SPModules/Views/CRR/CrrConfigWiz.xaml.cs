/*
 * Builds a window for configuring a CRR node. The node constructor first copies the node's channel
 * counts and per-channel mono/stereo choices into the view model. The window then sets the spinner
 * ranges and creates a control for every possible channel in each group: mics, overhead speakers,
 * far-end and aux, plus the single mics-mix, front and program entries. Each control's stereo and
 * enable flags are two-way bound to view-model properties. Its visibility is bound through a
 * converter to the control's Tag and the group's current count, so a count change only
 * re-evaluates visibility of controls already built. Port labels come from the node's numbered
 * leftPortLabel/rightPortLabel properties, offset from the first port of the matching type, and a
 * stereo channel takes two consecutive numbers.
 */
namespace Norvivex.Creator.Nodes.SPModules.Views.CRR
{
    using Norvivex.Creator.Nodes;
    using Norvivex.Creator.Nodes.SPModules.ViewModels.CRR;
    using Norvivex.Creator.Nodes.Shared;
    using System.Windows;
    using System.Windows.Forms;
    using System.Windows.Input;
    using static Norvivex.Creator.Nodes.CRR;

    /// <summary>
    /// Interaction logic for CrrConfigWiz.xaml
    /// </summary>
    public partial class CrrConfigWiz : Window
    {
        /// <summary>
        /// Taken from DataContext, so it is null when DataContext is not a
        /// CrrConfigWizardViewmodel. InitializeUpdownRange, UpdateViewModelCount and the per-group
        /// panel builders all dereference it without a check.
        /// </summary>
        public CrrConfigWizardViewmodel ViewModel;

        public CrrConfigWiz()
        {
            this.InitializeComponent();
            // Read only after InitializeComponent, so any DataContext declared in the markup
            // already exists. This constructor leaves Node null, so every builder keeps its
            // built-in default labels, and the front and program panels start in stereo.
            this.ViewModel = this.DataContext as CrrConfigWizardViewmodel;
            this.InitializeGUIComponents();
        }

        /// <summary>
        /// Supplies counts, stereo flags and port labels. Each panel builder checks it for null
        /// before reading, but UpdateViewModelCount does not, which is why only the node
        /// constructor calls that method.
        /// </summary>
        public CRR Node { get; set; }

        public CrrConfigWiz(CRR node)
        {
            this.InitializeComponent();
            this.ViewModel = this.DataContext as CrrConfigWizardViewmodel;
            this.Node = node;
            // Node must be assigned before this call because UpdateViewModelCount reads it
            // unchecked. The call must also come before InitializeGUIComponents, because the
            // builders compare each loop index with MicCount, SpkrCount, FarEndCount and AuxCount.
            this.UpdateViewModelCount();
            this.InitializeGUIComponents();
        }

        /// <summary>
        /// Sets the spinner limits first and then runs the builders. Each builder appends to its
        /// own container, so the order between builders does not affect layout; within a group,
        /// controls are added by ascending channel number.
        /// </summary>
        private void InitializeGUIComponents()
        {
            this.InitializeUpdownRange();
            this.GenerateMicsMixPanel();
            this.GenerateFrontOutPanel();
            this.GenerateMicInPanels();
            this.GenerateSpkrOutPanels();
            this.GenerateProgramPanel();
            this.GenerateFarEndPanels();
            this.GenerateAuxOutPanels();
        }

        //Set Up/Down range
        private void InitializeUpdownRange()
        {
            // The same Max values bound the builder loops, so every count a spinner allows has a
            // prebuilt control for each channel up to it.
            this.SpinnerMicInCount.Minimum = this.ViewModel.MinMicCount;
            this.SpinnerMicInCount.Maximum = this.ViewModel.MaxMicCount;
            this.SpinnerSpkrOutCount.Minimum = this.ViewModel.MinSpkrCount;
            this.SpinnerSpkrOutCount.Maximum = this.ViewModel.MaxSpkrCount;
            this.SpinnerFarEndCount.Minimum = this.ViewModel.MinFarCount;
            this.SpinnerFarEndCount.Maximum = this.ViewModel.MaxFarCount;
            this.SpinnerAuxCount.Minimum = this.ViewModel.MinAuxCount;
            this.SpinnerAuxCount.Maximum = this.ViewModel.MaxAuxCount;
        }

        /// <summary>
        /// Fills the view model from the node. telSrcList and auxSrcList are comma-separated, one
        /// entry per channel, and an entry equal to "S" marks that channel stereo while any other
        /// entry marks it mono. For example, with FarEndCount 3 and entries S, anything else, S,
        /// FarEndStereo becomes [true, false, true].
        /// </summary>
        private void UpdateViewModelCount()
        {
            // Speaker and far-end counts come from CountOfVoicelift and CountOfTelecon, so those
            // node properties drive the overhead and far-end rows.
            this.ViewModel.MicCount = this.Node.CountOfMic;
            this.ViewModel.SpkrCount = this.Node.CountOfVoicelift;
            this.ViewModel.FarEndCount = this.Node.CountOfTelecon;
            this.ViewModel.AuxCount = this.Node.CountOfAux;

            var chKeyList = this.Node.GetProperty("telSrcList").GetValue().ToString().Split(',');

            // Only the first FarEndCount entries are read, so the list needs at least that many
            // entries and FarEndStereo that many slots, or indexing throws. Split does not trim,
            // so an entry with spaces around the S does not count as stereo.
            for (int i = 0; i < this.ViewModel.FarEndCount; i++)
            {
                this.ViewModel.FarEndStereo[i] = chKeyList[i].Equals("S");
            }

            // The casts require these properties to hold booleans; any other type throws
            // InvalidCastException. A true prgSrc or frontSrc means stereo, which is the same test
            // the program and front builders use to pick two port labels.
            this.ViewModel.ProgramEnable = (bool)this.Node.GetProperty("prgEnable").GetValue();
            this.ViewModel.ProgramStereo = (bool)this.Node.GetProperty("prgSrc").GetValue();
            this.ViewModel.FrontEnable = (bool)this.Node.GetProperty("frontEnable").GetValue();
            this.ViewModel.FrontStereo = (bool)this.Node.GetProperty("frontSrc").GetValue();

            chKeyList = this.Node.GetProperty("auxSrcList").GetValue().ToString().Split(',');

            // Same rule as the far-end loop: auxSrcList needs at least AuxCount entries.
            for (int i = 0; i < this.ViewModel.AuxCount; i++)
            {
                this.ViewModel.AuxStereo[i] = chKeyList[i].Equals("S");
            }

            // Both flags come from one property, one of them negated, so after this call exactly
            // one of AecRef and AecRefSpkrZone is true.
            this.ViewModel.AecRef = !(bool)this.Node.GetProperty("aecRefSpkrZone").GetValue();
            this.ViewModel.AecRefSpkrZone = (bool)this.Node.GetProperty("aecRefSpkrZone").GetValue();
        }

        private void PART_TITLEBAR_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button to be down, which this handler's event guarantees, so
            // the window follows the mouse while the title bar is held.
            this.DragMove();
        }

        /// <summary>
        /// Shows the name of the node's first MicsMix input port in the editable MicsMixLabel box.
        /// The found index plus one forms the property name; an index of 3 reads leftPortLabel4.
        /// </summary>
        public void GenerateMicsMixPanel()
        {
            if (this.Node != null)
            {
                int firstLeftIndex = this.Node.FindFirstIndexByTypeFromLeftPorts(CrrPortType.MicsMix);
                this.MicsMixLabel.Text = this.Node.GetProperty("leftPortLabel" + (firstLeftIndex + 1)).GetValue().ToString();
            }

            // The select-on-focus behaviour is attached in both constructor paths, with or without
            // a node.
            this.SetGotFocusOfTextBox(this.MicsMixLabel);
        }

        /// <summary>
        /// Set the Event handler on the given TextBox so that it will get focused and selected when double clicked.
        /// </summary>
        /// <param name="targetTextBox">Target TextBox that will be handled.</param>
        private void SetGotFocusOfTextBox(System.Windows.Controls.TextBox targetTextBox)
        {
            // When the TextBox is focused, Select all content in it.
            targetTextBox.GotFocus += (sender, e) =>
            {
                // Runs on every focus gain, including keyboard tabbing, not only on mouse presses.
                targetTextBox.SelectAll();
            };

            // Control Focusing to TextBox by double clicking.
            targetTextBox.PreviewMouseDown += (sender, e) =>
            {
                // If the TextBox is already focused, do nothing.
                if (targetTextBox.IsFocused)
                {
                    // An already-focused box lets the press through so the user can place the
                    // caret or drag-select inside the text.
                    return;
                }

                // When the TextBox is NOT focused, focus on it.
                e.Handled = true;
                // Marking the press handled stops the TextBox from placing the caret on this
                // click, which would otherwise clear the selection made by the GotFocus handler.
                // Any mouse button press on an unfocused box takes this path, not only a double
                // click.
                targetTextBox.Focus();
            };
        }

        /// <summary>
        /// Builds the single front output channel. Its labels are replaced from the node's
        /// right-side ports only when a node is present and frontEnable is true.
        /// </summary>
        private void GenerateFrontOutPanel()
        {
            // Fixed channel number 1, used in the control names and as the 1-based offset from the
            // first Output port.
            int portIndex = 0 + 1;
            FrontAndOverheadOutChannel newChannel = new FrontAndOverheadOutChannel()
            {
                Name = "FrontChannel",
                Tag = portIndex,
                LabelOut = { Text = "Front" },
                LabelOutL = { Text = "Front L" },
                LabelOutR = { Text = "Front R" },
                CheckboxStereo = { Name = "FrontCheckboxStereo" + portIndex },
                GridChannel = { Name = "FrontGridChannel" + portIndex },
                PanelStereo = { Name = "FrontPanelStereo" + portIndex },
                PanelOut = { Name = "FrontPanelOut" + portIndex }
            };

            // Two-way, so toggling stereo or enable on the control writes FrontStereo and
            // FrontEnable back to the view model, which UpdateViewModelCount filled from frontSrc
            // and frontEnable.
            System.Windows.Data.Binding stereoBinding = new System.Windows.Data.Binding()
                {
                    Source = this.DataContext,
                    Path = new PropertyPath("FrontStereo"),
                    Mode = System.Windows.Data.BindingMode.TwoWay,
                };

            System.Windows.Data.Binding useEnableBinding = new System.Windows.Data.Binding()
                {
                    Source = this.DataContext,
                    Path = new PropertyPath("FrontEnable"),
                    Mode = System.Windows.Data.BindingMode.TwoWay,
                };
           

            newChannel.SetBinding(FrontAndOverheadOutChannel.StereoProperty, stereoBinding);
            newChannel.SetBinding(FrontAndOverheadOutChannel.UseEnableProperty, useEnableBinding);

            //Override the default if there is a CRR context (i.e. This is not the Unit test mode)
            if (this.Node != null)
            {
                // With frontEnable false the control is still added, but its labels keep their
                // "Front" defaults.
                if ((bool)this.Node.GetProperty("frontEnable").GetValue())
                {
                    int firstLeftIndex = this.Node.FindFirstIndexByTypeFromRightPorts(CrrPortType.Output);

                    // Stereo takes two consecutive ports: with the first Output port at index 5, L
                    // reads rightPortLabel6 and R reads rightPortLabel7.
                    if ((bool)this.Node.GetProperty("frontSrc").GetValue())
                    {
                        newChannel.LabelOut.Text = "Front";
                        newChannel.LabelOutL.Text = this.Node.GetProperty("rightPortLabel" + (firstLeftIndex + portIndex)).GetValue().ToString();
                        newChannel.LabelOutR.Text = this.Node.GetProperty("rightPortLabel" + (firstLeftIndex + portIndex + 1)).GetValue().ToString();
                    }
                    else
                    {
                        // Mono reads only rightPortLabel(first + 1), for example rightPortLabel6,
                        // and builds the L and R texts by appending " L" and " R" to it.
                        newChannel.LabelOut.Text = this.Node.GetProperty("rightPortLabel" + (firstLeftIndex + portIndex)).GetValue().ToString();
                        newChannel.LabelOutL.Text = this.Node.GetProperty("rightPortLabel" + (firstLeftIndex + portIndex)).GetValue() + " L";
                        newChannel.LabelOutR.Text = this.Node.GetProperty("rightPortLabel" + (firstLeftIndex + portIndex)).GetValue() + " R";
                    }
                }
            }
            else
            {
                // Without a node the front channel defaults to stereo.
                newChannel.Stereo = true;
            }

            this.PanelFrontContents.Children.Add(newChannel);
        }

        /// <summary>
        /// Creates MaxMicCount mic input controls up front, whatever MicCount is, and leaves it to
        /// each control's visibility binding to show only the channels the current count calls for.
        /// </summary>
        public void GenerateMicInPanels()
        {
            for (int i = 0; i < this.ViewModel.MaxMicCount; i++)
            {
                int portIndex = i + 1;

                DirectMicsInChannel newChannel = new DirectMicsInChannel()
                {
                    Index = portIndex,
                    Name = "MicInChannel" + portIndex,
                    Tag = portIndex,
                    SnapsToDevicePixels = true,
                    LabelIn = { Text = "Mic " + portIndex + " (Pre-AEC)" },
                    GridChannel = { Name = "GridChannel" + portIndex },
                    PanelIn = { Name = "PanelIn" + portIndex }
                };

                //Override the default if there is a CRR context (i.e. This is not the Unit test mode)
                if (this.Node != null && i < this.ViewModel.MicCount && 0 < this.ViewModel.SpkrCount)
                {
                    // Node labels replace the "Mic N (Pre-AEC)" default only for mics below
                    // MicCount and only when SpkrCount is above zero. Mic N reads
                    // leftPortLabel(first Mic index + N); a first index of 2 and mic 3 give
                    // leftPortLabel5.
                    int firstLeftIndex = this.Node.FindFirstIndexByTypeFromLeftPorts(CrrPortType.Mic);
                    newChannel.LabelIn.Text = this.Node.GetProperty("leftPortLabel" + (firstLeftIndex + portIndex)).GetValue().ToString();
                }

                //Bind the stereo property
                var stereoBinding = new System.Windows.Data.Binding()
                {
                    Source = this.DataContext,
                    Path = new PropertyPath("MicStereo[" + (portIndex - 1) + "]"),
                    Mode = System.Windows.Data.BindingMode.TwoWay,
                };

                //Bind the visibility property
                System.Windows.Data.MultiBinding visibilityBinding;

                //7th channel has a '|' follows, and hence it does not display in Stereo case.
                if (i >= 7)
                {
                    // Both converters receive the same two inputs: the channel's 1-based Tag, then
                    // MicCount. Only the comparison applied differs between channels 1–7 and
                    // channel 8 onward.
                    visibilityBinding = new System.Windows.Data.MultiBinding() { Converter = new VisibilityIntegerEqualsConverter() };
                }
                else
                {
                    visibilityBinding = new System.Windows.Data.MultiBinding() { Converter = new VisibilityIntegerConverter() };
                }

                // Binding to the control's own Tag gives the converter the channel number without
                // adding a separate property.
                visibilityBinding.Bindings.Add(new System.Windows.Data.Binding("Tag") { Source = newChannel });
                visibilityBinding.Bindings.Add(new System.Windows.Data.Binding("MicCount") { Source = this.DataContext });
                visibilityBinding.NotifyOnSourceUpdated = true;

                newChannel.SetBinding(System.Windows.UIElement.VisibilityProperty, visibilityBinding);
                // The stereo path index is portIndex - 1, so mic 1 binds to MicStereo[0]. The view
                // model's list needs MaxMicCount entries for every path to resolve.
                newChannel.SetBinding(DirectMicsInChannel.StereoProperty, stereoBinding);

                //Add
                this.PanelMicContents.Children.Add(newChannel);

                //Add '|' following 7th Mic (Which reaches 8th Mic) for the use of UI Only.
                if (i == 6)
                {
                    // Inserted right after mic 7, so it sits between mic 7 and mic 8 in the panel.
                    // Its Tag of 8 (i + 2) makes VisibilityIntegerConverter judge it as it would
                    // judge an 8th channel.
                    System.Windows.Controls.Label spacer = new System.Windows.Controls.Label()
                        {
                            Content = "|",
                            Margin = new System.Windows.Thickness(15, 0, 0, 0),
                            Tag = i + 2,
                            HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                            VerticalAlignment = System.Windows.VerticalAlignment.Center
                        };

                    //Bind the visibility property
                    var spacerVisibilityBinding = new System.Windows.Data.MultiBinding()
                    {
                        Converter = new VisibilityIntegerConverter()
                    };

                    spacerVisibilityBinding.Bindings.Add(new System.Windows.Data.Binding("Tag") { Source = spacer });
                    spacerVisibilityBinding.Bindings.Add(new System.Windows.Data.Binding("MicCount") { Source = this.DataContext });
                    spacerVisibilityBinding.NotifyOnSourceUpdated = true;
                    spacer.SetBinding(System.Windows.UIElement.VisibilityProperty, spacerVisibilityBinding);

                    this.PanelMicContents.Children.Add(spacer);
                }
            }
        }
    
        /// <summary>
        /// Creates MaxSpkrCount overhead speaker outputs with AllowStereo false, visibility tied to
        /// SpkrCount, and a spacer after the 7th, mirroring the mic row.
        /// </summary>
        public void GenerateSpkrOutPanels()
        {
            for (int i = 0; i < this.ViewModel.MaxSpkrCount; i++)
            {
                int portIndex = i + 1;

                FrontAndOverheadOutChannel newChannel = new FrontAndOverheadOutChannel()
                {
                    Index = portIndex,
                    Name = "SpkrOutChannel" + portIndex,
                    Tag = portIndex,
                    AllowStereo = false,
                    LabelOut = { Text = (portIndex == 1) ? "Overhead" : "Overhead " + portIndex },
                    LabelOutL = { Text = "Overhead " + portIndex + " L" },
                    LabelOutR = { Text = "Overhead " + portIndex + " R" },
                    CheckboxStereo = { Name = "SpkrCheckboxStereo" + portIndex },
                    GridChannel = { Name = "SpkrGridChannel" + portIndex },
                    PanelStereo = { Name = "SpkrPanelStereo" + portIndex },
                    PanelOut = { Name = "SpkrPanelOut" + portIndex }
                };

                //Override the default if there is a CRR context (i.e. This is not the Unit test mode)
                if (this.Node != null && i < this.ViewModel.SpkrCount)
                {
                    // Labels are taken only for speakers below SpkrCount, counted from the first
                    // Spkr port on the right side.
                    int firstLeftIndex = this.Node.FindFirstIndexByTypeFromRightPorts(CrrPortType.Spkr);

                    // When aecRefSpkrZone is true the port number advances by two per speaker
                    // (first + portIndex + i = first + 2i + 1). With a first index of 4, speakers
                    // 1, 2 and 3 read rightPortLabel5, 7 and 9; otherwise they read 5, 6 and 7.
                    if ((bool)this.Node.GetProperty("aecRefSpkrZone").GetValue())
                    {
                        newChannel.LabelOut.Text = this.Node.GetProperty("rightPortLabel" + (firstLeftIndex + portIndex + i)).GetValue().ToString();
                    }
                    else
                    {
                        newChannel.LabelOut.Text = this.Node.GetProperty("rightPortLabel" + (firstLeftIndex + portIndex)).GetValue().ToString();
                    }
                }

                //Bind the stereo property
                var stereoBinding = new System.Windows.Data.Binding()
                {
                    Source = this.DataContext,
                    Path = new PropertyPath("SpkrStereo[" + (portIndex - 1) + "]"),
                    Mode = System.Windows.Data.BindingMode.TwoWay,
                };

                //Bind the visibility property
                System.Windows.Data.MultiBinding visibilityBinding;

                //7th channel has a '|' follows, and hence it does not display in Stereo case.
                if (i >= 7)
                {
                    visibilityBinding = new System.Windows.Data.MultiBinding() { Converter = new VisibilityIntegerEqualsConverter() };
                }
                else
                {
                    visibilityBinding = new System.Windows.Data.MultiBinding() { Converter = new VisibilityIntegerConverter() };
                }

                visibilityBinding.Bindings.Add(new System.Windows.Data.Binding("Tag") { Source = newChannel });
                visibilityBinding.Bindings.Add(new System.Windows.Data.Binding("SpkrCount") { Source = this.DataContext });
                visibilityBinding.NotifyOnSourceUpdated = true;

                newChannel.SetBinding(System.Windows.UIElement.VisibilityProperty, visibilityBinding);
                newChannel.SetBinding(OutChannel.StereoProperty, stereoBinding);

                //Add
                this.PanelSpkrContents.Children.Add(newChannel);
                // The view model receives the controls themselves in channel order. Each call
                // appends, so running this method again would add a second set.
                this.ViewModel.OverheadChannel.Add(newChannel);

                //Add '|' following 7th Spkr
                if (i == 6)
                {
                    // Same Tag 8 visibility rule as the mic spacer, but placed with a right margin
                    // and right alignment.
                    System.Windows.Controls.Label spacer = new System.Windows.Controls.Label()
                    {
                        Content = "|",
                        Margin = new System.Windows.Thickness(0, 0, 15, 0),
                        Tag = i + 2,
                        HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                        VerticalAlignment = System.Windows.VerticalAlignment.Center
                    };

                    //Bind the visibility property
                    var spacerVisibilityBinding = new System.Windows.Data.MultiBinding()
                    {
                        Converter = new VisibilityIntegerConverter()
                    };

                    spacerVisibilityBinding.Bindings.Add(new System.Windows.Data.Binding("Tag") { Source = spacer });
                    spacerVisibilityBinding.Bindings.Add(new System.Windows.Data.Binding("SpkrCount") { Source = this.DataContext });
                    spacerVisibilityBinding.NotifyOnSourceUpdated = true;
                    spacer.SetBinding(System.Windows.UIElement.VisibilityProperty, spacerVisibilityBinding);

                    this.PanelSpkrContents.Children.Add(spacer);
                }
            }
        }

        /// <summary>
        /// Builds the single program input channel. It mirrors the front panel but uses left input
        /// ports, the Program port type and the prgEnable/prgSrc properties, with channel number
        /// fixed at 1.
        /// </summary>
        private void GenerateProgramPanel()
        {
            ProgramInChannel newChannel = new ProgramInChannel()
            {
                Name = "ProgramChannel",
                Tag = 1,
                LabelIn = { Text = "Program" },
                LabelInL = { Text = "Program L" },
                LabelInR = { Text = "Program R" },
                CheckboxStereo = { Name = "PrgCheckboxStereo" + 1 },
                GridChannel = { Name = "PrgGridChannel" + 1 },
                PanelIn = { Name = "PrgPanelIn" + 1 },
                PanelStereo = { Name = "PrgPanelStereo" + 1 }
            };

            // Both bindings are two-way, so ProgramStereo and ProgramEnable in the view model
            // track the control's switches.
            System.Windows.Data.Binding stereoBinding = new System.Windows.Data.Binding()
            {
                Source = this.DataContext,
                Path = new PropertyPath("ProgramStereo"),
                Mode = System.Windows.Data.BindingMode.TwoWay,
            };

            System.Windows.Data.Binding useEnableBinding = new System.Windows.Data.Binding()
            {
                Source = this.DataContext,
                Path = new PropertyPath("ProgramEnable"),
                Mode = System.Windows.Data.BindingMode.TwoWay,
            };

            newChannel.SetBinding(ProgramInChannel.StereoProperty, stereoBinding);
            newChannel.SetBinding(ProgramInChannel.UseEnableProperty, useEnableBinding);

            //Override the default if there is a CRR context (i.e. This is not the Unit test mode)
            if (this.Node != null)
            {
                // With prgEnable false the channel is still added, with its "Program" default
                // labels.
                if ((bool)this.Node.GetProperty("prgEnable").GetValue())
                {
                    int firstLeftIndex = this.Node.FindFirstIndexByTypeFromLeftPorts(CrrPortType.Program);

                    // Stereo takes two consecutive left ports: a first Program index of 0 gives
                    // leftPortLabel1 for L and leftPortLabel2 for R.
                    if ((bool)this.Node.GetProperty("prgSrc").GetValue())
                    {
                        newChannel.LabelIn.Text = "Program";
                        newChannel.LabelInL.Text = this.Node.GetProperty("leftPortLabel" + (firstLeftIndex + 1)).GetValue().ToString();
                        newChannel.LabelInR.Text = this.Node.GetProperty("leftPortLabel" + (firstLeftIndex + 1 + 1)).GetValue().ToString();
                    }
                    else
                    {
                        // Mono reads one port, leftPortLabel(first + 1), and derives the L and R
                        // texts by appending " L" and " R".
                        newChannel.LabelIn.Text = this.Node.GetProperty("leftPortLabel" + (firstLeftIndex + 1)).GetValue().ToString();
                        newChannel.LabelInL.Text = this.Node.GetProperty("leftPortLabel" + (firstLeftIndex + 1)).GetValue() + " L";
                        newChannel.LabelInR.Text = this.Node.GetProperty("leftPortLabel" + (firstLeftIndex + 1)).GetValue() + " R";
                    }
                }
            }
            else
            {
                // Without a node the program enable checkbox is ticked and the channel defaults to
                // stereo.
                this.CheckboxPgrmEnable.IsChecked = true;
                newChannel.Stereo = true;
            }

            this.PanelPgrmContent.Children.Add(newChannel);
        }

        /// <summary>
        /// Creates MaxFarCount far-end channels, each with an input side on the left ports and an
        /// output side on the right ports. A stereo channel uses two consecutive ports per side, so
        /// stereoCount counts the stereo channels already placed and shifts every later channel's
        /// port number by that count.
        /// </summary>
        public void GenerateFarEndPanels()
        {
            int stereoCount = 0;

            for (int i = 0; i < this.ViewModel.MaxFarCount; i++)
            {
                int portIndex = i + 1;

                InOutChannel newChannel = new InOutChannel()
                    {
                        Index = portIndex,
                        Name = "FarEndChannel" + portIndex,
                        Tag = portIndex,
                        Label = "Far End",
                        LabelIn = { Text = "Far End " + portIndex },
                        LabelInL = { Text = "Far End " + portIndex + " L" },
                        LabelInR = { Text = "Far End " + portIndex + " R" },
                        LabelOut = { Text = "Far End " + portIndex },
                        LabelOutL = { Text = "Far End " + portIndex + " L" },
                        LabelOutR = { Text = "Far End " + portIndex + " R" },
                        CheckboxStereo = { Name = "FarEndCheckboxStereo" + portIndex },
                        GridChannel = { Name = "FarEndGridChannel" + portIndex },
                        PanelIn = { Name = "FarEndPanelIn" + portIndex },
                        PanelStereo = { Name = "FarEndPanelStereo" + portIndex },
                        PanelOut = { Name = "FarEndPanelOut" + portIndex }
                    };

                //Override the default if there is a CRR context (i.e. This is not the Unit test mode)
                if (this.Node != null && i < this.ViewModel.FarEndCount)
                {
                    // Both first-port indexes are looked up again on every pass, although they do
                    // not depend on i.
                    int firstLeftIndex = this.Node.FindFirstIndexByTypeFromLeftPorts(CrrPortType.FarEndIn);
                    int firstRightIndex = this.Node.FindFirstIndexByTypeFromRightPorts(CrrPortType.FarEndOut);

                    // The list is re-read for each channel and needs at least FarEndCount entries.
                    var chKeyList = this.Node.GetProperty("telSrcList").GetValue().ToString().Split(',');

                    // Example with firstLeftIndex 10 and entries stereo, mono, stereo. Channel 1
                    // reads leftPortLabel11 and 12 and raises stereoCount to 1. Channel 2 reads
                    // leftPortLabel13 (10 + 2 + 1). Channel 3 reads leftPortLabel14 and 15. Output
                    // labels use the same offsets from firstRightIndex.
                    if (chKeyList[i].Equals("S"))
                    {
                        newChannel.LabelIn.Text = "Far End " + portIndex;
                        newChannel.LabelInL.Text = this.Node.GetProperty("leftPortLabel" + (firstLeftIndex + portIndex + stereoCount)).GetValue().ToString();
                        newChannel.LabelInR.Text = this.Node.GetProperty("leftPortLabel" + (firstLeftIndex + portIndex + stereoCount + 1)).GetValue().ToString();
                        newChannel.LabelOut.Text = "Far End " + portIndex;
                        newChannel.LabelOutL.Text = this.Node.GetProperty("rightPortLabel" + (firstRightIndex + portIndex + stereoCount)).GetValue().ToString();
                        newChannel.LabelOutR.Text = this.Node.GetProperty("rightPortLabel" + (firstRightIndex + portIndex + stereoCount + 1)).GetValue().ToString();
                        stereoCount++;
                    }
                    else
                    {
                        // Mono uses one port per side; LabelIn and LabelOut show that port's name,
                        // and the L/R texts append " L" or " R" to it.
                        newChannel.LabelIn.Text = this.Node.GetProperty("leftPortLabel" + (firstLeftIndex + portIndex + stereoCount)).GetValue().ToString();
                        newChannel.LabelInL.Text = this.Node.GetProperty("leftPortLabel" + (firstLeftIndex + portIndex + stereoCount)).GetValue() + " L";
                        newChannel.LabelInR.Text = this.Node.GetProperty("leftPortLabel" + (firstLeftIndex + portIndex + stereoCount)).GetValue() + " R";
                        newChannel.LabelOut.Text = this.Node.GetProperty("rightPortLabel" + (firstRightIndex + portIndex + stereoCount)).GetValue().ToString();
                        newChannel.LabelOutL.Text = this.Node.GetProperty("rightPortLabel" + (firstRightIndex + portIndex + stereoCount)).GetValue() + " L";
                        newChannel.LabelOutR.Text = this.Node.GetProperty("rightPortLabel" + (firstRightIndex + portIndex + stereoCount)).GetValue() + " R";
                    }
                }

                //Bind the stereo property
                var stereoBinding = new System.Windows.Data.Binding()
                {
                    Source = this.DataContext,
                    Path = new PropertyPath("FarEndStereo[" + (portIndex - 1) + "]"),
                    Mode = System.Windows.Data.BindingMode.TwoWay,
                };

                //Bind the visibility property
                var visibilityBinding = new System.Windows.Data.MultiBinding() { Converter = new VisibilityIntegerConverter() };
                // Every far-end channel uses VisibilityIntegerConverter with FarEndCount, and this
                // row has no spacer.
                visibilityBinding.Bindings.Add(new System.Windows.Data.Binding("Tag") { Source = newChannel });
                visibilityBinding.Bindings.Add(new System.Windows.Data.Binding("FarEndCount") { Source = this.DataContext });
                visibilityBinding.NotifyOnSourceUpdated = true;

                newChannel.SetBinding(System.Windows.UIElement.VisibilityProperty, visibilityBinding);
                newChannel.SetBinding(InOutChannel.StereoProperty, stereoBinding);

                //Add
                this.PanelFarEndContent.Children.Add(newChannel);
            }
        }

        /// <summary>
        /// Creates MaxAuxCount aux outputs on the right ports, using the far-end stereoCount offset
        /// scheme with auxSrcList. With a first Aux index of 20 and entries mono, stereo, aux 1
        /// reads rightPortLabel21 and aux 2 reads rightPortLabel22 and 23.
        /// </summary>
        public void GenerateAuxOutPanels()
        {
            int stereoCount = 0;

            for (int i = 0; i < this.ViewModel.MaxAuxCount; i++)
            {
                int portIndex = i + 1;

                OutChannel newChannel = new OutChannel()
                    {
                        Index = portIndex,
                        Name = "AuxOutChannel" + portIndex,
                        Tag = portIndex,
                        LabelOut = { Text = "Aux " + portIndex },
                        LabelOutL = { Text = "Aux " + portIndex + " L" },
                        LabelOutR = { Text = "Aux " + portIndex + " R" }
                    };

                //Override the default if there is a CRR context (i.e. This is not the Unit test mode)
                if (this.Node != null && i < this.ViewModel.AuxCount)
                {
                    int firstRightIndex = this.Node.FindFirstIndexByTypeFromRightPorts(CrrPortType.Aux);

                    // Read per channel, and only for channels below AuxCount, so the list needs at
                    // least AuxCount entries.
                    var chKeyList = this.Node.GetProperty("auxSrcList").GetValue().ToString().Split(',');

                    if (chKeyList[i].Equals("S"))
                    {
                        newChannel.LabelOut.Text = "Aux " + portIndex;
                        newChannel.LabelOutL.Text = this.Node.GetProperty("rightPortLabel" + (firstRightIndex + portIndex + stereoCount)).GetValue().ToString();
                        newChannel.LabelOutR.Text = this.Node.GetProperty("rightPortLabel" + (firstRightIndex + portIndex + stereoCount + 1)).GetValue().ToString();
                        stereoCount++;
                    }
                    else
                    {
                        newChannel.LabelOut.Text = this.Node.GetProperty("rightPortLabel" + (firstRightIndex + portIndex + stereoCount)).GetValue().ToString();
                        newChannel.LabelOutL.Text = this.Node.GetProperty("rightPortLabel" + (firstRightIndex + portIndex + stereoCount)).GetValue() + " L";
                        newChannel.LabelOutR.Text = this.Node.GetProperty("rightPortLabel" + (firstRightIndex + portIndex + stereoCount)).GetValue() + " R";
                    }
                }

                //Bind the stereo property
                var stereoBinding = new System.Windows.Data.Binding()
                {
                    Source = this.DataContext,
                    Path = new PropertyPath("AuxStereo[" + (portIndex - 1) + "]"),
                    Mode = System.Windows.Data.BindingMode.TwoWay,
                };

                //Bind the visibility property
                var visibilityBinding = new System.Windows.Data.MultiBinding() { Converter = new VisibilityIntegerConverter() };
                visibilityBinding.Bindings.Add(new System.Windows.Data.Binding("Tag") { Source = newChannel });
                // Visibility follows AuxCount through VisibilityIntegerConverter, the same rule as
                // channels 1–7 of the mic and speaker rows.
                visibilityBinding.Bindings.Add(new System.Windows.Data.Binding("AuxCount") { Source = this.DataContext });
                visibilityBinding.NotifyOnSourceUpdated = true;

                newChannel.SetBinding(System.Windows.UIElement.VisibilityProperty, visibilityBinding);
                newChannel.SetBinding(OutChannel.StereoProperty, stereoBinding);

                //Add
                this.PanelAuxContents.Children.Add(newChannel);
            }
        }
    
        /// <summary>
        /// Builds one output channel for the RCNonMicsOut port. Its stereo flag is bound to
        /// RcNonMicsOutStereo, and its visibility to its Tag of 1 and RcNonMicsOutCount.
        /// </summary>
        public void GenerateRCNonMicsOutPanels()
        {
            int portIndex = 0 + 1;

            OutChannel newChannel = new OutChannel()
            {
                Name = "RcNonMicsOutChannel",
                Tag = portIndex,
                Label = "RC NonMics"
            };

            //Override the default if there is a CRR context (i.e. This is not the Unit test mode)
            if (this.Node != null)
            {
                int firstLeftIndex = this.Node.FindFirstIndexByTypeFromRightPorts(CrrPortType.RCNonMicsOut);

                // A true rmNonMicSrc selects two-port labelling: with the first RCNonMicsOut index
                // 7, L reads rightPortLabel8 and R reads rightPortLabel9. Otherwise
                // rightPortLabel8 alone supplies all three texts.
                if ((bool)this.Node.GetProperty("rmNonMicSrc").GetValue())
                {
                    newChannel.LabelOut.Text = "RC NonMics";
                    newChannel.LabelOutL.Text = this.Node.GetProperty("rightPortLabel" + (firstLeftIndex + portIndex)).GetValue().ToString();
                    newChannel.LabelOutR.Text = this.Node.GetProperty("rightPortLabel" + (firstLeftIndex + portIndex + 1)).GetValue().ToString();
                }
                else
                {
                    newChannel.LabelOut.Text = this.Node.GetProperty("rightPortLabel" + (firstLeftIndex + portIndex)).GetValue().ToString();
                    newChannel.LabelOutL.Text = this.Node.GetProperty("rightPortLabel" + (firstLeftIndex + portIndex)).GetValue() + " L";
                    newChannel.LabelOutR.Text = this.Node.GetProperty("rightPortLabel" + (firstLeftIndex + portIndex)).GetValue() + " R";
                }
            }

            //Bind the stereo property
            System.Windows.Data.Binding stereoBinding = new System.Windows.Data.Binding()
                {
                    Source = this.DataContext,
                    Path = new PropertyPath("RcNonMicsOutStereo"),
                    Mode = System.Windows.Data.BindingMode.TwoWay,
                };

            //Bind the visibility property
            System.Windows.Data.MultiBinding visibilityBinding = new System.Windows.Data.MultiBinding() { Converter = new VisibilityIntegerConverter() };
            visibilityBinding.Bindings.Add(new System.Windows.Data.Binding("Tag") { Source = newChannel });
            visibilityBinding.Bindings.Add(new System.Windows.Data.Binding("RcNonMicsOutCount") { Source = this.DataContext });
            visibilityBinding.NotifyOnSourceUpdated = true;

            newChannel.SetBinding(System.Windows.UIElement.VisibilityProperty, visibilityBinding);
            newChannel.SetBinding(OutChannel.StereoProperty, stereoBinding);
        }

        private void OKButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // On a window opened with ShowDialog, setting DialogResult closes it and makes
            // ShowDialog return true.
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Closes a ShowDialog window the same way, with ShowDialog returning false.
            this.DialogResult = false;
        }
    }
}
