/*
 * Loads the labels of both screens from a language file, <language>.llf, and hands them out by key.
 * The file is read from StreamingAssets or from the persistent data folder as the path mode says;
 * the language is the forced one (usr for the player's own file) or else the system language,
 * falling back to the English file that the game ships. One entry a line as key=value; lines that
 * are empty or start with '#' are skipped, and \n in a value is a line break.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class LocalizedLanguageManager : MonoBehaviour
{
    public enum PathMode { streamingAsset, persistentData }

    private const string defaultLanguage = "English";
    private PathMode pathMode = PathMode.streamingAsset;
    private string forcedLanguage;
    private Dictionary<string, string> texts = new Dictionary<string, string>();

    public LocalizedLanguageManager SetPathMode(PathMode mode)
    {
        pathMode = mode;
        return this;
    }

    public LocalizedLanguageManager SetForcedLanguage(string language)
    {
        forcedLanguage = language;
        return this;
    }

    public LocalizedLanguageManager SetLanguage()
    {
        string folder = pathMode == PathMode.persistentData ? Application.persistentDataPath : Application.streamingAssetsPath;
        string path = Path.Combine(folder, (forcedLanguage ?? Application.systemLanguage.ToString()) + ".llf");
        if (!File.Exists(path))
        {
            path = Path.Combine(Application.streamingAssetsPath, defaultLanguage + ".llf");
        }
        texts.Clear();
        foreach (string line in File.ReadAllLines(path))
        {
            int separator = line.IndexOf('=');
            if (line.Length == 0 || line[0] == '#' || separator < 0) continue;
            texts[line.Substring(0, separator)] = line.Substring(separator + 1).Replace("\\n", "\n");
        }
        return this;
    }

    public string GetLocalizedString(string key)
    {
        string text;
        return texts.TryGetValue(key, out text) ? text : key;
    }
}
