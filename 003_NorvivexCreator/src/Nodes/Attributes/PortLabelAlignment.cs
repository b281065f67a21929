namespace Norvivex.Creator.Nodes.Attributes
{
    /// <summary>On which side of its port a port label is drawn.</summary>
    public enum PortLabelAlignment
    {
        PORTLABEL_LEFT_OF_PORT,
        PORTLABEL_RIGHT_OF_PORT,
    }
}
