using System.Collections.Generic;
using System.Linq;
using Norvivex.Creator.Nodes.Shared;

namespace Norvivex.Creator.Nodes.USB.ViewModels
{
    /// <summary>
    /// The view model of a USB receive (input from the PC) block window: its two channels.
    /// </summary>
    public class UsbRxViewModel : SpViewModel
    {
        public const int ChannelCount = 2;

        public UsbRxViewModel(UsbRx node) : base(node)
        {
            Channels = Enumerable.Range(1, ChannelCount).Select(i => new UsbChannelViewModel(node, i)).ToList();
        }

        public IList<UsbChannelViewModel> Channels { get; private set; }
    }
}
