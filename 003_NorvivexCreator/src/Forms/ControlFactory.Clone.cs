/*
 * Builds a new GroupBox from a prototype GroupBox so each channel or instance gets its own set of
 * controls, renumbered from the prototype's index to a new one. The short overload forwards to the
 * full one with tag pattern replacement turned off. The full overload copies the box size and
 * renumbers its caption. It then walks the prototype's direct child controls, recreating each
 * supported type and copying a chosen set of properties by type. Finally it rewrites the indices
 * in each copied control's Tag and Name and adds the control to the new box, which is returned
 * unattached to any form.
 */
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.Util;
using style.net.lib;

namespace Norvivex.Creator.Forms
{
    /// <summary>
    /// ControlFactory partial class that contains a cloning functions for to support dynamic
    /// prototyping per session.
    /// </summary>
    partial class ControlFactory
    {
        /// <summary>
        /// Same as the protoype cloning function below, but without the additional tag pattern replacement.
        /// </summary>
        /// <param name="prototype"></param>
        /// <param name="newIndex"></param>
        /// <returns></returns>
        public GroupBox ClonePrototype(GroupBox prototype, int newIndex, int protoIndex)
        {
            // Passing false means the null pattern arguments are never read.
            return ClonePrototype(prototype, newIndex, protoIndex, false, null, null);
        }
        
        /// <summary>
        /// Clones a pre-defined prototype (given just the <see cref="GroupBox"/> for the prototype) into
        /// a new instance with supporting enumerated controls for multIChannel processors.
        /// </summary>
        /// <param name="prototype"></param>
        /// <param name="newIndex">0 based index (e.g. First instance = 0) for indexing controls like: outputGain1</param>
        /// <returns></returns>
        public GroupBox ClonePrototype(GroupBox prototype, int newIndex, int protoIndex,
                                       bool replaceTag, string pattern, string newPattern)
        {
            // The new box gets only the prototype's size, a name and a caption; Location and other
            // box properties keep their defaults, so the caller must place it.
            GroupBox newBox = new GroupBox();
            newBox.Size = new Size(prototype.Size.Width, prototype.Size.Height);
            // The box name uses the raw new index, e.g. newIndex 2 gives "groupBox2", independent
            // of the prototype's name.
            newBox.Name = "groupBox" + newIndex;
            string newNum = newIndex.ToString();
            
            // might have multiple prototype versions, which means this
            // may or may not work all the time
            string protoNum = protoIndex.ToString();
            
            // string.Replace swaps every occurrence of the prototype number, e.g. protoIndex 0 and
            // newIndex 3 turn "Channel 0" into "Channel 3".
            newBox.Text = prototype.Text.Replace(protoNum, newNum);

            // Only direct children are visited; controls nested inside a child container are not
            // descended into.
            foreach(Control orig in prototype.Controls)
            {
                // Stays null for any control type not matched below, and such controls are left
                // out of the new box.
                Control newControl = null;
                
                if(orig is Label)
                {
                    // The Label branch copies no Tag, so labels never take part in the tag
                    // renumbering below.
                    newControl = new Label();
                    (newControl as Label).TextAlign = (orig as Label).TextAlign;
                    (newControl as Label).BorderStyle = (orig as Label).BorderStyle;
                    newControl.BackColor = orig.BackColor;
                    newControl.ForeColor = orig.ForeColor;
                    newControl.AutoSize = orig.AutoSize;
                    newControl.Location = new Point(orig.Location.X, orig.Location.Y);
                    newControl.Name = orig.Name;
                    newControl.Size = new Size(orig.Size.Width, orig.Size.Height);
                    newControl.TabIndex = orig.TabIndex;
                    newControl.Text = orig.Text;
                }
                else if(orig is LevelMeter)
                {
                    // Meter controls also get their current Level and PeakLevel, so a clone starts
                    // showing the same reading as the prototype.
                    newControl = new LevelMeter();
                    (newControl as LevelMeter).ColorPeak = (orig as LevelMeter).ColorPeak;
                    (newControl as LevelMeter).Level = (orig as LevelMeter).Level;
                    (newControl as LevelMeter).PeakHold = (orig as LevelMeter).PeakHold;
                    (newControl as LevelMeter).PeakLevel = (orig as LevelMeter).PeakLevel;
                    newControl.Location = new Point(orig.Location.X, orig.Location.Y);
                    newControl.Name = orig.Name;
                    // The image object is assigned, not redrawn, so both meters point at the same
                    // BackgroundImage instance.
                    newControl.BackgroundImage = orig.BackgroundImage;
                    newControl.Size = new Size(orig.Size.Width, orig.Size.Height);
                    newControl.TabIndex = orig.TabIndex;
                    newControl.TabStop = orig.TabStop;
                    newControl.Tag = orig.Tag;
                }

                else if (orig is CompositeLevelMeter)
                {
                    newControl = new CompositeLevelMeter();
                    (newControl as CompositeLevelMeter).ColorPeak = (orig as CompositeLevelMeter).ColorPeak;
                    (newControl as CompositeLevelMeter).Level = (orig as CompositeLevelMeter).Level;
                    (newControl as CompositeLevelMeter).PeakHold = (orig as CompositeLevelMeter).PeakHold;
                    (newControl as CompositeLevelMeter).PeakLevel = (orig as CompositeLevelMeter).PeakLevel;
                    newControl.Location = new Point(orig.Location.X, orig.Location.Y);
                    newControl.Name = orig.Name;
                    newControl.BackgroundImage = orig.BackgroundImage;
                    newControl.Size = new Size(orig.Size.Width, orig.Size.Height);
                    newControl.TabIndex = orig.TabIndex;
                    newControl.TabStop = orig.TabStop;
                    newControl.Tag = orig.Tag;
                }

                else if (orig is RedlineOutputLevelMeter)
                {
                    newControl = new RedlineOutputLevelMeter();
                    (newControl as RedlineOutputLevelMeter).ColorPeak = (orig as RedlineOutputLevelMeter).ColorPeak;
                    (newControl as RedlineOutputLevelMeter).Level = (orig as RedlineOutputLevelMeter).Level;
                    (newControl as RedlineOutputLevelMeter).PeakHold = (orig as RedlineOutputLevelMeter).PeakHold;
                    (newControl as RedlineOutputLevelMeter).PeakLevel = (orig as RedlineOutputLevelMeter).PeakLevel;
                    newControl.Location = new Point(orig.Location.X, orig.Location.Y);
                    newControl.Name = orig.Name;
                    newControl.BackgroundImage = orig.BackgroundImage;
                    newControl.Size = new Size(orig.Size.Width, orig.Size.Height);
                    newControl.TabIndex = orig.TabIndex;
                    newControl.TabStop = orig.TabStop;
                    newControl.Tag = orig.Tag;
                }

                else if(orig is TextBox)
                {
                    // Text is copied as well, so a clone starts with whatever the prototype box
                    // currently shows.
                    newControl = new TextBox();
                    (newControl as TextBox).Font = (orig as TextBox).Font;
                    (newControl as TextBox).TextAlign = (orig as TextBox).TextAlign;
                    newControl.Location = new Point(orig.Location.X, orig.Location.Y);
                    newControl.Name = orig.Name;
                    newControl.Size = new Size(orig.Size.Width, orig.Size.Height);
                    newControl.TabIndex = orig.TabIndex;
                    newControl.TabStop = orig.TabStop;
                    newControl.Tag = orig.Tag;
                    newControl.Text = orig.Text;
                }
                else if(orig is Button)
                {
                    // FlatStyle is set last, after the common properties, in the same way as the
                    // prototype's settings.
                    newControl = new Button();
                    (newControl as Button).UseVisualStyleBackColor = (orig as Button).UseVisualStyleBackColor;
                    newControl.BackColor = orig.BackColor;
                    newControl.Location = new Point(orig.Location.X, orig.Location.Y);
                    newControl.Name = orig.Name;
                    newControl.Size = new Size(orig.Size.Width, orig.Size.Height);
                    newControl.TabIndex = orig.TabIndex;
                    newControl.Tag = orig.Tag;
                    newControl.Text = orig.Text;
                    (newControl as Button).FlatStyle = (orig as Button).FlatStyle;
                }
                else if(orig is TrackBar)
                {
                    // This test sits inside the TrackBar branch so that an IncrementalTrackBar is
                    // recreated as its own type and keeps its StepSize, instead of becoming a
                    // plain TrackBar.
                    if (orig is IncrementalTrackBar)
                    {
                        newControl = new IncrementalTrackBar
                        {
                            StepSize = (orig as IncrementalTrackBar).StepSize
                        };
                    }
                    else
                    {
                        // The Value is not assigned, so the new track bar starts at the value the
                        // control gives itself after Minimum and Maximum are set.
                        newControl = new TrackBar();
                    }

                    (newControl as TrackBar).LargeChange = (orig as TrackBar).LargeChange;
                    (newControl as TrackBar).Maximum = (orig as TrackBar).Maximum;
                    (newControl as TrackBar).Minimum = (orig as TrackBar).Minimum;
                    (newControl as TrackBar).Orientation = (orig as TrackBar).Orientation;
                    (newControl as TrackBar).SmallChange = (orig as TrackBar).SmallChange;
                    (newControl as TrackBar).TickFrequency = (orig as TrackBar).TickFrequency;
                    newControl.BackColor = orig.BackColor;
                    newControl.Location = new Point(orig.Location.X, orig.Location.Y);
                    newControl.Name = orig.Name;
                    newControl.Size = new Size(orig.Size.Width, orig.Size.Height);
                    newControl.TabIndex = orig.TabIndex;
                    newControl.Tag = orig.Tag;
                }
                else if(orig is ComboBox)
                {
                    // Only style, font and layout are set, so the new combo box starts with an
                    // empty item list.
                    newControl = new ComboBox();
                    (newControl as ComboBox).DropDownStyle = (orig as ComboBox).DropDownStyle;
                    (newControl as ComboBox).Font = (orig as ComboBox).Font;
                    newControl.BackColor = orig.BackColor;
                    newControl.Location = new Point(orig.Location.X, orig.Location.Y);
                    newControl.Name = orig.Name;
                    newControl.Size = new Size(orig.Size.Width, orig.Size.Height);
                    newControl.TabIndex = orig.TabIndex;
                    newControl.Tag = orig.Tag;
                }

                else if(orig is NumericUpDown)
                {
                    // Only color, layout and Tag are copied, so range, increment and value start
                    // at NumericUpDown defaults.
                    newControl = new NumericUpDown();
                    newControl.BackColor = orig.BackColor;
                    newControl.Location = new Point(orig.Location.X, orig.Location.Y);
                    newControl.Name = orig.Name;
                    newControl.Size = new Size(orig.Size.Width, orig.Size.Height);
                    newControl.TabIndex = orig.TabIndex;
                    newControl.Tag = orig.Tag;
                }

                // Skips the renumbering and adding for unsupported control types.
                if(newControl != null)
                {
                    if(newControl.Tag != null)
                    {
                        // Any Tag is turned into its string form here, so a non-string tag comes
                        // out as a string after cloning.
                        string tag = newControl.Tag.ToString();
                        // Same index swap as the caption, e.g. protoIndex 1 and newIndex 4 turn
                        // "gain1" into "gain4".
                        tag = tag.Replace(protoNum, newNum);
                        newControl.Tag = tag;
                        if (replaceTag)
                        {
                            // The pattern swap runs on the already-renumbered tag, so the pattern
                            // must match text after the index replacement.
                            tag = newControl.Tag.ToString();
                            // string.Replace throws if pattern is null or empty, so callers that
                            // pass replaceTag true must supply a non-empty pattern.
                            tag = tag.Replace(pattern, newPattern);
                            newControl.Tag = tag;
                        }
                    }
                    // Names are renumbered the same way, so controls across clones differ by
                    // index, e.g. "outputGain0" becomes "outputGain1".
                    newControl.Name = newControl.Name.Replace(protoNum, newNum);
                    // The "ESPLink_" prefix is removed from the renumbered name wherever it
                    // appears.
                    if (newControl.Name.Contains("ESPLink_"))
                        newControl.Name = newControl.Name.Replace("ESPLink_", "");
                    // Adding to the new box's collection leaves the prototype's own Controls
                    // collection unchanged during the loop.
                    newBox.Controls.Add(newControl);   
                }
            }

            // The box is returned unparented; the caller must add it to a form or container for it
            // to be shown.
            return newBox;
        }
    }
}
