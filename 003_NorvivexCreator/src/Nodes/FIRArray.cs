using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// A named loudspeaker array of the FIR design mode, kept by the project
    /// (IDEForm.FIRArrayCluster) and written into the project file as JSON. The project only
    /// stores and writes it back, so every field that was read is kept as it came.
    /// </summary>
    public class FIRArray
    {
        [JsonExtensionData]
        public IDictionary<string, JToken> Data { get; set; } = new Dictionary<string, JToken>();
    }
}
