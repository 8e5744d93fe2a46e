namespace ZalvaTo.PCI.Core.Extensions
{
    public static class PCIKeyDTOExtensions
    {
        /// <summary>
        /// generate the JS function to encrypt card with to call on the platforms Javascript engine
        /// </summary>
        public static string JSFunction(this PCIKeyDTO _pciKey) {

            // L, E and Phase are inserted as raw JavaScript literals, while Key and Id are quoted;
            // a value containing a quote changes the script.
            return "var PIE = { }; PIE.L = " + _pciKey.L + "; PIE.E = " + _pciKey.E + "; PIE.K = \"" + _pciKey.Key + "\"; PIE.key_id = \"" + _pciKey.Id + "\"; PIE.phase = " + _pciKey.Phase + ";";
        }
    }
}
