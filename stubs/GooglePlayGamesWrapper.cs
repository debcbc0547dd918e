// Stand-in for the sign-in and cloud-save service (not available here): always signed in; the
// cloud is a folder under the data folder, holding the bytes of the game's own Serialization class.
using System.IO;
using UnityEngine;

public class GooglePlayGamesWrapper
{
    public delegate void LoadFinished(bool success, object data);
    public LoadFinished ON_LOAD_FINISHED;

    static GooglePlayGamesWrapper s_Instance;

    public static GooglePlayGamesWrapper Instance
    {
        get { return s_Instance ?? (s_Instance = new GooglePlayGamesWrapper()); }
    }

    /// <summary>A fresh application start (the host's).</summary>
    internal static void Reset() { s_Instance = null; }

    static string CloudFile { get { return Path.Combine(Application.persistentDataPath, "cloud", "savegame"); } }

    public void SaveGameToCloud(PlayerData.SaveDataStructure data)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(CloudFile));
        File.WriteAllBytes(CloudFile, Serialization.SerializeToByteArray(data));
    }

    /// <summary>Raises ON_LOAD_FINISHED with the stored game, or (false, null) when none is stored.</summary>
    public void LoadGameFromCloud()
    {
        PlayerData.SaveDataStructure data = null;
        if (File.Exists(CloudFile))
            data = Serialization.Deserialize<PlayerData.SaveDataStructure>(File.ReadAllBytes(CloudFile));
        if (ON_LOAD_FINISHED != null) ON_LOAD_FINISHED(data != null, data);
    }
}
