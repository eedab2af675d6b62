/*
 * Static helpers for a Unity game client: localized number, money and time formatting, hashing and
 * request signing, UI and rendering helpers, file and PlayerPrefs storage, and routing a chosen
 * game or bet into cs_main.getInstance.tryJoinGameArea. Many methods read Localization.language on
 * every call and pick Chinese or English text from it. First-use flags follow one rule: a
 * PlayerPrefs key stored as 0 means done, and a missing key reads as -1. Login tokens, quick-play
 * keys and credentials are binary-serialized under the "folder_login" directory. clearBundle and
 * DeleteLoginFolder treat that directory differently: the first keeps it, the second removes it.
 * The only static state is IsGamePasueCallback and the phone-to-name cache used by HorseFy.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using UnityEngine;
using System.Reflection;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;
using LitJson;
using System.Collections.Generic;

public static class GMethod
{
    // valueA of the activity collect actions (check, update).
    public class MessageHandleType
    {
        public const int CHECK = 0;
        public const int UPDATE = 1;
    }

	/// <summary>
	/// Shared static flag. Inside this class it is only written: gotoFanPageForApp clears it just
	/// before opening the app link.
	/// </summary>
	public static bool IsGamePasueCallback = false;

	public static string getLanguageFileName()
	{
		// Uses the current Localization.language string directly as the key into
		// DefMultiLang.FILE_NAME.
		string fileName = DefMultiLang.FILE_NAME[Localization.language];
		return fileName;
	}
	
	public static string getLanguageFileNameWithSpecialCase()
	{
		// Both Chinese variants share the "Chinese" file. Every other language falls back to the
		// English file.
		if(Localization.language == "Chinese" || Localization.language == "Simplified")
			return DefMultiLang.FILE_NAME["Chinese"];
		
		return DefMultiLang.FILE_NAME["English"];
	}
	
	// 不要change 到English和Simplified
	public static string getLanguageFileNameWithSpecialCase2()
	{
		// Unlike the method above, Chinese and Simplified keep their own files. Any other language
		// maps to English.
		if(Localization.language == "Chinese")
			return DefMultiLang.FILE_NAME["Chinese"];
		if(Localization.language == "Simplified")
			return DefMultiLang.FILE_NAME["Simplified"];
		
		return DefMultiLang.FILE_NAME["English"];
	}
	
	public static bool IsLangChinese()
	{
		if(Localization.language == "Chinese" || Localization.language == "Simplified")
		{
			return true;
		}
		return false;
	}
	
	public static int GetLanguageIndex()
	{
		int langIdx = 0;
		
		// A negative value, including the -1 default for a missing key, means the player never
		// chose a language, so the index comes from the device language.
		if( PlayerPrefs.GetInt( "PlayerSetLanguage" , -1 ) < 0 )
		{
			string systemLanguage = Application.systemLanguage.ToString();
			// The ChineseTraditional and ChineseSimplified prefixes are tested before the bare
			// "Chinese" prefix, because that prefix would also match both of them. Traditional and
			// plain Chinese give 1, simplified gives 5, anything else gives 0.
			if (systemLanguage.StartsWith("ChineseTraditional", StringComparison.CurrentCultureIgnoreCase)) 
			{
				langIdx = 1;
			}
			else if (systemLanguage.StartsWith("ChineseSimplified", StringComparison.CurrentCultureIgnoreCase)) 
			{
				langIdx = 5;
			}
			else if (systemLanguage.StartsWith("Chinese", StringComparison.CurrentCultureIgnoreCase)) 
			{
				langIdx = 1;
			}
			else
			{
				langIdx = 0;
			}
		}
		else
		{
			//get language name
			var language = PlayerPrefs.GetString("Language", "English");
			//find language index for each list
			for (int i = 0; i < Localization.knownLanguages.Length; i++)
			{
				// Finds the position of the saved name in Localization.knownLanguages. A name that
				// is not in the list leaves the index at 0.
				if (language.Equals(Localization.knownLanguages[i]))
				{
					langIdx = i; 
					break;
				}
			}
		}
		return langIdx;
	}
	
	public static string checkPoint( double num , int point )
	{
		// Builds a format with point+3 optional decimals, then cuts the text down to point
		// decimals, so the value is truncated, not rounded. Example: num 6.987 with point 1 uses
		// "#.####", gives "6.987", and is cut to "6.9".
		string strFormat = "#.";
		for( int i = 0 ; i < point ; i++ )
		{
			strFormat += "#";
		}
		strFormat += "###";
		string new_num = num.ToString(strFormat);
		int index = new_num.IndexOf(".");
		if( index > 0 )
		{
			int totle_len = new_num.Length;
			// With point 0 the cut falls at the dot itself, so 6.987 becomes "6". With point > 0
			// the dot is kept plus point digits. Shorter text such as "6.5" with point 2 is left
			// whole by the clamp below.
			int base_index = point == 0 ? 0 : 1;
			int end_index = index + point + base_index;
			if( end_index > totle_len )
			{
				end_index = totle_len;
			}
			new_num = new_num.Substring( 0 , end_index );
		}
		// An all-'#' pattern formats zero as an empty string, so plain ToString() restores "0".
		if( num == 0 )
		{
			new_num = num.ToString();
		}
		return new_num;
	}
	
	public static string conversionCash( double num , int point = 0 )
	{
		string newNum = string.Empty + num;
		// Thresholds are tested from largest to smallest so each value gets one suffix. Example:
		// 6,987,000 with point 1 becomes 6.987 and then "6.9M". 999 keeps no suffix.
		if( num >= 1000000000 )
		{
			//6.9B
			num = num / 1000000000;
			newNum = checkPoint( num , point ) + "B";
		}
		else if( num >= 1000000 )
		{
			//6.9M
			num = num / 1000000;
			newNum = checkPoint( num , point ) + "M";
		}
		else if( num >= 1000 )
		{
			//12.3K
			num = num / 1000;
			newNum = checkPoint( num , point ) + "K";
		}
		else
		{
			newNum = checkPoint( num , point );
		}
		return newNum;
		
	}
	
	public static string conversionCashPoint( double num , int offset = 3 , string needDot = ","  )
	{
		string newNum = string.Empty + num;
		// The number is turned into its default string first, so only the integer digits are
		// expected for grouping.
		return conversionCashPoint( newNum , offset , needDot );
	}
	
	public static string conversionCashPoint( string str , int offset = 3 , string insert = "," )
	{
		// Separators go every offset characters counted from the right. Example: "1234567" has
		// length 7, so (7-1)/3 gives 2 separators: "1234,567" and then "1,234,567".
		int chk_len = str.Length;
		//第幾個逗號
		int comma_times = ( ( chk_len - 1 ) / offset );
		for( int i = 1 ; i <= comma_times ; i++ )
		{
			// Inserting from right to left works because each insertion lands left of the earlier
			// ones, so positions computed from the original length stay valid.
			str = str.Insert( chk_len - ( offset * i ) , insert );
		}
		return str;
	}
	
	public static string getTimeFromSec( int sec )
	{
		// Splits into hours, minutes and seconds, each padded to two digits. Example: 3725 gives 1
		// h, 2 min, 5 s, which is "01:02:05". Hours are not wrapped at 24, so 90000 gives
		// "25:00:00".
		int h = sec / 3600;
		sec -= h * 3600;
		int m = sec / 60;
		sec -= m * 60;
		return string.Format("{0}:{1}:{2}",(h>=10? h.ToString():"0"+h.ToString()),(m>=10? m.ToString():"0"+m.ToString()),(sec>=10? sec.ToString():"0"+sec.ToString()));
	}
	
	public static string getTimeFromSec( long sec )
	{
		// Same logic as the int overload, for spans too large for int.
		long h = sec / 3600;
		sec -= h * 3600;
		long m = sec / 60;
		sec -= m * 60;
		return string.Format("{0}:{1}:{2}",(h>=10? h.ToString():"0"+h.ToString()),(m>=10? m.ToString():"0"+m.ToString()),(sec>=10? sec.ToString():"0"+sec.ToString()));
	}
	
	public static string getTimeFromSecForLottery( int sec )
	{
		// Lottery timers show the day form with four leading spaces.
		return getTimeFromSecWithDay( sec , 4 );
	}
	
	public static string getTimeFromSecWithDay( int sec , int prefixSpaceNum = 0 )
	{
		int d = sec / 86400;
		// From one full day up, only the whole day count is shown, for example 90000 gives "
		// 1D" with four spaces. Shorter spans use the hh:mm:ss form.
		if( d >= 1 )
		{
			string strSpace = string.Empty;
			for( int i = 0 ; i < prefixSpaceNum ; i++ )
			{
				strSpace += " ";
			}
			
			string lang_str = "D";
			// The day suffix is localized only for the two Chinese variants.
			if (Localization.language == "Chinese" || Localization.language == "Simplified")
				lang_str = "天";
			
			return strSpace+ d.ToString() + lang_str;
		}
		
		return getTimeFromSec( sec );
	}
	
	public static string getWordTimeFromSec( int sec , int length = 4 )
	{
		// Builds up to length units, from largest to smallest, joined by ':'. Example: 90061 gives
		// "1D:1H:1M:1S". With length 2 it gives "1D:1H". 45 gives "45S".
		int d = sec / 86400;
		sec -= d * 86400;
		int h = sec / 3600;
		sec -= h * 3600;
		int m = sec / 60;
		sec -= m * 60;
		
		string text = string.Empty;
		int count_length = 0;
		if( d > 0 )
		{
			text += d + "D";
			count_length++;
		}
		if( count_length >= length )
		{
			return text;
		}
		
		if( text != string.Empty ) text += ":";
		// Once a larger unit has been written, the smaller ones are always written, even when
		// zero, so 86400 gives "1D:0H:0M:0S".
		if( h > 0 || text != string.Empty )
		{
			text += h + "H";
			count_length++;
		}
		if( count_length >= length )
		{
			return text;
		}
		
		if( text != string.Empty ) text += ":";
		if( m > 0 || text != string.Empty )
		{
			text += m + "M";
			count_length++;
		}
		if( count_length >= length )
		{
			return text;
		}
		
		if( text != string.Empty ) text += ":";
		text += sec + "S";
		return text;
	}
	
	
	/// <summary>
	/// Word form with localized unit names, separated by spaces. The default length 1 shows only
	/// the largest unit present: 90061 gives "1 day", and with length 2 it gives "1 day 1 hr.".
	/// </summary>
	public static string getWordTimeFromSec( long sec , int length = 1)
	{
		long d = sec / 86400;
		sec -= d * 86400;
		long h = sec / 3600;
		sec -= h * 3600;
		long m = sec / 60;
		sec -= m * 60;
		
		string text = string.Empty;
		string strTemp = string.Empty;
		
		int count_length = 0;
		
		bool bCheckChsSys = false;
		if (Localization.language == "Chinese" || Localization.language == "Simplified")
			bCheckChsSys=true;
		
		if( d > 0 )
		{
			if(bCheckChsSys)
				strTemp = " 天";
			else
				strTemp = " day";
			
			text += d + strTemp;
			count_length++;
		}
		if( count_length >= length )
		{
			return text;
		}
		
		if( text != string.Empty ) text += " ";
		// As in the int overload, a unit that follows a shown unit is always written, even when
		// zero.
		if( h > 0 || text != string.Empty )
		{
			if(bCheckChsSys)
				strTemp = " 小時";
			else
				strTemp = " hr.";
			text += h + strTemp;
			count_length++;
		}
		if( count_length >= length )
		{
			return text;
		}
		
		if( text != string.Empty ) text += " ";
		if( m > 0 || text != string.Empty )
		{
			if(bCheckChsSys)
				strTemp = " 分鐘";
			else
				strTemp = " min.";
			
			text += m + strTemp;
			count_length++;
		}
		if( count_length >= length )
		{
			return text;
		}
		
		if( text != string.Empty ) text += " ";
		
		if(bCheckChsSys)
			strTemp = " 秒";
		else
			strTemp = " sec.";
		text += sec + strTemp;
		return text;
	}
	
	//為傳進來的UTC時間(2017/12/25/17/32)轉換為當地電腦時間
	public static string svrUtcTimeToLocalTime(string svrUtcTime)
	{
		// Expects "year/month/day/HHMM". An empty input returns an empty string before any
		// parsing.
		if (svrUtcTime.Equals(string.Empty)) 
			return string.Empty;
		
		string[] splitTime = svrUtcTime.Split('/');

		int year = System.Convert.ToInt32(splitTime[0]);
        int month = System.Convert.ToInt32(splitTime[1]);
        int date = System.Convert.ToInt32(splitTime[2]);
        // The fourth part holds hour and minute packed together, for example 1732 gives hour 17
        // and minute 32.
        int hour = System.Convert.ToInt32(splitTime[3]) / 100;
        int minute = System.Convert.ToInt32(splitTime[3]) % 100;

        if (year < 0 || month < 0 || date < 0)
        {
			return string.Empty;
        }
		
		System.DateTime vTime = new System.DateTime();

        // Starts from 0001-01-01 UTC and adds offsets, so values past a unit's range roll over.
        // For example, day 32 of January lands on February 1.
        vTime = new System.DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
		vTime = vTime.AddYears(year - 1);
		vTime = vTime.AddMonths(month - 1);
		vTime = vTime.AddDays(date - 1);
		vTime = vTime.AddHours(hour);
		vTime = vTime.AddMinutes(minute);

		//轉本地時間
		string localTimeString = string.Format( "{0:yyyy\\/MM\\/dd H:mm}", vTime.ToLocalTime() );
		
		// ToLocalTime uses the device time zone, and the result is formatted as "yyyy/MM/dd H:mm".
		return localTimeString;
	}

	
	//日期轉換為秒數
	/// <summary>
	/// 1970/1/1 起始日期
	/// </summary>
	public static double getNowUTCTime()
	{
		// Whole seconds since 1970-01-01, computed from ticks, so fractions of a second are
		// dropped before the subtraction.
		long lTime = System.DateTimeOffset.UtcNow.Ticks  / TimeSpan.TicksPerSecond;
		
		long lStart1970 = new DateTime( 1970 , 1 , 1 ).Ticks  / TimeSpan.TicksPerSecond;
		
		return (double)( lTime - lStart1970 ); 
	}
	
	/// <summary>
	/// Adds a fixed 8 hours to UTC before measuring seconds from 1970-01-01. The result is the
	/// UTC+8 wall-clock count, not the plain Unix time.
	/// </summary>
	public static int getNowTimeStampForTW()
	{
		//台灣時區固定UTC+8
		int timeStamp = Convert.ToInt32(DateTime.UtcNow.AddHours((double)8).Subtract (new DateTime (1970,1,1)).TotalSeconds);
		return timeStamp;
	}
	
	public static string MD5Encoding( string text )
	{
		// Both the input text and the digest are written to the Unity log.
		Debug.Log( "MD5 before :" + text );
		StringBuilder sBuilder = new StringBuilder();
		
		// Use input string to calculate MD5 hash
		MD5   md5 = MD5.Create();
		byte[] hashBytes = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
		
		for (int i = 0; i < hashBytes.Length; i++)
		{
			// Each byte becomes two lowercase hex digits, so the 16-byte digest becomes a
			// 32-character string.
			sBuilder.Append( hashBytes[i].ToString("x2") );
		}
		
		string retStr = sBuilder.ToString();
		
		Debug.Log( "MD5 After :" + retStr );
		return retStr;
	}
	
	/// <summary>
	/// Returns "signature.payload": the payload is the UTF-8 input in Base64, and the signature is
	/// the HMAC-SHA256 of that payload text keyed with the secret.
	/// </summary>
	public static string makeSignedRequest( string _input , string _secret )
	{
		string result = string.Empty;
		string base_0 = string.Empty;
		
		string base_1 = toBase64Encode( _input );
		// '+' and '/' become '-' and '_' for a URL-safe alphabet. '=' padding is kept.
		base_1 = base_1.Replace( "+" , "-" );
		base_1 = base_1.Replace( "/" , "_" );
		
		// The HMAC is computed over the already encoded payload string, not over the raw input.
		base_0 = System.Convert.ToBase64String( toHMACSHA256Bytes( _secret , base_1 ) );
		base_0 = base_0.Replace( "+" , "-" );
		base_0 = base_0.Replace( "/" , "_" );
		
		result = base_0 + "." + base_1;
		
		return result;
	}
	
	public static string toBase64Encode( string _input )
	{
		string result = string.Empty;
		byte[] byte_input = Encoding.UTF8.GetBytes( _input );
		result = Convert.ToBase64String( byte_input );
		return result;
	}
	
	private static byte[] toHMACSHA256Bytes( string _key , string _input )
	{
		System.Text.Encoding enc = System.Text.Encoding.UTF8;
		
		// Both key and message are taken as UTF-8 bytes.
		System.Security.Cryptography.HMACSHA256 hmac = new System.Security.Cryptography.HMACSHA256( enc.GetBytes( _key ) );
		byte[] result = hmac.ComputeHash( enc.GetBytes(_input) );
		
		return result;
	}
	
	public static void askRateUs() {
		// Runs only while the key is unset (-1) or non-zero. The key is set to 0 and saved before
		// the message is queued, so the prompt appears once per install.
		if(PlayerPrefs.GetInt("RateUs", -1) != 0)
		{
			PlayerPrefs.SetInt("RateUs", 0);
			PlayerPrefs.Save();
			ArrayList arg = new ArrayList ();
			arg.Add(0);
			arg.Add(2023);
			arg.Add(false);
			cs_main.getInstance.getCsMM.addMessage (0, arg, MsgUniqueType.NORMAL);
		}
	}
	
	/// <summary>
	/// Opens a fixed rating link through OpenUrl.
	/// </summary>
	public static void gotoRateUs(){
		OpenUrl("https://rate-kr.example");
	}
	
	public static void gotoFanPage(){
		//僅針對：適用對象（美國）
		if (Localization.language == "Simplified") 
			return;
		
		// Simplified has already returned above, so among the Chinese variants only "Chinese"
		// reaches the Asia page branch below.
		string domain = "m";
		string fanpage = "ExampleCasinoGames";
		
		//台灣
		if (Localization.language == "Chinese" || Localization.language == "Simplified") 
		{
			fanpage = "ExampleCasinoAsia";
		}
		
		OpenUrl("https://"+domain+".facebook.com/" + fanpage);
	}
	
	public static void gotoFanPageForApp()
	{
		string URL_FORMAT = "fb://{0}/{1}";
		
		// Starts with the Asia page id and switches to the global id for non-Chinese languages.
		string fanpage = "FANPAGE_ID_ASIA";
		
		string profile_type = "page";
		
		//台灣
		if (Localization.language == "Chinese" || Localization.language == "Simplified")
		{
			
		}
		else
		{ 
			fanpage = "FANPAGE_ID_GLOBAL";
		}
		
		//iOS 支援 profile
		if (Application.platform == RuntimePlatform.IPhonePlayer)
			profile_type = "profile";
		
		URL_FORMAT = string.Format( URL_FORMAT , profile_type , fanpage );
		// The flag is cleared just before the app link opens.
		GMethod.IsGamePasueCallback = false;
		OpenUrl(URL_FORMAT);
	}
	
	// 從 json (input) 中取得家為 property (參數) 的數值
	public static string GetJsonVal(string jsonString, string property) 
	{
		// Walks the LitJson token stream and returns the value of the first property with this
		// name whose value is a number or a string.
		JsonReader jr = new JsonReader(jsonString);
		while (jr.Read()) 
		{
			if ((jr.Token.ToString() == "PropertyName")  && (jr.Value.ToString() == property)) 
			{
				// Moves to the value token. If the value is an object, array, bool or null,
				// scanning goes on, so a later property with the same name, for example a nested
				// one, can still match.
				jr.Read();
				if (	(jr.Token.ToString() == "Double")
				    ||	(jr.Token.ToString() == "Int")
				    ||	(jr.Token.ToString() == "Long")
				    ||	(jr.Token.ToString() == "String")
				    )
				{
					return jr.Value.ToString();
				}
			}
		}
		
		// "0" is returned when nothing matches, including for empty JSON.
		return "0";
	}
	
	public static string generateGID(int projectID, int setID, int dbid, int magic = 24942)
    {
        int magic_num = magic;
        int setID_weight = countDigit(setID);
        // The serial gets 7 minus the digit count of setID. Example: setID 12 leaves 5 digits. A
        // setID with 5 or more digits leaves fewer than 3, and the method returns an empty string.
        int sn_Digit = 7 - setID_weight;

        // 如果還未來到千萬級，也沒有餘額可放的話，就視為資料有誤了
        if (sn_Digit < 3)
            return string.Empty;

        // 如果sn會超過3位數，就請將magic_num擴為相應的digits
        if (sn_Digit > 1)
        {
            magic_num &= Convert.ToInt32(Math.Pow(10, sn_Digit));
        }
        // The serial is dbid XORed with magic_num and left-padded with zeros to sn_Digit
        // characters. A longer value is not cut.
        int securedSN = magic_num ^ dbid;
        int ckcode = generateCkCode(securedSN, magic);
        // The ID is projectID, setID, the padded serial and one check digit, concatenated with no
        // separators.
        return string.Format("{0}{1}{2}{3}", projectID, setID, securedSN.ToString().PadLeft(sn_Digit, '0'), ckcode);
    }

    /// <summary>
    /// 製作ck碼
    /// </summary>
    /// <param name="sn">slotID 轉換後的ID</param>
    /// <param name="magic">Magic number</param>
    /// <returns>CK碼</returns>
    public static int generateCkCode(int sn, int magic)
    {
        // Walks the digits of sn from the right, pairing each with the digit of magic in the same
        // position. The weight starts at 2, and each step adds digit×weight×magicDigit+238.
        // Example: sn 12 with magic 24942 gives 2·2·2+238=246, then 1·3·4+238=250, total 496,
        // check digit 6.
        int ckcode = 0;
        int snTemp = sn;
        int magicTemp = magic;
        int indexInLoop = 1;
        // A do-while, so sn 0 still runs once: 0+238 gives 238, check digit 8.
        do
        {
            indexInLoop += 1;
            int snLastDigit = snTemp % 10;
            int magicTemp2 = magicTemp % 10;
            snTemp /= 10;
            magicTemp /= 10;
            ckcode += snLastDigit * indexInLoop * magicTemp2 + 238;
        }
        while (snTemp != 0);
        // Only the last decimal digit of the sum is kept.
        int finalCKCode = ckcode % 10;
        return finalCKCode;
    }

    /// <summary>
    /// 計算一整數有幾位數
    /// </summary>
    /// <param name="number">整數</param>
    /// <returns>位數</returns>
    public static int countDigit(int number)
    {
        // Counts the characters of the decimal text, so a minus sign counts too: -12 gives 3.
        string str = string.Empty + number;
        return str.Length;
    }
	
	//傳入prefab的路徑就可以取得prefab物件, ex: ("_prefab/public_folder/btn_hula")
	public static GameObject loadPrefab(string path){
		
		// Loads through ResourcesBundleLoader. A missing prefab is logged and null is returned.
		GameObject go = ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;
		if (go == null)
		{
			UnityEngine.Debug.LogError(string.Format("missing prefab: {0}",path));
		}
		
		return go;
	}
	
	public static string getLocalizeString(string key){
		if(String.IsNullOrEmpty(key))
			return string.Empty;
		return Localization.Get(key);
	}
	
	public static Component CopyComponent(Component original, GameObject dest) {
		
		// Adds a component of the runtime type, then copies public instance fields only.
		// Properties and non-public fields are not copied, and reference-typed fields end up
		// pointing to the same objects.
		Type type = original.GetType();

		//因為 component 本身類型不確定，所以只能透過取得原本元件的類型來動態添加
		Component copy = dest.AddComponent(type);
		// Copied fields can be restricted with BindingFlags
		System.Reflection.FieldInfo[] fields = type.GetFields(); 
		foreach (System.Reflection.FieldInfo field in fields) 
		{
			field.SetValue(copy, field.GetValue(original));
		}
		return copy;
	}
	
	public static GameObject bindGameObject(GameObject parent, string path)
	{
		// Returns null when no child sits at path. Otherwise the search runs a second time to
		// return its GameObject.
		if (parent.transform.Find (path) == null)
		{
			return null;
		}
		else
		{
			return parent.transform.Find (path).gameObject;
		}
	}
	
	public static T bindComponent<T>(GameObject parent, string path) where T : Component
	{
		// Unlike bindGameObject, there is no check here for a missing child before GetComponent.
		Transform theTransform = parent.transform.Find(path);
		return theTransform.GetComponent<T>();
	}
	
	//預設讀取小視窗出現動畫
	public static void showMsg(GameObject panel, HOTweenCallbackFun onCallback = null , object[] args = null){
		// The panel must carry a FenmeRel_HOTweenAnimation. The callback and args are passed
		// straight to its showTween.
		FenmeRel_HOTweenAnimation anime = panel.GetComponent<FenmeRel_HOTweenAnimation>();
		anime.showTween(onCallback,args);
	}
	
	//預設讀取小視窗消失動畫
	public static void hideMsg(GameObject panel, HOTweenCallbackFun onHideMsgComplete = null , object[] args = null){
		FenmeRel_HOTweenAnimation anime = panel.GetComponent<FenmeRel_HOTweenAnimation>();
		anime.hideTween(onHideMsgComplete,args);
	}
	
	public static void EnvironmentHint() {
		string hintMessages = string.Empty;
		
		// Collects one line for each active debug or config flag.
		if (GameConfig.DEBUG) {
			hintMessages+="Debug模式\n";
		}
		if (GameConfig.VIRTUAL_IAP_LIST) {
			hintMessages+="虛擬儲值選單\n";
		}
		
		if (GameConfig.OPEN_TARGET == 0 && GameConfig.FACEBOOK_PUBLISH == false) {
			hintMessages+="沒有FB發布功能\n";
		}
		
		if (GameConfig.ROLL_MODE) {
			hintMessages+="旋轉大廳模式\n";
		}
		
		// A message is queued only when at least one flag added a line, with a warning header in
		// front.
		if (!String.IsNullOrEmpty(hintMessages)) {
			hintMessages = "<警告>\n" + hintMessages;

			ArrayList _args;
			ArrayList arg = new ArrayList ();
			arg.Add(2);
			arg.Add(hintMessages);
			_args = arg;
			cs_main.getInstance.getCsMM.addMessage (1, _args, MsgUniqueType.NORMAL);
		}
	}
	
	//僅在指定Platform上顯示物件
	public static void DisplayedOnPlatform( GameObject GObject , RuntimePlatform platform , bool isShow )
	{
		// On other platforms the object's active state is left as it is.
		if( Application.platform == platform ) {
			GObject.SetActive( isShow );
		}
	}
	
	public static void showLocalProfileImage( GameObject obj , int profileImage , int faceStyle = 0 )
	{
		if(obj == null)
		{
			UnityEngine.Debug.LogWarning("showLocalProfileImage: obj is null.");
			return;
		}
		
		// The object stays hidden while its material and texture are swapped, and is shown again
		// only at the end. The early return below leaves it hidden.
		obj.SetActive(false);
		
		if(profileImage < 0)//if format of profileImage is something invalid (nil or zero), then set it to default to prevent problems
		{
			UnityEngine.Debug.LogWarning("showLocalProfileImage: non-positive profileImage.");
			// Negative ids are replaced with 98. Zero and positive ids are used as given.
			profileImage = 98;
		}
		
		// {0:00} pads to at least two digits: 5 gives "a05", 123 gives "a123".
		string profile_file = string.Format( "_icon/guestProfile/a{0:00}" , profileImage );
		
		UITexture uiTexture = obj.GetComponent<UITexture>();
		if(uiTexture == null)
		{
			UnityEngine.Debug.LogWarning("showLocalProfileImage: uiTexture is null.");
			return;
		}
		
		//PartialColored的Material Reset為預設
		switch(faceStyle)
		{
		// Styles 1 and 2 load mask materials. Style 0 and any other value get a new material built
		// from the premultiplied unlit shader.
		case 0:
			obj.GetComponent<UITexture>().material = new UnityEngine.Material(GMethod.ShaderFind("Unlit/Premultiplied Colored"));
			break;
		case 1:
			obj.GetComponent<UITexture>().material = ResourcesBundleLoader.Load("_materials/face/mask_face") as UnityEngine.Material;
			break;
		case 2:
			obj.GetComponent<UITexture>().material = ResourcesBundleLoader.Load("_materials/face/mask_face_spheric") as UnityEngine.Material;
			break;
		default:
			obj.GetComponent<UITexture>().material = new UnityEngine.Material(GMethod.ShaderFind("Unlit/Premultiplied Colored"));
			break;
		}
		
		uiTexture.mainTexture = ResourcesBundleLoader.Load(profile_file) as Texture;
		
		obj.SetActive(true);
	}


	/// <summary>
	/// The style layer is tinted with color and the pattern layer is left untinted. A missing child
	/// or UITexture logs a warning and returns, so a missing style layer also skips the pattern.
	/// </summary>
	private static void showClubFlag( GameObject obj_club_flag, int style, int pattern, Color color )
	{
		Transform style_trans = obj_club_flag.transform.Find("style");
		
		if(style_trans == null){
			UnityEngine.Debug.LogWarning("showClubFlag: can't find game object \"style\".");
			return;
		}
		
		UITexture style_tex = style_trans.GetComponent<UITexture>();

		if(style_tex == null){
			UnityEngine.Debug.LogWarning("showClubFlag: game object \"style\" does not have UITexture.");
			return;
		}
		
		if( GameConfig.DEBUG ) UnityEngine.Debug.Log("[showClubFlag] _icon/_club_flags/clubflag" + style.ToString("00"));
		// The style number is padded to two digits in the path, for example 3 gives "clubflag03".
		style_tex.mainTexture = ResourcesBundleLoader.Load("_icon/clubFlags/clubflag" + style.ToString("00")) as Texture;
		style_tex.color = color;
        // A texture that fails to load disables the UITexture, so no blank quad is drawn.
        if (style_tex.mainTexture == null)
        {
            style_tex.enabled = false;
        }
        else
        {
            style_tex.enabled = true;
        }

		Transform pattern_trans = obj_club_flag.transform.Find("pattern");

		if(pattern_trans == null){
			UnityEngine.Debug.LogWarning("showClubFlag: can't find game object \"pattern\".");
			return;
		}
		
		UITexture pattern_tex = pattern_trans.GetComponent<UITexture>();
		
		if(pattern_tex == null){
			UnityEngine.Debug.LogWarning("showClubFlag: game object \"pattern\" does not have UITexture.");
			return;
		}

		if( GameConfig.DEBUG ) UnityEngine.Debug.Log("[showClubFlag] _icon/_club_flags/clubflag_icon_" + pattern); 
		// The pattern number is also padded to two digits, and the texture is disabled when the
		// load fails.
		pattern_tex.mainTexture = ResourcesBundleLoader.Load("_icon/clubFlags/clubflag_icon_" + pattern.ToString("00")) as Texture;
        if (pattern_tex.mainTexture == null)
        {
            pattern_tex.enabled = false;
        }
        else
        {
            pattern_tex.enabled = true;
        }
	}

	public static void showClubFlag( GameObject obj_club_flag, int style, int pattern, uint color ){
		
		// Takes a packed 0xRRGGBB color and converts it before drawing.
		showClubFlag( obj_club_flag, style, pattern, hexToRGB(color) );
	}

	public static void showMyClubFlag( GameObject obj_club_flag ){
		// Nothing is drawn when the player has no club.
		SelfClubInfo club = cs_main.getInstance.getCC.myClub;
		if( club != null ){
			showClubFlag( obj_club_flag, club.flag_style, club.flag_pattern, hexToRGB(club.flag_color) );
		}
	}
	
	/**
	 * Convert a 3 bytes hex9 RGB value to an RGBA color struct
	 * The opacity (or the color's alpha component) will be set to 100%(1.0)
	 */
	public static Color hexToRGB(uint hexRGB){
		
		Color color;
		
		// Takes bits 16–23, 8–15 and 0–7 as red, green and blue, scaled to 0..1. Example: 0xFF8000
		// gives r=1, g≈0.502, b=0, and alpha is always 1. Bits above 23 are ignored.
		color.r = (float) (hexRGB >> 16 & 0xff) / 255f;
		color.g = (float) (hexRGB >> 8 & 0xff) / 255f;
		color.b = (float) (hexRGB & 0xff) / 255f;
		color.a = 1f;
		
		return color;
	}
	
	public static string setLogOutInfo( double logOutTime )
	{
		string backString = string.Empty;
		
		//time there are defined by second
		int minute = 60;
		int hour = 3600;
		int day = 86400;
		int twoDay = 172800;
		
		// A negative time means no record exists, and string 1801 is returned alone without a
		// number.
		if( logOutTime < 0 )
		{
			//尚未更新
			backString = cs_xml_data.getInstance.getStr( 1801 );
			return backString;
		}
		
		double now = getNowUTCTime();
		// A logout time in the future counts as 1 second ago.
		double diffTime = logOutTime > now ? 1 : ( now - logOutTime );
		
		//超過兩天要判定線上的特例要寫於外部
		double showNum = 0;
		
		// More than two days returns an empty string, and callers handle that case.
		if( diffTime > twoDay )
		{
			return backString;
		}
		else if( diffTime >= day )
		{
			backString = cs_xml_data.getInstance.getStr( 1806 );
			showNum = diffTime / day;
		}
		else if( diffTime > hour )
		{
			// The boundaries are strict: exactly 3600 s falls into the minute branch and gives 60
			// minutes. Under one minute shows "1" with the minute string.
			backString = cs_xml_data.getInstance.getStr( 1807 );
			showNum = diffTime / hour;
		}
		else if( diffTime > minute )
		{
			backString = cs_xml_data.getInstance.getStr( 1808 );
			showNum = diffTime / minute;
		}
		else
		{
			backString = cs_xml_data.getInstance.getStr( 1808 );
			showNum = 1;
		}
		
		
		// Math.Round rounds halves to even: 9000 s is 2.5 hours and shows "2", while 5400 s is 1.5
		// hours and also shows "2".
		return Math.Round(showNum)+backString;
	}

	public static bool clearBundle()
	{
		// Nothing is deleted unless Unity's cache clear succeeds. Otherwise false is returned and
		// a warning is logged.
		if (Caching.CleanCache())
		{
			// Deletes keys "plate0.asset" to "plate149.asset", plus the same 150 indices appended
			// to the game-70000 name.
			for(int i=0;i<150;i++)
			{
				PlayerPrefs.DeleteKey(string.Format("plate{0}.asset", i));
				string strContent = string.Format("{0}{1}", DefOtherGame.OTHER_GAME_NAME[70000], i);
				string c = string.Format("plate{0}.asset", strContent);
				PlayerPrefs.DeleteKey(c);
			}
			
			// Also deletes a "plate{name}.asset" key for each OTHER_GAME_NAME entry with a key
			// above 100.
			var selKeyValuePairs = DefOtherGame.OTHER_GAME_NAME.Where(
				pair => pair.Key > 100
				);
			foreach( var pair in selKeyValuePairs )
			{
				PlayerPrefs.DeleteKey( string.Format( "plate{0}.asset" , pair.Value ) );
			}

			// Each top-level folder under persistentDataPath is removed except the ones whose path
			// contains "folder_login", so saved logins survive.
			string[] folder_names = Directory.GetDirectories(Application.persistentDataPath);
			
			if (folder_names != null) {
				for (int i = 0; i < folder_names.Length; i++) {
					if (folder_names[i].Contains ("folder_login")) {
						continue;
					}
					DeleteFolder (folder_names [i]);
				}
			}
			
			// Only top-level files are removed here. Files inside the kept login folder are
			// untouched.
			string[] file_names = Directory.GetFiles(Application.persistentDataPath);
			if (file_names != null) {
				for (int i = 0; i < file_names.Length; i++) {
					DeleteFile(file_names[i]);
				}
			}
			return true;
		}
		Debug.LogWarning("Caching.CleanCache() return false");
		return false;
	}

	/// <summary>
	/// "a.b.c" packs as a·10000+b·100+c, so "1.2.3" gives 10203. Parts of 100 or more overlap the
	/// next field. Any other dot count gives 10000, the same value "1.0.0" gives.
	/// </summary>
	public static int VersionToInt(string ver){
		var vers_split = ver.Split('.');
		if (vers_split.Length != 3) {
			return (int)10000; // verion failed so high, prevent fall in update check
		}
		return (Convert.ToInt32(vers_split[0]) * 10000 + Convert.ToInt32(vers_split[1]) * 100 + Convert.ToInt32(vers_split[2]));
	}

	//調整SM2的z-order，使其比其他物件低
	public static void SM2AdjustRenderQueue(GameObject obj, float DefOrder = 0f, int queueOffset = 0){
		if (obj == null) {
			return;
		}
		MeshRenderer mrender = obj.GetComponent<MeshRenderer>();
		if (mrender != null) {
			// The queue is 3000 minus DefOrder plus queueOffset, with the order truncated toward
			// zero. Example: DefOrder 5 and offset 2 give 2997, so a larger order draws earlier.
			// Reading .material gives this renderer its own material instance.
			mrender.material.renderQueue = (int)(DefOrder * -1 ) + 3000 + queueOffset;
			if(  GameConfig.DEBUG)
				Debug.LogWarning("SM2AdjustRenderQueue " + obj.name + " rq= " +mrender.material.renderQueue);
		}else{
			if( GameConfig.DEBUG)
				Debug.LogWarning("SM2AdjustRenderQueue fail, renderer is null");
		}
	}

	public static void ParticleAdjustRenderQueue( GameObject obj, int queueOffset = 0){
		if (obj == null) {
			return;
		}
		ParticleSystemRenderer mrender = obj.GetComponent<ParticleSystemRenderer>();
		if (mrender != null) {
			// Particles get a fixed base of 3000 plus the offset.
			mrender.material.renderQueue = 3000 + queueOffset;
			if(  GameConfig.DEBUG)
				Debug.LogWarning("ParticleAdjustRenderQueue " + obj.name + " rq= " +mrender.material.renderQueue);
		}else{
			if( GameConfig.DEBUG)
				Debug.LogWarning("ParticleAdjustRenderQueue fail, renderer is null");
		}
	}

	//遠端獎券訊息由此拿出Emoji
	public static string FilterEmoji( string str )
	{
		//除部分以外的 emoji 症狀 ( 國旗表情 )
		str = System.Text.RegularExpressions.Regex.Replace( str, @"[\ud800-\udbff][\udc00-\udfff]", "" ); 
		
		// The regex above drops every UTF-16 surrogate pair, which covers characters outside the
		// basic plane. The byte pass below then scans the UTF-8 form.
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes(str);
		
		int i, count = bytes.Length;
		
		List<int> bytesCheck = new List<int>();
		// Records the index of each byte whose top four bits are all set, which is the lead byte
		// of a 4-byte UTF-8 sequence.
		for (i = 0; i < count; i++)
		{
			byte value = bytes[i];
			//Combine the bytes in the order of their indices.
			
			if( ( value & 0xF0 ) == 0xF0 )
				bytesCheck.Add(i);
		}
		
		if(bytesCheck.Count > 0)
		{
			List<byte> newString = new List<byte>();
			
			for (i = 0; i < count; i++)
			{
				newString.Add(bytes[i]);
			}
			
			count = bytesCheck.Count;
			// Four bytes are removed at each recorded index, going backwards so that earlier
			// indices still point to the right bytes.
			for(i = count-1; i >= 0; i-- )
			{
				int start =(int)bytesCheck[i];
				newString.RemoveRange( start , 4 );
			}
			
			// If removal empties the buffer, str keeps its value from after the regex step.
			if( newString.Count > 0 )
			{
				str = System.Text.Encoding.UTF8.GetString(newString.ToArray());
			}
			
			newString = null;
			bytesCheck = null;
		}
		
		return str;
	}
	
	/** Inserts all of the characters of a replacement string into a source string in place of specific
	 * letters in that source string.
	 * REMINDER: The replacement string will be passed over unmodified and will retain its original case.
	 * 
	 * Example call: ReplaceEx("~~~o~o~o~", "o", "ooo"); results in "~~~ooo~ooo~ooo~" */
	public static string ReplaceEx(string original, string pattern, string replacement)
	{
		// Case-insensitive replace: matches are found in upper-cased copies, while the text
		// outside matches is copied from original with its case unchanged. pattern must be
		// non-empty, because its length is used as a divisor.
		int count, position0, position1;
		count = position0 = position1 = 0;
		string upperString = original.ToUpper();
		string upperPattern = pattern.ToUpper();
		// The buffer assumes the most matches possible, length/patternLength, each growing by the
		// length difference. Shrinking replacements add nothing, because the original length is
		// then enough.
		int inc = (original.Length / pattern.Length) * (replacement.Length - pattern.Length);
		char[] chars = new char[original.Length + Math.Max(0, inc)];
		while( (position1 = upperString.IndexOf(upperPattern, position0, upperString.Length - position0, StringComparison.Ordinal)) != -1 )
		{
			for ( int i = position0 ; i < position1 ; ++i ) chars[count++] = original[i];
			for ( int i = 0 ; i < replacement.Length ; ++i ) chars[count++] = replacement[i];
			position0 = position1 + pattern.Length;
		}
		// position0 stays 0 only when no match was found, since any match moves it past the
		// pattern. The original string is then returned as is.
		if( position0 == 0 ) return original;
		for ( int i = position0 ; i < original.Length ; ++i ) chars[count++] = original[i];
		return new string(chars, 0, count);
	}

	//寫入Binary文件
	public static void writerBinaryToFile(string _fileName, string _dataName, byte[] _data)
	{
		// _fileName is the directory that is created first. _dataName is the full file path that
		// is written.
		if( GameConfig.DEBUG ) Debug.Log( "Write FilePath: " + _dataName );
		
		//先建立文件夾
		if( !Directory.Exists( _fileName ) )
		{
			Directory.CreateDirectory( _fileName );
		}
		
		//再建立文件
		Stream fs;
		// FileInfo.Create truncates an existing file, so the bytes always replace the old content.
		FileInfo t = new FileInfo( _dataName );
		fs = t.Create(); 
		
		fs.Write(_data, 0, _data.Length);//写入文件   
		fs.Close();
		fs.Dispose();
	}

	//新增檔案
	public static void createFile(string path, string name, string info)
	{
		StreamWriter sw;
		// Both branches call CreateText, which overwrites any existing file. path and name are
		// joined with "//".
		FileInfo t = new FileInfo(path + "//" + name);
		if (!t.Exists)
		{
			sw = t.CreateText(); 
		}
		else
		{
			sw = t.CreateText();
		}
		
		sw.Write(info);
		sw.Close();
		sw.Dispose();  
	}
	
	//讀取檔案
	public static ArrayList loadFile(string path, string name)
	{ 
		StreamReader sr = null;
		// Returns null when the file cannot be opened. Otherwise each line becomes one ArrayList
		// entry, without its line ending.
		try { sr = File.OpenText(path + "//" + name); }
		catch (Exception) 
		{
			return null;
		}
		string content;
		ArrayList al_content = new ArrayList();
		while ((content = sr.ReadLine()) != null)
		{
			al_content.Add(content);
		}
		sr.Close();
		sr.Dispose();
		return al_content;
	}
	
	//判斷指定檔案是否可以讀取
	public static bool isWriteReady( string _dataName )
	{        
		// Checks only that the file exists, not whether it can be opened.
		FileInfo tt = new FileInfo( _dataName );
		if ( !tt.Exists ){
			return false;
		}
		
		return true;
	}
	
	// 刪除帳號中的 login file
	public static void DeleteLoginFolder()
	{
		// Removes the first top-level folder whose path contains "folder_login", including its
		// contents, then stops.
		string[] folder_names = Directory.GetDirectories(Application.persistentDataPath);
		if (folder_names != null) {
			for (int i = 0; i < folder_names.Length; i++) {
				if (folder_names [i].Contains ("folder_login")) {
					Directory.Delete(folder_names [i], true);
					return;
				}
			}
		}
	}
	
	// 刪除資料夾
	// 輸入 資料夾的完整路徑
	private static void DeleteFolder( string folderName )
	{
		// Refuses to delete persistentDataPath itself. Other folders are removed recursively, and
		// only IOException is caught and logged.
		if( folderName.Equals( Application.persistentDataPath ) )
		{
			Debug.LogError( "persistentDataPath 缺乏管理，請不要直接刪除跟目錄" ); return;
		}
		
		
		if (Directory.Exists(folderName)) {
			try {
				Directory.Delete (folderName , true );
			} catch (IOException e) {
				Debug.LogError (e.Message); 
			}
		}
	}
	
	// 刪除檔案（包含路徑）
	public static void DeleteFile( string fileName  )
	{
		// Deletes only when the file exists. Only IOException is caught and logged.
		if ( File.Exists(fileName)) {
			try {
				File.Delete(fileName); 
			} catch (IOException e) {
				Debug.LogError (e.Message); 
			}
		}
	}
	
	//是否能進入此遊戲
	public static bool CanJoin( int GameID , int bet )
	{
		//需要儲值條件,先找出 SlotID
		bool isCanJoin = false;
		int slotID = 0;
		// Slot and poker games pass when the slot mapped from the bet is in either the open or the
		// VIP-open server list. The other listed games check DefOtherGame.OPEN_MACHINE. Unlisted
		// ids return false.
		switch( GameID )
		{
		case 3:		//三軸
		case 8:		//五軸
		case 10:	//Bonus poker
		case 12:	//Quinquies poker
		case 13:	//Duo Poker
		case 14:	//Multi Hand
		case 17:	//Super Eight
		case 19:	//Dice Poker
		case 24:	//Joker Wild Poker
		case 25:	//Double Double Bonus
			slotID = cs_xml_data.getInstance.getSlotID( bet );
			if (DefSlotID.SERVER_OPEN_MACHINE.Contains(slotID) || DefSlotID.SERVER_OPEN_VIP_MACHINE.Contains(slotID))
			{
				isCanJoin = true;
			}
			break;
		case 7:		//Jackpot poker
			// Game 7 looks up its slot with the bet offset by 200. tryJoinGameArea removes this
			// offset again for bets above 200.
			bet = bet + 200;
			slotID = cs_xml_data.getInstance.getSlotID( bet );
			if (DefSlotID.SERVER_OPEN_MACHINE.Contains(slotID) || DefSlotID.SERVER_OPEN_VIP_MACHINE.Contains(slotID))
			{
				isCanJoin = true;
			}
			break;
		case 4:		//Mini百家
			if (DefOtherGame.OPEN_MACHINE.Contains(20000))
			{
				isCanJoin = true;
			}
			break;
		case 5:		//Mini 21點
			if (DefOtherGame.OPEN_MACHINE.Contains(10000))
			{
				isCanJoin = true;
			}
			break;
		case 9:		//Caribbean Stud
			if (DefOtherGame.OPEN_MACHINE.Contains(30000))
			{
				isCanJoin = true;
			}
			break;
		case 21:	//捕魚機
			// Fish Hunter also needs the player's VIP level and main level to reach the values in
			// its row 1 data.
			if ( DefOtherGame.OPEN_MACHINE.Contains(100001) && cs_player_self_data.getInstance.vip_level >=  cs_xml_data.getInstance.getFishHunterData(1).getVIP &&
			    (long)(cs_player_self_data.getInstance.full_show_info.main_level) >=  cs_xml_data.getInstance.getFishHunterData(1).getLevel )
			{
				isCanJoin = true;
			}
			break;
		case 23:	//Fish Hunter 2
			if (DefOtherGame.OPEN_MACHINE.Contains(120001))
			{
				isCanJoin = true;
			}
			break;
		}
		
		return isCanJoin;
	}

	public static bool checkMoneyEnoughJoinGame()
	{
		// Zero or negative money queues a warning message and returns false.
		double checkMoney = cs_player_self_data.getInstance.full_show_info.money;
		if( checkMoney <= 0 ){
			Debug.LogError("財產不足 = " + checkMoney );
			
			ArrayList _args;
			ArrayList arg = new ArrayList ();
			arg.Add( 0 );
			arg.Add( 2030 );
			arg.Add( false );
			_args = arg;
			cs_main.getInstance.getCsMM.addMessage( 0 , _args , MsgUniqueType.NORMAL );
			
			return false;
		}else{
			return true;
		}
	}

	//判斷是否為首次(自動clear) 判定是否為0 表示首次
	//並且提供非首次任務否則SetActive(false)
	//PlayerPrefsKey 於 cs_common_def.cs Def_GameFirstUsageDegree
	public static bool CheckFlagPlayerPrefsJudgeSetActive( string defPlayerPrefsKey , GameObject gObj = null ){
		// Game 16 always hides the object and reports false, whatever the key holds.
		if( cs_player_self_data.getInstance.table_Info.game_id == 16 ){
			if( gObj != null ) gObj.SetActive( false );
			return false;
		}
		
		// A stored 0 means the first use is done, so the hint is hidden. A missing key (-1) or any
		// other value shows it.
		if (PlayerPrefs.GetInt (defPlayerPrefsKey, -1) == 0)
		{
			if( gObj != null ) gObj.SetActive( false );
			return false;
		}
		
		if( gObj != null ) gObj.SetActive( true );
		return true;
	}
	
	//完成首次遊玩或操作判定
	//PlayerPrefsKey 於 cs_common_def.cs Def_GameFirstUsageDegree
	public static void CompleteFirstUse( string defPlayerPrefsKey , GameObject hintObj = null) {
		// Marks the key as 0 and saves only on the first call for that key. The hint is hidden
		// only at that moment, and an empty key does nothing.
		if (defPlayerPrefsKey != string.Empty && PlayerPrefs.GetInt (defPlayerPrefsKey, -1) != 0) {
			PlayerPrefs.SetInt (defPlayerPrefsKey, 0);
			PlayerPrefs.Save ();
			
			if( hintObj != null ) hintObj.SetActive( false );
		}
	}
	
	//統一設定IconAtlas
	public static void CheckAndSetIconAtlas( UISprite sprite , int slot_id )
    {
        // Slot ids below 10000 choose an atlas by range: up to 64 uses the first, 65–107 the
        // second, and above 107 the third. From 10000 up, only the listed ids change the default.
        string iconName = "_icon_2dui";
        //1,2,3 組

        if (slot_id < 10000)
        {
            if (slot_id > 107)
            {
                iconName = "_icon3_2dui";
            }
            else if (slot_id > 64)
            {
                iconName = "_icon2_2dui";
            }
        }
        else
        {
            switch (slot_id)
            {
                case 70000:
                case 80000:
                case 80001:
                case 90001:
                case 100001:
                    iconName = "_icon2_2dui";
                    break;
                case 110001:
                    iconName = "_icon3_2dui";
                    break;
            }
        }

        //(取得)的行為默認搜尋_atlas下的路徑
        UIAtlas atlas = ResourcesBundleLoader.Load("_atlas/" + iconName, typeof(UIAtlas)) as UIAtlas;
        sprite.atlas = atlas;
	}

    /// <summary>
    /// 透過 _icon / 2 / 3 查找 Sprite 的位置
    /// </summary>
    public static UIAtlas GetAtlasByIconSpriteName(string IconSpriteName)
    {
        // Tries the three icon atlases in order and returns the first one that holds the sprite,
        // or null when none does.
        string[] iconNames = new string[] { "_icon_2dui", "_icon2_2dui", "_icon3_2dui" };
        UIAtlas target = null;
        for (int i = 0; i < iconNames.Length; i++)
        {
            target = ResourcesBundleLoader.Load("_atlas/" + iconNames[i], typeof(UIAtlas)) as UIAtlas;
            if (target.GetSprite(IconSpriteName) != null)
            {
                break;
            }
            target = null;
        }
		return target;
    }
	
	//------------------------------------------------------------------------------------
	//判斷子物件名稱是否存在於父物件下底
	public static bool CheckChildInParent( string sz_childName , Transform t_parent )
	{
		bool isCheck = false;
		// Without includeInactive, GetComponentsInChildren skips inactive children and includes
		// the parent itself, so a parent with that name returns true.
		Transform[] theAllChild = t_parent.GetComponentsInChildren<Transform>();
		foreach( var obj in theAllChild )
		{
			if( obj.transform.name == sz_childName )
			{
				isCheck = true;
				break;
			}
		}
		return isCheck;
	}
	
	//只有大廳使用
	public static void tryJoinGameArea( int bet_id )
	{
		// Maps the slot's machine type to a game id, with 3 as the default. When the slot has no
		// data, nothing happens.
		int gameID = -1;
		int slotID = cs_xml_data.getInstance.getSlotID( bet_id );
		cs_slots_data_xml xmlData = cs_xml_data.getInstance.getSlotData( slotID );
		if( xmlData != null )
		{
			switch( xmlData.getMachineType )
			{
			// Machine type 3 removes the 200 offset from bets above 200 before joining.
			case 3:		gameID = 7; if( bet_id > 200 ) { bet_id -= 200 ; } break;		//Amusement video poker
			case 4:case 24:case 29:		gameID = 8;	break;		//Standard video poker
			case 15:	gameID = 19;			break;		//Kong poker
			case 5:case 19:case 26:case 33:	gameID = 10;		break;		//Standard poker	//Colossal Poker //crazy 4 poker  托 機台代表 = 2
			case 6:		gameID = 12;			break;		//Bonus poker
			case 2:	case 11: case 23: case 30: case 32:		gameID = 14;	break;		//Double bonus	//jacks or better poker	//New double bonus //big jacks or better	//double bonus cash
			case 7:		gameID = 13;		break;		//Jackpot poker
			case 9:		gameID = 17;	break;		//Caribbean Stud
			case 13:	gameID = 8;	break;		//Standard red video poker
			case 16:	gameID = 19;			break;		//Wonder poker
			case 31:	gameID = 24;		break;		//Play Mojo Poker
			case 34:	gameID = 25;		break;		//DDB Mojo Poker
			default:	gameID = 3; break;
				
			}
			cs_main.getInstance.tryJoinGameArea( gameID , bet_id , 0);
		}
	}

	public static void tryJoinGameAreaActivity( int game_id , int slot_id = 0 ){
		// The slot is converted to a bet first. Cases that need a download or a quick-play id set
		// these before the join call below.
		int bet = cs_xml_data.getInstance.getBetID(slot_id);
		switch( game_id ){
		case 7:
			if( bet > 200 ) { bet -= 200 ; }
			break;
			
		case 4:
		case 5:
			bet = cs_player_self_data.getInstance.full_show_info.openTableForRolBj;
			break;
			
		case 9:
			// Bets of 30000 and up are rebased so that 30000 maps to 1, for example 30001 gives 2.
			if(bet >= 30000){
				bet = bet - 29999;
			}
			break;
			
		case 63:
			break;
			
		case 11:
			break;
			
		// Games 16, 20 and 22 queue a download and set a quick-play id, then still fall through to
		// the join call.
		case 16: //賽馬
			cs_main.getInstance.getCsAM.addDownloadFromWeb( 80000 );
			cs_main.getInstance.getCsHorseRacing.QuickPlayID = 1;
			break;
			
		case 20://麻將賓果
			cs_main.getInstance.getCsAM.addDownloadFromWeb( 90001 );
			cs_main.getInstance.getCsMJBingo.QuickPlayID = 1;
			break;
		case 21:	//捕魚機
			cs_main.getInstance.getCsAM.addDownloadFromWeb( 100001 );
			cs_main.getInstance.getCsFishHunter.QuickPlayID = 1;
			// Games 21, 15 and 23 return after the download request and never reach
			// tryJoinGameArea.
			return;
		case 15://刮刮樂
			// Scratch downloads id 70000 plus the slot and uses the slot itself as the quick-play
			// id.
			cs_main.getInstance.getCsAM.addDownloadFromWeb( 70000 + slot_id );
			cs_main.getInstance.getCsScratch.QuickPlayID = slot_id;
			return;
		case 22://象棋麻將
			cs_main.getInstance.getCsAM.addDownloadFromWeb( 110001 );
			cs_main.getInstance.getCsXiangqiMJ.QuickPlayID = 1;
			break;
		case 23:	//捕魚機 2
			cs_main.getInstance.getCsAM.addDownloadFromWeb( 120001 );
			cs_main.getInstance.getFH2Services.QuickPlayID = 1;
			return;
		default:
			break;
		}
		
		//scratch 已返回
		cs_main.getInstance.tryJoinGameArea( game_id , bet , 0);
	}
	
	public static void CheckTournamentTutorial()
	{
		// Marks "FirstTournamentSpin" done only when tournaments are open and the key has never
		// been written.
		if( cs_xml_data.getInstance.isTournamentOpen() )
		{
			if( PlayerPrefs.GetInt ( "FirstTournamentSpin" , -1 ) == -1 )
			{
				//當第一次進入錦標賽
				CompleteFirstUse( "FirstTournamentSpin" );
			}
		}
	}
	
	//判別是否為錦標賽機台
	public static bool CheckIsInTournamentMachine()
	{
		bool isTournament = false;
		// Slot and poker games read the tournament flag from their slot data. The other games
		// query getGameIsTournament with a per-game index. Unlisted ids return false.
		switch( cs_player_self_data.getInstance.table_Info.game_id )
		{
		case 7:
		case 8:
		case 10:
		case 12:
		case 13:
		case 14:
		case 17:
		case 19:
		case 24:
		case 25:
		case 3:
			int betId = (int)cs_player_self_data.getInstance.table_Info.getBetID() ;
			int slotID = cs_xml_data.getInstance.getSlotID( betId );
			if( cs_xml_data.getInstance.getSlotData( slotID ).getIsTournament == 1 )
			{
				isTournament = true;
			}
			break;
		case 11:
			isTournament = cs_xml_data.getInstance.getGameIsTournament( 1 );
			break;
		case 16:
			isTournament = cs_xml_data.getInstance.getGameIsTournament( 2 );
			break;
		case 15://刮刮樂
			bool isGameOpen = cs_xml_data.getInstance.getGameIsTournament( 3 );
			// Scratch also needs current game data and the scratch tournament flag to be set.
			if( isGameOpen && cs_scratch_main.getInstance.getCurInGameData != null &&
			   cs_scratch_main.getInstance.IsTournament ){
				isTournament = true;
			}
			break;
		case 20://麻將賓果
			isTournament = cs_xml_data.getInstance.getGameIsTournament( 4 );
			break;
		case 22://象棋麻將
			isTournament = cs_xml_data.getInstance.getGameIsTournament( 6 );
			break;
		case 21://捕魚機
			isTournament = cs_xml_data.getInstance.getGameIsTournament( 5 );
			break;
		case 23://捕魚機2
			isTournament = cs_xml_data.getInstance.getGameIsTournament( 7 );
			break;

		}
		return isTournament;
	}
	
	//刮刮樂Handle結算取出ID
	public static int getScratchIDFromHandleID( int num )
	{
		// The scratch id sits in bits 8–15 and the bet id in bits 0–7. Example: 0x0305 gives id 3
		// and bet 5.
		return ( ( num & 0x0000FF00 ) >> 8 );
	}
	public static int getScratchBetIDFromHandleID( int num )
	{
		return ( num & 0x000000FF );
	}
	public static bool IsDigitsOnly(string str)
	{
		// Accepts ASCII digits and NUL characters. An empty string returns true.
		foreach (char c in str)
		{
			if ((c < '0' || c > '9') && c != 0)
				return false;
		}
		
		return true;
	}
	
	public static bool IsDigitOnly(string str) {
		// Needs at least one digit, so an empty string returns false. The space variant below also
		// accepts ' '.
		return System.Text.RegularExpressions.Regex.IsMatch (str, @"^[0-9]+$");
	}
	
	public static bool IsDigitAndSpaceOnly(string str) {
		return System.Text.RegularExpressions.Regex.IsMatch (str, @"^[0-9 ]+$");
	}
	
	const double kMillion = 1000000;
	const double kThousand = 1000;
	const double kBillion = 1000000000;
	const double kTrillion = 1000000000000;
	
	//以maxDigits的位數表達金額，舍去小數點以後的數字
	public static string FixedDigitsAbbreviation(double num, int maxDigits = 4)
	{
		// Scales to a suffix and then prints at most maxDigits significant digits. Example:
		// 12,345,678 becomes 12.345678 with "M" and prints "12.35M". 9,876,543 stays below 10M, so
		// it becomes 9876.543 with "K" and prints "9877K".
		string abb;
		string positive_header = num < 0 ? "-" : string.Empty;		
		num = Math.Abs(num);
		
		if (num >= kTrillion) {
			num = num / kTrillion;
			if (num < 10) {
				num = num * 1000;		// not 9.99, but 999.x B
				abb = "B";
			} else {
				abb = "T";				// not 10.xx, but 10.xT
			}
		}
		else if (num >= kBillion ) {
			num = num / kBillion;
			if (num < 10) {
				num = num * 1000;		// not 9.99, but 999.x M
				abb = "M";
			} else {
				abb = "B";				// not 10.xx, but 10.xB
			}
		} 
		else if (num >= kMillion ) {
			num = num / kMillion;
			if (num < 10) {
				num = num * 1000;		// not 9.99, but 999.x K
				abb = "K";
			}
			else {
				abb = "M";				// not 10.xx, but 10.xM
			}
		} else if (num >= kThousand) {
			num = num / kThousand;
			if (num < 10) {
				num = num * 1000;		// not 9.99, but 999.x K
				abb = string.Empty;
			} else {
				abb = "K";				// not 10.xx, but 10.xK
			}
		}else{
			abb = string.Empty;
		}
		// Adds one '0' for each integer digit beyond the first. The loop stops at q ≤ 1, so 10
		// still counts as one digit.
		string digit = "0";
		double q = num/10;
		int exist = 1;
		int less = 0;
		
		while (q > 1) {
			digit+="0";
			q = q/10;
			exist++;
		}
		
		// The decimal places left over become optional '#' digits. When none are left, no dot is
		// added and the value rounds to an integer.
		less = maxDigits - exist;
		
		if (less > 0) {
			digit += ".";
		}
		
		for(int i=0; i<less; i++){
			digit  += "#";
		}
		
		// The sign was taken off before scaling and is put back here.
		return positive_header + num.ToString(digit) + abb;
	}
	
	public static Shader ShaderFind(string name){
		// Returns null when the shader is missing, after logging a warning.
		var shader = Shader.Find( name );
		if( shader == null ){
			Debug.LogWarning("*******shader not found*********:"+name);
		}
		return shader;
	}

	public static void OpenUrl( string url ){
		Application.OpenURL( url );
	}
	
	public static UnityEngine.Networking.UnityWebRequest LoadFromCacheOrDownload (string url, int version){
		
		if( GameConfig.DEBUG )
			Debug.Log (url + "  " + Caching.IsVersionCached(url  , version));
		
		// Passing crc 0 to GetAssetBundle skips the CRC check. version is used as the cache
		// version.
		return UnityEngine.Networking.UnityWebRequest.GetAssetBundle(url, (uint)version, 0);
	}
	
	/*指定格式長度15位數(原15位碼無變動)，總格式為2進制數10進制表達*/
	public static int[] getShowDataFromResult( long data , int frombase )
	{
		//轉換成2進制
		string binstr = Convert.ToString( data , frombase );
		
		//切成字元陣列
		char[] letters = binstr.ToCharArray();
		
		//暫存陣列
		int[] intRet = new int[letters.Length];
		//轉換回整數
		for( int count = 0 ; count < letters.Length ; count++ )
			intRet[count] = int.Parse( ( letters[count] ).ToString() );
		
		//固定15碼數?
		int [] retArray = new int[15]; 
		
		// Each digit of data in frombase becomes one array entry. Shorter results are left-padded
		// with zeros to 15 entries: 5 in base 2 gives twelve zeros then 1,0,1. Longer results are
		// returned unpadded.
		if( intRet.Length < retArray.Length )
		{
			int add_space = retArray.Length - intRet.Length;
			for( int i = 0; i < intRet.Length ;i++ )
			{
				retArray[ i + add_space ] = intRet[i];
			}
			return retArray;
		}
		
		return intRet;
	}
	
	//True 為忽略低端機種
	//Warning 會 ＧＣ
	public static void UnlockFPS( bool isUnlock )
	{
		// Debug builds always get the high cap. Otherwise the frame rate is 30 unless isUnlock is
		// true.
		if( isUnlock || GameConfig.DEBUG )
			Application.targetFrameRate = 900;
		else
			Application.targetFrameRate = 30;
	}
	
	public static string CheckIconLang( string name , string str_name )
	{
		// Only the listed icon names get a language suffix: "_tw" for the Chinese variants and
		// "_us" for anything else.
		List<string> langList = new List<string>(new string[] { "supereight",
			"fishhunter",
			"xiangqimj",
			"chilli",
			"mario3"});
		
		if( langList.IndexOf(name) > -1 ){
			if( Localization.language == "Chinese" || Localization.language == "Simplified")
				str_name += "_tw";
			else
				str_name += "_us";
		}
		
		return str_name;
	}
	
	//播放增加馬幣動畫
	public static void setAddMoneyAnime(GameObject panelGameObj,double num,double ratio = 1,int Depth = 7)
	{
		// Zero or negative amounts do nothing. The prefab is placed under the panel at a fixed
		// local position.
		if (num <= 0) return;
		
		string pres = "_prefab/tweens/score/add_gold";
		GameObject prefab = GMethod.loadPrefab(pres);
		GameObject gmae = UnityEngine.Object.Instantiate(prefab) as GameObject;
		gmae.transform.parent = panelGameObj.transform;
		gmae.transform.localPosition = new Vector3(-590f,300f,0);
		gmae.transform.localScale = Vector3.one;
		UILabel addMoney = gmae.transform.Find("tween/Label").GetComponent<UILabel>(); 
		// A ratio other than 0 or 1 shows the base amount times the ratio, for example 300 with
		// ratio 3 shows "+ 100 x 3 = 300".
		if(ratio == 1 || ratio == 0)
			addMoney.text = "+ " + num;
		else
			addMoney.text = "+ " + (int)(num/ratio) + " x " + ratio + " = " + num;
		// The default 7 leaves the prefab's own label depth in place.
		if (Depth != 7)
			addMoney.depth = Depth;
		FenmeRel_HOTweenAnimation anime = gmae.GetComponent<FenmeRel_HOTweenAnimation>();
		anime.showTween();
	}
	
	public static bool IsSimplePaytable(int slot_id){
		bool isSimplePaytable = false;
		// Returns true only for the listed slot ids.
		switch(slot_id)
		{
		case 86:
		case 87:
		case 88:
		case 90:
		case 91:
		case 94:
		case 95:
		case 96:
		case 99:
		case 100:
		case 102:
		case 103:
		case 104:
		case 105:
		case 106:
		case 107:
		case 109:
		case 110:
		case 112:
		case 113:
		case 114:
		case 115:
		case 116:
		case 117:
		case 118:
		case 7:
		case 75:
			isSimplePaytable = true;
			break;
		}
		return isSimplePaytable;
	}
	
	//台灣驗證號碼格式 09xxxxxxxx or 9xxxxxxxx
	public static bool IsCellPhoneNumber(string Number)
	{
		//字首(0)可有無，共十位數
		return System.Text.RegularExpressions.Regex.IsMatch(Number, "^(9|09)\\d{8}$");
	}
	
	//台灣驗證號碼格式 6位數
	public static bool IsSMSCode(string SMSCode)
	{
		// Anchored only at the end, so any string whose last six characters are digits matches.
		return System.Text.RegularExpressions.Regex.IsMatch(SMSCode, "\\d{6}$");
	}
	
	//儲存/取得 登入所需的Token，供下一次打開遊戲啟動使用
	#region 本地端檔案
	private static void SaveData<T>( string folder ,  string filename , T data) where T : class
	{
		//自動建立相關目錄順序
		string dataPath = string.Format("{0}/{1}/", Application.persistentDataPath, folder);
		// Creates persistentDataPath/folder/ when it is missing and writes data with
		// BinaryFormatter.
		if ( !Directory.Exists( dataPath ) ) Directory.CreateDirectory( dataPath );
		string path = dataPath + filename;
		Stream stream;
		// A new file is created. An existing file is opened for writing and serialized over from
		// its start.
		if (!File.Exists(path))
		{
			stream = File.Create(path);
			BinaryFormatter bf = new BinaryFormatter();
			bf.Serialize(stream, data);
			stream.Close();
		}
		else
		{
			using (stream = File.OpenWrite(path))
			{
				BinaryFormatter bf = new BinaryFormatter();
				bf.Serialize(stream, data);
			}
		}
	}
	
	private static T LoadData<T>( string folder , string filename) where T : class 
	{
		// Returns null when the file is missing, when deserializing fails (the message is logged),
		// or when the stored object is not a T.
		var filepath = string.Format("{0}/{1}/{2}", Application.persistentDataPath, folder, filename);
		if (File.Exists(filepath))
		{
			try
			{
				using (var stream = File.OpenRead(filepath))
				{
					BinaryFormatter bf = new BinaryFormatter();
					return bf.Deserialize(stream) as T;
				}
			}
			catch (Exception ex)
			{
				Debug.LogError(ex.Message);
				return null;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// 儲存 PELMEVOToken (不分FB、GM、Guest、SMS)
	/// </summary>
	public static void SavePELMEVOToken(LoginTokens tokens) {
		// Null tokens are ignored, so a saved file is never overwritten with null.
		if (tokens == null)
			return;
		SaveData("folder_login", "pelmevo_tokens.bin", tokens);
	}
	
	/// <summary>
	/// 讀取 PELMEVOTokens (不分FB、GM、Guest、SMS)
	/// </summary>
	public static LoginTokens LoadPELMEVOToken() {
		// Never returns null: a missing or unreadable file gives a new, empty LoginTokens.
		var data = LoadData<LoginTokens>("folder_login", "pelmevo_tokens.bin");
		if (data == null) {
			return new LoginTokens();
		}
		return data;
	}
	
	/// <summary>
	/// 儲存快速登入Keys
	/// </summary>
	public static void SaveQuickPlayKey(QuickPlayKeys keys) {
		if (keys == null)
			return;
		SaveData("folder_login", "quick_play_keys.bin", keys);
	}
	
	/// <summary>
	/// 讀取快速登入Keys
	/// </summary>
	public static QuickPlayKeys LoadQuickPlayKey() {
		var data = LoadData<QuickPlayKeys>("folder_login", "quick_play_keys.bin");
		if (data == null) {
			return new QuickPlayKeys();
		}
		return data;
	}
	
	/// <summary>
	/// 儲存 Sign In with Apple 憑證
	/// </summary>
	public static void SaveSIWACredential(SIWACredentials credentials) {
		if (credentials == null)
			return;
		SaveData("folder_login", "siwa_credential.bin", credentials);
	}
	
	/// <summary>
	/// 讀取 Sign In with Apple 憑證
	/// </summary>
	public static SIWACredentials LoadSIWACredentials() {
		var data = LoadData<SIWACredentials>("folder_login", "siwa_credential.bin");
		if (data == null) {
			return new SIWACredentials();
		}
		return data;
	}
	#endregion
	
	#region SDK 方法
	/// <summary>
	/// iOS SDK (FB或Apple)登出時回傳的是Int為登入方式 / 1FB, 2Google, 3http, 4Guest, 5SMS
	/// LoadLoginData() 中LoginType存的是Int 0FB, 1GM, 2Guest, 3SMS
	/// </summary>
	public static string GetPlatformName(int loginType) {
		// Uses the stored login type numbering. Unknown values come back as their number in text.
		switch (loginType) {
		case (0):
			return "Facebook";
		case (1):
			return "GM/帳密";
		case (2):
			return "Guest";
		case (3):
			return "SMS";
		case (4):
			return "WeChat";
		case (5):
			return "QQ";
		case (6):
			return "Apple";
		default:
			return loginType.ToString();
		}
	}
	#endregion
	
	#region 本地端本機的快速登入
	//判定是否需要失效，ＦＢ 登入後需要重認
	public static void PlayerPrefsSetLong( string key, long value )
	{
		// PlayerPrefs stores only 32-bit ints, so the long is split into a high half under key+"H"
		// and a low half under key+"L".
		PlayerPrefs.SetInt( key + "H", (int)(value >> 32) );//為避免截斷 int 32 ，所以要先傳左邊 ＞>32
		PlayerPrefs.SetInt( key + "L", (int)(value & 0xFFFFFFFF) );
	}
	
	public static long PlayerPrefsGetLong( string key, long defaultValue )
	{
		long result;
		
		// The default is split the same way, so a missing key reads back as defaultValue.
		long resultH = PlayerPrefs.GetInt( key + "H", (int)( defaultValue >> 32 ) );
		int resultL = PlayerPrefs.GetInt( key + "L", (int)( defaultValue & 0xFFFFFFFF ) );
		
		// Masking the low int with 0xFFFFFFFF stops its sign bit from spreading into the upper
		// half. Example: 0x180000000 is stored as H=1 and L=-2147483648, and reads back as
		// 0x180000000.
		result = ( ( resultH << 32 ) | ( resultL & 0xFFFFFFFF ) );
		
		return result;
	}
	
	public static bool NeedReauthorize( bool test = false )
	{
		DateTime now = DateTime.UtcNow;
		// The stored value is DateTime ticks. When it is missing, 0 gives year 1, so
		// reauthorization is always reported as needed.
		long lastLoginTimeTicks = PlayerPrefsGetLong( "LastFBSDKLoginTime", 0 );
		DateTime lastLoginTime = new DateTime( lastLoginTimeTicks ); 
		
		// Test mode uses a 30-second window instead of 90 days.
		if (test) {
			if (now.Subtract (lastLoginTime).TotalSeconds > 30) {
				Debug.LogWarning ("測試 Facebook 過久(30秒)沒登入，自動呼叫登入(FB Access Token 由 Facebook SDK 管理)");
				return true;
			}
		} else if (now.Subtract (lastLoginTime).TotalDays > 90) {
			return true;
		}
		
		return false;
	}
	#endregion
	
	#region 賽馬場專用 Facade 暱稱
	/// <summary>
	/// 手機門號轉成賽馬場精靈名稱 (號碼除以90取餘數加1)
	/// </summary>
	/// <param name="phoneUserName">玩家原來的phoneUserName為: P_手機號碼，現變成這裡的參數</param>
	/// <param name="xmlReady">xml載入並成功解析後回呼，回呼時提示UI立刻更新facade暱稱</param>
	public static string HorseFy(string phoneUserName, ref bool xmlReady)
	{
		// xmlReady turns false only when horse data is not loaded yet. The input is then returned
		// unchanged.
		xmlReady = true;
		if (!cs_xml_data.getInstance.IsHorseDataReady)
		{
			xmlReady = false;
			return phoneUserName; // 尚未載入，所以回傳原本電話號碼
		}
		// Earlier results are served from the static cache, keyed by the full "P_" name.
		if (phoneUserName != null && _horsefyCache.ContainsKey(phoneUserName))
		{
			return _horsefyCache[phoneUserName];
		}
		if (string.IsNullOrEmpty(phoneUserName))
		{
			return string.Empty;
		}
		if (phoneUserName.StartsWith("P_") == false)
		{
			return phoneUserName; // 不起始為 "P_"，代表使用 Facebook 等其他登入法，回傳原輸入值
		}
		// Every "P_" and any NUL padding at the ends are removed before validation.
		string phoneNo = phoneUserName.Replace("P_", string.Empty).Trim('\0');
		
		//門號驗證 10碼
		if (GMethod.IsCellPhoneNumber(phoneNo) == false)
		{
			return phoneUserName;
		}
		int phoneDigits;
		bool successParse = Int32.TryParse(phoneNo, out phoneDigits);
		if (successParse)
		{
			// Maps the number to a name index from 1 to 90. Example: "P_0912345678" gives
			// 912345678, remainder 18 when divided by 90, so index 19.
			string result = cs_xml_data.getInstance.GetHorseDataName(phoneDigits % 90 + 1);
			_horsefyCache.Add(phoneUserName, result);
			return result;
		}
		return phoneUserName;
	}
	
	public static string HorseFy(string phoneUserName)
	{
		// For callers that do not need the readiness flag.
		bool xmlReady = false;
		return HorseFy(phoneUserName, ref xmlReady);
	}
	
	//ps. PhoneUserID = P_手機號碼
	private static Dictionary<string, string> _horsefyCache = new Dictionary<string, string>();
	
	#endregion
	
	#region Call Agent專用 Get TimeStamp ID
	
	private static string GenerateTimeStampBasedID()
	{
		//為避免變數的截斷，改以長度 = n * ( 8 / 6 ) 的 Base64String
		long idRaw = DateTime.Now.Ticks;
		// 8 tick bytes encode to a 12-character Base64 string ending in one '='.
		byte[] bytes = BitConverter.GetBytes(idRaw); //小端在前 8 Bytes
		string result = Convert.ToBase64String(bytes);
		return result;
	}
	
	public static string GetTimeStampID()
	{
		// Generated once and kept in PlayerPrefs, so later calls return the same ID.
		string TimeStampID = PlayerPrefs.GetString("TimeStampID", string.Empty);
		if (string.IsNullOrEmpty(TimeStampID))
		{
			TimeStampID = GenerateTimeStampBasedID();
			PlayerPrefs.SetString("TimeStampID", TimeStampID);
			PlayerPrefs.Save();
		}
		return TimeStampID;
	}
	#endregion
	
	#region 年齡確認
	public static bool ConfirmAge()
	{
		// Any non-zero stored value means the age was already confirmed.
		bool result = PlayerPrefs.GetInt("AgeConfirmed", 0) == 0 ? false : true;
		string savedQPKey = PlayerPrefs.GetString("qpKey");
		int isFirstFBAccount = PlayerPrefs.GetInt("FirstFacebookPlayer", -1);
		// A saved quick-play key, or a FirstFacebookPlayer value of 0, counts as confirmed and is
		// saved so the check passes from then on.
		if (!string.IsNullOrEmpty(savedQPKey) || isFirstFBAccount == 0)
		{
			// 年齡有一旦確認就不再進行確認
			if (result == false)
			{
				result = true;
				PlayerPrefs.SetInt("AgeConfirmed", 1);
				PlayerPrefs.Save();
			}
		}
		
		if (result == false)
		{
			// Still unconfirmed: notifies LoginSubject with event 1016 and returns false.
			LoginSubject.Instance.SubjectNotify(1016, null); // 呼叫年齡確認的方法
		}
		
		return result;
	}
	#endregion
	
	public static int GetPatchDataIndex( int gameID )
	{
		// Maps a game id to its patch data index. Unlisted ids return -1 and are logged in debug
		// builds.
		int index = -1;
		
		switch( gameID )
		{
			case 5:		index = 10000; break;
			case 4:		index = 20000; break;
			case 9:		index = 30000; break;
			case 11:	index = 60000; break;
			case 15:	index = 70000; break;
			case 16:	index = 80000; break;
			case 18:	index = 80001; break;
			case 20:	index = 90001; break;
			case 21:	index = 100001; break;
			case 23:	index = 120001; break;
			case 22:	index = 110001; break;
			default:
				if(GameConfig.DEBUG)Debug.Log( "error gameID!!: " + gameID );
				break;
		}
		return index;
	}

}
