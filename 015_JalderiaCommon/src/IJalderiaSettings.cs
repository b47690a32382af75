using System;
using System.Runtime.Remoting;

namespace Jalderia.Common
{
    // Defines interface of Settings component.
    public interface IJalderiaSettings
    {
        // Creates registry key
        void CreateKey(string[] path, string name);

        // Enumerates registry keys
        string[] EnumKeys(string[] path);

        // Deletes registry key
        void DeleteKey(string[] path, string name);

        // Checks if key exists
        bool KeyExists(string[] path, string name);

        // Sets the name/value pair for the key
        void SetKeyValue(string[] path, string keyName, string valueName, Object value);

        // Gets registry key value
        bool GetKeyValue(string[] path, string keyName, string valueName, out Object value);

        // Enumerates registry key values
        string[] EnumKeyValues(string[] path, string keyName);

        // Deletes registry the name/value pair from the key
        void DeleteKeyValue(string[] path, string keyName, string valueName);

        // Checks if registry key value exists
        bool KeyValueExists(string[] path, string keyName, string valueName);
    }
}
