/*
 * Caches and creates UI screens, one per component type, loaded from Resources prefabs under a
 * "Vertical/" or "Horizontal/" folder, or from a caller-given path. SelmerioCanvas_load
 * instantiates the root canvas and makes sure an EventSystem exists. SelmerioUI_load returns a
 * cached instance, reuses one already in the scene, or instantiates the prefab and parents it to
 * that canvas. The sync and async wrappers pass the result to a callback, and SelmerioUI_destroy
 * and clearOnScene drop cache entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using MEC;
using static Selmerio.ui.FLUT;
using UnityEngine.EventSystems;

namespace Selmerio.ui
{
    public class SelmerioUI:SingletonByClass<SelmerioUI>
    {
        private GameObject Canvas_normal = null;
        /// <summary>
        /// Maps the full type name from typeof(T).ToString() to the component found or created for
        /// it; the value may be null when the prefab failed to load.
        /// </summary>
        private Dictionary<string, System.Object> selmerio_ui = new Dictionary<string, System.Object>();
        private OrientationMode orientationMode = OrientationMode.Horizontal;

        public OrientationMode orientation
        {
            set {
                this.orientationMode = value;
            }
            get {
                // Reading the property rewrites a stored Horizontal to Vertical and logs it, so
                // every read after a set of Horizontal yields Vertical.
                if(this.orientationMode == OrientationMode.Horizontal)
                {
                    Debug.Log("请注意：目前已经强制为竖屏");
                    this.orientationMode = OrientationMode.Vertical;
                }
                return this.orientationMode;
            }
        }

  

        /// <summary>
        /// 加载Canvas_normal
        /// </summary>
        public void SelmerioCanvas_load(string name = "Canvas_normal", Transform parent = null, string path = "", bool definedPath = false)
        {
            // Adds a trailing slash so the prefix and name join cleanly, e.g. "Panels" becomes
            // "Panels/"; a null path stays null and concatenates as an empty string.
            if (path != null && path!=string.Empty && !path.EndsWith("/"))
            {
                path += "/";
            }

            GameObject pre = null;
            // With definedPath true, path is used as a full Resources path and no orientation
            // folder is prepended.
            if (orientation == OrientationMode.Vertical && definedPath == false)
            {
                pre = Resources.Load<GameObject>("Vertical/" + path + name);
            }
            else if (orientation == OrientationMode.Horizontal && definedPath == false)
            {
                pre = Resources.Load<GameObject>("Horizontal/" + path + name);
            }
            else
            {
                pre = Resources.Load<GameObject>(path + name);
            }

            if (pre != null)
            {
                Canvas_normal = UnityEngine.Object.Instantiate(pre);
                // Resets the name so the instance does not keep the "(Clone)" suffix Unity adds on
                // Instantiate.
                Canvas_normal.name = name;
                // Passing false for worldPositionStays keeps the prefab's local layout values
                // under the new parent.
                Canvas_normal.transform.SetParent(parent == null ? null : parent, false);
                // Moving it to the last sibling makes it render after, and therefore on top of,
                // its siblings.
                Canvas_normal.transform.SetAsLastSibling();
            }
            else
            {
                Debug.Log("对象不存在:" + name);

            }

            // UI clicks need an EventSystem with an input module, so one is created only when the
            // scene has none; repeated calls do not add duplicates.
            if (UnityEngine.Object.FindObjectOfType<EventSystem>() == null)
            {
                var esGO = new GameObject("EventSystem");
                esGO.AddComponent<EventSystem>();  // ←添加EventSystem组件
                esGO.AddComponent<StandaloneInputModule>();
            }
        }

        /// <summary>
        /// 资源加载时的引用
        /// </summary>
        public bool SelmerioUI_has<T>()
        {
            // Checks only the cache, not the scene, so a screen placed in the scene by other means
            // reports false until it has been loaded once.
            return this.selmerio_ui.ContainsKey(typeof(T).ToString());
        }

        /// <summary>
        /// 动态加载资源
        /// </summary>
        public T SelmerioUI_load<T>( Transform parent = null, string path = "", bool definedPath = false)
        {
            Type t = typeof(T);
            string key = t.ToString();
            System.Object result = null;
            // A cache hit returns at once, with no scene search and no Resources.Load.
            if (!this.selmerio_ui.TryGetValue(key, out result))
            {
                // An object of this type already in the scene is reused and cached instead of
                // instantiating another copy.
                System.Object tempTT = UnityEngine.Object.FindObjectOfType(t);
                if (tempTT == null)
                {
                    
                    if (path != null && path != string.Empty && !path.EndsWith("/"))
                    {
                        path += "/";
                    }

                    // The prefab name is the type name after its last dot, e.g.
                    // "Selmerio.ui.ShopPanel" loads "Vertical/" + path + "ShopPanel".
                    string name = key;
                    if (name.Contains("."))
                    {
                        name = name.Substring(name.LastIndexOf('.') + 1);
                    }

                    GameObject pre = null;
                    if (orientation == OrientationMode.Vertical && definedPath == false)
                    {
                        pre = Resources.Load<GameObject>("Vertical/" + path + name);
                    }
                    else if (orientation == OrientationMode.Horizontal && definedPath == false)
                    {
                        pre = Resources.Load<GameObject>("Horizontal/" + path + name);
                    }
                    else {
                        pre = Resources.Load<GameObject>(path + name);
                    }

                    if (pre != null)
                    {
                        GameObject go_temp = UnityEngine.Object.Instantiate(pre);
                        go_temp.name = name;
                        // Without an explicit parent the screen goes under Canvas_normal, so
                        // SelmerioCanvas_load should run first; if it has not, the screen has no
                        // parent.
                        go_temp.transform.SetParent(parent == null? Canvas_normal==null?null: Canvas_normal.transform : parent, false);

                        ///有来自预置  则使用预置中的引用
                        result = go_temp.GetComponent<T>();
                        if(result == null)
                        {
                            ///预置不存在再去代码获取
                            result = go_temp.AddComponent(t);
                        }
                    }
                    else {
                        Debug.Log("对象不存在:" + key);
                        
                    }
                    name = null;
                }
                else {
                    result = (T)tempTT;
                }

                // The key is added even when the prefab is missing and result is null, so later
                // calls return the cached null without retrying the load until SelmerioUI_destroy
                // or clearOnScene removes it.
                this.selmerio_ui.Add(key, result);
            }
            key = null;
            path = null;
            return (T)result;
        }

        /// <summary>
        /// 同步动态加载资源
        /// </summary>
        public void SelmerioUIBySync_load<T>(Action<T> callback, Transform parent = null, string path = "", bool definedPath = false)
        {
            // Runs the load in the same call, so the callback fires before this method returns.
            T tt = this.SelmerioUI_load<T>(parent, path, definedPath);
            if (callback != null)
            {
                callback(tt);
            }
        }


        /// <summary>
        /// 异步动态加载资源
        /// </summary>
        public void SelmerioUIByAsync_load<T>(Action<T> callback, Transform parent = null, string path = "", bool definedPath = false)
        {
            // The MEC coroutine only delays the load; it still runs SelmerioUI_load on the main
            // thread.
            Timing.RunCoroutine(SelmerioUIAsync_load_IEnumerator<T>(callback, parent, path, definedPath));
        }
        IEnumerator<float> SelmerioUIAsync_load_IEnumerator<T>(Action<T> callback, Transform parent = null, string path = "", bool definedPath = false)
        {
            // Yielding 0f hands control back to MEC, so the load and callback run in a later
            // update instead of inside the caller's call.
            yield return 0f;

            T tt =  this.SelmerioUI_load<T>(parent, path, definedPath);
            if (callback != null)
            {
                callback(tt);
            }
        }

        /// <summary>
        /// 销毁资源动态加载产生的UI
        /// </summary>
        public void SelmerioUI_destroy<T>(Action<T> callback)
        {
            // Uses the same type-name key as SelmerioUI_load.
            string key = typeof(T).ToString();
            if (this.selmerio_ui.ContainsKey(key))
            {
                if (this.selmerio_ui[key] != null)
                {
                    // The callback receives the cached instance only when it is not null; this
                    // method itself destroys no GameObject, so any teardown must happen in the
                    // callback.
                    if (callback != null)
                    {
                        callback((T)this.selmerio_ui[key]);
                    }
                }
                this.selmerio_ui[key] = null;
                // After removal, the next SelmerioUI_load for this type searches the scene and
                // loads the prefab again.
                this.selmerio_ui.Remove(key);
            }
            key = null;
        }

        /// <summary>
        /// 切屏时清空
        /// </summary>
        public void clearOnScene()
        {
            ///需重新设置转屏参数  否则转竖屏会导致背景横屏，所以采用统一横屏
            orientationMode = OrientationMode.Horizontal;

            // Empties the whole cache without destroying the screens it referenced.
            selmerio_ui.Clear();
            // Only the reference is dropped; SelmerioCanvas_load must run again for the next scene
            // before screens can parent to it.
            Canvas_normal = null;
        }
        /// <summary>
        /// 在游戏中是否清空
        /// </summary>
        public void clearInScene()
        {

        }

        /// <summary>
        /// 退出时清除
        /// </summary>
        public void clearOnDestroy()
        {
           
        }
        /// <summary>
        /// 在游戏中是否清空
        /// </summary>
        public void clearInDestroy()
        {

        }
    }
}
