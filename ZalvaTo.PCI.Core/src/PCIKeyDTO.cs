/*
 * Holds five read-only values, each tied by an attribute to the JSON property name Newtonsoft.Json
 * uses for it.
 */
using Newtonsoft.Json;

namespace ZalvaTo.PCI.Core
{
    public class PCIKeyDTO
    {
        [JsonProperty("pieK")]
        public readonly string Key;

        [JsonProperty("pieKeyId")]
        public readonly string Id;

        [JsonProperty("pieL")]
        public readonly int L;

        [JsonProperty("pieE")]
        public readonly int E;

        [JsonProperty("piePhase")]
        public readonly string Phase;
    }
}
