/*
 * Collects bind and unbind action pairs from a View and replays them against a ViewModel. Bind
 * runs every binder in the order it was added on a new model, and Unbind runs every unbinder on an
 * old one. Both return at once on null.
 */
using System;
using System.Collections.Generic;

namespace Selmerio.mvvm
{
    /// <summary>
    /// 数据绑定：View用Add登记每个属性的绑定与注销，
    /// Bind把它们挂到新的ViewModel上，Unbind从旧的ViewModel上摘掉。
    /// </summary>
    /// <typeparam name="T">ViewModel of the View</typeparam>
    public class Binder<T> where T : ViewModel
    {
        private readonly List<Action<T>> binders = new List<Action<T>>();
        private readonly List<Action<T>> unbinders = new List<Action<T>>();

        // 登记一对绑定与注销，例如 vm => vm.text.onValueChanged += OnText 与 vm => vm.text.onValueChanged -= OnText
        public void Add(Action<T> bind, Action<T> unbind)
        {
            // Both lists grow together, so binders[i] and unbinders[i] always come from the same
            // Add call. A pair added after Bind takes effect only at the next Bind.
            binders.Add(bind);
            unbinders.Add(unbind);
        }

        // 绑定，ViewModel为null时（第一次赋值前的旧值）什么也不做
        public void Bind(T viewModel)
        {
            if (viewModel == null) return;
            foreach (var bind in binders)
            {
                bind(viewModel);
            }
        }

        // 注销，ViewModel为null时（View销毁时的新值）什么也不做
        public void Unbind(T viewModel)
        {
            if (viewModel == null) return;
            foreach (var unbind in unbinders)
            {
                unbind(viewModel);
            }
        }
    }
}
