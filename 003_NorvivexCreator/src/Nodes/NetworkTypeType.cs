namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Network type options: DHCP or fixed.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(Converters.NetworkTypeConverter))]
    public enum NetworkTypeType
    {
        /// <summary>
        /// Fixed_IP is 0, the default value of this enum, so an unset field reads as fixed IP.
        /// </summary>
        Fixed_IP,

        DHCP
    }
}
