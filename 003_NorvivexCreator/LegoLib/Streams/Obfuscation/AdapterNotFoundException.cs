using System;

namespace LegoLib.Streams.Obfuscation
{
    /// <summary>
    /// Thrown when no network adapter of this machine is on the project's network.
    /// </summary>
    public class AdapterNotFoundException : Exception
    {
        /// <param name="networkAddress">The project network that no adapter serves; the message
        /// already names it, so it is not kept.</param>
        public AdapterNotFoundException(string message, object networkAddress)
            : base(message)
        {
        }
    }
}
