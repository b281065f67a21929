using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// The automatic mic mixer of the older module set: 4, 6 or 8 inputs (by its type) mixed to
    /// one output. Each input has a detection mode, level, priority and the detector settings
    /// (per-channel properties named name + channel, for example "threshold3"). The form shows
    /// the input activity and levels as LED colours that the node keeps.
    /// </summary>
    public class AutoMicMix : SPModuleNode
    {
        /// <summary>The module types; the number of inputs follows the type.</summary>
        public enum TypeCategory
        {
            IIX8 = 0,
            IIX16 = 1,
            IIX32 = 2,
        }

        /// <summary>How an input decides that its mic is on.</summary>
        public enum DetectMode
        {
            OFF = 0,
            THRESHOLD_W_LAST_ON,
            DUCKER_LED,
            PUSH_TO_TALK,
            FORCED,
        }

        /// <summary>Which LEDs of the form a level update changes.</summary>
        public enum ChangeColor
        {
            IN_ACT,
            IN_LV,
            OUT_LV,
        }

        public const string PROP_INPUT_LEVEL = "inputLevel";
        public const string PROP_OUTPUT_LEVEL = "outputLevel";
        public const string PROP_DETECT_MODE = "detectMode";
        public const string PROP_PRIORITY = "priority";
        public const string PROP_PUSH_TO_TALK = "pushToTalk";
        public const string PROP_ADVANCED = "advanced";
        public const string PROP_USE_CHANNEL_SETTING = "useChannelSetting";
        public const string PROP_THRESHOLD = "threshold";
        public const string PROP_LOW_FREQ = "lowFreq";
        public const string PROP_HIGH_FREQ = "hiFreq";
        public const string PROP_RMS_AVG = "rmsAvg";
        public const string PROP_DUCKER_DEPTH = "duckerDepth";
        public const string PROP_GATE_DEPTH = "gateDepth";
        public const string PROP_ATTACK = "attack";
        public const string PROP_HOLD = "hold";
        public const string PROP_DECAY = "decay";

        /// <summary>The detector settings that one channel can take over from another (without channel number).</summary>
        public static readonly string[] MirrorableChannelProperties =
        {
            PROP_THRESHOLD, PROP_LOW_FREQ, PROP_HIGH_FREQ, PROP_RMS_AVG, PROP_DUCKER_DEPTH,
            PROP_GATE_DEPTH, PROP_ATTACK, PROP_HOLD, PROP_DECAY,
        };

        private Color[] inputActiveColors;
        private Color[] inputLevelColors;

        public AutoMicMix() : base()
        {
        }

        /// <summary>Number of inputs: 4, 6 or 8 by the module type.</summary>
        public int InputCount
        {
            get
            {
                switch (TypeNumber)
                {
                    case (int)TypeCategory.IIX8: return 4;
                    case (int)TypeCategory.IIX16: return 6;
                    default: return 8;
                }
            }
        }

        /// <summary>Colour of each input's active LED (index 0 is input 1).</summary>
        public Color[] InputActiveColors
        {
            get { return inputActiveColors ?? (inputActiveColors = NewColors()); }
        }

        /// <summary>Colour of each input's level LED.</summary>
        public Color[] InputLevelColors
        {
            get { return inputLevelColors ?? (inputLevelColors = NewColors()); }
        }

        public Color OutputLevelColor { get; set; } = Color.White;

        /// <summary>Colour of the block's level indicator.</summary>
        public Color LevelColor { get; set; } = Color.White;

        private Color[] NewColors()
        {
            return Enumerable.Repeat(Color.White, InputCount).ToArray();
        }

        /// <summary>The mic mixers of the drawing, whose labels propagate together.</summary>
        public static List<AbstractNode> RelatedNodes_Labels(GraphDoc graphDoc)
        {
            if (graphDoc == null)
                return new List<AbstractNode>();
            return graphDoc.GetNodes(typeof(AbstractNode)).Where(node => node is AutoMicMix || node is AMM || node is AMMGated).ToList();
        }

        protected override List<AbstractNode> GetRelatedNodes_Labels(GraphDoc graphDoc)
        {
            return RelatedNodes_Labels(graphDoc);
        }

        protected override AbstractForm CreateNodeForm()
        {
            return new Norvivex.Creator.Nodes.SPModules.Views.AutoMicMixForm(this);
        }
    }
}
