namespace Selmerio.ui
{
    /// <summary>
    /// UI的常量表
    /// </summary>
    public class FLUT
    {
        /// <summary>
        /// 屏幕方向：横屏、竖屏、自动旋转
        /// </summary>
        public enum OrientationMode
        {
            Horizontal,
            Vertical,
            AutoRotation
        }
    }
}
