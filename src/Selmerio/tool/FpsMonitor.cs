/*
 * Shows a frames-per-second readout as a bold white label near the top-right of the screen,
 * averaged over windows of about one second.
 */
using UnityEngine;

namespace Selmerio.tool {
    public class FpsMonitor : MonoBehaviour {

        int fontSize;//字体大小，单位为PX
        GUIStyle guistyle;//GUIStyle样式
        Rect rect;//位置，单位为PX
         
        int tick = 0;
        float elapsed  = 0f ;
        float  fps  = 60f ;
         
        void Start () {
            fontSize = 42 ;//设置字体大小
            //设置GUIStyle参数
            guistyle=new GUIStyle ();
            guistyle.fontSize =fontSize;
            guistyle.fontStyle =FontStyle.Bold;
            guistyle.wordWrap =true;
            guistyle.normal.textColor =Color.white;
             
            //时间大小位置
            rect=new Rect (Screen.width-fontSize*5-20, 210, fontSize*5,fontSize+12);
        }

        void Update () {
            tick++ ;//累计帧数
            elapsed += Time.deltaTime ; 

            if (elapsed >=1f){//累计时间如果大于1s 执行如下
                // fps is the number of frames counted divided by the real elapsed time, so 61
                // frames over 1.01 s gives about 60.4; until the first window completes, the label
                // shows the starting value of 60.
                fps = tick / elapsed;//计算帧数
                tick= 0;//帧数清零，等待下一次计算
                elapsed = 0f;//已消耗时间清零，等待下一次计算
            }
        }
         
        void OnGUI(){
            GUI.Label (rect,"fps : " + fps.ToString ("F1"),guistyle);
        }
    }
}
