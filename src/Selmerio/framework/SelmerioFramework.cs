/*
 * Hosts the framework's frame loop on a persistent MonoBehaviour singleton and passes Update,
 * LateUpdate and FixedUpdate on to three static dispatchers that other code can add to. It also
 * offers four cleanup entry points, and each one forwards to the method of the same name on the AI
 * singleton and then on the UI singleton. Destroying this component runs the on-destroy cleanup.
 */
using UnityEngine;

using Selmerio.ai.core;
using System;

namespace Selmerio.framework {
    public class SelmerioFramework : SingletonByMonoBehaviour<SelmerioFramework>
    {
        public SelmerioFramework() {
        }

        public override void Awake(){
			base.Awake ();
        }
    
    	void Start(){
           
		}
		void Update(){
			//由Dispatcher来调用，可以动态的添加到游戏入口更新
			if (DispatcherToUpdate != null) {
				DispatcherToUpdate.Dispatch ();
			}
		}


    	void LateUpdate () {
			if (DispatcherToLateUpdate != null) {
				DispatcherToLateUpdate.Dispatch ();
			}
		}

      
        void FixedUpdate() {
			if (DispatcherToFixedUpdate != null) {
				DispatcherToFixedUpdate.Dispatch ();
			}
        }
        public override void OnDestroy() {
            // Base clears the singleton slot before the AI and UI caches are released, so a later
            // instance lookup finds or builds a fresh component.
            base.OnDestroy();
            this.clearOnDestroy();
        }
        public static string Version {
            get {
                return "SelmerioFramework_v1.0.0f1";
            }
        }
        /**
         * 初始化框架
         **/
		public void Initialize(Action callback=null){
            // Initialize does no setup of its own; it only invokes the optional callback
            // synchronously.
            if (callback != null) callback();
		}
		/// <summary>
		/// The dispatchers are static and created with the type, so handlers registered on them
		/// outlive any one framework instance; the null checks in the update methods only matter if
		/// a caller replaces one with null.
		/// </summary>
		public static Selmerio.ai.core.SelmerioDispatcher DispatcherToUpdate = new Selmerio.ai.core.SelmerioDispatcher ();
		public static Selmerio.ai.core.SelmerioDispatcher DispatcherToLateUpdate = new Selmerio.ai.core.SelmerioDispatcher ();
		public static Selmerio.ai.core.SelmerioDispatcher DispatcherToFixedUpdate = new Selmerio.ai.core.SelmerioDispatcher ();

        /// <summary>
        ///用来清除scene 层级关系里的在内存里的
        /// </summary>
        public void clearOnScene() {
            global::SingletonByClass<Selmerio.ai.SelmerioAI>.instance.clearOnScene();
            global::SingletonByClass<Selmerio.ui.SelmerioUI>.instance.clearOnScene();
        }

        /// <summary>
        /// 根据层级关系与tag来清除定点的内存从Scene里
        /// </summary>
        public void clearInScene() {
            global::SingletonByClass<Selmerio.ai.SelmerioAI>.instance.clearInScene();
            global::SingletonByClass<Selmerio.ui.SelmerioUI>.instance.clearInScene();
        }

        /// <summary>
        /// release　ddontdestory的内存清除
        /// </summary>
        public void clearOnDestroy() {
            global::SingletonByClass<Selmerio.ai.SelmerioAI>.instance.clearOnDestroy();
            global::SingletonByClass<Selmerio.ui.SelmerioUI>.instance.clearOnDestroy();
        }

        /// <summary>
        /// 根据ddonttdestroy的层级关系和tag来清理定点的内存
        /// </summary>
        public void clearInDestroy() {
            global::SingletonByClass<Selmerio.ai.SelmerioAI>.instance.clearInDestroy();
            global::SingletonByClass<Selmerio.ui.SelmerioUI>.instance.clearInDestroy();
        }
    }
}
