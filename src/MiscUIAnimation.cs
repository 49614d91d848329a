using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small UI animations.
/// </summary>
public static class MiscUIAnimation
{
    /// <summary>
    /// Shows "+score" from the view at path, placed at tf, for one second; nothing without the view.
    /// </summary>
    public static void UpdateScoreShow(Transform tf, int score, string path)
    {
        GameObject prefab = Resources.Load<GameObject>(path);
        if (prefab == null)
        {
            return;
        }
        GameObject go = Object.Instantiate(prefab, tf.position, Quaternion.identity);
        Text text = go.GetComponentInChildren<Text>();
        if (text != null)
        {
            text.text = "+" + score;
        }
        Object.Destroy(go, 1f);
    }
}
