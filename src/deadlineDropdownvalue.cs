/// <summary>
/// Holds fixed value sets for the horizontal-axis dropdowns and for the line curves, assigned by
/// field initializers on each new instance.
/// </summary>
public class deadlineDropdownvalue
{
    public float[] value1Gounp = { 1.00f, 2.00f, 3.00f, 4.00f, 5.00f, 10.00f, 20.00f };//横轴下拉的长期值集合

    public float[] value2Gounp = { 0, 0.02f, 0.08f, 0.17f, 0.25f, 0.6f, 0.75f, 1.00f };//横轴下拉的剩余期限年值集合

    public float[] value3Gounp = { 0, 0.02f, 0.08f, 0.17f, 0.25f, 0.6f, 0.75f, 1.00f };//横轴下拉的历史查询日期集合

    /// <summary>
    /// Seven values, the same count as value1Gounp, so entries line up by index.
    /// </summary>
    public float[] value1all = { 0.031794f, 0.035803f, 0.037146f, 0.039686f, 0.039894f, 0.043737f, 0.045198f };//折线曲线的长期值集合

    /// <summary>
    /// Eight values here and in value1al3, the same count as value2Gounp and value3Gounp.
    /// </summary>
    public float[] value1al2 = { 0.017375f, 0.020306f, 0.023935f, 0.026330f, 0.029147f, 0.030000f,0.031629f, 0.031794f };//折线曲线的剩余期限年值集合

    public float[] value1al3 = { 0.016420f, 0.025285f, 0.02537f, 0.028110f, 0.029340f, 0.02956f, 0.03051f, 0.03156f };//折线曲线的历史查询日期集合
}
