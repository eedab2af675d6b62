// Stand-in for the WebGLNativeInputField plugin (a native text box over the WebGL canvas): a component the game binds;
// it uses no member of it.
using UnityEngine;

public class WebGLNativeInputField : MonoBehaviour { }
