/*
 * While shake is true, each frame places this RawImage 1.1 units above clientObj, turns it to
 * match refcamera, and passes it to the UI manager's UIShare with a true flag. LatethisUIDestroy
 * must be started as a coroutine by the caller; it waits 4.5 seconds, calls UIShare with false,
 * and then destroys the object.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
public class JinRongUIFollowManager: MonoBehaviour {
    public Camera refcamera;
    public GameObject clientObj;
    RawImage _RawImageshake;
    bool _isshake = true;
    public bool shake=false;
    void Start()
    {
        _RawImageshake = gameObject.GetComponent<RawImage>();
    }

    void Update()
    {
        if (shake)
        {
            JinRongExperienceManager.instance._jinRongExperienceUIManager.UIShare(_RawImageshake, _isshake);
            gameObject.transform.position = new Vector3(clientObj.transform.position.x, clientObj.transform.position.y+1.1f, clientObj.transform.position.z);
            // The rotation assignment on the next line overrides this forward assignment.
            gameObject.transform.forward = refcamera.transform.forward;
            gameObject.transform.rotation = refcamera.transform.rotation;
        }

    }
    public IEnumerator LatethisUIDestroy()
    {
        yield return new WaitForSeconds(4.5f);
        _isshake = false;
        JinRongExperienceManager.instance._jinRongExperienceUIManager.UIShare(_RawImageshake, _isshake);
        Destroy(gameObject);
    }
}
