using System;

namespace Selmerio.ai.core {
    /// <summary>
    /// 分发器：SelmerioFramework每帧调用Dispatch，按添加顺序执行动态添加的处理函数
    /// </summary>
    public class SelmerioDispatcher {
        /// <summary>
        /// 用 += 添加、-= 移除处理函数，例如 SelmerioFramework.DispatcherToUpdate.onDispatch += OnUpdate;
        /// </summary>
        public event Action onDispatch;

        public void Dispatch() {
            if (onDispatch != null) {
                onDispatch();
            }
        }
    }
}
