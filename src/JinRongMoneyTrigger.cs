/*
 * When a collider tagged Money enters this trigger, it starts DepositOpen3 on the scenario-four UI
 * reached through the JinRongExperienceManager singleton.
 */
using UnityEngine;

/// <summary>
/// 点钞机上的触发器：拖动的钱（tag "Money"）碰到点钞机时开始储蓄第三步
/// </summary>
public class JinRongMoneyTrigger : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Money")
        {
            JinRongScenarioFourUI fourUI = SingletonByMonoBehaviour<JinRongExperienceManager>.instance._jinRongExperienceUIManager._jinRongScenarioFourUI;
            fourUI.StartCoroutine(fourUI.DepositOpen3());
        }
    }
}
