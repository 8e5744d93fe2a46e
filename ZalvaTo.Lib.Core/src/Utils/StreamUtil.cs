/*
 * Opens an embedded resource by name from the assembly that defines the given type; returns null
 * if no such resource exists.
 */
using System;
using System.IO;
using System.Reflection;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class StreamUtil
    {
        public static Stream GetStream(Type assemblyType, string path)
        {
            return assemblyType.GetTypeInfo().Assembly.GetManifestResourceStream(path);
        }
    }
}
