/*
 * Loads the bundled navigation-format JSON from this assembly's manifest resources and
 * deserializes it. Any exception while reading or parsing is logged and swallowed, so the caller
 * receives an empty EmbeddedNavConfigDTO instead of the exception.
 */
using System;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Repositories.Interfaces;

namespace ZalvaTo.Lib.Core.Repositories
{
    public class EmbeddedNavConfigService : IEmbeddedNavConfigService
    {
        private static readonly string TAG = typeof(EmbeddedNavConfigService).Name;

        public const string MELLERIA_NAV_FORMAT = "ZalvaTo.Lib.Core.Resources.MelleRiaNavFormat.json";

        public EmbeddedNavConfigDTO GetEmbeddedNavFormat()
        {
            // Serves as the fallback when an exception cuts loading short; a successful parse
            // replaces it.
            var embeddedNavConfig = new EmbeddedNavConfigDTO();

            try
            {
                var assembly = typeof(EmbeddedNavConfigDTO).GetTypeInfo().Assembly;
                Stream stream = assembly.GetManifestResourceStream(MELLERIA_NAV_FORMAT);

                string json = "";
                using (var reader = new System.IO.StreamReader(stream))
                {
                    json = reader.ReadToEnd();
                }

                embeddedNavConfig = JsonConvert.DeserializeObject<EmbeddedNavConfigDTO>(json);
            }
            catch (Exception e)
            {
                // Only the exception message is logged, not its type or stack trace.
                Logger.Error(TAG, "Error in EmbeddedNavConfigService: ", e.Message);
            }

            return embeddedNavConfig;
        }
    }
}
