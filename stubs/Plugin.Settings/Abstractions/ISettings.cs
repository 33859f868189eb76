// Stand-in for the Plugin.Settings package (not served here): the settings store's contract.
namespace Plugin.Settings.Abstractions
{
    /// <summary>
    /// Named values kept across runs. A read returns the default while the key was never
    /// written; a write returns true when the stored value changed.
    /// </summary>
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue);

        int GetValueOrDefault(string key, int defaultValue);

        bool GetValueOrDefault(string key, bool defaultValue);

        /// <summary>Stores the value; a null value removes the key.</summary>
        bool AddOrUpdateValue(string key, string value);

        bool AddOrUpdateValue(string key, int value);

        bool AddOrUpdateValue(string key, bool value);
    }
}
