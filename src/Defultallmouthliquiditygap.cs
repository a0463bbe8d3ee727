/// <summary>
/// 各期限流动性缺口，初始值为期初缺口（万元）
/// </summary>
public class Defultallmouthliquiditygap
{
    /// <summary>
    /// There are thirteen fields, one per allmouth value and in the same order. Indexdata holds an
    /// instance as the previous-period gaps, and fluiditycycle_Post uploads it as JSON.
    /// </summary>
    public float Defultday1 = 8500f;
    public float Defultday7 = 12600f;
    public float Defultmouth1 = 15800f;
    public float Defultmouth3 = -6200f;
    public float Defultmouth6 = 9400f;
    public float Defultmouth12 = 21300f;
    public float Defultmouth24 = -13500f;
    public float Defultmouth36 = 18700f;
    public float Defultmouth48 = 7600f;
    public float Defultmouth60 = -4800f;
    public float Defultmouth120 = 26400f;
    public float Defultmouth180 = 11200f;
    public float Defultmouth240 = 5300f;
}
