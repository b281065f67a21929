/*
 * Wraps a CreatorPropertyInfo as a property-grid property owned by an AbstractNode. CreateInstance
 * turns the info's settings into component-model attributes before construction. The Converter
 * getter returns the base converter after pushing node-specific context into it, so callers get a
 * converter bound to this property's owner. Both tree-node overrides end in the bool overload with
 * withRemote set to true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Tree;
using Norvivex.Creator.Config;
using Norvivex.Creator.Converters;
using static Norvivex.Creator.Nodes.GPI;
using Norvivex.Creator.PanelObjects.Groups;
using System.Linq;
using System.Windows.Forms;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.Properties {
    public class NodeProperty : CreatorProperty {
        protected NodeProperty(Attribute[] attrs, ICreatorObject ownerNode, CreatorPropertyInfo info)
          : base(attrs, ownerNode, info) {

        }

        #region Property

        public override TypeConverter Converter {
            get {
                // Context is written on every read, so the converter reflects this property when
                // it is fetched; the SPEQ branch needs NetListIndex1 to be a numeric string, since
                // int.Parse throws otherwise.
                var creationTypeConverter_tmp = base.Converter;
                #region Custom Converter
                if (creationTypeConverter_tmp is GainTypeConverter) {
                    ((GainTypeConverter)creationTypeConverter_tmp).OwnerNode = OwnerNode;
                }
                else if (creationTypeConverter_tmp is RedlineGainTypeConverter) {
                    ((RedlineGainTypeConverter)creationTypeConverter_tmp).OwnerNode = OwnerNode;
                }
                else if (creationTypeConverter_tmp is CutTypeConverter) {
                    ((CutTypeConverter)creationTypeConverter_tmp).OwnerNode = OwnerNode;
                }
                else if (creationTypeConverter_tmp is SPEQTypeConverter) {
                    ((SPEQTypeConverter)creationTypeConverter_tmp).BandIndex = int.Parse(NetListIndex1);
                    ((SPEQTypeConverter)creationTypeConverter_tmp).OwnerNode = OwnerNode;
                }
                else if (creationTypeConverter_tmp is OutputConfigTypeConverter) {
                    // The channel comes from the display name: "Out 3" leaves "3" and sets
                    // ChannelIndex to 3, while "Out A" leaves ChannelIndex unchanged but still
                    // sets the owner, which is null if the owner is not a Gonzo.
                    if (Info.DisplayName.Contains("Out ")) {
                        string str = Info.DisplayName.Replace("Out ", "");
                        if (int.TryParse(str, out int _)) {
                            ((OutputConfigTypeConverter)creationTypeConverter_tmp).ChannelIndex = int.Parse(str);
                        }
                        ((OutputConfigTypeConverter)creationTypeConverter_tmp).OwnerNode = OwnerNode as Gonzo;
                    }
                }
                else if (creationTypeConverter_tmp is IOCardTypeConverter) {
                    // Slots follow the same pattern: "SLOT2" or "SLOT 2" both parse to 2. The
                    // owner is hard-cast, so an owner that is not a NetworkNode throws
                    // InvalidCastException.
                    if (Info.DisplayName.Contains("SLOT")) {
                        string str = Info.DisplayName.Replace("SLOT", "");
                        if (int.TryParse(str, out int _)) {
                            ((IOCardTypeConverter)creationTypeConverter_tmp).SlotIndex = int.Parse(str);
                        }
                        ((IOCardTypeConverter)creationTypeConverter_tmp).OwnerNode = (NetworkNode)OwnerNode;
                    }
                }
                else if (creationTypeConverter_tmp is FilterTypeConverter filterConv) {
                    // Short filter names are used only when the owner is a HybridSpeakerEQ.
                    filterConv.UseShortNames = (OwnerNode as HybridSpeakerEQ) != null;
                }
                #endregion
                return creationTypeConverter_tmp;
            }
        }

        /// <summary>
        /// Null when the owner object is not an AbstractNode.
        /// </summary>
        public AbstractNode OwnerNode {
            get { return OwnerObject as AbstractNode; }
        }

        /// <summary>
        /// Same value as OwnerNode.
        /// </summary>
        public AbstractNode ParentNode {
            get { return OwnerNode; }
        }

        #endregion

        #region Constructor

        public static NodeProperty CreateInstance(AbstractNode ownerNode
          , CreatorPropertyInfo info) {
            // A null info yields null rather than an exception, so callers must check the result.
            if (info == null) {
                return null;
            }
            List<Attribute> attrs = new List<Attribute>();
            // ReadOnly and Browsable are always emitted, but converter, category and description
            // only when the info sets them.
            attrs.Add(new ReadOnlyAttribute(info.ReadOnly));
            attrs.Add(new BrowsableAttribute(info.Browsable));
            if (info.Converter != null) {
                attrs.Add(new TypeConverterAttribute(info.Converter));
            }
            if (info.Category != null) {
                attrs.Add(new CategoryAttribute(info.Category));
            }
            if (info.Description != null) {
                attrs.Add(new DescriptionAttribute(info.Description));
            }
            return new NodeProperty(attrs.ToArray(), ownerNode, info);
        }

        #endregion

        #region Public Method

        public override CreatorTreeNode CreateTreeNode(AbstractNode srcNode = null) => CreateTreeNode(true);

        public override CreatorTreeNode CreateTreeNode(CreateTreeProps createProps) => CreateTreeNode(true, createProps);

        /// <summary>
        /// Returns null for properties hidden from the tree, so callers must handle a missing node.
        /// </summary>
        public CreatorTreeNode CreateTreeNode(bool withRemote, CreateTreeProps createProps = null) {
            if (!BrowsableTree) {
                return null;
            }
            return new CreatorPropertyTreeNode(this, withRemote, createProps);
        }

        #endregion
    }
}
