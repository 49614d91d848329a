/*
 * Road type that adds a virtual ShowAnimation hook, empty unless a subclass overrides it.
 */
using UnityEngine;

public class AnimationRoad : RoadBase
{
    public AnimationRoad()
    {
    }

    public virtual void ShowAnimation()
    {
    }

}
