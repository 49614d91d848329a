/*
 * On each left mouse press, it raycasts from the cursor through GCM.Select and logs the screen
 * position of any hit object.
 */
using UnityEngine;

public class UIM : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        UpdateMouse();
    }

    void UpdateMouse()
    {
        if (Input.GetMouseButtonDown(0))
        {
            OnTouchCursorDown(Input.mousePosition);
        }
    }

    void OnTouchCursorDown(Vector3 pos)
    {
        GameObject top = GCM.Select(pos);
        if (null != top)
        {
            SelectGameObject(top);
        }
    }

    void SelectGameObject(GameObject go)
    {
        // The hit object's world position is converted back into screen coordinates for logging.
        Vector3 screenPos=Camera.main.WorldToScreenPoint(go.transform.position);
        Debug.LogError("V3=" + screenPos);
    }
}
