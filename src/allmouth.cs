/// <summary>
/// 流动性缺口的期限
/// </summary>
public enum allmouth
{
    /// <summary>
    /// The order matches Defultallmouthliquiditygap's fields, from day1 first to mouth240 last.
    /// </summary>
    day1, day7, mouth1, mouth3, mouth6, mouth12, mouth24, mouth36, mouth48, mouth60, mouth120, mouth180, mouth240
}
