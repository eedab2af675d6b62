/*
 * Holds one QQUnity component on its own GameObject, made on first CreateInstance call, whose
 * SendAuthResp only logs the code passed in.
 */
using UnityEngine;

public class QQUnity : MonoBehaviour {
    public static QQUnity Instance { get; private set; }

    public static void CreateInstance() {
        // Later calls keep the existing component instead of making another GameObject.
        if (Instance == null) {
            Instance = new GameObject("QQUnity").AddComponent<QQUnity>();
        }
    }

    public void SendAuthResp(string code) {
        Debug.Log("[QQUnity] SendAuthResp Code: " + code);
    }
}
