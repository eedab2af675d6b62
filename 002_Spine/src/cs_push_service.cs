/*
 * Keeps a scene-persistent holder for the device push token and device id, and binds them to the
 * server account through cs_net_sender. Awake keeps the object alive across scene loads. Start
 * fills the device id only on iOS and Android. RegisterPushService sends the token with a language
 * tag and the PushReceive preference, and sends "na" if DeviceToken was not set first.
 */
using System;
using UnityEngine;

public class cs_push_service : MonoBehaviour
{
	private string _deviceToken = string.Empty;

	private string _deviceUniqueId = string.Empty;

	public string DeviceToken
	{
		get
		{
			return _deviceToken;
		}
		set
		{
			_deviceToken = value;
		}
	}

	public string DeviceUniqueId
	{
		get
		{
			return _deviceUniqueId;
		}
		set
		{
			_deviceUniqueId = value;
		}
	}

	private void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	private void Start()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			_deviceUniqueId = SystemInfo.deviceUniqueIdentifier;
		}
	}

	public void RegisterPushService()
	{
		string empty = string.Empty;
		string text = Application.systemLanguage.ToString();
		// Matches Unity's Chinese language values by their enum name prefix.
		empty = ((!text.StartsWith("Chinese", StringComparison.OrdinalIgnoreCase)) ? "mlv_not_chinese" : "mlv_chinese");
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			if (_deviceToken != string.Empty)
			{
				// PushReceive defaults to 1 when never stored.
				short num = (short)PlayerPrefs.GetInt("PushReceive", 1);
				cs_net_sender.getInstance.sendDTAndUDIDToServerBind(_deviceToken, _deviceUniqueId, empty, num);
				if (GameConfig.DEBUG)
				{
					Debug.LogError("----------send DT And UDID to server bind----------");
				}
			}
			else
			{
				short num2 = (short)PlayerPrefs.GetInt("PushReceive", 1);
				// Reads the device id directly here instead of using the stored field.
				cs_net_sender.getInstance.sendDTAndUDIDToServerBind("na", SystemInfo.deviceUniqueIdentifier, empty, num2);
				if (GameConfig.DEBUG)
				{
					Debug.LogError("----------send DT And UDID to server bind----------");
				}
			}
		}
	}
}
