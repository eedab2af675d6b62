/*
 * Holds one chat line. cs_chat_manager fills only Name, Content and IsSystem for system lines, and
 * fills face, login type, account ID and web UID as well for player lines.
 */
using System;

public class cs_chat_data
{
	private Int32 _nFaceIndex;
	private Int32 _nLoginType;
	private Int32 _nAccID;
	private String _szName;
	private String _szContent;
	private String _szWebUID;
	private Boolean _bIsSystem;

	public Int32 FaceIndex
	{
		get { return _nFaceIndex; }
		set { _nFaceIndex = value; }
	}
	
	public Int32 LoginType
	{
		get { return _nLoginType; }
		set { _nLoginType = value; }
	}
	
	public Int32 AccID
	{
		get { return _nAccID; }
		set { _nAccID = value; }
	}
	
	public String Name
	{
		get { return _szName; }
		set { _szName = value; }
	}
	
	public String Content
	{
		get { return _szContent; }
		set { _szContent = value; }
	}
	
	public String WebUID
	{
		get { return _szWebUID; }
		set { _szWebUID = value; }
	}
	
	public Boolean IsSystem
	{
		get { return _bIsSystem; }
		set { _bIsSystem = value; }
	}
}
