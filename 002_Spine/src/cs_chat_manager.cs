/*
 * Keeps chat state for two channels: room chat in RecvDate_N and club chat in RecvDate_C, each a
 * buffer capped at 100 cs_chat_data entries. The constructor calls init, which empties both
 * buffers, sets the language, club and room IDs to -1, and leaves chat stopped. onSetChennel and
 * onClubChennel record which room, language or club a buffer belongs to, and empty it when that
 * changes. addNewChat unpacks an incoming ArrayList, routes the entry by channel type to one
 * buffer, and raises IsUpdate so a view can redraw.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class cs_chat_manager
{
    private Boolean _isIconShine;
    private Boolean _isLoading;
    private Boolean _isIgnoreWait;
    
    public enum ChatStatus
    {
        None = 0,
        RoomFirst,
        RoomNormal,
        OpenChannel,
        ChooseLang,
        Silent,
        Default = None,
    };

    private ChatStatus      _status;

    public enum CAckType
    {
        CACK_OK = 0,
        CACK_CHL_EXIST,
        CACK_CHL_NOTEXIST,
        CACK_USER_NOTEXIST,
        CACK_REJECT,
        CACK_REMOVE_REJECT,
        CACK_IN_CHANNEL,
        CACK_CHLTYPE_EXCEED
    };

	// 收發資料
	public class ChatRecvData
	{
		/// <summary>
		/// maxCount caps the buffer; addNewChat trims it to this size as entries arrive.
		/// </summary>
		public ChatRecvData(int maxCount)
        {
			_bufMaxCount = maxCount;
		}

        private Boolean         _isUpdate;
        public Boolean IsUpdate 
		{ 
			get { return _isUpdate; }
			set { _isUpdate = value; }
		}

		private int             _bufMaxCount;
		private List<cs_chat_data>	_chatBuf = new List<cs_chat_data>();        
        public List<cs_chat_data> GetChatBuf 
		{ 
			get { return _chatBuf; }
		}
		public int MaxCount { get { return _bufMaxCount; } }
		
		public void addNewChat(cs_chat_data data)
		{
			// Once full, the oldest entry at index 0 is dropped before appending. With a cap of
			// 100, the 101st chat evicts the first, so the count stays at the cap.
			if (_chatBuf.Count == _bufMaxCount)
			{
				_chatBuf.RemoveAt(0);
			}
            _chatBuf.Add(data);
		}

		public void clear()
		{
			// Clearing also resets IsUpdate, so an emptied buffer is not reported as changed.
			_chatBuf.Clear();
			_isUpdate = false;
		}
	};

    public ChatRecvData                 RecvDate_N;
    public ChatRecvData RecvDate_C;
    
    /// <summary>
    /// Starts true and init sets it back to true, so addNewChat ignores every message until
    /// IsStopChat is set false.
    /// </summary>
    private Boolean                     _isStopChat = true;
    public  Boolean IsStopChat { get { return _isStopChat; } set { _isStopChat = value; } }
    
    public Boolean IsIconShine
    {
        get { return _isIconShine; }
        set { _isIconShine = value; }
    }

    public Boolean IsLoading
    {
        get { return _isLoading; }
        set { _isLoading = value; }
    }

    public Boolean IsIgnoreWait
    {
        get { return _isIgnoreWait; }
        set { _isIgnoreWait = value; }
    }
    
    /// <summary>
    /// Stays -1 until onSetChennel records a room channel. It is read-only, so only that method
    /// changes it.
    /// </summary>
    private int _language = -1;
    public int Language { get { return _language; } }
    
    private int _clubID = -1;
    public int ClubID { get { return _clubID; } set{ _clubID = value; } }
    
    private int _roomID = -1;
    public int RoomID { get { return _roomID; } }

    //緩衝區最大值
    private int _maxCount = 100;

    //最小聊天等級
    private int _minChatLv = 1;
    public int MinChatLv { get { return _minChatLv; } set { _minChatLv = value; } }

    public ChatStatus Status
    {
        get { return _status; }
        set { _status = value; }
    }
    
    public cs_chat_manager()
    {
    	RecvDate_N = new ChatRecvData(_maxCount);
    	RecvDate_C = new ChatRecvData(_maxCount);
    	
        init();
    }
    
    public void init()
    {
    	_isStopChat = true;
    	_isLoading = false;
        _isIgnoreWait = false;
        _isIconShine = false;
        _language = -1;
        _clubID = -1;
        _roomID = -1;

        RecvDate_N.clear();        
        RecvDate_C.clear();
        
        _status = ChatStatus.None;
    }
    
    public void clearChatBuf()
    {
        RecvDate_N.clear();        
        RecvDate_C.clear();
    }
    
    /// <summary>
    /// A result of 0 means success. Any other code returns false and is logged when
    /// GameConfig.DEBUG is set.
    /// </summary>
    public Boolean checkEnterRoomResult(int result)
    {
        if (result == 0)
		{
			return true;
		}
		
        if (GameConfig.DEBUG)
        {
            Debug.LogError("onChangeChennel fail:" + result);
        }
        return false;
    }

    /// <summary>
    /// Only the room channel type changes state, apart from clearing the loading flag. Rejoining
    /// the same language and room keeps the buffer and marks it for redraw; any other language or
    /// room empties it and stores the new pair.
    /// </summary>
    public void onSetChennel(int type, int lang, int roomID)
    {
        if (_isLoading)
        {
        	_isLoading = false;
        }
        
        if (type == (Int32)CMD_FLASH.C_CID_ROOM)
        {
            if (lang == _language && roomID == _roomID)
            {
            	RecvDate_N.IsUpdate = true;
            }
            else
            {
            	RecvDate_N.clear();
                _language = lang;
                _roomID = roomID;           
            }
        }
	}
    
    public void onClubChennel(int clubId)
    {
        // The buffer is reused only when the club is the same and it already holds chats.
        // Rejoining the same club with an empty buffer still clears it and reassigns the ID.
        if (clubId == _clubID && RecvDate_C.GetChatBuf.Count > 0)
        {
            RecvDate_C.IsUpdate = true;
        }
        else
        {
            RecvDate_C.clear();
            //新進的團
            _clubID = clubId;
        }
    }

    public void leaveClub()
    {
        // Sets 0, not the -1 that init uses.
        _clubID = 0;
        RecvDate_C.clear();
    }

    /// <summary>
    /// args[0] is the channel type. For system lines, args[1] is the content and the name is a
    /// localized string. For player lines, args[1] to args[6] are face index, login type, account
    /// ID, name, content and web UID. The casts need exactly those types.
    /// </summary>
    public void addNewChat(ArrayList args, Boolean isSystem = false)
    {
        if (IsStopChat)
        {
        	return;
        }
        
        int Type = (int)args[0];
        
        cs_chat_data cData = new cs_chat_data();
        cData.IsSystem = isSystem;
        
        if (isSystem)
        {
			cData.Name 	= GMethod.getLocalizeString("4100");
			cData.Content		= (string)args[1];	
        }
        else
        {
        	// Only player chats light the chat icon; system lines leave it unchanged.
        	_isIconShine   = true;
			cData.FaceIndex		= (int)args[1];
			cData.LoginType		= (int)args[2];
			cData.AccID			= (int)args[3];
			cData.Name 	= (string)args[4];
			cData.Content	= (string)args[5];
			cData.WebUID    = (string)args[6];            
        }

        // Types other than room or club build the entry and then drop it.
        if (Type == (Int32)CMD_FLASH.C_CID_ROOM)
        {
        	RecvDate_N.IsUpdate = true;
            RecvDate_N.addNewChat(cData); 
        }
        else if (Type == (Int32)CMD_FLASH.C_CID_CLUB)
        {
        	RecvDate_C.IsUpdate = true;
            RecvDate_C.addNewChat(cData); 
        }

    }
}
