/*
 * Base class for view models. Views call the four hooks as Reveal and Hide start and finish.
 * isRevealed changes only in the finish hooks, so it is still false during reveal and still true
 * during hide.
 */
namespace Selmerio.mvvm
{
    /// <summary>
    /// View Model的基类，View在Reveal和Hide的各个阶段通知它。
    /// 由Activator创建，所以必须有无参的构造函数。
    /// </summary>
    public class ViewModel
    {
        // 是否处于显示状态：显示完成后为true，隐藏完成后为false
        public bool isRevealed { get; private set; }

        // 开始显示
        public virtual void OnExecuteReveal()
        {
        }

        // 显示完成
        public virtual void OnFinishReveal()
        {
            // An override must call base.OnFinishReveal, or isRevealed stays false.
            isRevealed = true;
        }

        // 开始隐藏
        public virtual void OnExecuteHide()
        {
        }

        // 隐藏完成
        public virtual void OnFinishHide()
        {
            isRevealed = false;
        }

        // View销毁时
        public virtual void OnDestory()
        {
        }
    }
}
