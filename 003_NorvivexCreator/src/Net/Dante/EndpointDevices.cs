/*
 * Lists endpoint model numbers as fixed integer codes; values 4 and 5 are not assigned.
 */
namespace Norvivex.Creator.Net.Dante
{
    /// <summary>
    /// Creator Model Numbers
    /// </summary>
    public enum EndpointDevices
    {
        WP22B = 0,
        WP22BU = 1,
        EP22B = 2,
        EP40 = 3,
        EP40G = 6,
        EPUH = 7,
        EP80G = 8,
    }
}
