/*
 * When the loading scene starts, this clears the framework's per-scene caches and then
 * asynchronously loads the scene named in Globe.nextSceneName.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Selmerio.framework;

/// <summary>
/// 加载场景（build index 1）的脚本：每次切屏都经过这里，先清空框架按场景缓存的内容，
/// 再加载Globe.nextSceneName指定的场景，加载期间UILoading图标旋转
/// </summary>
public class Loading : MonoBehaviour
{
    IEnumerator Start()
    {
        SelmerioFramework.instance.clearOnScene();
        yield return SceneManager.LoadSceneAsync(Globe.nextSceneName);
    }
}
