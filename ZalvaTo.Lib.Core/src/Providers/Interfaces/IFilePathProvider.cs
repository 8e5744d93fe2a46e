/*
 * Builds a database file path from a file name.
 */
using System;

namespace ZalvaTo.Lib.Core.Providers.Interfaces
{
    public interface IFilePathProvider
    {
        String BuildDatabaseFilePath(String filename);
    }
}
