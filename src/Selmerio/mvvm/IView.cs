using System;

namespace Selmerio.mvvm
{
    /// <summary>
    /// View的接口：持有它的ViewModel（content），可以显示和隐藏
    /// </summary>
    /// <typeparam name="T">ViewModel of the View</typeparam>
    public interface IView<T> where T : ViewModel
    {
        // 对应的View Model
        T content { get; set; }
        // 显示对象
        void Reveal(Action action = null);
        // 隐藏对象
        void Hide(Action action = null);
    }
}
