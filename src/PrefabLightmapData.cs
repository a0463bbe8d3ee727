/*
 * Records the lightmap index and scale-offset of every Renderer under this object, inactive ones
 * included. The values go into three parallel arrays of equal length, so Renderer i pairs with
 * entry i of each array.
 */
using UnityEngine;

/// <summary>
/// 备份预置下每个Renderer的烘焙贴图索引和缩放偏移，由JinRongExperienceManager.LoadLightmaps调用SaveSettings
/// </summary>
public class PrefabLightmapData : MonoBehaviour
{
    public Renderer[] m_Renderers;//子物体的Renderer
    public int[] m_LightmapIndexes;//对应的烘焙贴图索引
    public Vector4[] m_LightmapScaleOffsets;//对应的缩放偏移

    /// <summary>
    /// 保存子物体（含未激活的）Renderer的烘焙信息
    /// </summary>
    public void SaveSettings()
    {
        // Passing true includes inactive children, so their baked data is kept too.
        m_Renderers = GetComponentsInChildren<Renderer>(true);
        m_LightmapIndexes = new int[m_Renderers.Length];
        m_LightmapScaleOffsets = new Vector4[m_Renderers.Length];
        for (int i = 0; i < m_Renderers.Length; i++)
        {
            m_LightmapIndexes[i] = m_Renderers[i].lightmapIndex;
            m_LightmapScaleOffsets[i] = m_Renderers[i].lightmapScaleOffset;
        }
    }
}
