using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades the Image beside it from `from` to `to` alpha over duration seconds once played forward.
/// </summary>
public class UITweenAlpha : MonoBehaviour
{
    public float from = 0f;
    public float to = 1f;
    public float duration = 0.3f;

    private float mFactor;
    private bool mIsPlaying;

    public void ResetToBeginning()
    {
        mFactor = 0f;
        mIsPlaying = false;
        SetAlpha(from);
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
        SetAlpha(Mathf.Lerp(from, to, mFactor));
        mIsPlaying = mFactor < 1f;
    }

    private void SetAlpha(float alpha)
    {
        Image image = GetComponent<Image>();
        Color color = image.color;
        color.a = alpha;
        image.color = color;
    }
}
