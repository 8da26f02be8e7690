using UnityEngine;

/// <summary>
/// Keeps whole objects in PlayerPrefs, as JSON under a key.
/// </summary>
public static class PlayerPrefsExtend
{
    /// <summary>
    /// The object saved under the key, or a new one when nothing is saved there.
    /// </summary>
    public static T GetValue<T>(string key) where T : new()
    {
        string json = PlayerPrefs.GetString(key);
        if (string.IsNullOrEmpty(json))
        {
            return new T();
        }
        return JsonUtility.FromJson<T>(json);
    }

    public static void Save<T>(string key, T value)
    {
        PlayerPrefs.SetString(key, JsonUtility.ToJson(value));
        PlayerPrefs.Save();
    }
}
