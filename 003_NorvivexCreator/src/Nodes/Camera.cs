/*
 * Camera is a graph node that colors its title from the IDE's online state and its IsOnNetwork
 * flag. It copies its copyable properties into new nodes, opens a CameraForm, and registers itself
 * with every AVTransceiver during automatic association. It also parses its supported models from
 * a property string. CameraListItem wraps a camera for list display and relays label edits through
 * a settable callback. SupportedCameraModel parses "name=ip" entries separated by ';'.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using Norvivex.Creator.Config;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Northwoods.Go;
using Color = System.Drawing.Color;
using Norvivex.Creator.Nodes.Devices.Views;
using Norvivex.Creator.General;
using MessageBox = System.Windows.MessageBox;
using Norvivex.Creator.Net;


namespace Norvivex.Creator.Nodes
{
    public class Camera : AbstractNode
    {
        /// <summary>
        /// Property-name keys used to read values through the node's indexer.
        /// </summary>
        public static readonly string PROP_MODEL_NAME = "modelName";
        public static readonly string PROP_CONTROL_IP_ADDRESS = "controlIPAddress";
        /// <summary>
        /// A new camera starts off the network, so while online its title uses the LightGray case
        /// until IsOnNetwork is set and the title is recomputed.
        /// </summary>
        public Camera() : base()
        {
            IsOnNetwork = false;
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        #region Icon and Title Changing Methods
        public override void OnOnlineStateChange(bool online)
        {
            UpdateTitleColor();
        }

        /// <summary>
        /// Three cases: offline always uses one fixed color, whatever IsOnNetwork says; online and
        /// on the network uses a second fixed color; online but off the network uses LightGray. It
        /// runs only on online-state changes, so setting IsOnNetwork alone does not recolor.
        /// </summary>
        private void UpdateTitleColor()
        {
            if (IDEForm.Instance.IsOnline)
            {
                if (IsOnNetwork)
                {
                    SetTitleBackgroundColor(Color.FromArgb(255, 0xdd, 0xd2, 0x33));
                }
                else
                {
                    SetTitleBackgroundColor(Color.LightGray);
                }
            }
            else
            {
                SetTitleBackgroundColor(Color.FromArgb(255, 0xc1, 0x4b, 0x4b));
            }
        }
        #endregion

        public bool IsOnNetwork { get; set; }

        public override string GetToolTip(GoView view)
        {
            return "Camera tooltip";
        }

        /// <summary>
        /// Builds a fresh node from the same NodeInfo and copies only the properties that exist on
        /// it and allow copying; all others keep the new node's defaults. It returns null when the
        /// instance cannot be created.
        /// </summary>
        public override AbstractNode CreateCopyNode()
        {
            NetworkNode dsp = OwnerDSP;
            AbstractNode copyNode = CreateInstance(NodeInfo);
            if (copyNode == null)
                return null;

            foreach (var prop in Properties)
            {
                CreatorProperty copyProp = copyNode.GetProperty(prop.Name);
                if ((copyProp != null) && copyProp.AllowCopy)
                {
                    copyProp.CopyFrom(prop);
                }
            }

            return copyNode;
        }

        protected override NodeProperty MakeProperty(CreatorPropertyInfo info)
        {
            return base.MakeProperty(info);
        }

        /*/                                         /*/
        /*/ Property value change event delegation   /*/

        /// <summary>
        /// Called before a property value is changed.
        /// </summary>
        /// <param name="sender">CreatorProperty object.</param>
        /// <param name="args">CreatorPropertyEventArgs object.</param>
        protected override void OnBeforePropertyValueChange(object sender, CreatorPropertyEventArgs args)
        {
            base.OnBeforePropertyValueChange(sender, args);

            if ((args == null) || (args.Cancel == true))
            {
                return;
            }

            CreatorProperty changingProp = args.Property;
            if (changingProp == null)
            {
                return;
            }
        }

        /// <summary>
        /// Called after a property value is changed.
        /// </summary>
        /// <param name="sender">CreatorProperty object.</param>
        /// <param name="args">CreatorPropertyEventArgs object.</param>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);

            if ((args == null) || (args.Property == null))
            {
                return;
            }
        }

        #region attributes

        #region Facilities

        /// <summary>
        /// The camera's port is taken as the first entry of its bottom ports.
        /// </summary>
        public NodePort ESPPort
        {
            get
            {
                return BottomPorts[0];
            }
        }

        #endregion

        #endregion


        #region Caster Stuff

        protected override AbstractForm CreateNodeForm()
        {
            return new CameraForm(this);
        }

        /// <summary>
        /// Adds this camera to each AVTransceiver present in the IDE at call time; with none
        /// present, nothing happens.
        /// </summary>
        public override void CreateAutomaticAssociation()
        {
            foreach (var currentNode in IDEForm.Instance.GetAbstractNodes<AVTransceiver>())
            {
                currentNode.AddCamera(this);
            }
        }

        /// <summary>
        /// A missing or non-string "supportedCameraModels" value becomes null through the as cast,
        /// which yields an empty array.
        /// </summary>
        public SupportedCameraModel[] GetSupportedCameraModels()
        {
            return SupportedCameraModel.FromStringArray(GetPropertyValue("supportedCameraModels") as string);
        }

        /// <summary>
        /// Returns the ToString of whatever value is stored under the control IP property.
        /// </summary>
        public string ControlIPAddress
        {
            get
            {
                return this[PROP_CONTROL_IP_ADDRESS].ToString();
            }
        }

        #endregion
    }

    /// <summary>
    /// The camera constructor subscribes to the camera's property changes. The parameterless
    /// constructor leaves Camera null with no subscription, which ListLabel shows as "None".
    /// </summary>
    public class CameraListItem
    {
        public Camera Camera { get; private set; }
        public CameraListItem(Camera camera): this()
        {
            Camera = camera;
            this.Camera.PropertyValueChanged+= new CreatorPropertyEventHandler(this.OnCameraPropertyValueChanged);
        }
        public CameraListItem() {}

        /// <summary>
        /// Only changes to the "label" property reach the callback, with the old and new values
        /// passed as strings. The delegate is copied to a local before the null check.
        /// </summary>
        protected void OnCameraPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            if ((args == null) || (args.Property == null))
            {
                return;
            }

            if (args.Property.Name == "label")
            {
                LabelChangeHandler handler = OnLabelChanged;
                if (handler != null)
                {
                    handler(args.OldValue.ToString(), args.NewValue.ToString());
                }
            }

        }

        public bool DoesCameraMatch(Camera camera)
        {
            if(Camera == camera)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Text shown in a list: the camera's label text, or "None" for an item without a camera.
        /// </summary>
        public string ListLabel
        {
            get
            {
                if (this.Camera != null)
                {
                    return this.Camera.Label.Text;
                }
                return "None";
            }
        }

        /// <summary>
        /// The callback is a plain settable delegate, so assigning it replaces any earlier handler
        /// instead of adding to it.
        /// </summary>
        public delegate void LabelChangeHandler(string oldName, string newName);
        private LabelChangeHandler onLabelChanged;
        public LabelChangeHandler OnLabelChanged
        {
            get
            {
                return onLabelChanged;
            }
            set
            {
                onLabelChanged = value;
            }
        }
    }

    public class SupportedCameraModel
    {
        public string Camera { get; private set; }
        public string DefaultIP { get; private set; }

        /// <summary>
        /// Exactly one '=' is required. "A=ip1" gives Camera "A" and DefaultIP "ip1", while "A" or
        /// "A=b=c" give null.
        /// </summary>
        public static SupportedCameraModel FromString(string value)
        {
            if (value == null)
                return null;

            string[] tokens = value.Split(new char[] { '=' });
            if (2 != tokens.Length)
                return null;

            return new SupportedCameraModel(tokens[0], tokens[1]);
        }

        /// <summary>
        /// Splits on ';' and drops entries that do not parse: "A=ip1;B=ip2;" yields two models,
        /// because the empty trailing entry fails FromString. A null input gives an empty array.
        /// </summary>
        public static SupportedCameraModel[] FromStringArray(string value)
        {
            if (value != null)
            {
                string[] tokens = value.Split(new char[] { ';' });
                IEnumerable<SupportedCameraModel> objects = tokens.Select(x => FromString(x)).Where(x => x != null);
                return objects.ToArray();
            }

            return new SupportedCameraModel[0];
        }

        public SupportedCameraModel(string camera, string ip)
        {
            Camera = camera;
            DefaultIP = ip;
        }

        /// <summary>
        /// Lists and combo boxes that call ToString show only the model name, not the default IP.
        /// </summary>
        public override string ToString()
        {
            return Camera;
        }
    }
}
