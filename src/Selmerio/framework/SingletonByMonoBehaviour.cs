/*
 * Gives a MonoBehaviour subclass T one instance. instance first looks for an existing T in the
 * loaded scenes; otherwise it adds T to a shared persistent GameObject and creates that object if
 * it does not exist. Awake destroys the GameObject of any later copy, and OnDestroy empties the
 * slot so the next lookup searches again.
 */
using UnityEngine;

    public abstract class SingletonByMonoBehaviour<T> : MonoBehaviour where T : SingletonByMonoBehaviour<T> {
        #region  -- ! Singleton 单列继承自mono的做法
        protected static volatile T selmerio_instance;
        protected static readonly System.Object selmerio_lock = new System.Object();
        protected SingletonByMonoBehaviour() { }
        /// <summary>
        /// make you Singleton Extends mono 
        /// </summary>
        public static T instance {
            get {
                if (selmerio_instance == null) {
                    lock (selmerio_lock) {
                        if (selmerio_instance == null) {
                            selmerio_instance =(T) FindObjectOfType(typeof(T));
                        }
                        if (selmerio_instance == null) {
                            //run in any object such as mono
                            GameObject go = GameObject.Find("SelmerioFramework_DontDestroyOnLoad");
                            if (null == go) {
                                go = new GameObject("SelmerioFramework_DontDestroyOnLoad");
                            }
                            // AddComponent runs T's Awake before this assignment, so the slot is
                            // still null there and the new component is not destroyed as a
                            // duplicate.
                            selmerio_instance = go.AddComponent<T>();
                            // Keeps the shared object, and every singleton added to it, alive
                            // across scene loads.
                            DontDestroyOnLoad(go);
                        }
                    }
                }
                return selmerio_instance;
            }
        }
        public virtual void Awake() {
            if (selmerio_instance != null) {
                Destroy(gameObject);
            }
        }
        public virtual void OnDestroy() {
            selmerio_instance = null;
        }

        #endregion
    }
