/*
 * Holds fixed default chart data, which the constructor writes into public fields. That data is a
 * curve of 14 values matched by index to 14 term labels, 7 month labels matched to 7 y-axis
 * values, 13 clickable gap-value month labels and 3 report month labels.
 */
using System.Collections.Generic;

public class Alldefultbasevalue
{
    public double[] AlldefultbasevalueArrs;//定义一个数组

    public string[] AlldefultbasevalueArrstr;//定义一个数组

    public List<string> Allcoordinatemouth; //月份标题

    public List<float> AllcoordinateChart; //y坐标里程碑集合

    //国债收益率
    public string[] AlldefultquekouvalueArrstr;//缺口值月份的可点击月份

    public string[] reportthemouth;

    public Alldefultbasevalue() {

        // Value i belongs to label i of AlldefultbasevalueArrstr, and both arrays hold 14 entries,
        // so adding or removing an entry in only one array shifts every later pairing.
        AlldefultbasevalueArrs = new double[] { 0.017375, 0.020306, 0.025370, 0.028110, 0.029147, 0.03,0.031629, 0.031794, 0.035803, 0.037146, 0.039686, 0.039894, 0.043737, 0.045198 };//曲线的值集合                

        AlldefultbasevalueArrstr = new string[] { "隔夜", "7天", "1个月", "2个月", "3个月", "6个月", "9个月", "1年", "2年", "3年", "4年", "5年", "10年", "20年" };//曲线固定的值集合

        List<string> dataSource = new List<string>();

        dataSource.Add("1个月"); dataSource.Add("2个月");

        dataSource.Add("3个月"); dataSource.Add("4个月");

        dataSource.Add("5个月"); dataSource.Add("6个月");

        dataSource.Add("7个月");

        Allcoordinatemouth = dataSource;

        // Seven values, one for each month label in Allcoordinatemouth, in the same order.
        List<float> ChartSource = new List<float>();//y轴里程碑

        ChartSource.Add(85); ChartSource.Add(77); ChartSource.Add(76);

        ChartSource.Add(83); ChartSource.Add(79); ChartSource.Add(78);

        ChartSource.Add(84);

        AllcoordinateChart = ChartSource;

        AlldefultquekouvalueArrstr = new string[] { "1天", "7天", "1个月", "3个月", "6个月", "12个月",

         "24个月", "36个月", "48个月", "60个月", "120个月", "180个月", "240月" };//缺口值月份的可点击月份

        reportthemouth = new string[] { "7月", "8月", "9月" };

    }




}
