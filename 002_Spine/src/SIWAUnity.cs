/*
 * Keeps one persistent SIWAUnity object that passes authorization results to callbacks the caller
 * assigns, and SIWASendReq pushes a fixed JSON result through the success path.
 */
using System;
using UnityEngine;

public class SIWAUnity: MonoBehaviour
{
	public static SIWAUnity Instance { get; private set; }
	public System.Action<string> LoginSuccessCallback;
	public System.Action<string> LoginErrorCallback;

	public static void CreateInstance()
	{
		if (Instance == null)
		{
			Instance = new GameObject ("SIWAUnity").AddComponent<SIWAUnity> ();
			// Keeps the object alive across scene loads so that the assigned callbacks stay
			// attached.
			DontDestroyOnLoad (Instance);
		}
	}

	public void AuthorizationComplete(string raw)
    {
        if (LoginSuccessCallback != null) {
            LoginSuccessCallback (raw);	
        }
    }

    public void AuthorizationError(string error)
    {
        if (LoginErrorCallback != null) {
	        LoginErrorCallback (error);
        }
    }
	
	public static void SIWASendReq()
	{
        // CreateInstance must run first, otherwise Instance is null and this call throws.
        Instance.AuthorizationComplete(@"{""email"":""sample.user@relay.example"",""userIdentifier"":""USER_IDENTIFIER_PLACEHOLDER"",""identityToken"":""IDENTITY_TOKEN_PLACEHOLDER"",""fullName"":""Sample User""}");
	}
}
