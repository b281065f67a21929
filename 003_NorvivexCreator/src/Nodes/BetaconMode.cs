/*
 * Betacon mode options, each carrying an AubitCode value; Invalid takes 255 and has no
 * Description.
 */
namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Betacon mode options
    /// </summary>
    public enum BetaconMode
    {
        [AubitCode(0)]
        [System.ComponentModel.Description("Betacon")]
        Betacon,

        [AubitCode(1)]
        [System.ComponentModel.Description("CSN")]
        ControlSpace,

        [AubitCode(255)]
        Invalid
    }
}
