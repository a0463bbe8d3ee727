/*
 * Holds one period's indicator values, preset to opening figures, together with the deposit and
 * loan records and the FTP curve choices. JinRongServiceManager creates a fresh instance on each
 * accepted login. Viewdata_Post sends the whole object as one JSON string, while the deposit,
 * loan, ftpdata and fluiditycycle uploads send only selected fields.
 */
using System.Collections.Generic;

/// <summary>
/// 某一期的指标数据，初始值为本行期初数据（单位：万元，比率为百分数）
/// </summary>
public class Indexdata
{
    public float _deposit = 500000f;//各项存款
    public float _depositlate = 480000f;//上期存款
    public float _loan = 350000f;//各项贷款
    public float _loanlate = 340000f;//上期贷款
    public float _qualityliquidassets = 120000f;//合格优质流动性资产
    public float _netout30flow = 88500f;//未来30天现金净流出
    public float _currentliabilities = 229000f;//流动性负债
    public float _weightedsourcesoffunds = 10850f;//加权资金来源
    public float _weightedcapitaluse = 10000f;//加权资金运用

    public float _liquiditycoverage = 135.6f;//流动性覆盖率
    public float _liquiditycoveragelate = 128.3f;
    public float _liquidityratio = 52.4f;//流动性比例
    public float _liquidityratiolate = 49.8f;
    public float _liquiditymatchingrate = 108.5f;//流动性匹配率
    public float _liquiditymatchingratelate = 104.2f;
    public float _highqualityliquidity = 135.6f;//优质流动性充足率
    public float _highqualityliquiditylate = 128.3f;
    public float _LDR = 70f;//存贷比

    /// <summary>
    /// Starts empty. The opening gaps live in _defultallmouthliquiditygaplate instead, and
    /// fluiditycycle_Post serializes only that object, not this dictionary.
    /// </summary>
    public Dictionary<allmouth, float> _liquiditygap = new Dictionary<allmouth, float>();//各期限流动性缺口
    public Defultallmouthliquiditygap _defultallmouthliquiditygaplate = new Defultallmouthliquiditygap();//上期流动性缺口

    public List<A_depositdata> alldepositdataArr = new List<A_depositdata>();//存款记录
    public List<A_loandata> allloandataArr = new List<A_loandata>();//贷款记录

    //FTP曲线选择
    public string shortftpvalue = "";
    public string middleftpvalue = "";
    public string longftpvalue = "";
}
