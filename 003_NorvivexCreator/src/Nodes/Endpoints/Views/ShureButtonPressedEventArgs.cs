/*
 * Event data that carries which channel's button fired and whether it was pressed at that moment;
 * the constructor fixes both values and the private setters keep them fixed.
 */
using System;
using Norvivex.Creator.Nodes.Endpoints.ViewModels;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    public class ShureButtonPressedEventArgs : EventArgs
    {
        public ShureButtonPressedEventArgs(ShureChannelViewModel channel, bool isPressed)
        {
            Channel = channel;
            IsPressed = isPressed;
        }

        public ShureChannelViewModel Channel { get; private set; }
        public bool IsPressed { get; private set; }
    }
}
