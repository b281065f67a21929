using System.Collections.Generic;
using System.Linq;
using Norvivex.Creator.Nodes.Shared;

namespace Norvivex.Creator.Nodes.USB.ViewModels
{
    /// <summary>
    /// The view model of a USB transmit (output to the PC) block window: one entry per channel.
    /// </summary>
    public class UsbTxViewModel : SpViewModel
    {
        public UsbTxViewModel(UsbTx node) : base(node)
        {
            Channels = Enumerable.Range(1, node.ChannelCount).Select(i => new UsbChannelViewModel(node, i)).ToList();
        }

        public IList<UsbChannelViewModel> Channels { get; private set; }
    }
}
