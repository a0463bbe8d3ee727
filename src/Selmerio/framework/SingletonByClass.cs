/*
 * Gives a plain class T a single lazily created instance through instance, using double-checked
 * locking.
 */
using System;

    public abstract class SingletonByClass<T> where T :class,new(){
        private static volatile T selmerio_instance;
        protected static readonly Object selmerio_lock=new Object();
        protected SingletonByClass() { }
        /// <summary>
        /// 单列里的类不太可能会用到我们的框架
        /// </summary>
        public static T instance {
            get {
                if (selmerio_instance == null) {
                    lock (selmerio_lock) {
                        // The second check inside the lock stops a thread that waited on the lock
                        // from creating another T.
                        if (selmerio_instance == null) {
                            selmerio_instance = new T();
                        }
                    }
                }
                return selmerio_instance;
            }
        }
    }
