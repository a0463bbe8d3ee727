using UnityEngine;

using System;
// 1\ MessageAggregator

// 2\ View Model -It encapsulates the state data and contains all the data preparation, validation, and commands.
// 它保存了State数据，以及包含了所有处理、验证、命令
// 3\  View

// 4\ Data Binding
namespace Selmerio.mvvm
{
    /// <summary>
    /// Reveal and Hide set this CanvasGroup's alpha, which is why the component is required.
    /// </summary>
    [RequireComponent(typeof(CanvasGroup))]
    /// <summary>
    /// This is a parent class，the script inherits it must provide the View's content ，simular to 'fucntion() :interface {}'
    /// contentde  类型是ViewModel类型的
    /// </summary>
    /// <typeparam name="T">ViewModel of the View</typeparam>
    public abstract class ViewComponent<T> : MonoBehaviour, IView<T> where T : ViewModel
    {
        /// <summary>
        /// for data binder
        /// We can use the simplified version of MVVM, which directly binds properties of the relevant controls, without binding any ViewModel. 
        /// This way, the View needs to manage all the properties. 
        /// The method is Binder<View>, regard View as View Model.
        /// this is the View itself, we can use the binded data in view's properties
        /// </summary>
        protected readonly Binder<T> Binder = new Binder<T>();
        /// <summary>
        /// 初始化标识
        /// </summary>
        private bool initialized = false;
        // 显示成功后的回调闭包
        private Action revealedAction { get; set; }
        // 隐藏成功后的回调闭包
        private Action hiddenAction { get; set; }
        // 对应的View Model, T类型，绑定到Bindable对象的Value
        public readonly Bindable<T> Bindable = new Bindable<T>();
        // 绑定到Bindable的ViewModel
        public T content
        {
            get { return this.Bindable.Value; }
            set
            {
                // The first assignment runs OnInitialize, which hooks onContextChanged, before the
                // value is stored, so even the first view model gets bound.
                if (!initialized)
                {
                    // 如果没有初始化过，则执行初始化
                    OnInitialize();
                    initialized = true;
                }
                Bindable.Value = value;
            }
        }
        // 一个开关变量，指示这个对象是否显示
        [HideInInspector]
        public bool isReveal = false;
        // Cache your transform
        private RectTransform V;

        //V指向gameobject身上的RectTransform component
        public RectTransform View
        {
            get
            {
                if (V == null)
                {
                    V = GetComponent<RectTransform>();
                }
                return V;
            }
        }

        // 显示对象
        public void Reveal(Action action = null)
        {
            // With no view model, a fresh T is created so the show steps have content to notify.
            // If this is the first assignment, it also runs initialization and binding.
            if (content == null)
            {
                content = Activator.CreateInstance<T>();
            }
            // A null action keeps the previously stored callback, so that callback runs again on
            // later reveals.
            if (action != null)
            {
                // 设置显示回调
                revealedAction = action;
            }
            // Order: OnAppear activates the object and calls OnExecuteReveal, then scale and alpha
            // are restored, then OnRevealed calls OnFinishReveal and the stored callback. isReveal
            // is set last.
            this.OnAppear();
            this.transform.localScale = Vector3.one;
            this.GetComponent<CanvasGroup>().alpha = 1f;

            // 结束显示
            this.OnRevealed();
            isReveal = true;
        }

        public void Hide(Action action = null)
        {
            if (content == null)
            {
                content = Activator.CreateInstance<T>();
            }
            if (action != null)
            {
                // 设置隐藏回调
                hiddenAction = action;
            }
            // Order: OnExecuteHide, then scale and alpha collapse, then the hidden callback runs
            // while the object is still active, then OnDisappear deactivates it and calls
            // OnFinishHide.
            this.content.OnExecuteHide();
            this.transform.localScale = Vector3.zero;
            this.GetComponent<CanvasGroup>().alpha = 0f;
            this.OnHidden();
            this.OnDisappear();
            isReveal = false;
        }


        protected virtual void Start()
        {
        }
        // 将对象初始化，将context绑定到viewModel
        protected virtual void OnInitialize()
        {
            this.Bindable.onValueChanged += this.onContextChanged;
        }

        // 开始显示
        public virtual void OnAppear()
        {
            this.gameObject.SetActive(true);
            content.OnExecuteReveal();
        }

        // 界面显示过程完成，进入稳定显示状态
        public virtual void OnRevealed()
        {
            content.OnFinishReveal();
            if (revealedAction != null)
            {
                revealedAction();
            }
        }

        // 开始让View处于隐藏状态
        public virtual void OnHidden()
        {
            if (hiddenAction != null)
            {
                hiddenAction();
            }
        }
        // 结束View处于隐藏状态
        public virtual void OnDisappear()
        {
            this.gameObject.SetActive(false);
            content.OnFinishHide();
        }
        public virtual void OnDestroy()
        {
            // This ensures content exists for the calls below. The Bindable is set directly rather
            // than through content, so OnInitialize is not run from here.
            if (this.Bindable.Value == null)
            {
                this.initialized = true;
                this.Bindable.Value = Activator.CreateInstance<T>();
            }
            if (content.isRevealed == true)
            {
                Hide();
            }
            // Unity defers Destroy until the end of the frame, so content is still usable for
            // OnDestory below.
            GameObject.Destroy(gameObject);
            content.OnDestory();
            // If onContextChanged is hooked, setting null unbinds the old view model before the
            // handler list is dropped.
            content = null;
            this.Bindable.onValueChanged = null;
        }

        /// <summary>
        /// oldValue is null on the first assignment, and newValue is null when the view is
        /// destroyed.
        /// </summary>
        public virtual void onContextChanged(T oldValue, T newValue)
        {
            // 将老的viewModel的数据从View中注销掉
            this.Binder.Unbind(oldValue);

            // 将新的viewModel与View绑定
            this.Binder.Bind(newValue);
        }
    }
}
