/*
 * Per-channel settings dialog for an AutoMicMix node. It binds nine numeric text boxes, an
 * Advanced check box and a "use channel" combo box to channel-suffixed node properties such as
 * "threshold2". Edits flow from the text boxes through OnControlValueChanged into node properties.
 * Property changes flow back through OnPropertyChanged into the text boxes and their hidden
 * vertical track bars, which a right-click shows. The combo box copies another channel's values
 * into this channel, keeping a backup for restoring them. It also coordinates with the sibling
 * dialogs listed by the owner AutoMicMixForm, disabling the combo box of any channel that another
 * open dialog is following.
 */
using System.Linq;
using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.Properties;
using Norvivex.LegoLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
  public sealed class AutoMicMixPropForm : Forms.AbstractForm
  {
    /// <summary>
    /// Stays 1 when the button ID passed to the constructor does not parse.
    /// </summary>
    private int _channel = 1;

    /// <summary>
    /// Track bar currently shown for a right-clicked text box, or null when none is visible.
    /// </summary>
    private TrackBar _currentTrackBar;
    /// <summary>
    /// Maps a channel-suffixed property name, e.g. "hold2", to the track bar created for that
    /// property's text box.
    /// </summary>
    private Hashtable _trackBarMap = new Hashtable();
    /// <summary>
    /// Set in OnLoad from Owner, so it is null until the form has loaded.
    /// </summary>
    private AutoMicMixForm _ownerForm;
    /// <summary>
    /// Channel number shown in the combo box when its list was last opened; -1 means the list has
    /// not been opened yet.
    /// </summary>
    private int _usePreviousChannel = -1;
    /// <summary>
    /// This channel's own nine parameter values, saved while it copies another channel; empty when
    /// nothing is saved. The capacity matches the nine keys.
    /// </summary>
    Hashtable backupProps = new Hashtable(9);
    /// <summary>
    /// Set while OnControlValueChanged resets a text box or shows an error, so re-entrant calls
    /// return at once.
    /// </summary>
    private bool locked;
    /// <summary>
    /// Collects every TextBox passed to the InitializeGUIComponents override; InitTrackBars walks
    /// it to create one track bar per text box.
    /// </summary>
    private Container txtContainer = new Container();

    /// <summary>
    /// btnID is the channel number as text, e.g. "3". A parse failure is logged, not thrown, and
    /// the dialog then edits channel 1.
    /// </summary>
    public AutoMicMixPropForm(AutoMicMix ownerNode, string btnID)
      : base(ownerNode, true)
    {
      try
      {
        _channel = int.Parse(btnID);
      }
      catch (Exception ex)
      {
        ApplicationLog.Error(ex);
      }

      //
      // Two lines required for supporting Visual Designer.
      //
      InitializeComponent();
      InitializeGUIComponents();

      // Assign the tags for each control
      txtThreshold.Tag = "threshold" + _channel;
      txtHiFreq.Tag = "hiFreq" + _channel;
      txtLowFreq.Tag = "lowFreq" + _channel;
      txtRMSAvg.Tag = "rmsAvg" + _channel;
      txtDuckerDepth.Tag = "duckerDepth" + _channel;
      txtGateDepth.Tag = "gateDepth" + _channel;
      txtHold.Tag = "hold" + _channel;
      txtDecay.Tag = "decay" + _channel;
      txtAttack.Tag = "attack" + _channel;

      InitTypeList();

      // Detach-then-attach prevents duplicate subscriptions. A mouse press on the header or body
      // hides any open track bar.
      panelHeader.MouseDown -= OnControlMouseUp;
      panelHeader.MouseDown += OnControlMouseUp;
      panelBody.MouseDown -= OnControlMouseUp;
      panelBody.MouseDown += OnControlMouseUp;
    }

    #region Properties

    /// <summary>
    /// The owner node cast to AutoMicMix; null if the owner is another type.
    /// </summary>
    public AutoMicMix Node
    {
      get { return OwnerNode as AutoMicMix; }
    }

    public int Channel { get { return _channel; } }

    #endregion

    #region Overrides of PropertyViewForm

    /// <summary>
    /// Per-control setup: track bars start hidden, the group box is titled "Ch. N", and text boxes
    /// get an empty context menu in place of the default one. Text boxes commit on focus loss or
    /// Enter, labels hide the open track bar when pressed, and check boxes and combo boxes route
    /// their changes to the handlers below.
    /// </summary>
    protected override void InitializeGUIComponents(Control control)
    {
      base.InitializeGUIComponents(control);

      if (control is TrackBar)
      {
        control.Visible = false;
      }
      else if (control is GroupBox)
      {
        control.Text = "Ch. " + _channel;
      }
      else if (control is TextBox)
      {
        // Registering the box here is what later gives it a track bar in InitTrackBars.
        txtContainer.Add(control);
        control.ContextMenu = new ContextMenu();

        control.MouseDown -= OnTextBoxMouseDown;
        control.MouseDown += OnTextBoxMouseDown;

        control.MouseUp -= OnTextBoxMouseUp;
        control.MouseUp += OnTextBoxMouseUp;

        control.MouseMove -= OnTextBoxMouseMove;
        control.MouseMove += OnTextBoxMouseMove;

        control.LostFocus -= OnControlValueChanged;
        control.KeyDown -= OnKeyDownTextBox;

        control.LostFocus += OnControlValueChanged;
        control.KeyDown += OnKeyDownTextBox;
      }
      else if (control is Label)
      {
        control.MouseDown -= OnControlMouseUp;
        control.MouseDown += OnControlMouseUp;
      }
      else if (control is CheckBox)
      {
        (control as CheckBox).CheckedChanged -= OnControlValueChanged;
        (control as CheckBox).CheckedChanged += OnControlValueChanged;
      }
      else if (control is ComboBox)
      {
        (control as ComboBox).SelectedIndexChanged -= OnComboBoxValueChanged;
        (control as ComboBox).SelectedIndexChanged += OnComboBoxValueChanged;
      }
    }

    #endregion

    /// <summary>
    /// Loads the initial UI state from the node's properties for this channel. Threshold and hold
    /// are disabled for the push-to-talk and forced detect modes.
    /// </summary>
    private void InitTypeList()
    {
      var detectModePropName = "detectMode" + _channel;
      AutoMicMix.DetectMode mode = (AutoMicMix.DetectMode)Node[detectModePropName];
      if (mode == AutoMicMix.DetectMode.PUSH_TO_TALK ||
        mode == AutoMicMix.DetectMode.FORCED)
      {
        txtThreshold.Enabled = false;
        txtHold.Enabled = false;
      }

      var advancedProp = "advanced" + _channel;
      var advanced = (Boolean)Node[advancedProp];
      chkAdvanced.Checked = advanced;
      ChangeAdvancedMode(advanced);

      cboUseChannelSetting.Items.Clear();
      for (int i = 1; i <= Node.InputCount; i++)
      {
        cboUseChannelSetting.Items.Add("Channel " + i);
      }
      cboUseChannelSetting.Tag = "useChannelSetting" + _channel;
      // The property stores the item text, e.g. "Channel 3", which becomes SelectedIndex 2. The
      // list holds "Channel 1" to "Channel InputCount", so a stored channel outside that range has
      // no matching index.
      var useChannelSetting = int.Parse(((String)Node["useChannelSetting" + _channel]).Replace("Channel ",""));
      cboUseChannelSetting.SelectedIndex = useChannelSetting - 1;
      InitTrackBars();
    }

    /// <summary>
    /// Hiding also forgets the reference, so the next right-click starts from no track bar.
    /// </summary>
    private void VisibleCurrentTrackBar(bool visible)
    {
      if (_currentTrackBar != null)
      {
        _currentTrackBar.Visible = visible;
      }

      if (!visible)
      {
        _currentTrackBar = null;
      }
    }

    /// <summary>
    /// Owner is read here rather than in the constructor because it is assigned after construction.
    /// The sibling dialogs are then synchronised in load mode.
    /// </summary>
    private void OnLoad(object sender, EventArgs e)
    {
      _ownerForm = Owner as AutoMicMixForm;

      ChangeUseChannelSetting(cboUseChannelSetting.SelectedIndex, true);
    }

    protected override void OnClosed(EventArgs e)
    {
      // Lets the owner form forget this channel's dialog; this relies on OnLoad having set
      // _ownerForm.
      _ownerForm.RemoveChannelFormShowingList(_channel.ToString());
      base.OnClosed(e);
    }

    private void OnControlMouseUp(object sender, MouseEventArgs args)
    {
      VisibleCurrentTrackBar(false);
    }

    private void OnTrackBarLostFocus(object sender, EventArgs args)
    {
      VisibleCurrentTrackBar(false);
    }

    /// <summary>
    /// With the left button held, the text box is repainted.
    /// </summary>
    private void OnTextBoxMouseDown(object sender, MouseEventArgs args)
    {
      var textBox = sender as TextBox;
      if (textBox == null)
        return;

      if (args.Button == MouseButtons.Left)
      {
        textBox.PointToScreen(new Point(args.X, args.Y));
        textBox.Refresh();
      }
    }

    /// <summary>
    /// Any mouse release hides the open track bar. A right-click then shows the track bar mapped to
    /// this box's tag, if one exists.
    /// </summary>
    private void OnTextBoxMouseUp(object sender, MouseEventArgs args)
    {
      if (_currentTrackBar != null)
      {
        VisibleCurrentTrackBar(false);
      }

      if (args.Button == MouseButtons.Right)
      {
        var paramName = ((Control)sender).Tag.ToString();
        TrackBar trackBar = _trackBarMap[paramName] as TrackBar;
        if (trackBar != null)
        {
          _currentTrackBar = trackBar;
          VisibleCurrentTrackBar(true);
        }
      }
    }

    private void OnTextBoxMouseMove(object sender, MouseEventArgs args)
    {
      var textBox = sender as TextBox;
      if (textBox == null)
        return;

      if (args.Button == MouseButtons.Left)
      {
        textBox.PointToScreen(new Point(args.X, args.Y));
        textBox.Refresh();
      }
    }

    /// <summary>
    /// For each registered text box, a track bar is created and added to the form itself rather
    /// than the group box. BringToFront lets it overlay the other controls.
    /// </summary>
    private void InitTrackBars()
    {
      foreach (TextBox textBox in txtContainer.Components)
      {
        string propName = textBox.Tag.ToString();
        TrackBar trackBar = CreateTrackBar(propName);

        Controls.Add(trackBar);
        trackBar.BringToFront();
        InitializeGUIComponents(trackBar);

        string tag = trackBar.Tag as string;
        var prop = OwnerObject.GetProperty(tag);

        if (prop.LimitProperty != null &&
          prop.LimitProperty.Max != null &&
          prop.LimitProperty.Min != null &&
          prop.LimitProperty.Step != null)
        {
          // Retrieve the max/min/step setting values,
          // then convert them  to int type, which the TrackBar control to be capable of using.
          double dblMax = Double.Parse(prop.LimitProperty.Max.ToString()) * 100;
          double dblMin = Double.Parse(prop.LimitProperty.Min.ToString()) * 100;
          double dblSmallChange = Double.Parse(prop.LimitProperty.Step.ToString()) * 100;
          trackBar.SmallChange = (int)dblSmallChange;
          trackBar.TickFrequency = (int)(Math.Abs(dblMax) + Math.Abs(dblMin)) / 10;
          trackBar.LargeChange = trackBar.SmallChange * 5;
        }
        // Keyed by the track bar's tag, which equals the text box tag, so OnTextBoxMouseUp finds
        // it from the text box.
        _trackBarMap[trackBar.Tag.ToString()] = trackBar;
      }
    }

    /// <summary>
    /// Builds a hidden vertical track bar 86 px high, placed just right of its text box and
    /// bottom-aligned with it. Top = header height + group top + box top - (86 - box height). For
    /// txtThreshold at 106 with height 20 in the group at 16, that is header height + 56. The text
    /// box is also filled with the property's current formatted value.
    /// </summary>
    private TrackBar CreateTrackBar(string propName)
    {
      TrackBar trackBar = new TrackBar();
      trackBar.Tag = propName;
      trackBar.BackColor = Color.Lavender;
      trackBar.Orientation = Orientation.Vertical;
      trackBar.AutoSize = false;
      trackBar.Visible = false;
      TextBox relatedTextBox = FindTargetTextBox(propName);

      if (relatedTextBox != null)
      {
        trackBar.Width = relatedTextBox.Width;
        trackBar.Height = 86;
        trackBar.Left = relatedTextBox.Parent.Left + relatedTextBox.Left + relatedTextBox.Width;
        trackBar.Top = panelHeader.Height + relatedTextBox.Parent.Top + relatedTextBox.Top - (trackBar.Height - relatedTextBox.Height);

        CreatorProperty prop = OwnerNode.GetProperty(propName);
        if (prop.Converter != null)
        {
          string val = prop.Converter.ConvertToString(prop.GetValue());
          relatedTextBox.Text = val;
        }
      }

      trackBar.LostFocus -= OnTrackBarLostFocus;
      trackBar.LostFocus += OnTrackBarLostFocus;

      return trackBar;
    }

    /// <summary>
    /// Returns the first TextBox among the controls FindControls returns for the name, or null if
    /// none is a TextBox.
    /// </summary>
    private TextBox FindTargetTextBox(string propName)
    {
      IEnumerable<Control> controls = FindControls(propName);
      return controls.OfType<TextBox>().FirstOrDefault();
    }

    /// <summary>
    /// Marks this channel's mirrorable properties read-only when disabled. OnPropertyChanged then
    /// enables each bound control only if its property is not read-only.
    /// </summary>
    public void SetControlsEnabled(bool enabled)
    {
      foreach (string propName in AutoMicMix.MirrorableChannelProperties)
      {
        Node.GetProperty(propName + _channel).ReadOnly = !enabled;
      }
    }

    #region Event Handlers

    /// <summary>
    /// Handles changes to this node's properties only; changes on other owner objects are ignored.
    /// </summary>
    protected override void OnPropertyChanged(object sender, CreatorPropertyEventArgs args)
    {
      base.OnPropertyChanged(sender, args);
      if (args == null || args.Property == null)
        return;
      if (!Equals(args.OwnerObject, OwnerNode) || args.Property == null)
        return;

      if (args.Property.Name.StartsWith("detectMode") &&
        int.Parse(args.Property.Name.Replace("detectMode","")) == _channel)
      {
        AutoMicMix.DetectMode mode = (AutoMicMix.DetectMode) args.Property.GetValue();
        if (mode == AutoMicMix.DetectMode.PUSH_TO_TALK ||
          mode == AutoMicMix.DetectMode.FORCED)
        {
          txtThreshold.Enabled = false;
          txtHold.Enabled = false;
        }
        else
        {
          txtThreshold.Enabled = true;
          txtHold.Enabled = true;
        }
      }
      if (args.Property.Name.Equals("useChannelSetting" + _channel))
      {
        var selectedValue = args.Property.GetValue();
        // The parameters are editable only while the channel follows itself, e.g. channel 2 with
        // "Channel 2" selected.
        SetControlsEnabled(selectedValue.Equals("Channel " + _channel));       
      }

      // The channel digits are stripped so the lookup uses the bare name, e.g. "hold2" becomes
      // "hold". Each returned control's own tag then picks the property that is read.
      IEnumerable<Control> controls = FindControls(args.Property.Name.Replace(_channel.ToString(),""));

      foreach (Control control in controls)
      {
        string propName = control.Tag as string;
        if (!String.IsNullOrEmpty(propName))
        {
          var prop = OwnerObject.GetProperty(propName);
          if (prop != null)
          {
            if (control is TextBox)
            {
              TextBox txt = (TextBox)control;

              if (prop.Converter != null)
              {
                var txtval = prop.Converter.ConvertToString(prop.GetValue());

                if (propName.StartsWith("lowFreq"))
                {
                  // Example: if lowFreq converts to "5000" while the high box shows "4000",
                  // lowFreq is set to "4000" and the box shows the reconverted value.
                  if (Double.Parse(txtval) > Double.Parse(txtHiFreq.Text))
                  {
                    // b/c lowFreq shouldn't be larger than hiFreq, lowFreqValue sets to hiFreqValue
                    prop.SetValue(txtHiFreq.Text);;
                    if (prop.Converter != null)
                    {
                      txtval = prop.Converter.ConvertToString(prop.GetValue());
                    }
                  }
                }
                else if (propName.StartsWith("hiFreq"))
                {
                  if (Double.Parse(txtval) < Double.Parse(txtLowFreq.Text))
                  {
                    // b/c hiFreq shouldn't be smaller than lowFreq, hiFreqValue sets to lowFreqValue
                    prop.SetValue(txtLowFreq.Text);
                    if (prop.Converter != null)
                    {
                      txtval = prop.Converter.ConvertToString(prop.GetValue());
                    }
                  }
                }
                txt.Text = txtval;
              }
              txt.Refresh();
            }
            else if (control is TrackBar)
            {
              var trackBar = control as TrackBar;

              if (prop.Converter != null)
              {
                var val = prop.Converter.ConvertTo(prop.GetValue(), typeof(double));
                if (val != null)
                {
                  var dblValue = double.Parse(val.ToString());
                  // Same ×100 scale as InitTrackBars, so 2.5 becomes 250.
                  trackBar.Value = (int)(dblValue * 100);
                }
              }
            }

            // Combo boxes keep their visibility; every other bound control follows the property's
            // IsBrowsable.
            control.Enabled = !prop.IsReadOnly;
            if (!(control is ComboBox))
            {
              control.Visible = prop.IsBrowsable;
            }
          }
        }
      }
    }

    /// <summary>
    /// Commits a text box's text to its property. Input the converter rejects (a null result)
    /// restores the old value and shows an error. Input that is valid but formatted differently has
    /// the box reverted to the old text, and the converted value is stored. For check boxes, see
    /// the note below; other senders go to the base handler.
    /// </summary>
    protected override void OnControlValueChanged(object sender, EventArgs args)
    {
      if (locked)
      {
        return;
      }

      var txt = sender as TextBox;
      if (txt != null)
      {
        CreatorProperty prop = Node.GetProperty(txt.Tag.ToString());
        if (prop.Converter != null)
        {
          string conval = prop.Converter.ConvertToString(txt.Text);
          string curval = txt.Text;
          string originalval = prop.GetValue().ToString();

          if (conval == null) // Invalid input
          {
            // The lock covers the message box too, because losing focus to it would call this
            // handler again through LostFocus.
            locked = true;
            txt.Text = originalval;
            MessageBox.Show("\"" + curval + "\" is not an acceptable property value", "Error",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
            locked = false;
            return;
          }
          else if (!curval.Equals(conval))
          {
            locked = true;
            txt.Text = originalval;
            locked = false;
          }
          prop.SetValue(conval);
        }
      }
      else
      {
        var chk = sender as CheckBox;
        if (chk != null)
        {
          // The check box tag is the bare designer value "advanced", so the channel is appended
          // here, e.g. "advanced2". Text box tags already carry it from the constructor.
          var propName = chk.Tag + _channel.ToString();
          Node.GetProperty(propName).SetValue(chk.Checked);
          ChangeAdvancedMode(chk.Checked);
        }
        else
        {
          base.OnControlValueChanged(sender, args);
        }
      }
    }

    /// <summary>
    /// Stores the chosen "Channel N" text, then copies or restores the nine parameters. Example for
    /// channel 2: choosing Channel 3 backs up channel 2's values and copies channel 3's into
    /// channel 2. Choosing Channel 2 again writes the backup back and clears it. Finally, threshold
    /// and hold are re-enabled per detect mode and the sibling dialogs are updated.
    /// </summary>
    private void OnComboBoxValueChanged(object sender, EventArgs args)
    {
      var combo = sender as ComboBox;
      if (combo == null)
        return;

      var prop = Node.GetProperty(combo.Tag.ToString());
      if (prop != null)
      {
        prop.SetValue(combo.Text);
      }

      // copy or restore (using channel setting) start
      var selectedIndex = (combo.SelectedIndex + 1).ToString();
      var selfsIndex = (_channel).ToString();

      // Comparing 1-based numbers: SelectedIndex 1 means Channel 2.
      if (selectedIndex.Equals(selfsIndex))
      {
        if (backupProps.Count > 0)
        {
          Node["threshold" + selfsIndex] = backupProps["threshold" + selfsIndex];
          Node["hiFreq" + selfsIndex] = backupProps["hiFreq" + selfsIndex];
          Node["lowFreq" + selfsIndex] = backupProps["lowFreq" + selfsIndex];
          Node["rmsAvg" + selfsIndex] = backupProps["rmsAvg" + selfsIndex];
          Node["duckerDepth" + selfsIndex] = backupProps["duckerDepth" + selfsIndex];
          Node["gateDepth" + selfsIndex] = backupProps["gateDepth" + selfsIndex];
          Node["attack" + selfsIndex] = backupProps["attack" + selfsIndex];
          Node["hold" + selfsIndex] = backupProps["hold" + selfsIndex];
          Node["decay" + selfsIndex] = backupProps["decay" + selfsIndex];
          backupProps.Clear();
        }
      }
      else
      {
        // Before copying another channel's values, this channel's own nine values are saved so
        // that choosing this channel again can restore them. Only the first copy saves them, so
        // switching from channel 2 to channel 3 keeps the original ones.
        if (backupProps.Count == 0)
        {
          backupProps["threshold" + selfsIndex] = Node["threshold" + selfsIndex];
          backupProps["hiFreq" + selfsIndex] = Node["hiFreq" + selfsIndex];
          backupProps["lowFreq" + selfsIndex] = Node["lowFreq" + selfsIndex];
          backupProps["rmsAvg" + selfsIndex] = Node["rmsAvg" + selfsIndex];
          backupProps["duckerDepth" + selfsIndex] = Node["duckerDepth" + selfsIndex];
          backupProps["gateDepth" + selfsIndex] = Node["gateDepth" + selfsIndex];
          backupProps["attack" + selfsIndex] = Node["attack" + selfsIndex];
          backupProps["hold" + selfsIndex] = Node["hold" + selfsIndex];
          backupProps["decay" + selfsIndex] = Node["decay" + selfsIndex];
        }
      
        Node["threshold" + selfsIndex] = Node["threshold" + selectedIndex];
        Node["hiFreq" + selfsIndex] = Node["hiFreq" + selectedIndex];
        Node["lowFreq" + selfsIndex] = Node["lowFreq" + selectedIndex];
        Node["rmsAvg" + selfsIndex] = Node["rmsAvg" + selectedIndex];
        Node["duckerDepth" + selfsIndex] = Node["duckerDepth" + selectedIndex];
        Node["gateDepth" + selfsIndex] = Node["gateDepth" + selectedIndex];
        Node["attack" + selfsIndex] = Node["attack" + selectedIndex];
        Node["hold" + selfsIndex] = Node["hold" + selectedIndex];
        Node["decay" + selfsIndex] = Node["decay" + selectedIndex];
      }

      AutoMicMix.DetectMode mode = (AutoMicMix.DetectMode)Node["detectMode" + selfsIndex];
      // Threshold and hold are editable only in the ducker-LED and threshold-with-last-on modes,
      // and only when their properties are not read-only.
      bool enabled = mode == AutoMicMix.DetectMode.DUCKER_LED ||
        mode == AutoMicMix.DetectMode.THRESHOLD_W_LAST_ON;
      CreatorProperty thresholdprop = Node.GetProperty("threshold" + _channel);
      CreatorProperty holdprop = Node.GetProperty("hold" + _channel);
      txtThreshold.Enabled = enabled && !thresholdprop.ReadOnly;
      txtHold.Enabled = enabled && !holdprop.ReadOnly;
      ChangeUseChannelSetting(combo.SelectedIndex, false);
    }

    /// <summary>
    /// Remembers the channel shown before the user picks from the list, e.g. "Channel 4" gives 4.
    /// ChangeUseChannelSetting uses it to re-enable the old source.
    /// </summary>
    private void OnComboBoxDropDown(object sender, EventArgs e)
    {
      var combo = sender as ComboBox;
      if (combo == null)
        return;

      _usePreviousChannel = int.Parse(combo.Text.Replace("Channel ", ""));
    }

    /// <summary>
    /// KeyData includes modifiers, so only a plain Enter commits; Shift+Enter does not.
    /// </summary>
    private void OnKeyDownTextBox(object sender, KeyEventArgs args)
    {
      var txt = sender as TextBox;
      if (txt == null || args == null)
        return;

      Keys key = args.KeyData;
      if (key == Keys.Return)
      {
        OnControlValueChanged(txt, EventArgs.Empty);
      }
    }

    #endregion

    /// <summary>
    /// Keeps the sibling dialogs consistent: a channel that another dialog follows cannot itself
    /// follow a channel, so its combo box is disabled. On a user change, the newly chosen channel's
    /// dialog is disabled. The previous source's dialog is re-enabled only if no third dialog still
    /// shows it. Example: dialogs 1 and 3 both follow 2, and dialog 1 switches to 4. Dialog 4's
    /// combo box is disabled, and dialog 2's stays disabled because dialog 3 still shows "Channel
    /// 2".
    /// </summary>
    private void ChangeUseChannelSetting(int selectedIndex, bool fromOnload)
    {
      if (_ownerForm != null)
      {
        // _usePreviousChannel is -1 until the drop-down opens, so on load no channel text matches
        // it. After the list has been opened, picking the same channel again leaves the other
        // dialogs unchanged.
        if (cboUseChannelSetting.Text.Equals("Channel " + _usePreviousChannel))
          return;

        var selectedChannel = (selectedIndex + 1).ToString();
        var selfsChannel = (_channel).ToString();
        var formMap = _ownerForm.PropFormInstanceMap;

        if (!fromOnload)
        {
          foreach (AutoMicMixPropForm prop in formMap.Values)
          {
            if (prop.Channel != int.Parse(selfsChannel) && prop.Channel == int.Parse(selectedChannel))
            {
              prop.cboUseChannelSetting.Enabled = false;
            }
          }

          foreach (AutoMicMixPropForm prop in formMap.Values)
          {
            if (prop.Channel != int.Parse(selfsChannel) && prop.Channel == _usePreviousChannel)
            {
              bool disabled = false;

              foreach (AutoMicMixPropForm prop2 in formMap.Values)
              {
                if (prop2.Channel != int.Parse(selfsChannel) && prop2.Channel != _usePreviousChannel)
                {
                  var propCh = int.Parse(prop2.cboUseChannelSetting.Text.Replace("Channel ", ""));
                  if (_usePreviousChannel == int.Parse(selectedChannel) || _usePreviousChannel == propCh)
                  {
                    disabled = true;
                    break;
                  }
                }
              }
              if (!disabled)
              {
                prop.cboUseChannelSetting.Enabled = true;
              }
            }
          }
        }
        else
        {
          // Load mode: for every dialog following another channel, the source channel's dialog has
          // its combo box disabled.
          foreach (AutoMicMixPropForm prop in formMap.Values)
          {
            var propCh = int.Parse(prop.cboUseChannelSetting.Text.Replace("Channel ", ""));
            if (prop.Channel != propCh)
            {
              foreach (AutoMicMixPropForm prop2 in formMap.Values)
              {
                if(prop2.Channel == propCh)
                {
                  prop2.cboUseChannelSetting.Enabled = false;
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Switches between the basic and advanced layouts. The group box is hidden while the controls
    /// move and is shown again afterwards. Basic mode hides the RMS and gate rows and moves the
    /// ducking section up 24 px. It also shrinks the group and the form by 162 px each (414 to 252,
    /// 488 to 326).
    /// </summary>
    private void ChangeAdvancedMode(Boolean advanced)
    {
      grpProps.Visible = false;

      if (!advanced)
      {
        lblRMSAvg.Visible = false;
        txtRMSAvg.Visible = false;
        lblRMSAvgType.Visible = false;

        line2.Top = 186;
        lblPriorityDucking.Top = 192;
        lblDuckerDepth.Top = 218;
        txtDuckerDepth.Top = 218;
        lblDuckerDepthType.Top = 218;

        line3.Visible = false;
        lblGateSettings.Visible = false;
        lblGateDepth.Visible = false;
        txtGateDepth.Visible = false;
        lblGateDepthType.Visible = false;
        lblAttack.Visible = false;
        txtAttack.Visible = false;
        lblAttackType.Visible = false;
        lblHold.Visible = false;
        txtHold.Visible = false;
        lblHoldType.Visible = false;
        lblDecay.Visible = false;
        txtDecay.Visible = false;
        lblDecayType.Visible = false;

        grpProps.Height = 252;
        this.Height = 326;
      }
      else
      {
        // These positions match the designer layout in InitializeComponent.
        lblRMSAvg.Visible = true;
        txtRMSAvg.Visible = true;
        lblRMSAvgType.Visible = true;

        line2.Top = 210;
        lblPriorityDucking.Top = 216;
        lblDuckerDepth.Top = 242;
        txtDuckerDepth.Top = 242;
        lblDuckerDepthType.Top = 242;

        line3.Visible = true;
        lblGateSettings.Visible = true;
        lblGateDepth.Visible = true;
        txtGateDepth.Visible = true;
        lblGateDepthType.Visible = true;
        lblAttack.Visible = true;
        txtAttack.Visible = true;
        lblAttackType.Visible = true;
        lblHold.Visible = true;
        txtHold.Visible = true;
        lblHoldType.Visible = true;
        lblDecay.Visible = true;
        txtDecay.Visible = true;
        lblDecayType.Visible = true;
        
        grpProps.Height = 414;
        this.Height = 488;
      }
      grpProps.Visible = true;
      chkAdvanced.Visible = true;
      Refresh();
    }

    /// <summary>
    /// Disposes the Components container, if one exists, before the base form disposal.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (Components != null)
        {
          Components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    /// <summary>
    /// Controls created in InitializeComponent. The text boxes carry bare property names as
    /// designer tags, which the constructor suffixes with the channel.
    /// </summary>
    private System.Windows.Forms.TextBox txtThreshold;
    private System.Windows.Forms.Label lblThreshold;
    private System.Windows.Forms.Label lblGateDepth;
    private System.Windows.Forms.Label lblHold;
    private System.Windows.Forms.Label lblDuckerDepth;
    private System.Windows.Forms.Label lblDecay;
    private System.Windows.Forms.TextBox txtGateDepth;
    private System.Windows.Forms.TextBox txtDecay;
    private System.Windows.Forms.TextBox txtDuckerDepth;
    private System.Windows.Forms.TextBox txtHold;
    private System.Windows.Forms.TextBox txtAttack;
    private System.Windows.Forms.TextBox txtRMSAvg;
    private System.Windows.Forms.TextBox txtHiFreq;
    private System.Windows.Forms.TextBox txtLowFreq;
    private System.Windows.Forms.Label lblAttack;
    private System.Windows.Forms.Label lblRMSAvg;
    private System.Windows.Forms.Label lblHiFreq;
    private System.Windows.Forms.Label lblLowFreq;
    private System.Windows.Forms.CheckBox chkAdvanced;
    private System.Windows.Forms.Label lblHiFreqType;
    private System.Windows.Forms.Label lblAttackType;
    private System.Windows.Forms.Label lblRMSAvgType;
    private System.Windows.Forms.Label lblLowFreqType;
    private System.Windows.Forms.Label lblGateDepthType;
    private System.Windows.Forms.Label lblDecayType;
    private System.Windows.Forms.Label lblDuckerDepthType;
    private System.Windows.Forms.Label lblHoldType;
    private System.Windows.Forms.Label lblThresholdType;
    private System.Windows.Forms.Panel line1;
    /// <summary>
    /// Its items are "Channel 1" to "Channel InputCount", filled in InitTypeList.
    /// SelectedIndexChanged is attached by the InitializeGUIComponents override, while DropDown is
    /// wired in the designer code.
    /// </summary>
    private System.Windows.Forms.ComboBox cboUseChannelSetting;
    private System.Windows.Forms.Label lblUseChannelSettings;
    private System.Windows.Forms.Panel line2;
    private System.Windows.Forms.Label lblDetectionSettings;
    private System.Windows.Forms.Label lblPriorityDucking;
    private System.Windows.Forms.Panel line3;
    private System.Windows.Forms.Label lblGateSettings;
    /// <summary>
    /// Its designer height of 414 matches the advanced layout that ChangeAdvancedMode restores.
    /// </summary>
    private System.Windows.Forms.GroupBox grpProps;

    /// <summary>
    /// Designer layout for the advanced arrangement. It adds chkAdvanced and grpProps to the
    /// inherited panelBody and wires Load to OnLoad. The group title "Ch. 1" and the tags are
    /// placeholders that the constructor and the InitializeGUIComponents override replace with
    /// channel-specific values.
    /// </summary>
    private void InitializeComponent()
    {
      this.grpProps = new System.Windows.Forms.GroupBox();
      this.line3 = new System.Windows.Forms.Panel();
      this.lblGateSettings = new System.Windows.Forms.Label();
      this.line2 = new System.Windows.Forms.Panel();
      this.lblUseChannelSettings = new System.Windows.Forms.Label();
      this.cboUseChannelSetting = new System.Windows.Forms.ComboBox();
      this.line1 = new System.Windows.Forms.Panel();
      this.txtAttack = new System.Windows.Forms.TextBox();
      this.txtRMSAvg = new System.Windows.Forms.TextBox();
      this.txtHiFreq = new System.Windows.Forms.TextBox();
      this.txtLowFreq = new System.Windows.Forms.TextBox();
      this.lblAttack = new System.Windows.Forms.Label();
      this.lblRMSAvg = new System.Windows.Forms.Label();
      this.lblHiFreq = new System.Windows.Forms.Label();
      this.lblLowFreq = new System.Windows.Forms.Label();
      this.lblHiFreqType = new System.Windows.Forms.Label();
      this.lblAttackType = new System.Windows.Forms.Label();
      this.lblRMSAvgType = new System.Windows.Forms.Label();
      this.lblLowFreqType = new System.Windows.Forms.Label();
      this.txtDecay = new System.Windows.Forms.TextBox();
      this.txtDuckerDepth = new System.Windows.Forms.TextBox();
      this.txtHold = new System.Windows.Forms.TextBox();
      this.txtGateDepth = new System.Windows.Forms.TextBox();
      this.txtThreshold = new System.Windows.Forms.TextBox();
      this.lblDecay = new System.Windows.Forms.Label();
      this.lblDuckerDepth = new System.Windows.Forms.Label();
      this.lblHold = new System.Windows.Forms.Label();
      this.lblGateDepth = new System.Windows.Forms.Label();
      this.lblThreshold = new System.Windows.Forms.Label();
      this.lblGateDepthType = new System.Windows.Forms.Label();
      this.lblDecayType = new System.Windows.Forms.Label();
      this.lblDuckerDepthType = new System.Windows.Forms.Label();
      this.lblHoldType = new System.Windows.Forms.Label();
      this.lblThresholdType = new System.Windows.Forms.Label();
      this.lblDetectionSettings = new System.Windows.Forms.Label();
      this.lblPriorityDucking = new System.Windows.Forms.Label();
      this.chkAdvanced = new System.Windows.Forms.CheckBox();
      this.panelHeader.SuspendLayout();
      this.panelBody.SuspendLayout();
      this.grpProps.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelBody
      // 
      this.panelBody.Controls.Add(this.chkAdvanced);
      this.panelBody.Controls.Add(this.grpProps);
      // 
      // grpProps
      // 
      this.grpProps.Controls.Add(this.line3);
      this.grpProps.Controls.Add(this.lblGateSettings);
      this.grpProps.Controls.Add(this.line2);
      this.grpProps.Controls.Add(this.lblUseChannelSettings);
      this.grpProps.Controls.Add(this.cboUseChannelSetting);
      this.grpProps.Controls.Add(this.line1);
      this.grpProps.Controls.Add(this.txtAttack);
      this.grpProps.Controls.Add(this.txtRMSAvg);
      this.grpProps.Controls.Add(this.txtHiFreq);
      this.grpProps.Controls.Add(this.txtLowFreq);
      this.grpProps.Controls.Add(this.lblAttack);
      this.grpProps.Controls.Add(this.lblRMSAvg);
      this.grpProps.Controls.Add(this.lblHiFreq);
      this.grpProps.Controls.Add(this.lblLowFreq);
      this.grpProps.Controls.Add(this.lblHiFreqType);
      this.grpProps.Controls.Add(this.lblAttackType);
      this.grpProps.Controls.Add(this.lblRMSAvgType);
      this.grpProps.Controls.Add(this.lblLowFreqType);
      this.grpProps.Controls.Add(this.txtDecay);
      this.grpProps.Controls.Add(this.txtDuckerDepth);
      this.grpProps.Controls.Add(this.txtHold);
      this.grpProps.Controls.Add(this.txtGateDepth);
      this.grpProps.Controls.Add(this.txtThreshold);
      this.grpProps.Controls.Add(this.lblDecay);
      this.grpProps.Controls.Add(this.lblDuckerDepth);
      this.grpProps.Controls.Add(this.lblHold);
      this.grpProps.Controls.Add(this.lblGateDepth);
      this.grpProps.Controls.Add(this.lblThreshold);
      this.grpProps.Controls.Add(this.lblGateDepthType);
      this.grpProps.Controls.Add(this.lblDecayType);
      this.grpProps.Controls.Add(this.lblDuckerDepthType);
      this.grpProps.Controls.Add(this.lblHoldType);
      this.grpProps.Controls.Add(this.lblThresholdType);
      this.grpProps.Controls.Add(this.lblDetectionSettings);
      this.grpProps.Controls.Add(this.lblPriorityDucking);
      this.grpProps.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.grpProps.ForeColor = System.Drawing.Color.Black;
      this.grpProps.Location = new System.Drawing.Point(16, 16);
      this.grpProps.Name = "grpProps";
      this.grpProps.Size = new System.Drawing.Size(184, 414);
      this.grpProps.TabIndex = 0;
      this.grpProps.TabStop = false;
      this.grpProps.Tag = "";
      this.grpProps.Text = "Ch. 1";
      // 
      // line3
      // 
      this.line3.BackColor = System.Drawing.Color.Black;
      this.line3.Location = new System.Drawing.Point(9, 274);
      this.line3.Name = "line3";
      this.line3.Size = new System.Drawing.Size(166, 1);
      this.line3.TabIndex = 172;
      // 
      // lblGateSettings
      // 
      this.lblGateSettings.BackColor = System.Drawing.Color.Transparent;
      this.lblGateSettings.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblGateSettings.ForeColor = System.Drawing.Color.Black;
      this.lblGateSettings.Location = new System.Drawing.Point(8, 282);
      this.lblGateSettings.Name = "lblGateSettings";
      this.lblGateSettings.Size = new System.Drawing.Size(168, 24);
      this.lblGateSettings.TabIndex = 173;
      this.lblGateSettings.Text = "Gate Settings";
      this.lblGateSettings.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // line2
      // 
      this.line2.BackColor = System.Drawing.Color.Black;
      this.line2.Location = new System.Drawing.Point(9, 210);
      this.line2.Name = "line2";
      this.line2.Size = new System.Drawing.Size(166, 1);
      this.line2.TabIndex = 169;
      // 
      // lblUseChannelSettings
      // 
      this.lblUseChannelSettings.BackColor = System.Drawing.Color.Transparent;
      this.lblUseChannelSettings.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblUseChannelSettings.ForeColor = System.Drawing.Color.Black;
      this.lblUseChannelSettings.Location = new System.Drawing.Point(8, 18);
      this.lblUseChannelSettings.Name = "lblUseChannelSettings";
      this.lblUseChannelSettings.Size = new System.Drawing.Size(168, 24);
      this.lblUseChannelSettings.TabIndex = 168;
      this.lblUseChannelSettings.Text = "Use Channel Settings";
      this.lblUseChannelSettings.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // cboUseChannelSetting
      // 
      this.cboUseChannelSetting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cboUseChannelSetting.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.cboUseChannelSetting.Location = new System.Drawing.Point(40, 42);
      this.cboUseChannelSetting.Name = "cboUseChannelSetting";
      this.cboUseChannelSetting.Size = new System.Drawing.Size(104, 22);
      this.cboUseChannelSetting.TabIndex = 1;
      this.cboUseChannelSetting.Tag = "";
      this.cboUseChannelSetting.DropDown += new System.EventHandler(this.OnComboBoxDropDown);
      // 
      // line1
      // 
      this.line1.BackColor = System.Drawing.Color.Black;
      this.line1.Location = new System.Drawing.Point(8, 74);
      this.line1.Name = "line1";
      this.line1.Size = new System.Drawing.Size(166, 1);
      this.line1.TabIndex = 166;
      // 
      // txtAttack
      // 
      this.txtAttack.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtAttack.ForeColor = System.Drawing.Color.Black;
      this.txtAttack.Location = new System.Drawing.Point(86, 332);
      this.txtAttack.Name = "txtAttack";
      this.txtAttack.Size = new System.Drawing.Size(44, 20);
      this.txtAttack.TabIndex = 8;
      this.txtAttack.Tag = "attack";
      this.txtAttack.Text = "0";
      this.txtAttack.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // txtRMSAvg
      // 
      this.txtRMSAvg.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtRMSAvg.ForeColor = System.Drawing.Color.Black;
      this.txtRMSAvg.Location = new System.Drawing.Point(86, 178);
      this.txtRMSAvg.Name = "txtRMSAvg";
      this.txtRMSAvg.Size = new System.Drawing.Size(44, 20);
      this.txtRMSAvg.TabIndex = 5;
      this.txtRMSAvg.Tag = "rmsAvg";
      this.txtRMSAvg.Text = "0";
      this.txtRMSAvg.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // txtHiFreq
      // 
      this.txtHiFreq.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtHiFreq.ForeColor = System.Drawing.Color.Black;
      this.txtHiFreq.Location = new System.Drawing.Point(86, 130);
      this.txtHiFreq.Name = "txtHiFreq";
      this.txtHiFreq.Size = new System.Drawing.Size(44, 20);
      this.txtHiFreq.TabIndex = 3;
      this.txtHiFreq.Tag = "hiFreq";
      this.txtHiFreq.Text = "0";
      this.txtHiFreq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // txtLowFreq
      // 
      this.txtLowFreq.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtLowFreq.ForeColor = System.Drawing.Color.Black;
      this.txtLowFreq.Location = new System.Drawing.Point(86, 154);
      this.txtLowFreq.Name = "txtLowFreq";
      this.txtLowFreq.Size = new System.Drawing.Size(44, 20);
      this.txtLowFreq.TabIndex = 4;
      this.txtLowFreq.Tag = "lowFreq";
      this.txtLowFreq.Text = "0";
      this.txtLowFreq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // lblAttack
      // 
      this.lblAttack.BackColor = System.Drawing.Color.Transparent;
      this.lblAttack.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblAttack.ForeColor = System.Drawing.Color.Black;
      this.lblAttack.Location = new System.Drawing.Point(4, 332);
      this.lblAttack.Name = "lblAttack";
      this.lblAttack.Size = new System.Drawing.Size(72, 24);
      this.lblAttack.TabIndex = 161;
      this.lblAttack.Text = "Attack";
      this.lblAttack.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // lblRMSAvg
      // 
      this.lblRMSAvg.BackColor = System.Drawing.Color.Transparent;
      this.lblRMSAvg.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblRMSAvg.ForeColor = System.Drawing.Color.Black;
      this.lblRMSAvg.Location = new System.Drawing.Point(4, 178);
      this.lblRMSAvg.Name = "lblRMSAvg";
      this.lblRMSAvg.Size = new System.Drawing.Size(72, 24);
      this.lblRMSAvg.TabIndex = 160;
      this.lblRMSAvg.Text = "RMS Avg";
      this.lblRMSAvg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // lblHiFreq
      // 
      this.lblHiFreq.BackColor = System.Drawing.Color.Transparent;
      this.lblHiFreq.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblHiFreq.ForeColor = System.Drawing.Color.Black;
      this.lblHiFreq.Location = new System.Drawing.Point(4, 130);
      this.lblHiFreq.Name = "lblHiFreq";
      this.lblHiFreq.Size = new System.Drawing.Size(72, 24);
      this.lblHiFreq.TabIndex = 159;
      this.lblHiFreq.Text = "Low Pass";
      this.lblHiFreq.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // lblLowFreq
      // 
      this.lblLowFreq.BackColor = System.Drawing.Color.Transparent;
      this.lblLowFreq.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblLowFreq.ForeColor = System.Drawing.Color.Black;
      this.lblLowFreq.Location = new System.Drawing.Point(4, 154);
      this.lblLowFreq.Name = "lblLowFreq";
      this.lblLowFreq.Size = new System.Drawing.Size(72, 24);
      this.lblLowFreq.TabIndex = 158;
      this.lblLowFreq.Text = "High Pass";
      this.lblLowFreq.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // lblHiFreqType
      // 
      this.lblHiFreqType.BackColor = System.Drawing.Color.Transparent;
      this.lblHiFreqType.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblHiFreqType.ForeColor = System.Drawing.Color.Black;
      this.lblHiFreqType.Location = new System.Drawing.Point(134, 130);
      this.lblHiFreqType.Name = "lblHiFreqType";
      this.lblHiFreqType.Size = new System.Drawing.Size(40, 24);
      this.lblHiFreqType.TabIndex = 165;
      this.lblHiFreqType.Text = "Hz";
      this.lblHiFreqType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblAttackType
      // 
      this.lblAttackType.BackColor = System.Drawing.Color.Transparent;
      this.lblAttackType.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblAttackType.ForeColor = System.Drawing.Color.Black;
      this.lblAttackType.Location = new System.Drawing.Point(134, 332);
      this.lblAttackType.Name = "lblAttackType";
      this.lblAttackType.Size = new System.Drawing.Size(40, 24);
      this.lblAttackType.TabIndex = 164;
      this.lblAttackType.Text = "ms";
      this.lblAttackType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblRMSAvgType
      // 
      this.lblRMSAvgType.BackColor = System.Drawing.Color.Transparent;
      this.lblRMSAvgType.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblRMSAvgType.ForeColor = System.Drawing.Color.Black;
      this.lblRMSAvgType.Location = new System.Drawing.Point(134, 178);
      this.lblRMSAvgType.Name = "lblRMSAvgType";
      this.lblRMSAvgType.Size = new System.Drawing.Size(40, 24);
      this.lblRMSAvgType.TabIndex = 163;
      this.lblRMSAvgType.Text = "ms";
      this.lblRMSAvgType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblLowFreqType
      // 
      this.lblLowFreqType.BackColor = System.Drawing.Color.Transparent;
      this.lblLowFreqType.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblLowFreqType.ForeColor = System.Drawing.Color.Black;
      this.lblLowFreqType.Location = new System.Drawing.Point(134, 154);
      this.lblLowFreqType.Name = "lblLowFreqType";
      this.lblLowFreqType.Size = new System.Drawing.Size(40, 24);
      this.lblLowFreqType.TabIndex = 162;
      this.lblLowFreqType.Text = "Hz";
      this.lblLowFreqType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // txtDecay
      // 
      this.txtDecay.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtDecay.ForeColor = System.Drawing.Color.Black;
      this.txtDecay.Location = new System.Drawing.Point(86, 380);
      this.txtDecay.Name = "txtDecay";
      this.txtDecay.Size = new System.Drawing.Size(44, 20);
      this.txtDecay.TabIndex = 10;
      this.txtDecay.Tag = "decay";
      this.txtDecay.Text = "0";
      this.txtDecay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // txtDuckerDepth
      // 
      this.txtDuckerDepth.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtDuckerDepth.ForeColor = System.Drawing.Color.Black;
      this.txtDuckerDepth.Location = new System.Drawing.Point(86, 242);
      this.txtDuckerDepth.Name = "txtDuckerDepth";
      this.txtDuckerDepth.Size = new System.Drawing.Size(44, 20);
      this.txtDuckerDepth.TabIndex = 6;
      this.txtDuckerDepth.Tag = "duckerDepth";
      this.txtDuckerDepth.Text = "0.0";
      this.txtDuckerDepth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // txtHold
      // 
      this.txtHold.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtHold.ForeColor = System.Drawing.Color.Black;
      this.txtHold.Location = new System.Drawing.Point(86, 356);
      this.txtHold.Name = "txtHold";
      this.txtHold.Size = new System.Drawing.Size(44, 20);
      this.txtHold.TabIndex = 9;
      this.txtHold.Tag = "hold";
      this.txtHold.Text = "0";
      this.txtHold.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // txtGateDepth
      // 
      this.txtGateDepth.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtGateDepth.ForeColor = System.Drawing.Color.Black;
      this.txtGateDepth.Location = new System.Drawing.Point(86, 308);
      this.txtGateDepth.Name = "txtGateDepth";
      this.txtGateDepth.Size = new System.Drawing.Size(44, 20);
      this.txtGateDepth.TabIndex = 7;
      this.txtGateDepth.Tag = "gateDepth";
      this.txtGateDepth.Text = "0.0";
      this.txtGateDepth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // txtThreshold
      // 
      this.txtThreshold.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtThreshold.ForeColor = System.Drawing.Color.Black;
      this.txtThreshold.Location = new System.Drawing.Point(86, 106);
      this.txtThreshold.Name = "txtThreshold";
      this.txtThreshold.Size = new System.Drawing.Size(44, 20);
      this.txtThreshold.TabIndex = 2;
      this.txtThreshold.Tag = "threshold";
      this.txtThreshold.Text = "0.0";
      this.txtThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // lblDecay
      // 
      this.lblDecay.BackColor = System.Drawing.Color.Transparent;
      this.lblDecay.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblDecay.ForeColor = System.Drawing.Color.Black;
      this.lblDecay.Location = new System.Drawing.Point(4, 380);
      this.lblDecay.Name = "lblDecay";
      this.lblDecay.Size = new System.Drawing.Size(72, 24);
      this.lblDecay.TabIndex = 140;
      this.lblDecay.Text = "Decay";
      this.lblDecay.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // lblDuckerDepth
      // 
      this.lblDuckerDepth.BackColor = System.Drawing.Color.Transparent;
      this.lblDuckerDepth.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblDuckerDepth.ForeColor = System.Drawing.Color.Black;
      this.lblDuckerDepth.Location = new System.Drawing.Point(4, 242);
      this.lblDuckerDepth.Name = "lblDuckerDepth";
      this.lblDuckerDepth.Size = new System.Drawing.Size(72, 24);
      this.lblDuckerDepth.TabIndex = 139;
      this.lblDuckerDepth.Text = "Depth";
      this.lblDuckerDepth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // lblHold
      // 
      this.lblHold.BackColor = System.Drawing.Color.Transparent;
      this.lblHold.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblHold.ForeColor = System.Drawing.Color.Black;
      this.lblHold.Location = new System.Drawing.Point(4, 356);
      this.lblHold.Name = "lblHold";
      this.lblHold.Size = new System.Drawing.Size(72, 24);
      this.lblHold.TabIndex = 138;
      this.lblHold.Text = "Hold";
      this.lblHold.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // lblGateDepth
      // 
      this.lblGateDepth.BackColor = System.Drawing.Color.Transparent;
      this.lblGateDepth.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblGateDepth.ForeColor = System.Drawing.Color.Black;
      this.lblGateDepth.Location = new System.Drawing.Point(4, 308);
      this.lblGateDepth.Name = "lblGateDepth";
      this.lblGateDepth.Size = new System.Drawing.Size(72, 24);
      this.lblGateDepth.TabIndex = 137;
      this.lblGateDepth.Text = "Depth";
      this.lblGateDepth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // lblThreshold
      // 
      this.lblThreshold.BackColor = System.Drawing.Color.Transparent;
      this.lblThreshold.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblThreshold.ForeColor = System.Drawing.Color.Black;
      this.lblThreshold.Location = new System.Drawing.Point(4, 106);
      this.lblThreshold.Name = "lblThreshold";
      this.lblThreshold.Size = new System.Drawing.Size(72, 24);
      this.lblThreshold.TabIndex = 136;
      this.lblThreshold.Text = "Threshold";
      this.lblThreshold.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // lblGateDepthType
      // 
      this.lblGateDepthType.BackColor = System.Drawing.Color.Transparent;
      this.lblGateDepthType.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblGateDepthType.ForeColor = System.Drawing.Color.Black;
      this.lblGateDepthType.Location = new System.Drawing.Point(134, 308);
      this.lblGateDepthType.Name = "lblGateDepthType";
      this.lblGateDepthType.Size = new System.Drawing.Size(40, 24);
      this.lblGateDepthType.TabIndex = 152;
      this.lblGateDepthType.Text = "dB";
      this.lblGateDepthType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblDecayType
      // 
      this.lblDecayType.BackColor = System.Drawing.Color.Transparent;
      this.lblDecayType.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblDecayType.ForeColor = System.Drawing.Color.Black;
      this.lblDecayType.Location = new System.Drawing.Point(134, 380);
      this.lblDecayType.Name = "lblDecayType";
      this.lblDecayType.Size = new System.Drawing.Size(40, 24);
      this.lblDecayType.TabIndex = 151;
      this.lblDecayType.Text = "ms";
      this.lblDecayType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblDuckerDepthType
      // 
      this.lblDuckerDepthType.BackColor = System.Drawing.Color.Transparent;
      this.lblDuckerDepthType.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblDuckerDepthType.ForeColor = System.Drawing.Color.Black;
      this.lblDuckerDepthType.Location = new System.Drawing.Point(134, 242);
      this.lblDuckerDepthType.Name = "lblDuckerDepthType";
      this.lblDuckerDepthType.Size = new System.Drawing.Size(40, 24);
      this.lblDuckerDepthType.TabIndex = 150;
      this.lblDuckerDepthType.Text = "dB";
      this.lblDuckerDepthType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblHoldType
      // 
      this.lblHoldType.BackColor = System.Drawing.Color.Transparent;
      this.lblHoldType.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblHoldType.ForeColor = System.Drawing.Color.Black;
      this.lblHoldType.Location = new System.Drawing.Point(134, 356);
      this.lblHoldType.Name = "lblHoldType";
      this.lblHoldType.Size = new System.Drawing.Size(40, 24);
      this.lblHoldType.TabIndex = 149;
      this.lblHoldType.Text = "ms";
      this.lblHoldType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblThresholdType
      // 
      this.lblThresholdType.BackColor = System.Drawing.Color.Transparent;
      this.lblThresholdType.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblThresholdType.ForeColor = System.Drawing.Color.Black;
      this.lblThresholdType.Location = new System.Drawing.Point(134, 106);
      this.lblThresholdType.Name = "lblThresholdType";
      this.lblThresholdType.Size = new System.Drawing.Size(40, 24);
      this.lblThresholdType.TabIndex = 148;
      this.lblThresholdType.Text = "dBFS";
      this.lblThresholdType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblDetectionSettings
      // 
      this.lblDetectionSettings.BackColor = System.Drawing.Color.Transparent;
      this.lblDetectionSettings.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblDetectionSettings.ForeColor = System.Drawing.Color.Black;
      this.lblDetectionSettings.Location = new System.Drawing.Point(8, 80);
      this.lblDetectionSettings.Name = "lblDetectionSettings";
      this.lblDetectionSettings.Size = new System.Drawing.Size(168, 24);
      this.lblDetectionSettings.TabIndex = 170;
      this.lblDetectionSettings.Text = "Detection Settings";
      this.lblDetectionSettings.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // lblPriorityDucking
      // 
      this.lblPriorityDucking.BackColor = System.Drawing.Color.Transparent;
      this.lblPriorityDucking.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblPriorityDucking.ForeColor = System.Drawing.Color.Black;
      this.lblPriorityDucking.Location = new System.Drawing.Point(8, 216);
      this.lblPriorityDucking.Name = "lblPriorityDucking";
      this.lblPriorityDucking.Size = new System.Drawing.Size(168, 24);
      this.lblPriorityDucking.TabIndex = 171;
      this.lblPriorityDucking.Text = "Priority Ducking";
      this.lblPriorityDucking.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // chkAdvanced
      // 
      this.chkAdvanced.Location = new System.Drawing.Point(119, 12);
      this.chkAdvanced.Name = "chkAdvanced";
      this.chkAdvanced.Size = new System.Drawing.Size(74, 24);
      this.chkAdvanced.TabIndex = 0;
      this.chkAdvanced.Tag = "advanced";
      this.chkAdvanced.Text = "Advanced";
      // 
      // AutoMicMixPropForm
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(216, 486);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "AutoMicMixPropForm";
      this.Text = "AutoMicMixPropForm";
      this.Load += new System.EventHandler(this.OnLoad);
      this.panelHeader.ResumeLayout(false);
      this.panelBody.ResumeLayout(false);
      this.grpProps.ResumeLayout(false);
      this.grpProps.PerformLayout();
      this.ResumeLayout(false);

    }
  }
}
