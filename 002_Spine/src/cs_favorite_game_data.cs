/*
 * Data holder for one favourite game entry, keeping account, sort, game and theme IDs, each in a
 * private field with a plain get and set property.
 */
using UnityEngine;

/**
 * @class cs_favorite_game_data
 * @brief お気に入りクラス
 */
public class cs_favorite_game_data
{
	private uint _accID;
	public uint AccID
	{
		get { return _accID; }
		set { _accID = value; }
	}

	// ソートIDマスターID
	private uint _sortID;
	public uint SortID
	{
		get { return _sortID; }
		set { _sortID = value; }
	}

	// ゲームID
	private uint _gameID;
	public uint GameID
	{
		get { return _gameID; }
		set { _gameID = value; }
	}

	// テーマID
	private uint _themeID;
	public uint ThemeID
	{
		get { return _themeID; }
		set { _themeID = value; }
	}
}
