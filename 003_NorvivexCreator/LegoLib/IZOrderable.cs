namespace Norvivex.LegoLib
{
    /// <summary>
    /// A diagram object whose place in the drawing order is saved with the project and restored
    /// on load: ZIndex orders the objects, then those preferring the front or back are moved there.
    /// </summary>
    public interface IZOrderable
    {
        int ZIndex { get; }

        bool FrontPreferred { get; }

        bool BackPreferred { get; }

        void BringToFront();

        void SendToBack();
    }
}
