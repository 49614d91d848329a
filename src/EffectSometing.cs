using UnityEngine;

/// <summary>
/// One effect played on a page by MiscUIAnimationManager: its id and particle system.
/// </summary>
public class EffectSometing
{
    public int EffectID;
    public GameObject pEffect;
    public ParticleSystem pSystem;
}
