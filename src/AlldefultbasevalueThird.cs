/*
 * Holds fourteen fixed term labels, ranging from 0/N to twenty years.
 */
using UnityEngine;

public class AlldefultbasevalueThird
{
    public string[] AlldefultbasevalueArrstr = new string[]
    {
        "0/N", "7天", "1月", "2月", "3月", "6月", "9月", "1年", "2年", "3年", "4年", "5年", "10年", "20年"
    };
}
