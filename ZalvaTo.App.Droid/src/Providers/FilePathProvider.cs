/*
 * Places database files in the app's Personal folder: a filename such as app.db is joined onto
 * that folder path with Path.Combine.
 */
using ZalvaTo.Lib.Core.Providers.Interfaces;
using Environment = System.Environment;
using IO = System.IO;

namespace ZalvaTo.App.Droid.Providers
{
    public class FilePathProvider : IFilePathProvider
    {
        public string BuildDatabaseFilePath(string filename)
        {
            var path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            return IO.Path.Combine(path, filename);
        }
    }
}
