/*
 * Two plain data holders with get/set properties over private fields. cs_pachislot_movie_data
 * carries a name, a callback name, a wait value, a mode and a light event ID.
 * cs_pachislot_movie_dataClip carries a name, a wait value, a mode and a next flag.
 */
using UnityEngine;

public class cs_pachislot_movie_data 
{
	private string _name = string.Empty;	
	private string _callbackname = string.Empty;
	private int _isWait = 0;
	private int _mode = 99;
	private int _lightEventID = 0;
	
	
	/// <summary>
	/// Assigns the same defaults as the field initializers again: empty strings, 0 for the wait
	/// value and the light ID, and 99 for the mode.
	/// </summary>
	public cs_pachislot_movie_data()
	{
		this._name = string.Empty;
		this._callbackname = string.Empty;
		this._isWait = 0;
		this._mode = 99;
		this._lightEventID = 0;
	}
	
	public string NAME
	{
		get { return this._name; }
		set { this._name = value; } 
	}
	
	public string CALLBACKNAME
	{
		get { return this._callbackname; }
		set { this._callbackname = value; } 
	}
	
	public int ISWAIT
	{
		get { return this._isWait; }
		set { this._isWait = value; } 
	}
	
	public int MODE
	{
		get { return this._mode; }
		set { this._mode = value; } 
	}

	public int LIGHT
	{
		get { return this._lightEventID; }
		set { this._lightEventID = value; } 
	}
}

public class cs_pachislot_movie_dataClip
{
	private string _name = string.Empty;	
	private int _isWait = 0;
	/// <summary>
	/// Defaults match the other class (mode 99, wait 0), plus ISNEXT false.
	/// </summary>
	private int _mode = 99;
	private bool _isNext = false;
	
	public cs_pachislot_movie_dataClip()
	{
	}
	
	public string NAME
	{
		get { return this._name; }
		set { this._name = value; } 
	}
	
	public int ISWAIT
	{
		get { return this._isWait; }
		set { this._isWait = value; } 
	}
	
	public int MODE
	{
		get { return this._mode; }
		set { this._mode = value; } 
	}
	

	public bool ISNEXT
	{
		get { return this._isNext; }
		set { this._isNext = value; } 
	}
}
