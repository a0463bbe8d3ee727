using UnityEngine.UI;

/// <summary>
/// 项目里统一使用的滚动视图
/// </summary>
public class SelmerioScrollRect : ScrollRect
{
}
