namespace Norvivex.Creator.Net.Dante
{
    /// <summary>
    /// A signal level query that an endpoint wants sent: the address to ask and the endpoint that
    /// takes the answer (DeserializeSignalQuery).
    /// </summary>
    public class EndpointSignalInfo
    {
        public EndpointSignalInfo(string ipAddress, IDanteEndpoint endpoint)
        {
            IpAddress = ipAddress;
            Endpoint = endpoint;
        }

        public string IpAddress { get; private set; }

        public IDanteEndpoint Endpoint { get; private set; }
    }
}
