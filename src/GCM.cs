using UnityEngine;

public class GCM : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 当前鼠标下面的物体
    /// </summary>
    /// <param name="pos">鼠标</param>
    /// <returns>当前鼠标下面的物体，有则返回该物体,否则返回NULL</returns>
    public static GameObject Select(Vector3 pos)
    {
        //鼠标点选的地方是否有角色								
        LayerMask mask = 1 << 18;
        Ray ray = Camera.main.ScreenPointToRay(pos);//由点击屏幕位置产生射线
        RaycastHit hit;
        // Mask 1 << 18 equals 262144, so only colliders on layer 18 are hit; the nearest hit
        // object is returned.
        if (!Physics.Raycast(ray, out hit, float.PositiveInfinity, mask))
            return null;
        return hit.transform.gameObject;
    }
}
