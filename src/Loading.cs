using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 加载场景（build index 1）的脚本：加载Globe.nextSceneName指定的场景，
/// 加载期间UILoading图标旋转
/// </summary>
public class Loading : MonoBehaviour
{
    IEnumerator Start()
    {
        yield return SceneManager.LoadSceneAsync(Globe.nextSceneName);
    }
}
