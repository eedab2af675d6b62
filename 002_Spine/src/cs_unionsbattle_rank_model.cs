/*
 * Holds one entry of a union-battle ranking as plain read-write properties, each backed by a
 * private field with no validation and no derived values. A team score and a score sit beside one
 * person's rank, account id, score, gold, name and level, plus two cs_tournament_person_data
 * values for league and battle rank data. Nothing here is computed, so whatever fills the model
 * must set every value it later reads.
 */
using System;
using UnityEngine;
public class cs_unionsbattle_rank_model
{
	private double _team_score;

	/// <summary>
	/// System.Double is the same type as double, so Score behaves exactly like TeamScore.
	/// </summary>
	private Double _score;

	private cs_tournament_person_data _league_rank_data;

	private int _person_rank;

	private uint _person_accid;

	private double _person_score;

	private double _person_gold;

	private string _person_name;

	private int _person_level;

	private cs_tournament_person_data _battle_rank_data;

	public double TeamScore
	{
		get
		{
			return this._team_score;
		}
		set
		{
			this._team_score = value;
		}
	}

	public Double Score
	{
		get
		{
			return this._score;
		}
		set
		{
			this._score = value;
		}
	}

	public cs_tournament_person_data LeagueRankData
	{
		get
		{
			return this._league_rank_data;
		}
		set
		{
			this._league_rank_data = value;
		}
	}

	public int PersonRank
	{
		get
		{
			return this._person_rank;
		}
		set
		{
			this._person_rank = value;
		}
	}

	public uint PersonAccid
	{
		get
		{
			return this._person_accid;
		}
		set
		{
			this._person_accid = value;
		}
	}

	public double PersonScore
	{
		get
		{
			return this._person_score;
		}
		set
		{
			this._person_score = value;
		}
	}

	public double PersonGold
	{
		get
		{
			return this._person_gold;
		}
		set
		{
			this._person_gold = value;
		}
	}

	public string PersonName
	{
		get
		{
			return this._person_name;
		}
		set
		{
			this._person_name = value;
		}
	}

	public int PersonLevel
	{
		get
		{
			return this._person_level;
		}
		set
		{
			this._person_level = value;
		}
	}

	public cs_tournament_person_data BattleRankData
	{
		get
		{
			return this._battle_rank_data;
		}
		set
		{
			this._battle_rank_data = value;
		}
	}
}
