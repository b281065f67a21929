namespace Norvivex.Creator.Net.TCP
{
    using System.Net.Sockets;

    /// <summary>
    /// This class materialize an TCP server for creator.
    /// </summary>
    public class CreatorTcpServer
	{
        #region Construction &  Destruction
        /// <summary> Default constuctor for this class.</summary>
		public CreatorTcpServer()
		{
		}
        #endregion
    }
}
