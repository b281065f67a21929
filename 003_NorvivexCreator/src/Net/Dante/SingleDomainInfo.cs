namespace Norvivex.Creator.Net.Dante
{
    /// <summary>
    /// One domain of the Dante domain manager, as the domain list shows it.
    /// </summary>
    public class SingleDomainInfo
    {
        public SingleDomainInfo(string uuid, string domainName)
        {
            DomainUuid = uuid;
            DomainName = domainName;
        }

        public string DomainUuid { get; private set; }

        public string DomainName { get; private set; }

        public override string ToString()
        {
            return DomainName;
        }
    }
}
