using UnityEngine.UI;

/// <summary>
/// The scroll view of the endless task tower.
/// </summary>
public class BetterScroll : ScrollRect
{
}
