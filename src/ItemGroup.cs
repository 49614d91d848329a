using UnityEngine;

/// <summary>
/// Carries only an inspector-set item id; Start and Update do nothing.
/// </summary>
public class ItemGroup : MonoBehaviour
{
    public int itemID;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
