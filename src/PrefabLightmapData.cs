/*
 * Records baked lightmap data for the MeshRenderers under a GameObject and applies it again later.
 * SaveLightmap copies each lightmapped child renderer's index and scale-offset into the serialized
 * list. Awake also runs in edit mode and writes those values back through LoadLightmap, but only
 * on devices with enough memory.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class PrefabLightmapData : MonoBehaviour
{
    [System.Serializable]
    public struct RendererInfo
    {
        public int id;
        public Renderer renderer;
        public int lightmapIndex;
        public Vector4 lightmapOffsetScale;
    }
	
    [SerializeField]
    public string bindingPrefab;	//绑定的prefab名

    public List<RendererInfo> rendererInfoList = new List<RendererInfo>();

    void Awake()
    {
        // systemMemorySize is given in megabytes, so only devices that report 1800 MB or more get
        // their lightmaps restored.
        if (SystemInfo.systemMemorySize > 1799)
        {
            LoadLightmap();
        }
    }

    //游戏内调运行是存储ID   
    public void SaveLightmap()
    {
        rendererInfoList.Clear();
        //清空 存储新的
        bindingPrefab = gameObject.name;
        MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer meshrenderer in renderers)
        {
            // An index of -1 marks a renderer with no baked lightmap, so such a renderer is left
            // out of the list.
            if (meshrenderer.lightmapIndex != -1)
            {
                RendererInfo info = new RendererInfo();
                info.id = meshrenderer.GetInstanceID();
                info.renderer = meshrenderer;
                info.lightmapOffsetScale = meshrenderer.lightmapScaleOffset;
                info.lightmapIndex = meshrenderer.lightmapIndex;
                rendererInfoList.Add(info);
            }
        }

    }

    public void LoadLightmap()
    {
        if (rendererInfoList.Count > 0)
        {
            foreach (RendererInfo info in rendererInfoList)
            {

                info.renderer.lightmapIndex = info.lightmapIndex;
                info.renderer.lightmapScaleOffset = info.lightmapOffsetScale;
            }
        }
    }
    public void Clear()
    {
        rendererInfoList.Clear();
    }
}
