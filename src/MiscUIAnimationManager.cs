using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays effect prefabs on pages and stops them by id.
/// </summary>
public class MiscUIAnimationManager
{
    private int mLastID = 0;
    private Dictionary<int, EffectSometing> mEffects = new Dictionary<int, EffectSometing>();

    private static System.Object mLock = new System.Object();
    private static MiscUIAnimationManager mInstance = null;
    public static MiscUIAnimationManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new MiscUIAnimationManager();
                }
                return mInstance;
            }
        }
    }

    /// <summary>
    /// Puts the effect at path under parent with the given scale, for page box; play starts its
    /// particles at once, worldPositionStays keeps its world place when parented.
    /// </summary>
    public EffectSometing PlayEffect(Transform parent, string path, Vector3 scale, UIBoxBase box, bool play, bool worldPositionStays)
    {
        EffectSometing effect = new EffectSometing();
        effect.pEffect = Object.Instantiate(Resources.Load<GameObject>(path));
        effect.pEffect.transform.SetParent(parent, worldPositionStays);
        effect.pEffect.transform.localScale = scale;
        effect.pSystem = effect.pEffect.GetComponent<ParticleSystem>();
        if (play && effect.pSystem != null)
        {
            effect.pSystem.Play();
        }
        effect.EffectID = ++mLastID;
        mEffects.Add(effect.EffectID, effect);
        return effect;
    }

    /// <summary>
    /// Stops and removes the effect with this id.
    /// </summary>
    public void StopEffect(int id)
    {
        EffectSometing effect;
        if (mEffects.TryGetValue(id, out effect))
        {
            mEffects.Remove(id);
            Object.Destroy(effect.pEffect);
        }
    }
}
