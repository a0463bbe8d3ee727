namespace Selmerio.ai {
    /// <summary>
    /// AI管理器，SelmerioFramework在切屏和退出时通知它清理
    /// </summary>
    public class SelmerioAI : SingletonByClass<SelmerioAI> {
        /// <summary>
        /// 切屏时清空
        /// </summary>
        public void clearOnScene() {
        }

        /// <summary>
        /// 在游戏中是否清空
        /// </summary>
        public void clearInScene() {
        }

        /// <summary>
        /// 退出时清除
        /// </summary>
        public void clearOnDestroy() {
        }

        /// <summary>
        /// 根据ddonttdestroy的层级关系和tag来清理定点的内存
        /// </summary>
        public void clearInDestroy() {
        }
    }
}
