/*
 * Names message box styles; each name lists the children shown.
 */
namespace Selmerio.ui
{
    /// <summary>
    /// 消息提示框的样式，名字列出显示的部分：背景、加载图标、文字
    /// </summary>
    public enum SelmerioMessgeBoxMode
    {
        Background_LoadingIcon_Text
    }
}
