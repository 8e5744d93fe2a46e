/*
 * Returns a resource file's content as a string, located by a path and a type.
 */
using System;

namespace ZalvaTo.Lib.Core.Managers
{
    public interface IResourceFileManager
    {
        string GetResourceFileContent(string path, Type fileManagerType);
    }
}
