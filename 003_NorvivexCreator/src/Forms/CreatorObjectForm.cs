/*
 * Provides a borderless base window for editing an ICreatorObject, with a header, a body panel and
 * a frame it paints itself. The header holds a title label, a text label, a help button, a
 * minimize/maximize pair and a close button. A body or header control is bound to a property of
 * OwnerObject by putting the property name in its Tag. InitializeGUIComponents walks the control
 * tree, sets up each bound control, wires its events and fills it through SyncFromNodeProperty.
 * User edits go through OnControlValueChanged to SyncToNodeProperty, which writes the property and
 * then reads it back. The constructors shown never call InitializeGUIComponents, so a subclass
 * calls it once its controls exist and OwnerObject is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Windows.Forms;
using Norvivex.Creator.Converters;
using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices.Views;
using Norvivex.Creator.Nodes.IO.Views;
using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Util;
using Norvivex.LegoLib;
using style.net.lib;
using Button = System.Windows.Forms.Button;
using CheckBox = System.Windows.Forms.CheckBox;
using ComboBox = System.Windows.Forms.ComboBox;
using Control = System.Windows.Forms.Control;
using Label = System.Windows.Forms.Label;
using Panel = System.Windows.Forms.Panel;
using TableLayoutPanel = System.Windows.Forms.TableLayoutPanel;
using TextBoxBase = System.Windows.Forms.TextBoxBase;
using TrackBar = System.Windows.Forms.TrackBar;

namespace Norvivex.Creator.Forms
{
  public class CreatorObjectForm : Form
  {
    /// <summary>
    /// Trackbar positions hold property values multiplied by 100. InitializeGUIComponents and the
    /// two sync methods apply this factor with the literal 100d.
    /// </summary>
    protected const int TrackbarValueScale = 100;
    /// <summary>The older name of TrackbarValueScale.</summary>
    protected const int TRACKBAR_VALUE_SCALE = TrackbarValueScale;
    /// <summary>
    /// Created lazily by InitializeGUIComponents to own the ImageLists it loads for buttons, so
    /// that Dispose releases them with the form.
    /// </summary>
    protected Container Components;
    /// <summary>
    /// Pointer position, in the coordinates of the control that got the press, at the moment the
    /// left button went down. OnMouseMove measures drag distance from this point.
    /// </summary>
    protected Point MouseLeftDownPoint = Point.Empty;
    /// <summary>
    /// True between a left-button press and its release. OnMouseMove drags the window only while
    /// this is set.
    /// </summary>
    protected bool IsMouseLeftDown;
    /// <summary>
    /// When true, InitializeGUIComponents leaves a bound button without an ImageList if it has none
    /// yet, but still sets ImageIndex to 0.
    /// </summary>
    protected bool SuppressButtonImageLoad;

    /// <summary>
    /// Bounds saved when the form minimizes. OnMaximumClick passes them to WindowStateManager to
    /// restore the full size.
    /// </summary>
    private Rectangle windowMaximumBounds = Rectangle.Empty;
    /// <summary>
    /// Bounds saved when the form maximizes. OnMinimumClick passes them to WindowStateManager to
    /// return to the small size.
    /// </summary>
    private Rectangle windowMinimumBounds = Rectangle.Empty;
    /// <summary>
    /// Set by OnActivated and cleared by OnDeactivate. PaintFrameLines uses it to choose
    /// ActiveColor or InactiveColor.
    /// </summary>
    private bool isActive;
    /// <summary>
    /// Maps a Tag property name to the controls bound to it. FindControl, FindControls and
    /// InitializeGUIComponents (when CanCache is set) share this cache, and ClearCache empties it.
    /// </summary>
    private readonly Dictionary<string, Control[]> controlsCache = new Dictionary<string, Control[]>();

    protected Button buttonClose1;
    protected Button buttonHelp;
    protected Button buttonMinimum1;
    protected Button buttonMaximum1;
    protected Label labelText;
    protected Label labelTitle;
    private TableLayoutPanel tableLayoutPanel2;
    private Panel panel1;
    protected Panel panelHeader;
    protected Panel panelBody;
    protected TableLayoutPanel panelHeaderContents;

    /// <summary>
    /// The header buttons under the names of the older forms, which place them in their own
    /// InitializeComponent.
    /// </summary>
    protected Button buttonClose2 { get { return buttonClose1; } }
    /// <summary>
    /// Same control as buttonMinimum1, under the older name.
    /// </summary>
    protected Button buttonMinimum2 { get { return buttonMinimum1; } }
    protected Button buttonMaximum2 { get { return buttonMaximum1; } }

    /// <summary>
    ///   <b>Design Time Only</b>
    /// </summary>
    protected CreatorObjectForm()
    {
      // These defaults give a transparent, unpainted look for the designer. The public constructor
      // overrides the colors after this constructor runs.
      HeaderBackColor2 = Color.Transparent;
      LabelTextActiveColor = Color.White;
      LabelTextMinimizedColor = Color.Yellow;

      CanCache = false;
      InactiveColor = Color.Black;
      ActiveColor = Color.RoyalBlue;
      HeaderBodyBorderColor = Color.Transparent;
      BodyBackColor2 = Color.Transparent;
      BodyBackColor1 = Color.Transparent;
      HeaderBackColor1 = Color.Transparent;
      IsMinimum = false;
      OwnerObject = null;

      InitializeComponent();
    }

    /// <summary>
    /// Runs the parameterless constructor first, so InitializeComponent has built the controls
    /// before the owner is set. A background image fixes the window size to the image, and in that
    /// case the default colors are never applied. KeyPreview routes key events to the form first,
    /// so OnKeyUp sees Escape even when a child control has focus.
    /// </summary>
    public CreatorObjectForm(ICreatorObject ownerObject, bool useDefaultColorScheme = true) : this()
    {
      OwnerObject = ownerObject;
      if (BackgroundImage != null)
      {
        Size = BackgroundImage.Size;
      }
      else if (useDefaultColorScheme)
      {
        HeaderBackColor1 = Color.MidnightBlue;
        HeaderBackColor2 = Color.DarkGray;
        BodyBackColor1 = Color.WhiteSmoke;
        BodyBackColor2 = Color.Gainsboro;
        HeaderBodyBorderColor = Color.DimGray;
      }
      KeyPreview = true;
    }

    /// <summary>
    /// When true, InitializeGUIComponents adds every bound control it visits to controlsCache under
    /// its tag.
    /// </summary>
    public bool CanCache { get; set; }
    /// <summary>
    /// True while the form shows only its header. OnMinimumClick and OnMaximumClick switch it.
    /// </summary>
    public bool IsMinimum { get; private set; }

    public ICreatorObject OwnerObject { get; private set; }

    /// <summary>
    /// Frame color while the form is active, drawn by PaintFrameLines.
    /// </summary>
    protected Color ActiveColor { get; set; }

    /// <summary>
    /// Top color of the vertical gradient OnPaint draws behind panelBody.
    /// </summary>
    [Browsable(true)]
    [Category("Custom")]
    public Color BodyBackColor1 { get; set; }

    /// <summary>
    /// Bottom color of the body gradient.
    /// </summary>
    [Browsable(true)]
    [Category("Custom")]
    public Color BodyBackColor2 { get; set; }

    // Gets or sets the background color for the control. It is the color of the header strip
    [Browsable(true)]
    [Category("Custom")]
    public virtual Color HeaderBackColor1 { get; set; }

    // Gets or sets the background color for the control. It is the color of the header strip
    [Browsable(true)]
    [Category("Custom")]
    public virtual Color HeaderBackColor2 { get; set; }

    /// <summary>
    /// Color of the one-pixel line OnPaint draws along the top edge of panelBody.
    /// </summary>
    [Browsable(true)]
    [Category("Custom")]
    public Color HeaderBodyBorderColor { get; set; }

    /// <summary>
    /// Frame color while the form is inactive.
    /// </summary>
    protected Color InactiveColor { get; set; }

    /// <summary>
    /// Acts only when the maximize button is visible, that is, while minimized. Calling it when the
    /// form is already full size does nothing.
    /// </summary>
    public void Maximum()
    {
      if (buttonMaximum1.Visible)
      {
        OnMaximumClick(buttonMaximum1, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Acts only when the minimize button is visible, so calling it on a form that is already
    /// minimized does nothing.
    /// </summary>
    public void Minimum()
    {
      if (buttonMinimum1.Visible)
      {
        OnMinimumClick(buttonMinimum1, EventArgs.Empty);
      }
    }

    /// <summary>
    ///   Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Components holds the ImageLists created for bound buttons, and disposing it releases them.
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
    /// Returns null when the resource is missing or is not an Image.
    /// </summary>
    protected static ImageList LoadImageList(ResourceManager rm, string imageName)
    {
      return LoadImageList(rm.GetObject(imageName) as Image);
    }

    /// <summary>
    /// Cuts a horizontal strip into four equal frames. For example, a 68x17 strip gives four 17x17
    /// images. Bound buttons show frame 0 for false and frame 1 for true.
    /// </summary>
    protected static ImageList LoadImageList(Image image)
    {
      if (image == null)
      {
        return null;
      }

      // 24-bit color keeps the strip's colors.
      ImageList imageList = new ImageList
                                {
                                  ColorDepth = ColorDepth.Depth24Bit,
                                  ImageSize = new Size(image.Size.Width / 4, image.Size.Height)
                                };

      imageList.Images.AddStrip(image);

      return imageList;
    }

    /// <summary>
    /// Call this after controls are added, removed or retagged, so that later lookups search
    /// panelBody again instead of using stale entries.
    /// </summary>
    protected void ClearCache()
    {
      controlsCache.Clear();
    }

    /// <summary>
    /// Returns every control under panelBody whose Tag equals the name. The result is cached on the
    /// first search, so a later change to the tree is not seen until ClearCache runs.
    /// </summary>
    protected Control[] FindControls(string targetPropName)
    {
      Control[] returnControls;
      // The cache entry may have been written by FindControl or InitializeGUIComponents rather
      // than by a full search, so it can hold fewer controls than the tree does.
      if (controlsCache.ContainsKey(targetPropName))
      {
        returnControls = controlsCache[targetPropName];
      }
      else
      {
        returnControls = FindControls(panelBody, targetPropName, new ArrayList());
        controlsCache.Add(targetPropName, returnControls);
      }
      return returnControls;
    }

    /// <summary>
    /// Returns the first control in a depth-first search of panelBody whose Tag equals the name.
    /// The result, even when it is null, is cached as a one-element array.
    /// </summary>
    protected Control FindControl(string targetPropName)
    {
      Control returnControl;
      if (controlsCache.ContainsKey(targetPropName))
      {
        // Takes only the first entry, whichever method created it.
        returnControl = controlsCache[targetPropName][0];
      }
      else
      {
        returnControl = FindControl(panelBody, targetPropName);
        controlsCache.Add(targetPropName, new[] { returnControl });
      }
      return returnControl;
    }

    /// <summary>
    /// Depth-first search that checks a control before its children and stops at the first match. A
    /// control that matches is returned without searching its own children.
    /// </summary>
    private static Control FindControl(Control targetControl, string targetPropName)
    {
      Control returnControl = null;
      if (targetControl != null)
      {
        // Only string tags take part. A control whose Tag holds any other object is never matched.
        var targetProperty = targetControl.Tag as string;
        if ((targetProperty != null) && targetProperty == targetPropName)
        {
          returnControl = targetControl;
        }
        else
        {
          foreach (var childControl in targetControl.Controls)
          {
            returnControl = FindControl(childControl as Control, targetPropName);
            if (returnControl != null)
            {
              break;
            }
          }
        }
      }
      return returnControl;
    }

    /// <summary>
    /// Sets up the header first, then the body, then shows or hides the help button according to
    /// GetHelpPage.
    /// </summary>
    protected virtual void InitializeGUIComponents()
    {
      InitializeGUIComponents(panelHeader);
      InitializeGUIComponents(panelBody);
      UpdateHelpButton();
    }

    /// <summary>
    /// Recursive setup for one control and all its descendants. For a tag naming a property, the
    /// handler for that control type is removed and then added again, so calling this more than
    /// once never attaches a handler twice. The control is then filled from the property. A tag
    /// that names no property gets no binding, but the header and NumericUpDown wiring below still
    /// apply.
    /// </summary>
    protected virtual void InitializeGUIComponents(Control control)
    {
      if (control == null) return;

      // Used to load bound button image strips from the resources of the concrete form type, under
      // the name "<buttonName>.BackgroundImage".
      var resourceManager = new ResourceManager(GetType());

      var controlTagValue = control.Tag as string;
      if (!string.IsNullOrEmpty(controlTagValue))
      {
        // OwnerObject must be set before this runs on any tagged control.
        var prop = OwnerObject.GetProperty(controlTagValue);
        if (prop != null)
        {
          if (control is Button buttonControl)
          {
            buttonControl.Click -= OnControlValueChanged;
            // A button that already has an ImageList keeps it. Newly loaded lists are added to
            // Components so they are disposed with the form.
            if ((buttonControl.ImageList == null) && (SuppressButtonImageLoad == false))
            {
              buttonControl.ImageList = LoadImageList(resourceManager, buttonControl.Name + ".BackgroundImage");
              if (buttonControl.ImageList != null)
              {
                if (Components == null)
                {
                  Components = new Container();
                }
                Components.Add(buttonControl.ImageList);
              }
            }
            // Starts at frame 0. SyncFromNodeProperty, called below, then sets the frame that
            // matches the stored bool.
            buttonControl.ImageIndex = 0;
            buttonControl.Click += OnControlValueChanged;
          }
          else if (control is ComboBox comboBox)
          {
            comboBox.SelectedIndexChanged -= OnControlValueChanged;
            // Only enum-typed properties get their items rebuilt. Other combo boxes keep the items
            // they already have.
            if ((prop.PropertyType != null) && (prop.PropertyType.IsEnum))
            {
              if (prop.Converter is GainTypeConverter gainTypeConverter)
              {
                comboBox.BeginUpdate();
                comboBox.Items.Clear();
                comboBox.Items.AddRange(gainTypeConverter.GetGainTypes());
                comboBox.EndUpdate();
              }
              else if (prop.Converter is RedlineGainTypeConverter redLineGainTypeConverter)
              {
                comboBox.BeginUpdate();
                comboBox.Items.Clear();
                comboBox.Items.AddRange(redLineGainTypeConverter.GetGainTypes());
                comboBox.EndUpdate();
              }
              else if (prop.Converter is CutTypeConverter cutTypeConverter)
              {
                comboBox.BeginUpdate();
                comboBox.Items.Clear();
                comboBox.Items.AddRange(cutTypeConverter.GetCutTypes());
                comboBox.EndUpdate();
              }
              else if (prop.Converter is SPEQTypeConverter eqTypeConverter)
              {
                comboBox.BeginUpdate();
                comboBox.Items.Clear();
                comboBox.Items.AddRange(eqTypeConverter.GetBandTypes());
                comboBox.EndUpdate();
              }
              else
              {
                // Fallback for enums without a known converter: one entry per enum value, using
                // the converter's string form. Values that convert to null are left out.
                comboBox.BeginUpdate();
                comboBox.Items.Clear();
                foreach (object value in Enum.GetValues(prop.PropertyType))
                {
                  var convertedValue = prop.Converter.ConvertToString(value);
                  if (convertedValue != null)
                  {
                    comboBox.Items.Add(convertedValue);
                  }
                }
                comboBox.EndUpdate();
              }
            }
            // Attached after the items are filled, so clearing and refilling them raises no
            // property writes.
            comboBox.SelectedIndexChanged += OnControlValueChanged;
          }
          else if (control is CheckBox checkBox)
          {
            checkBox.CheckedChanged -= OnControlValueChanged;
            checkBox.CheckedChanged += OnControlValueChanged;
          }
          else if (control is TextBoxBase textBoxBase)
          {
            // A text box commits on focus loss or on Enter, through OnKeyDownTextBox, and not on
            // each keystroke.
            textBoxBase.LostFocus -= OnControlValueChanged;
            textBoxBase.KeyDown -= OnKeyDownTextBox;
            textBoxBase.LostFocus += OnControlValueChanged;
            textBoxBase.KeyDown += OnKeyDownTextBox;
          }
          else if (control is TrackBar trackBar)
          {
            // Range and events are set only when all four limits exist. A trackbar without limits
            // is filled by SyncFromNodeProperty but is never wired to write back.
            if ((prop.LimitProperty != null) && (prop.LimitProperty.Max != null) && (prop.LimitProperty.Min != null) && (prop.LimitProperty.Step != null))
            {
              // For example, a property limited to -10..10 gives a trackbar range of -1000..1000.
              var max = double.Parse(prop.LimitProperty.Max.ToString()) * 100d;
              var min = double.Parse(prop.LimitProperty.Min.ToString()) * 100d;
              double.Parse(prop.LimitProperty.Step.ToString());
              trackBar.ValueChanged -= OnControlValueChanged;
              trackBar.MouseWheel -= OnTrackValueMouseWheel;
              trackBar.Maximum = (int)max;
              trackBar.Minimum = (int)min;
              trackBar.ValueChanged += OnControlValueChanged;
              trackBar.MouseWheel += OnTrackValueMouseWheel;
            }
          }
          else if (control is NumericUpDown numericUpDown)
          {
            // Limits are converted through double. Maximum and Minimum are set with ValueChanged
            // detached, so a value clamped by the new range does not write back to the property.
            if ((prop.LimitProperty != null) && (prop.LimitProperty.Max != null) && (prop.LimitProperty.Min != null) && (prop.LimitProperty.Step != null))
            {
              var max = new decimal(double.Parse(prop.LimitProperty.Max.ToString()));
              var min = new decimal(double.Parse(prop.LimitProperty.Min.ToString()));
              var inc = new decimal(double.Parse(prop.LimitProperty.Step.ToString()));

              numericUpDown.ValueChanged -= OnControlValueChanged;
              numericUpDown.Maximum = max;
              numericUpDown.Minimum = min;
              numericUpDown.Increment = inc;
              numericUpDown.ValueChanged += OnControlValueChanged;
            }
          }
          else if (control is TrackDial2 trackDial2)
          {
            trackDial2.ValueChanged -= OnControlValueChanged;
            trackDial2.ValueChanged += OnControlValueChanged;
          }

          // Fills the control and applies the property's read-only and browsable state before the
          // control is cached.
          SyncFromNodeProperty(control);
          if (CanCache)
          {
            // Merges this control into any controls already cached under the tag and skips
            // duplicates, so several controls can share one property.
            controlsCache.TryGetValue(controlTagValue, out var cachedControls);
            var existControls = new List<Control>(cachedControls ?? new Control[0]);
            if (!existControls.Contains(control))
            {
              existControls.Add(control);
            }
            controlsCache[controlTagValue] = existControls.ToArray();
          }
        }
      }
      
      // The header panel and its non-button descendants move the window when dragged and toggle
      // minimize/maximize on double-click. Buttons are excluded so their clicks behave normally.
      if ((control == panelHeader) || ((!(control is Button)) && panelHeader.Contains(control)))
      {
        control.DoubleClick -= HeaderDoubleClick;
        control.MouseDown -= OnMouseDown;
        control.MouseUp -= OnMouseUp;
        control.MouseMove -= OnMouseMove;
        control.DoubleClick += HeaderDoubleClick;
        control.MouseDown += OnMouseDown;
        control.MouseUp += OnMouseUp;
        control.MouseMove += OnMouseMove;
      }
      
      // NumericUpDowns get these handlers whether or not they are bound. The handlers register the
      // property with SpinnerService while an arrow key or mouse button is held, and unregister it
      // on release.
      if (control is NumericUpDown)
      {
        control.LostFocus -= OnUpDownLostFocus;
        control.LostFocus += OnUpDownLostFocus;
        control.MouseDown -= OnUpDownMouseDown;
        control.MouseDown += OnUpDownMouseDown;
        control.MouseUp -= OnUpDownMouseUp;
        control.MouseUp += OnUpDownMouseUp;
        control.KeyDown -= OnUpDownKeyDown;
        control.KeyDown += OnUpDownKeyDown;
        control.KeyUp -= OnUpDownKeyUp;
        control.KeyUp += OnUpDownKeyUp;
      }

      // A failure in one child's subtree is caught here, so the walk goes on with the next
      // sibling.
      foreach (Control childControl in control.Controls)
      {
        try
        {
          InitializeGUIComponents(childControl);
        }
        catch (Exception ex)
        {
          ex.ToString();
        }
      }
    }

    /// <summary>
    /// Shared handler for all bound controls. A button click first flips the button between frames
    /// 0 and 1, and SyncToNodeProperty then writes ImageIndex != 0 as the new bool.
    /// </summary>
    protected virtual void OnControlValueChanged(object sender, EventArgs args)
    {
      if (sender is Button buttonControl)
      {
        buttonControl.ImageIndex = (buttonControl.ImageIndex == 0) ? 1 : 0;
      }
      SyncToNodeProperty(sender as Control);
    }

    /// <summary>
    /// Moves the trackbar by one SmallChange for each wheel event, in the direction of the wheel
    /// delta, and clamps the result to the range. Setting Value raises ValueChanged, which writes
    /// the property.
    /// </summary>
    protected void OnTrackValueMouseWheel(object sender, MouseEventArgs args)
    {
      if (!(sender is TrackBar trackBar))
      {
        return;
      }

      int newValue;
      if (args.Delta < 0)
      {
        newValue = trackBar.Value - trackBar.SmallChange;
      }
      else
      {
        newValue = trackBar.Value + trackBar.SmallChange;
      }
      if (newValue < trackBar.Minimum)
      {
        trackBar.Value = trackBar.Minimum;
      }
      else if (newValue > trackBar.Maximum)
      {
        trackBar.Value = trackBar.Maximum;
      }
      else
      {
        trackBar.Value = newValue;
      }
    }

    /// <summary>
    /// Copies the property value into the control, then sets Enabled from IsReadOnly and Visible
    /// from IsBrowsable. Controls whose tag names no property are left unchanged.
    /// </summary>
    protected virtual void SyncFromNodeProperty(Control control)
    {
      if (control == null)
      {
        return;
      }
      var tag = control.Tag as string;
      if (string.IsNullOrEmpty(tag))
      {
        return;
      }

      // For a variable DigitalStream, a tag made of PROP_LEVEL and a number refers to a slot on
      // the current page of eight. For example, slot 3 on page 2 maps to index 11. The form must
      // then be a ListenerStreamForm or TalkerStreamForm, matching the owner type.
      if ((OwnerObject is DigitalStream variableStream) && (variableStream.IsVariable()) && (tag.Contains(DigitalStream.PROP_LEVEL)) && (int.TryParse(tag.Replace(DigitalStream.PROP_LEVEL, ""), out var param)))
      {
        var index = param;
        if (OwnerObject is ListenerStream)
        {
          index += (8 * (((ListenerStreamForm)this).CurrentPage - 1));
          tag = DigitalStream.PROP_LEVEL + index;
        }
        else if (OwnerObject is TalkerStream)
        {
          index += (8 * (((TalkerStreamForm)this).CurrentPage - 1));
          tag = DigitalStream.PROP_LEVEL + index;
        }
      }

      var prop = OwnerObject.GetProperty(tag);
      if (prop != null)
      {
        // The converter's string must parse as a bool, such as "True" or "False". Frame 1 means
        // true.
        if (control is Button button)
        {
          var value = bool.Parse(prop.Converter.ConvertToString(prop.GetValue()));
          button.ImageIndex = value ? 1 : 0;
        }
        else if (control is ComboBox comboBox)
        {
          // Selection is matched by string, so the converter's text must equal one of the items
          // exactly. Otherwise no item is selected.
          var value = prop.Converter.ConvertToString(prop.GetValue());
          comboBox.SelectedItem = value;
        }
        else if (control is CheckBox checkBox)
        {
          var value = bool.Parse(prop.Converter.ConvertToString(prop.GetValue()));
          checkBox.Checked = value;
        }
        else if (control is TextBoxBase textBoxBase)
        {
          var value = prop.Converter.ConvertToString(prop.GetValue());
          textBoxBase.Text = value;
          textBoxBase.Refresh();
        }
        else if (control is TrackBar trackBar)
        {
          // Scales to trackbar units. For example, 2.5 becomes position 250. A value outside the
          // trackbar range is not clamped here.
          var value = double.Parse(prop.Converter.ConvertTo(prop.GetValue(), typeof(double)).ToString());
          trackBar.Value = (int)(value * 100d);
        }
        else if (control is NumericUpDown numericUpDown)
        {
          // The limits are widened to the full decimal range while Value is set, so that a
          // property value outside the configured range does not throw. The finally block restores
          // the limits even when conversion fails.
          var origMax = numericUpDown.Maximum;
          var origMin = numericUpDown.Minimum;
          try
          {
            numericUpDown.Maximum = new decimal(-1, -1, -1, false, 0);
            numericUpDown.Minimum = new decimal(-1, -1, -1, true, 0);
            double value = double.Parse(prop.Converter.ConvertTo(prop.GetValue(), typeof(double)).ToString());
            var value2 = new decimal(value);
            numericUpDown.Value = value2;
          }
          finally
          {
            numericUpDown.Maximum = origMax;
            numericUpDown.Minimum = origMin;
          }
        }
        else if (control is TrackDial2 trackDial2)
        {
          // A stored value below the limit's minimum leaves the dial where it is.
          var value = double.Parse(prop.Converter.ConvertTo(prop.GetValue(), typeof(double)).ToString());
          if ((double)prop.GetValue() >= (double)prop.LimitProperty.Min)
          {
            trackDial2.Value = value;
          }
        }
        // Done for every property type, so a read-only property disables its control and a hidden
        // one hides it.
        control.Enabled = (prop.IsReadOnly == false);
        control.Visible = (prop.IsBrowsable);
      }
    }

    /// <summary>
    /// Writes the control state into the bound property, with the same page mapping as
    /// SyncFromNodeProperty. It ends by reading the property back, so the control shows the value
    /// the property actually stored.
    /// </summary>
    protected void SyncToNodeProperty(Control control)
    {
      if (control == null)
      {
        return;
      }
      var tag = control.Tag as string;
      if (!string.IsNullOrEmpty(tag))
      {
        var targetPropName = tag;
        if ((OwnerObject is DigitalStream digitalStream) && digitalStream.IsVariable() && (targetPropName.Contains(DigitalStream.PROP_LEVEL)) && (int.TryParse(targetPropName.Replace(DigitalStream.PROP_LEVEL, ""), out var param)))
        {
          var index = param;
          if (OwnerObject is ListenerStream)
          {
            index += (8 * (((ListenerStreamForm)this).CurrentPage - 1));
            targetPropName = DigitalStream.PROP_LEVEL + index;
          }
          else if (OwnerObject is TalkerStream)
          {
            index += (8 * (((TalkerStreamForm)this).CurrentPage - 1));
            targetPropName = DigitalStream.PROP_LEVEL + index;
          }
        }

        var prop = OwnerObject.GetProperty(targetPropName);
        if (prop != null)
        {
          if (control is Button button)
          {
            // The button frame was already flipped by OnControlValueChanged, so frame 1 writes
            // true.
            prop.SetValue(button.ImageIndex != 0);
          }
          else if (control is ComboBox comboBox)
          {
            // An empty selection writes nothing.
            if (comboBox.SelectedItem != null)
            {
              prop.SetValue(comboBox.SelectedItem);
            }
          }
          else if (control is CheckBox checkBox)
          {
            prop.SetValue(checkBox.Checked);
          }
          else if (control is TextBoxBase textBoxBase)
          {
            // When the text is rejected, the stored value is written back into the text box and
            // the exception is logged rather than propagated.
            try
            {
              prop.SetValue(textBoxBase.Text);
            }
            catch(Exception ex)
            {
              if (prop.Converter != null)
              {
                textBoxBase.Text = prop.Converter.ConvertToString(prop.GetValue());
              }

              ApplicationLog.Error(ex);
            }
          }
          else if (control is TrackBar trackBar)
          {
            // Converts back and rounds to one decimal. For example, position 537 becomes 5.37 and
            // is stored as 5.4.
            prop.SetValue(Math.Round(trackBar.Value / 100d, 1));
          }
          else if (control is NumericUpDown numericUpDown)
          {
            // While SpinnerService reports the property as spinning, the value is written through
            // the overload with extra flags instead of the plain setter.
            if (SpinnerService.Instance.IsSpinning(prop))
            {
              prop.SetValue(numericUpDown.Value, false, true, true, false);
            }
            else
            {
              prop.SetValue(numericUpDown.Value);
            }
          }
          else if (control is TrackDial2 trackDial2)
          {
            // The dial moves the property by exactly one Step per change, in the direction of
            // travel, whatever the distance turned. For example, with last value 0, Step 0.5 and
            // the dial at 3, the new value is 0.5 before rounding.
            var lastValue = (double)prop.GetValue();

            double newValue = lastValue;
            // -60.5 is the value the off branch below writes, so moving the dial up from it jumps
            // straight to the limit minimum.
            if (lastValue == -60.5 && trackDial2.Value > (double)prop.LimitProperty.Min) // set to above off
            {
              newValue = (double)prop.LimitProperty.Min;
            }
            else
            {
              // No change means no write and no resync.
              var delta = trackDial2.Value - lastValue;
              if (delta == 0)
              {
                return;
              }
              
              var step = double.Parse(prop.LimitProperty.Step.ToString());
              if (delta > 0)
              {
                newValue += step;
              }
              else
              {
                newValue -= step;
              }

              // Snaps the stepped value to a valid value of the volume limit.
              newValue = ((VolumeLimitProperty)prop.LimitProperty).GetRoundValidValue(newValue);
            }

            // Turning below the minimum on a DuploForm whose Duplo allows "off" for this property
            // stores -60.5 and returns early, without the resync at the end.
            if (trackDial2.Value < (double)prop.LimitProperty.Min)
            {
              var sourceForm = this as DuploForm;
              if (sourceForm != null)
              {
                var duplo = sourceForm.OwnerNode as Duplo;
                if (duplo != null && duplo.UseOff(prop))
                {
                  prop.SetValue(-60.5, true, true,true, false);
                  return;
                }
              }
            }

            // In every other case the stepped value is written, including when the dial is below
            // the minimum but "off" does not apply.
            prop.SetValue(newValue);
          }

          // Refreshes the control from the property, which also reverts any part of the edit the
          // property did not accept.
          SyncFromNodeProperty(control);
        }
      }
    }

    /// <summary>
    /// Collects every matching control in depth-first order. Unlike FindControl, it also searches
    /// the children of a control that matches. The same list is passed down the recursion and
    /// converted to an array at each level; the outer call returns the full array.
    /// </summary>
    private static Control[] FindControls(Control targetControl, string targetPropName, ArrayList returnList)
    {
      if (targetControl != null)
      {
        var targetProperty = targetControl.Tag as string;
        if ((targetProperty != null) && targetProperty == targetPropName)
        {
          returnList.Add(targetControl);
        }
        foreach (var childControl in targetControl.Controls)
        {
          FindControls((Control)childControl, targetPropName, returnList);
        }
      }
      return (returnList.ToArray(typeof (Control)) as Control[]);
    }

    /// <summary>
    /// Only a bare Enter counts. KeyData includes modifiers, so Shift+Enter and similar do not
    /// commit.
    /// </summary>
    private void OnKeyDownTextBox(object sender, KeyEventArgs args)
    {
      var textBoxBase = sender as TextBoxBase;
      if ((textBoxBase == null) || (args == null))
      {
        return;
      }
      Keys keyData = args.KeyData;
      if (keyData == Keys.Return) // ENTER commits the value without leaving the text box
      {
        OnControlValueChanged(textBoxBase, args);
      }
    }

    /// <summary>
    /// Reading Value makes the control take in text the user typed, and writing it back raises
    /// ValueChanged if the value changed, so leaving the box commits the edit.
    /// </summary>
    private void OnUpDownLostFocus(object sender, EventArgs args)
    {
      var nud = sender as NumericUpDown;
      if (nud == null)
      {
        return;
      }
      nud.Value = nud.Value;
    }

    [Browsable(true)]
    [Category("Custom")]
    public Color LabelTextActiveColor { get; set; }

    [Browsable(true)]
    [Category("Custom")]
    public Color LabelTextMinimizedColor { get; set; }

    /// <summary>
    /// Marks the form active and repaints so the frame uses ActiveColor. The text label turns
    /// LabelTextMinimizedColor while minimized and LabelTextActiveColor otherwise.
    /// </summary>
    protected override void OnActivated(EventArgs e)
    {
      isActive = true;
      Invalidate();
      base.OnActivated(e);
      labelText.ForeColor = IsMinimum ? LabelTextMinimizedColor : LabelTextActiveColor;
    }

    /// <summary>
    /// The text label always reverts to LabelTextActiveColor when the form loses activation.
    /// </summary>
    protected override void OnDeactivate(EventArgs e)
    {
      isActive = false;
      Invalidate();
      base.OnDeactivate(e);
      labelText.ForeColor = LabelTextActiveColor;
    }

    /// <summary>
    /// Escape closes the form. KeyPreview, set in the public constructor, makes this work from any
    /// focused child.
    /// </summary>
    protected override void OnKeyUp(KeyEventArgs e)
    {
      base.OnKeyUp(e);
      Keys keyData = e.KeyData;
      if (keyData == Keys.Escape)
      {
        Close();
      }
    }

    /// <summary>
    /// Restores the full form. The current small bounds are saved before the saved full bounds are
    /// applied, so the next minimize returns to where the small window was. The labels are swapped
    /// back, the body is enabled, and OnActivated repaints and recolors the text.
    /// </summary>
    protected virtual void OnMaximumClick(object sender, EventArgs args)
    {
      if (!(sender is Button button))
      {
        return;
      }
      if (button == buttonMaximum1)
      {
        buttonMinimum1.Visible = true;
        buttonMinimum1.Select();
        buttonMaximum1.Visible = false;
      }
      UpdateHelpButton();

      // Must run before SetWindowMaximum changes Bounds.
      windowMinimumBounds = Bounds;
      WindowStateManager.Instance.SetWindowMaximum(this, windowMaximumBounds);
      // Puts labelText back under the button row and labelTitle back into the first column of the
      // row.
      SwapLocations(panelHeaderContents, labelTitle, tableLayoutPanel2, labelText);
      labelTitle.Visible = true;
      panelBody.Enabled = true;
      IsMinimum = false;
      OnActivated(EventArgs.Empty);
    }

    /// <summary>
    /// Shrinks the form to its header. The full bounds are saved first, the help button is hidden,
    /// and labelText takes the title's place in the button row. panelBody is disabled, and OnPaint
    /// then stops painting the body gradient.
    /// </summary>
    protected virtual void OnMinimumClick(object sender, EventArgs args)
    {
      if (!(sender is Button button))
      {
        return;
      }
      IsMinimum = true;
      if (button == buttonMinimum1)
      {
        buttonMinimum1.Visible = false;
        buttonMaximum1.Visible = true;
        buttonMaximum1.Select();
      }
      buttonHelp.Visible = false;
      // Must run before SetWindowMinimum changes Bounds.
      windowMaximumBounds = Bounds;
      WindowStateManager.Instance.SetWindowMinimum(this, windowMinimumBounds);
      labelTitle.Visible = false;
      SwapLocations(panelHeaderContents, labelText, tableLayoutPanel2, labelTitle);
      panelBody.Enabled = false;
      OnActivated(EventArgs.Empty);
    }

    /// <summary>
    /// Exchanges the cells of a and b. a takes b's column and row in bowner, and b takes a's in
    /// aowner. For example, on minimize labelText moves to column 0, row 0 of tableLayoutPanel2 and
    /// labelTitle moves to column 0, row 1 of panelHeaderContents. Layout is suspended on both
    /// panels so the moves show as one change.
    /// </summary>
    private void SwapLocations(TableLayoutPanel aowner, Control a, TableLayoutPanel bowner, Control b)
    {
      aowner.SuspendLayout();
      bowner.SuspendLayout();
      // Both cells are read before any control moves, because GetColumn and GetRow stop giving the
      // old cell once a control leaves its panel.
      int aColumn = aowner.GetColumn(a);
      int aRow = aowner.GetRow(a);
      aowner.Controls.Remove(b);
      int bColumn = bowner.GetColumn(b);
      int bRow = bowner.GetRow(b);
      bowner.Controls.Remove(b);
      aowner.Controls.Add(b);
      aowner.SetColumn(b, aColumn);
      aowner.SetRow(b, aRow);
      // Adding a to bowner takes it out of aowner, since a control has one parent.
      bowner.Controls.Add(a);
      bowner.SetColumn(a, bColumn);
      bowner.SetRow(a, bRow);
      aowner.ResumeLayout();
      bowner.ResumeLayout();
    }

    /// <summary>
    /// Records where the left button went down, which starts a drag. Other buttons are ignored.
    /// </summary>
    protected virtual void OnMouseDown(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Left)
      {
        MouseLeftDownPoint = new Point(e.X, e.Y);
        IsMouseLeftDown = true;
      }
    }

    /// <summary>
    /// Only releasing the left button ends the drag.
    /// </summary>
    protected virtual void OnMouseUp(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Left)
      {
        MouseLeftDownPoint = Point.Empty;
        IsMouseLeftDown = false;
      }
    }

    /// <summary>
    /// Paints the header with a horizontal gradient and, when not minimized, the body with a
    /// vertical gradient. It then draws the border line on top of the body and the frame. The
    /// header and body panels are transparent, so these fills show through them.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);

      var headerBrush = new LinearGradientBrush(panelHeader.Bounds, HeaderBackColor1, HeaderBackColor2, LinearGradientMode.Horizontal);
      e.Graphics.FillRectangle(headerBrush, panelHeader.Bounds);

      if (IsMinimum == false)
      {
        var bodyBrush = new LinearGradientBrush(panelBody.Bounds, BodyBackColor1, BodyBackColor2, LinearGradientMode.Vertical);
        e.Graphics.FillRectangle(bodyBrush, panelBody.Bounds);
      }

      e.Graphics.DrawLine(new Pen(HeaderBodyBorderColor, 1), panelBody.Left, panelBody.Top, panelBody.Right, panelBody.Top);
      PaintFrameLines(e);
    }

    /// <summary>
    /// Subclasses return a help page name. An empty or whitespace result hides the help button and
    /// makes OnShowHelp do nothing.
    /// </summary>
    protected virtual string GetHelpPage()
    {
      return string.Empty;
    }

    private void OnShowHelp(object sender, EventArgs args)
    {
      var helpPage = GetHelpPage();
      if (string.IsNullOrWhiteSpace(helpPage))
        return;

      // Help opens with the main IDE form as its parent rather than this form.
      HelpFileManager.ShowHelp(IDEForm.Instance, helpPage);
    }

    /// <summary>
    /// Registers the bound property with SpinnerService when an unmodified Up or Down key goes down
    /// while the IDE is online. A tag with no matching property on a Delay owner falls back to the
    /// delay's "time" property, which is also stored as the delay's SurrogateProperty.
    /// </summary>
    protected virtual void OnUpDownKeyDown(object sender, KeyEventArgs e)
    {
      // INFO: only considers Up and Down, not Home, PageDown, PageUp, End
      if (e.Modifiers != Keys.None)
      {
        return;
      }

      if (e.KeyCode != Keys.Up && e.KeyCode != Keys.Down)
      {
        return;
      }

      if (!IDEForm.Instance.IsOnline)
      {
        return;
      }

      Control control = sender as Control;
      if (control != null)
      {
        var tag = control.Tag as string;
        // An empty tag stops here. Any other tag, including a missing one, goes on to the property
        // lookup.
        if (tag == "")
        {
          return;
        }
        var prop = OwnerObject.GetProperty(tag);
        if (prop == null)
        {
          Delay delay = OwnerObject as Delay;
          if (delay != null)
          {
            if (delay.OwnerDSP == null)
            {
              return;
            }

            if (!delay.OwnerDSP.IsConnected)
            {
              return;
            }

            // Delays on a Gonzo DSP always use "time1". Others ask the DelayForm which time field
            // this NumericUpDown edits.
            var index = 1;
            if (!(delay.OwnerDSP is Gonzo))
            {
              DelayForm form = delay.NodeForm as DelayForm;
              if (form != null)
              {
                index = form.GetDelayTimeIndex(sender as NumericUpDown);
              }
            }

            CreatorProperty targetProp = delay.GetProperty("time" + index);
            delay.SurrogateProperty = targetProp;
            SpinnerService.Instance.RegisterDevice(targetProp);
          }
        }
        else
        {
          SpinnerService.Instance.RegisterDevice(prop);
        }
      }
    }

    /// <summary>
    /// Ends a spin started by OnUpDownKeyDown. Unlike key-down, it checks neither the key nor the
    /// online state, so any key release unregisters, and it clears the delay's SurrogateProperty.
    /// </summary>
    protected virtual void OnUpDownKeyUp(object sender, KeyEventArgs e)
    {
      Control control = sender as Control;
      if (control != null)
      {
        var tag = control.Tag as string;
        if (tag == "")
        {
          return;
        }
        var prop = OwnerObject.GetProperty(tag);
        if (prop == null)
        {
          Delay delay = OwnerObject as Delay;
          if (delay != null)
          {
            var index = 1;
            if (!(delay.OwnerDSP is Gonzo))
            {
              DelayForm form = delay.NodeForm as DelayForm;
              if (form != null)
              {
                index = form.GetDelayTimeIndex(sender as NumericUpDown);
              }
            }

            CreatorProperty targetProp = delay.GetProperty("time" + index);
            SpinnerService.Instance.UnregisterDevice(targetProp);
            delay.SurrogateProperty = null;
          }
        }
        else
        {
          SpinnerService.Instance.UnregisterDevice(prop);
        }
      }
    }

    /// <summary>
    /// Mouse counterpart of OnUpDownKeyDown. Any mouse button press on the control starts
    /// registration while the IDE is online.
    /// </summary>
    protected virtual void OnUpDownMouseDown(object sender, MouseEventArgs e)
    {
      if (!IDEForm.Instance.IsOnline)
      {
        return;
      }

      Control control = sender as Control;
      if (control != null)
      {
        var tag = control.Tag as string;
        if (tag == "")
        {
          return;
        }
        var prop = OwnerObject.GetProperty(tag);
        if (prop == null)
        {
          Delay delay = OwnerObject as Delay;
          if (delay != null)
          {
            if (delay.OwnerDSP == null)
            {
              return;
            }

            if (!delay.OwnerDSP.IsConnected)
            {
              return;
            }

            var index = 1;
            if (!(delay.OwnerDSP is Gonzo))
            {
              DelayForm form = delay.NodeForm as DelayForm;
              if (form != null)
              {
                index = form.GetDelayTimeIndex(sender as NumericUpDown);
              }
            }

            CreatorProperty targetProp = delay.GetProperty("time" + index);
            delay.SurrogateProperty = targetProp;
            SpinnerService.Instance.RegisterDevice(targetProp);
          }
        }
        else
        {
          SpinnerService.Instance.RegisterDevice(prop);
        }
      }
    }

    /// <summary>
    /// Mouse counterpart of OnUpDownKeyUp, which unregisters the property and clears
    /// SurrogateProperty on any button release.
    /// </summary>
    protected virtual void OnUpDownMouseUp(object sender, MouseEventArgs e)
    {
      Control control = sender as Control;
      if (control != null)
      {
        var tag = control.Tag as string;
        if (tag == "")
        {
          return;
        }
        var prop = OwnerObject.GetProperty(tag);
        if (prop == null)
        {
          Delay delay = OwnerObject as Delay;
          if (delay != null)
          {
            var index = 1;
            if (!(delay.OwnerDSP is Gonzo))
            {
              DelayForm form = delay.NodeForm as DelayForm;
              if (form != null)
              {
                index = form.GetDelayTimeIndex(sender as NumericUpDown);
              }
            }

            CreatorProperty targetProp = delay.GetProperty("time" + index);
            SpinnerService.Instance.UnregisterDevice(targetProp);
            delay.SurrogateProperty = null;
          }
        }
        else
        {
          SpinnerService.Instance.UnregisterDevice(prop);
        }
      }
    }

    /// <summary>
    /// Draws a closed rectangle one pixel in from the left and top edges and along Width-1 and
    /// Height-1, in ActiveColor or InactiveColor according to isActive.
    /// </summary>
    protected virtual void PaintFrameLines(PaintEventArgs e)
    {
      Graphics g = e.Graphics;
      var frameLines = new[] 
      { 
        new PointF(1, 1),                  // Line 1
        new PointF(Width - 1, 1),          // Line 2
        new PointF(Width - 1, Height - 1), // Line 3
        new PointF(1, Height - 1),         // Line 4
        new PointF(1, 1),                  // Line 5
      };

      g.DrawLines(isActive ? new Pen(ActiveColor, 1) : new Pen(InactiveColor, 1), frameLines);
    }

    /// <summary>
    /// Double-clicking the header toggles between the minimized and full states through the public
    /// Maximum and Minimum methods.
    /// </summary>
    private void HeaderDoubleClick(object sender, EventArgs args)
    {
      if (IsMinimum)
      {
        Maximum();
      }
      else
      {
        Minimum();
      }
    }

    private void OnCloseClick(object sender, EventArgs args)
    {
      Close();
    }

    /// <summary>
    /// Moves the form by the pointer's offset from the press point. For example, a press at (10,5)
    /// and a move event at (14,3) shift the form by +4 and -2. Because the form moves with the
    /// pointer, the press point stays valid for the next event.
    /// </summary>
    private void OnMouseMove(object sender, MouseEventArgs e)
    {
      if (IsMouseLeftDown && e.Button == MouseButtons.Left)
      {
        Left += e.X - MouseLeftDownPoint.X;
        Top += e.Y - MouseLeftDownPoint.Y;
      }
    }

    /// <summary>
    /// Called after setup and on maximize, while minimize hides the button directly.
    /// </summary>
    private void UpdateHelpButton()
    {
      buttonHelp.Visible = !string.IsNullOrWhiteSpace(GetHelpPage());
    }

    /// <summary>
    /// Builds the fixed layout. The header is 44 pixels high, with a button row (title, help,
    /// minimize/maximize panel, close) above labelText. The minimize and maximize buttons sit at
    /// the same spot in panel1, and only one is visible at a time. The form itself is borderless
    /// and also receives the drag handlers.
    /// </summary>
    private void InitializeComponent()
    {
      var resources = new ComponentResourceManager(typeof(CreatorObjectForm));
      this.panelHeader = new Panel();
      this.panelHeaderContents = new TableLayoutPanel();
      this.tableLayoutPanel2 = new TableLayoutPanel();
      this.panel1 = new Panel();
      this.buttonMinimum1 = new Button();
      this.buttonMaximum1 = new Button();
      this.buttonClose1 = new Button();
      this.labelTitle = new Label();
      this.buttonHelp = new Button();
      this.labelText = new Label();
      this.panelBody = new Panel();
      this.panelHeader.SuspendLayout();
      this.panelHeaderContents.SuspendLayout();
      this.tableLayoutPanel2.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelHeader
      // 
      this.panelHeader.BackColor = Color.Transparent;
      this.panelHeader.Controls.Add(this.panelHeaderContents);
      this.panelHeader.Dock = DockStyle.Top;
      this.panelHeader.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.panelHeader.Location = new Point(0, 0);
      this.panelHeader.Margin = new Padding(0);
      this.panelHeader.Name = "panelHeader";
      this.panelHeader.Size = new Size(200, 44);
      this.panelHeader.TabIndex = 1000;
      // 
      // panelHeaderContents
      // 
      this.panelHeaderContents.AutoSize = true;
      this.panelHeaderContents.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      this.panelHeaderContents.ColumnCount = 1;
      this.panelHeaderContents.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
      this.panelHeaderContents.Controls.Add(this.tableLayoutPanel2, 0, 0);
      this.panelHeaderContents.Controls.Add(this.labelText, 0, 1);
      this.panelHeaderContents.Dock = DockStyle.Fill;
      this.panelHeaderContents.Location = new Point(0, 0);
      this.panelHeaderContents.Margin = new Padding(0);
      this.panelHeaderContents.Name = "panelHeaderContents";
      this.panelHeaderContents.RowCount = 2;
      this.panelHeaderContents.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
      this.panelHeaderContents.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
      this.panelHeaderContents.Size = new Size(200, 44);
      this.panelHeaderContents.TabIndex = 0;
      // 
      // tableLayoutPanel2
      //
      this.tableLayoutPanel2.ColumnCount = 4;
      this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
      this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
      this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
      this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
      this.tableLayoutPanel2.Controls.Add(this.panel1, 2, 0);
      this.tableLayoutPanel2.Controls.Add(this.buttonClose1, 3, 0);
      this.tableLayoutPanel2.Controls.Add(this.labelTitle, 0, 0);
      this.tableLayoutPanel2.Controls.Add(this.buttonHelp, 1, 0);
      this.tableLayoutPanel2.Dock = DockStyle.Fill;
      this.tableLayoutPanel2.Location = new Point(0, 0);
      this.tableLayoutPanel2.Margin = new Padding(0);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      this.tableLayoutPanel2.RowCount = 1;
      this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      this.tableLayoutPanel2.Size = new Size(200, 22);
      this.tableLayoutPanel2.TabIndex = 1;
      // 
      // panel1
      // 
      this.panel1.AutoSize = true;
      this.panel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      this.panel1.Controls.Add(this.buttonMinimum1);
      this.panel1.Controls.Add(this.buttonMaximum1);
      this.panel1.Location = new Point(161, 3);
      this.panel1.Margin = new Padding(1, 3, 1, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new Size(17, 17);
      this.panel1.TabIndex = 10004;
      // 
      // buttonMinimum1
      // 
      this.buttonMinimum1.BackgroundImage = (Image)resources.GetObject("buttonMinimum1.BackgroundImage");
      this.buttonMinimum1.FlatStyle = FlatStyle.Popup;
      this.buttonMinimum1.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.buttonMinimum1.Location = new Point(0, 0);
      this.buttonMinimum1.Margin = new Padding(0);
      this.buttonMinimum1.Name = "buttonMinimum1";
      this.buttonMinimum1.Size = new Size(17, 17);
      this.buttonMinimum1.TabIndex = 10001;
      this.buttonMinimum1.Click += OnMinimumClick;
      // 
      // buttonMaximum1
      // 
      this.buttonMaximum1.BackgroundImage = (Image)resources.GetObject("buttonMaximum1.BackgroundImage");
      this.buttonMaximum1.FlatStyle = FlatStyle.Popup;
      this.buttonMaximum1.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.buttonMaximum1.Location = new Point(0, 0);
      this.buttonMaximum1.Margin = new Padding(0);
      this.buttonMaximum1.Name = "buttonMaximum1";
      this.buttonMaximum1.Size = new Size(17, 17);
      this.buttonMaximum1.TabIndex = 10002;
      this.buttonMaximum1.Visible = false;
      this.buttonMaximum1.Click += OnMaximumClick;
      // 
      // buttonClose1
      // 
      this.buttonClose1.BackgroundImage = (Image)resources.GetObject("buttonClose1.BackgroundImage");
      this.buttonClose1.FlatStyle = FlatStyle.Popup;
      this.buttonClose1.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.buttonClose1.Location = new Point(180, 3);
      this.buttonClose1.Margin = new Padding(1, 3, 3, 0);
      this.buttonClose1.Name = "buttonClose1";
      this.buttonClose1.Size = new Size(17, 17);
      this.buttonClose1.TabIndex = 10003;
      this.buttonClose1.Click += OnCloseClick;
      // 
      // labelTitle
      // 
      this.labelTitle.BackColor = Color.Transparent;
      this.labelTitle.Dock = DockStyle.Fill;
      this.labelTitle.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
      this.labelTitle.ForeColor = Color.White;
      this.labelTitle.Location = new Point(3, 3);
      this.labelTitle.Margin = new Padding(3, 3, 3, 0);
      this.labelTitle.Name = "labelTitle";
      this.labelTitle.Size = new Size(133, 19);
      this.labelTitle.TabIndex = 0;
      this.labelTitle.Text = "title";
      // 
      // buttonHelp
      // 
      this.buttonHelp.BackgroundImage = Properties.Resources.buttonHelp_Dark;
      this.buttonHelp.FlatStyle = FlatStyle.Popup;
      this.buttonHelp.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.buttonHelp.Location = new Point(142, 3);
      this.buttonHelp.Margin = new Padding(3, 3, 1, 0);
      this.buttonHelp.Name = "buttonHelp";
      this.buttonHelp.Size = new Size(17, 17);
      this.buttonHelp.TabIndex = 9999;
      this.buttonHelp.Visible = false;
      this.buttonHelp.Click += OnShowHelp;
      // 
      // labelText
      // 
      this.labelText.AutoEllipsis = true;
      this.labelText.BackColor = Color.Transparent;
      this.labelText.Dock = DockStyle.Fill;
      this.labelText.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.labelText.ForeColor = Color.White;
      this.labelText.Location = new Point(3, 22);
      this.labelText.Name = "labelText";
      this.labelText.Size = new Size(194, 22);
      this.labelText.TabIndex = 0;
      this.labelText.Text = "label";
      this.labelText.TextAlign = ContentAlignment.BottomLeft;
      // 
      // panelBody
      // 
      this.panelBody.BackColor = Color.Transparent;
      this.panelBody.Dock = DockStyle.Fill;
      this.panelBody.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.panelBody.Location = new Point(0, 44);
      this.panelBody.Margin = new Padding(0);
      this.panelBody.Name = "panelBody";
      this.panelBody.Size = new Size(200, 282);
      this.panelBody.TabIndex = 0;
      // 
      // CreatorObjectForm
      // 
      this.AutoScaleBaseSize = new Size(5, 13);
      this.BackColor = SystemColors.Control;
      this.ClientSize = new Size(200, 326);
      this.Controls.Add(this.panelBody);
      this.Controls.Add(this.panelHeader);
      this.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.FormBorderStyle = FormBorderStyle.None;
      this.Name = "CreatorObjectForm";
      this.ShowInTaskbar = false;
      this.Text = "CreatorObjectForm";
      this.MouseDown += OnMouseDown;
      this.MouseMove += OnMouseMove;
      this.MouseUp += OnMouseUp;
      this.panelHeader.ResumeLayout(false);
      this.panelHeader.PerformLayout();
      this.panelHeaderContents.ResumeLayout(false);
      this.tableLayoutPanel2.ResumeLayout(false);
      this.tableLayoutPanel2.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
