using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds by name at a listener transform. The stand-in engine has no audio
/// device, so a sound that is not looped ends at once; a looped one plays until RemoveAudio.
/// </summary>
public class AudioManager
{
    private HashSet<string> mLoopAudios = new HashSet<string>();

    private static object mLock = new object();
    private static AudioManager mInstance = null;
    public static AudioManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new AudioManager();
                }
                return mInstance;
            }
        }
    }

    public void PlayAudio(string name, Transform listener, bool isLoop = false, bool isUnique = true,
        EnumDataDef.AudioType type = EnumDataDef.AudioType.Sound, float delay = 0f)
    {
        if (isLoop)
        {
            mLoopAudios.Add(name);
        }
    }

    public void RemoveAudio(string name)
    {
        mLoopAudios.Remove(name);
    }
}
