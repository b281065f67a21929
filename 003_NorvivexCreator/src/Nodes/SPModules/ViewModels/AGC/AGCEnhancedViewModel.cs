using System;
using Norvivex.Creator.Nodes.Shared;

namespace Norvivex.Creator.Nodes.SPModules.ViewModels.AGC
{
    /// <summary>The view model of the enhanced AGC's window: one panel per channel.</summary>
    public class AGCEnhancedViewModel : SpViewModel
    {
        public AGCEnhancedViewModel(AGCEnhanced node) : base(node)
        {
        }

        public new AGCEnhanced Node
        {
            get { return base.Node as AGCEnhanced; }
        }

        public int ChannelCount
        {
            get { return Node != null ? Node.ChannelCount : 0; }
        }

        /// <summary>The cut rate of a channel (from 1).</summary>
        public double GetCutRate(int channel)
        {
            return ChannelValue("cutRate", channel);
        }

        /// <summary>The boost rate of a channel (from 1).</summary>
        public double GetBoostRate(int channel)
        {
            return ChannelValue("boostRate", channel);
        }

        private double ChannelValue(string name, int channel)
        {
            object value = Node != null ? Node.GetPropertyValue(name + channel) : null;
            return value != null ? Convert.ToDouble(value) : 0.0;
        }
    }
}
