/*
 * Configures the shared message box prefab by finding its children by name on every property
 * access. style shows or hides Background, LoadingIcon and Text; text and size pass through to the
 * Text component; horizontal places the loading icon relative to the text. The child names must
 * match the prefab exactly, because each access calls transform.Find.
 */
using UnityEngine;
using UnityEngine.UI;
using Selmerio.mvvm;

namespace Selmerio.ui
{
    /// <summary>
    /// 公用消息提示框，由SelmerioUI从预置"Vertical/SelmerioMessgeBox"加载
    /// 预置根物体带RectTransform、CanvasGroup和本组件，子物体：
    /// Background（Image）、LoadingIcon（Image + UILoading）、Text（Text）
    /// </summary>
    public class SelmerioMessgeBox : ViewComponent<ViewModel>
    {
        private SelmerioMessgeBoxMode _style;
        private bool _horizontal;

        // 样式：只显示样式名里列出的子物体
        public SelmerioMessgeBoxMode style
        {
            get { return _style; }
            set
            {
                _style = value;
                // Matching is by substring of the enum name. For example,
                // Background_LoadingIcon_Text turns on all three children.
                string parts = value.ToString();
                transform.Find("Background").gameObject.SetActive(parts.Contains("Background"));
                transform.Find("LoadingIcon").gameObject.SetActive(parts.Contains("LoadingIcon"));
                transform.Find("Text").gameObject.SetActive(parts.Contains("Text"));
            }
        }

        // 提示文字
        public string text
        {
            get { return Label.text; }
            set { Label.text = value; }
        }

        // 文字大小
        public int size
        {
            get { return Label.fontSize; }
            set { Label.fontSize = value; }
        }

        // 横排时加载图标在文字左边，竖排时在文字上边，间距为两个字
        public bool horizontal
        {
            get { return _horizontal; }
            set
            {
                _horizontal = value;
                // The offset is twice the font size: at size 24, horizontal puts the icon at x =
                // -48 and vertical at y = 48. Set size first, because the position is computed
                // only when horizontal is assigned.
                transform.Find("LoadingIcon").GetComponent<RectTransform>().anchoredPosition3D =
                    value ? new Vector3(-2 * size, 0, 0) : new Vector3(0, 2 * size, 0);
            }
        }

        private Text Label
        {
            get { return transform.Find("Text").GetComponent<Text>(); }
        }
    }
}
