/*
 * Key-value storage with typed getters and setters for strings, booleans, ints and objects.
 * Boolean and int reads take a caller-supplied default; string and object reads do not.
 */
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Managers.Interfaces
{
    public interface ILocalStorageManager
    {
        string GetString(string key);

        bool GetBoolean(string key, bool defaultValue);

        int GetInt(string key, int defaultValue);

        object GetObject(string key);

        void PutString(string key, string value);

        void PutBoolean(string key, bool value);

        void PutInt(string key, int value);

        void PutObject<Key, Value>(ref Key key, ref Value value);
    }
}
