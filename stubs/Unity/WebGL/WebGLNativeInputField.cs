// Stand-in for the WebGLNativeInputField plug-in (no browser here): in a WebGL build it opens the browser's own
// prompt for typing; here it is just the InputField it extends, so setting text (as typing does) fires onValueChanged.
public class WebGLNativeInputField : UnityEngine.UI.InputField
{
}
