/*
 * Loads the navigation format JSON embedded in this library and deserializes it into
 * EmbeddedNavConfigDTO, logging any failure instead of letting it reach the caller.
 */
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Repositories.Interfaces;
using System;
using System.IO;
using System.Reflection;
using Xamarin.Essentials;

namespace ZalvaTo.Lib.Core.Services
{
    public class EmbeddedNavConfigService: IEmbeddedNavConfigService
    {
        private const string MELLERIA_NAV_FORMAT = "ZalvaTo.Lib.Core.Resources.MelleRiaNavFormat.json";
        /// <summary>
        /// The class name serves as the tag for log entries.
        /// </summary>
        private static readonly string TAG = typeof(EmbeddedNavConfigService).Name;
        public EmbeddedNavConfigDTO GetEmbeddedNavFormat()
        {
            // Starting from an empty instance means a failed read returns that default object
            // rather than null.
            EmbeddedNavConfigDTO embeddedNavFormat = new EmbeddedNavConfigDTO();
            try
            {
                // Assembly to get embedded MelleRiaNavFormat.json file
                Assembly assembly = typeof(EmbeddedNavConfigDTO).GetTypeInfo().Assembly;
                Stream stream = assembly.GetManifestResourceStream(MELLERIA_NAV_FORMAT);
                var response = string.Empty;
                using (var reader = new StreamReader(stream))
                {
                    response = reader.ReadToEnd();
                }
                embeddedNavFormat = JsonConvert.DeserializeObject<EmbeddedNavConfigDTO>(response);
            }
            catch (Exception ex)
            {
                // A missing resource or invalid JSON lands here; only the message is logged and
                // the empty instance is returned.
                Logger.Error(TAG, "Error in EmbeddedNavConfigService: ", ex.Message);
            }

            return embeddedNavFormat;
        }
    }
}
