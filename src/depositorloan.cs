/// <summary>
/// 情景四当前办理的业务：存款或贷款
/// </summary>
public enum depositorloan
{
    none, deposit, loan
}
