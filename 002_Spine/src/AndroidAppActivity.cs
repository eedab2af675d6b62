/*
 * A static bridge to one Java class. The static constructor binds jc once, and each method passes
 * its string arguments to the Java static method with the same name, returning that method's bool.
 * Every method returns false without calling Java when jc is null, so a caller cannot tell a
 * missing bridge from a false result on the Java side.
 */
using UnityEngine;



public class AndroidAppActivity : MonoBehaviour {

	static AndroidJavaClass jc;

	/// <summary>
	/// This runs once, before any static member is first used, so every method below shares this
	/// one handle.
	/// </summary>
	static AndroidAppActivity()
	{
		jc = new AndroidJavaClass("com.ray.androidAppActivity.AndroidAppActivity");
	}

	public static bool CheckApp(string packageName)
	{
		if(jc==null)
		{
		  return false;
		}
		
		return jc.CallStatic<bool>("CheckApp", packageName);
	}

	public static bool StartApp(string packageName)
	{
		if(jc==null)
		{
		  return false;
		}
		
		return jc.CallStatic<bool>("StartApp", packageName);
	}

	
	public static bool ShowGooglePlay(string packageName)
	{
				if(jc==null)
				{
					return false;			  
				}							

				return jc.CallStatic<bool>("ShowGooglePlay", packageName);
	}


	public static bool SendMessageBySelectedApp(string packageName, string message)
    {		
		    if(jc==null)
			{
				return false;			  
			}							
				
		    // The arguments go to Java in this order, package name first, then the message.
		    return jc.CallStatic<bool>("SendMessageBySelectedApp", packageName, message);
    }
	
	public static bool SendMessage(string message)
	{		
			if(jc==null)
			{
				return false;			  
			}							
			
		    bool flag = jc.CallStatic<bool>("SendMessage", message);
			
		    return flag;
	}
	
	public static bool SendImage(string message, string imagePath)
	{
	
			if(jc==null)
			{
				return false;			  
			}							
			
		    return jc.CallStatic<bool>("SendImage", message, imagePath);
	}
	
	

	
	public static bool SendMailBySelected(string mailSubject, string mailBody)
	{
			if(jc==null)
			{
				return false;			  
			}							
			
			bool flag = jc.CallStatic<bool>("SendMailBySelected", mailSubject, mailBody);
		
		    return flag;
	}
	
	public static bool SendMail(string mailSubject, string mailBody)
	{
			if(jc==null)
			{
				return false;			  
			}							
		
			bool flag = jc.CallStatic<bool>("SendMail", mailSubject, mailBody);
		
		    return flag;
	}

}
