using UnityEngine;

/// <summary>
/// Scales its object from `from` to `to` over duration seconds once played forward.
/// </summary>
public class UITweenScale : MonoBehaviour
{
    public Vector3 from = Vector3.one * 1.5f;
    public Vector3 to = Vector3.one;
    public float duration = 0.3f;

    private float mFactor;
    private bool mIsPlaying;

    public void ResetToBeginning()
    {
        mFactor = 0f;
        mIsPlaying = false;
        transform.localScale = from;
    }

    public void PlayForward()
    {
        mIsPlaying = true;
    }

    void Update()
    {
        if (!mIsPlaying)
        {
            return;
        }
        mFactor = Mathf.Clamp01(mFactor + Time.deltaTime / duration);
        transform.localScale = Vector3.Lerp(from, to, mFactor);
        mIsPlaying = mFactor < 1f;
    }
}
