/*
 * Event data for a network connection held in a CreatorProperty. The constructor uses
 * NetworkModel's static parsers to split the property's value string into talker device, talker
 * stream, listener device and listener stream numbers, and keeps the property alongside them.
 */
using System;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Net
{
    public class NetworkConnectionEventArgs : EventArgs
    {
        public NetworkConnectionEventArgs(CreatorProperty property)
        {
            Property = property;
            // An empty value string sets all four numbers to -1. Otherwise the value is read as
            // underscore-separated fields; for example "12_0_34_1" gives talker 12, stream 0,
            // listener 34, stream 1.
            TalkerDeviceGuid = NetworkModel.ParseTalkerDeviceGUID(property.Name, property.GetValueString());
            TalkerStreamIndex = NetworkModel.ParseTalkerStreamIndex(property.Name, property.GetValueString());
            ListenerDeviceGuid = NetworkModel.ParseListenerDeviceGUID(property.Name, property.GetValueString());
            ListenerStreamIndex = NetworkModel.ParseListenerStreamIndex(property.Name, property.GetValueString());
        }

        public int TalkerDeviceGuid { get; private set; }

        public int TalkerStreamIndex { get; private set; }

        public int ListenerDeviceGuid { get; private set; }

        public int ListenerStreamIndex { get; private set; }

        public CreatorProperty Property { get; private set; }
    }
}
