/*
 * Builds the experience scene's scenario UIs three, four and five under the canvas that Build
 * passes, together with scenario four's stage objects. Fixed arrays supply the rows: Terms and
 * TermRates for scenario three, and Deposits, Loans and LoanTerms for scenario four's forms.
 * Scenario five's summary rows reuse those same counts and Row indices. Each row's dropdowns and
 * buttons get listeners that hand the scenario script that row's own dropdown, caption Text,
 * counter Text or InputField. FourStage needs ScenarioFour's result first, since it wires the
 * FollowKehuUI that ScenarioFour creates.
 */
using UnityEngine;
using UnityEngine.UI;
using XCharts;

// Scene 3's form-heavy scenario UIs: three (yield curve rows), four (deposit and loan forms, the bank hall on stage),
// five (risk check and summary pages), with the rows a Unity scene would hold and the Inspector's listeners.
public static partial class ExperienceSceneBuilder
{
    // Scenario three's terms (AlldefultbasevalueThird) and the first rate type's values (Alldefultbasevalue's curve).
    static readonly string[] Terms = { "0/N", "7天", "1月", "2月", "3月", "6月", "9月", "1年", "2年", "3年", "4年", "5年", "10年", "20年" };
    /// <summary>
    /// Parallel to Terms: both hold fourteen entries, and scenario three's row i shows Terms[i]
    /// with TermRates[i] as its valuetex.
    /// </summary>
    static readonly string[] TermRates = { "0.017375", "0.020306", "0.025370", "0.028110", "0.029147", "0.03", "0.031629", "0.031794", "0.035803", "0.037146", "0.039686", "0.039894", "0.043737", "0.045198" };

    // The deposit rows' amounts, and the twenty loan applications' amounts and terms (row i is judged against cap i).
    static readonly int[] Deposits = { 300000, 200000, 150000, 250000, 100000, 180000, 120000, 220000, 80000, 150000 };
    /// <summary>
    /// Loans and LoanTerms both hold twenty entries read by the same index i; Deposits holds ten,
    /// one per deposit row.
    /// </summary>
    static readonly int[] Loans = { 10000, 50000, 8000, 30000, 20000, 100000, 60000, 15000, 25000, 40000, 5000, 3000, 6000, 2000, 4000, 200000, 150000, 300000, 120000, 80000 };
    static readonly string[] LoanTerms = { "6个月", "12个月", "3个月", "12个月", "24个月", "36个月", "24个月", "12个月", "6个月", "48个月",
        "1个月", "3个月", "6个月", "1个月", "3个月", "240个月", "180个月", "120个月", "120个月", "60个月" };

    // Scenario three: rate type per term (Panel1), ± adjustment (Panel2), the curve (Panel3).
    static JInRongScenarioThirdUI ScenarioThird(GameObject canvas)
    {
        var three = Add<JInRongScenarioThirdUI>(canvas, "ScenarioThirdUI");
        GameObject o = three.gameObject;
        // Panels 1 and 2 get the same confirm, go-on and redo buttons at matching paths.
        for (int p = 1; p <= 2; p++)
        {
            Btn(o, "Panel" + p + "/trueBtn");
            Btn(o, "Panel" + p + "/JudgePassPanel/Gotomake/MakeBtn");
            Btn(o, "Panel" + p + "/JudgePassPanel/Restartmake/reMakeBtn");
        }
        GameObject types = N(o, "Panel1/deadlinePanel/Viewport/Content/valueDropdownPanel");
        GameObject values = N(o, "Panel2/deadlinePanel/Viewport/Content/valuePanel");
        // Each term yields a Row i under Panel1 and another under Panel2, so the two panels' rows
        // line up by index: Row7 shows Terms[7] in both.
        for (int i = 0; i < Terms.Length; i++)
        {
            GameObject row = N(types, "Row" + i);
            Txt(row, "Text", Terms[i]);
            Txt(row, "valuetex", TermRates[i]);
            Dropdown d = Drop(row, "Dropdown", "普通债收益率", "同业存单收益率", "SHIBOR");
            // d is declared inside the loop body, so each listener captures its own row's
            // dropdown; the new value v is ignored and the dropdown itself is passed.
            d.onValueChanged.AddListener(v => three.Set_typeDropdown(d));

            row = N(values, "Row" + i);
            Txt(row, "Text", Terms[i]);
            Txt(row, "defultvalue");
            Txt(row, "value");
            // The adjustment display starts at "0"; both of the row's buttons pass this same Text,
            // where the script keeps that row's count.
            Text change = Txt(row, "Panel/value", "0");
            Btn(row, "Panel/addBtn").onClick.AddListener(() => three.changevalueadd_onclick(change));
            Btn(row, "Panel/minusBtn").onClick.AddListener(() => three.changevalueminus_onclick(change));
        }
        Add<LineChart>(o, "Panel3/linechart_smooth0");
        Btn(o, "Panel3/sendBtn");
        Btn(o, "CurveSendSusseedPanel/RawImage/NextBtn");
        // Scenario three has only Animators1, under an active stage root of its own; W leaves
        // Animators1 itself inactive.
        three.Animators1 = Anim(W(null, "ScenarioThirdAnimators", 0, true), "Animators1");
        return three;
    }

    // Scenario four's UI: the briefing, the deposit form (Panel2), the loan form (Panel3), the dialogue, the business button.
    static JinRongScenarioFourUI ScenarioFour(GameObject canvas)
    {
        var four = Add<JinRongScenarioFourUI>(canvas, "ScenarioFourUI");
        GameObject o = four.gameObject;
        N(o, "Panel0Text");
        Btn(o, "Panel1/depositBtn");
        Dialogue(o, "Text", "tellText");

        // Deposit rows sit directly under datawritePanel, while loan rows sit under Panel3's
        // Viewport/Content.
        GameObject deposits = N(o, "Panel2/datawritePanel");
        for (int i = 0; i < Deposits.Length; i++)
        {
            GameObject row = N(deposits, "Row" + i);
            Txt(row, "moneyText", Deposits[i].ToString());
            Txt(row, "interestText");
            Dropdown type = Drop(row, "typeDropdown", "整存", "活期");
            Dropdown date = Drop(row, "dateDropdown", "1个月", "6个月", "12个月", "24个月", "36个月", "48个月", "60个月");
            // Both listeners hand over the dropdown's caption Text, the Label made by Drop, rather
            // than the option index.
            type.onValueChanged.AddListener(v => four.typevalue(type.captionText));
            date.onValueChanged.AddListener(v => four.Finddeadlinevalue(date.captionText));
        }
        Btn(o, "Panel2/deposittrueBtn");

        GameObject loans = N(o, "Panel3/Viewport/Content/datawritePanel");
        for (int i = 0; i < Loans.Length; i++)
        {
            GameObject row = N(loans, "Row" + i);
            Txt(row, "moneyText", Loans[i].ToString());
            Txt(row, "changemoneyText");
            Txt(row, "dateText", LoanTerms[i]);
            Dropdown change = Drop(row, "moneychangeDropdown", "不调整", "20%", "50%");
            change.onValueChanged.AddListener(v => four.LoanmoneyChange(change.captionText));
            // The field shows its text through a child Text named Text, wired as its
            // textComponent.
            InputField rate = Add<InputField>(row, "interestTextInputField");
            rate.textComponent = Txt(rate.gameObject, "Text");
            Txt(row, "examineText");
            // Approve and reject both receive the row's rate field; rate is local to the loop
            // body, so each row's buttons get their own field.
            Btn(row, "trueBtn").onClick.AddListener(() => four.loan_truebtnOn_click(rate));
            Btn(row, "falseBtn").onClick.AddListener(() => four.loan_falsebtnOn_click(rate));
            // The row's line image starts switched off.
            Off(N(row, "line", typeof(RawImage)));
        }
        Btn(o, "Panel3/Viewport/Content/approvalBtn");
        Btn(o, "Panel3/readjustment/RawImage/rebtn");
        Btn(o, "Panel3/readjustment/RawImage/zhuanjia/Button");
        // Btn returns the Button, so .gameObject is the passbtn object, which gets a child Text
        // reading 确定.
        Txt(Btn(o, "Panel3/pass/RawImage/passbtn").gameObject, "Text", "确定");

        // The business button with its blinking images, the drag hint, the marker over the client.
        four.btnImage = N(o, "btnImage");
        four.businessbtn = Btn(o, "btnImage/businessbtn");
        four.businessImage = Add<RawImage>(o, "btnImage/businessImage");
        four.sharpImage = Add<RawImage>(o, "btnImage/sharpImage");
        four.moveMoneyImage = Add<RawImage>(o, "moveMoneyImage");
        four.FollowKehuUI = N(o, "FollowKehuUI", typeof(RawImage), typeof(JinRongUIFollowManager)).GetComponent<JinRongUIFollowManager>();
        // The four portraits are 1×1 textures that carry only a name.
        four.HangzhangTou = new Texture2D(1, 1) { name = "HangzhangTou" };
        four.DatangjingliTou = new Texture2D(1, 1) { name = "DatangjingliTou" };
        four.KeHuTou = new Texture2D(1, 1) { name = "KeHuTou" };
        four.GuiyuanTou = new Texture2D(1, 1) { name = "GuiyuanTou" };
        return four;
    }

    // Scenario four's stage: the president, the hall, the counter scene, the money (dragged from its default point onto the
    // counting machine, whose trigger starts DepositOpen3) and their cameras.
    static void FourStage(JinRongScenarioFourUI four, Camera hall)
    {
        // The stage root is active; its children stay inactive unless created active, and all sit
        // at x = 0 except the money point, the money and the machine.
        GameObject s = W(null, "ScenarioFour1Animators", 0, true);
        four.HZAnimators1 = W(s, "HZAnimators1");
        four.HZAnimators2 = W(s, "HZAnimators2");
        four.DatangkehuAnimators0 = W(s, "DatangkehuAnimators0");
        four.DatangjinliAnimator1 = W(s, "DatangjinliAnimator1");
        four.MovekehuAnimators2 = W(s, "MovekehuAnimators2");
        four.Cunqian_kehuAnimator0 = W(s, "Cunqian_kehuAnimator0", 0, false, typeof(Animator));
        // Each animated character is stored twice: as its GameObject and as the Animator component
        // on it.
        four.Cunqian_kehuAnimator = four.Cunqian_kehuAnimator0.GetComponent<Animator>();
        four.Cunqian_guiyuanAnimator1 = W(s, "Cunqian_guiyuanAnimator1", 0, false, typeof(Animator));
        four.Cunqian_guiyuanAnimator = four.Cunqian_guiyuanAnimator1.GetComponent<Animator>();
        four.Cunqian_chenjinliAnimator2 = W(s, "Cunqian_chenjinliAnimator2", 0, false, typeof(Animator));
        four.Cunqian_chenjinliAnimator = four.Cunqian_chenjinliAnimator2.GetComponent<Animator>();
        four.Cunqian_qiandanobj = W(s, "Cunqian_qiandanobj");
        four.Daikuan_kehuAnimator0 = W(s, "Daikuan_kehuAnimator0");
        // The money's default point and the money share x = -2, and the counting machine sits at x
        // = 2; the point is active, the money starts off.
        four.qianObjpointdefult = W(s, "qianObjpointdefult", -2, true).transform;
        GameObject money = W(s, "Money", -2, false, typeof(BoxCollider));
        money.tag = "Money";
        four.moveMoneyobj = money;
        GameObject machine = W(s, "Diancaoji", 2, true, typeof(BoxCollider), typeof(Animator), typeof(JinRongMoneyTrigger));
        // The machine's BoxCollider is a trigger; the money carries its own BoxCollider and the
        // Money tag.
        machine.GetComponent<BoxCollider>().isTrigger = true;
        four.Cunqian_diancaojiAnimator = machine.GetComponent<Animator>();
        // Both cameras start inactive; the tell camera is kept as its GameObject, the move-money
        // one as a Camera.
        four.Cunqian_tellCamera0 = Cam(s, "Cunqian_tellCamera0", false).gameObject;
        four.Cunqian_movemoneyCamera1 = Cam(s, "Cunqian_movemoneyCamera1", false);
        four.Cunqian_moneyandqianziCameraAnimator2 = W(s, "Cunqian_moneyandqianziCameraAnimator2");
        // The follow marker is given the hall client object and the hall camera that Build passes
        // in, ScenarioFour2DefultCamera.
        four.FollowKehuUI.clientObj = four.DatangkehuAnimators0;
        four.FollowKehuUI.refcamera = hall;
    }

    // Scenario five: the risk check (Panel00) and the summary pages (PanelGroup/Panel0-5).
    static JinRongScenarioFiveUI ScenarioFive(GameObject canvas)
    {
        var five = Add<JinRongScenarioFiveUI>(canvas, "ScenarioFiveUI");
        GameObject o = five.gameObject;
        for (int i = 1; i <= 4; i++) N(o, "Panel00/supervisePanel/RawImage" + i + "/pointer");
        Add<LineChart>(o, "Panel00/supervisePanel/linechart_smoothquekou");
        Add<LineChart>(o, "Panel00/supervisePanel/linechart_stackedcundaibi");
        Btn(o, "Panel00/supervisePanel/ProjectBtn");

        GameObject g = N(o, "PanelGroup");
        foreach (string t in new[] { "studentname", "zhuanye", "studentID", "dayname" }) Txt(g, "Panel0/Titltexeall/" + t + "/Text");
        Btn(g, "Panel0/nextBtn");
        Txt(g, "Panel1/childPanel1/Titlevalue");
        for (int i = 1; i <= 4; i++)
        {
            N(g, "Panel1/childPanel2/TexturePanel/IndexTuPanel/Image" + i + "/pointer");
            Txt(g, "Panel1/childPanel2/TexturePanel/text" + i);
        }
        Add<LineChart>(g, "Panel2/childPanel2/TexturePanel/linechart_smoothquekou");
        Add<LineChart>(g, "Panel2/childPanel2/TexturePanel/linechart_stackedcundaibi");
        Txt(g, "Panel2/childPanel2/TexturePanel/text5");
        Txt(g, "Panel2/childPanel2/TexturePanel/text6");
        foreach (string t in new[] { "short", "middle", "long" }) Txt(g, "Panel2/childPanel3/" + t + "textTexture/" + t + "text");
        // These rows use the Deposits and Loans counts, so summary Row i matches scenario four's
        // form Row i.
        for (int i = 0; i < Deposits.Length; i++)
            foreach (string t in new[] { "typetext", "datetext", "interestText" }) Txt(g, "Panel3/childPanel4/datawritePanel/Row" + i + "/" + t);
        for (int i = 0; i < Loans.Length; i++)
            foreach (string t in new[] { "changemoneyText", "moneychangetext", "interestText", "examineText" }) Txt(g, "Panel4/childPanel5/datawritePanel/Row" + i + "/" + t);
        // Left buttons go on Panels 1-5 and right buttons on Panels 1-4: Panel0 moves on through
        // its nextBtn, and Panel5, the last, has no right button.
        for (int p = 1; p <= 5; p++) Btn(g, "Panel" + p + "/leftBtn");
        for (int p = 1; p <= 4; p++) Btn(g, "Panel" + p + "/rightBtn");
        Btn(g, "Panel5/Button");
        // Title1InputFields to Title3InputFields each carry a WebGLNativeInputField.
        for (int i = 1; i <= 3; i++) N(g, "Panel5/childPanel6/Title" + i + "InputFields", typeof(WebGLNativeInputField));
        Btn(g, "Panel5/OutSystem/RawImage/CloseBtn");
        return five;
    }
}
