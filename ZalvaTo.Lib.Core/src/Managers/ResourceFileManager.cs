/*
 * Reads an embedded resource as text, searching the given type's assembly and then this class's
 * assembly. It returns an empty string if reading fails.
 */
using ZalvaTo.Lib.Core.Helpers;
using System;
using System.IO;
using System.Reflection;

namespace ZalvaTo.Lib.Core.Managers
{
    public class ResourceFileManager : IResourceFileManager
    {
        public string GetResourceFileContent(string path, Type fileManagerType = null)
        {
            string content = string.Empty;

            if (fileManagerType == null)
                fileManagerType = typeof(ResourceFileManager);

            try
            {
                var watches = IntrospectionExtensions.GetTypeInfo(fileManagerType).Assembly.GetManifestResourceNames();
                Stream stream = IntrospectionExtensions.GetTypeInfo(fileManagerType).Assembly.GetManifestResourceStream(path);

                // Falls back to this class's assembly when the resource is not in the other
                // assembly. If it is still missing, the null stream makes the StreamReader throw,
                // which the catch turns into an empty result.
                if (stream == null)
                    stream = this.GetType().Assembly.GetManifestResourceStream(path);

                using (var reader = new StreamReader(stream))
                {
                    content = reader.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                Logger.Error(fileManagerType.Name.ToString(), "GetResourceFileContent() Failed; ", e);
            }

            return content;
        }
    }
}
