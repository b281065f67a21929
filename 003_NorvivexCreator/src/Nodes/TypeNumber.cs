namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// The type numbers of the processor (ESP) kinds, as their node definitions give them: the
    /// input kind (0), which alone carries the DSP design whose netlist load the device waits for
    /// (the storehouse), the output kind (1) and the input/output kind (2). Constants, so that
    /// they compare with a node's TypeNumber as they are or cast to int.
    /// </summary>
    public static class TypeNumber
    {
        public const int INPUT = 0;
        public const int OUTPUT = 1;
        public const int INOUTPUT = 2;

        /// <summary>The kind that stores the DSP design (see ESP.CalcNetlistLoadWait).</summary>
        public const int WPS_STOREHOUSE = INPUT;
    }
}
