/*
 * Holds the shader that cs_fishControl assigns to its hit-flash material.
 */
using UnityEngine;

public class cs_fishSaveShader : MonoBehaviour
{
    public Shader SpineCutOut;
}
