using System;
using System.IO;
using System.Text.Json;

/// <summary>
/// The saved player state: Instance is the LocalSetting read from the save file, or a new one
/// (seeded by its Init) when there is no file; SaveConfig writes it.
/// </summary>
public static class SystemConfig
{
    private static System.Object mLock = new System.Object();
    private static LocalSetting mInstance = null;
    private static string mSavePath = Path.Combine(AppContext.BaseDirectory, "LocalSetting.json");

    /// <summary>
    /// The save file, beside the game by default. Pointing it elsewhere drops the loaded state, so
    /// the next Instance reads from the new file.
    /// </summary>
    public static string SavePath
    {
        get
        {
            return mSavePath;
        }
        set
        {
            lock (mLock)
            {
                mSavePath = value;
                mInstance = null;
            }
        }
    }

    public static LocalSetting Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = File.Exists(mSavePath)
                        ? JsonSerializer.Deserialize<LocalSetting>(File.ReadAllText(mSavePath))
                        : new LocalSetting();
                }
                return mInstance;
            }
        }
    }

    public static void SaveConfig()
    {
        File.WriteAllText(SavePath, JsonSerializer.Serialize(Instance));
    }
}
