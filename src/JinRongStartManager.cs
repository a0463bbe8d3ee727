/*
 * Singleton that, on Awake, finds the object named JinRongStart_view and keeps its
 * JinRongStartUIManager for other code.
 */
using UnityEngine;
using UnityEngine.UI;
public class JinRongStartManager : SingletonByMonoBehaviour<JinRongStartManager>
{
    //导览界面ui界面管理器
    [HideInInspector]
    public JinRongStartUIManager _jinrongstartuimanager;

    void Awake()
    {
        _jinrongstartuimanager = GameObject.Find("JinRongStart_view").GetComponent<JinRongStartUIManager>();
        
    }

    // Use this for initialization
    void Start()
    {
    }
}
