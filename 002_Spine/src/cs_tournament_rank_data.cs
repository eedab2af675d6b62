/// <summary>
/// Mutable leaderboard row: score, rank, data type, used and total spin counts, and references to a
/// person and a club record. Each is set through its property after the empty constructor. No
/// setter checks its value or keeps the fields consistent with each other.
/// </summary>
public class cs_tournament_rank_data
{
    private double _score;
    private int _rank;
    private int _datatype;
    private int _usedSpins = 0;
    private int _totalSpins = 0;
    /// <summary>
    /// Both references start null and stay null until assigned, so readers of PersonData and
    /// ClubData must allow for that.
    /// </summary>
    private cs_tournament_person_data _person_data;
    private cs_tournament_club_data _club_data;

    public cs_tournament_rank_data()
    {

    }

    public double Score
    {
        get
        {
            return _score;
        }
        set
        {
            _score = value;
        }
    }

    public int Rank
    {
        get
        {
            return _rank;
        }
        set
        {
            _rank = value;
        }
    }

    public int DataTpye
    {
        get
        {
            return _datatype;
        }
        set
        {
            _datatype = value;
        }
    }

    public int UsedSpins
    {
        get
        {
            return _usedSpins;
        }
        set
        {
            _usedSpins = value;
        }
    }

    public int TotalSpins
    {
        get
        {
            return _totalSpins;
        }
        set
        {
            _totalSpins = value;
        }
    }

    /// <summary>
    /// Holds the assigned object itself, so later changes to that person record show through here.
    /// </summary>
    public cs_tournament_person_data PersonData
    {
        get
        {
            return _person_data;
        }
        set
        {
            _person_data = value;
        }
    }

    public cs_tournament_club_data ClubData
    {
        get
        {
            return _club_data;
        }
        set
        {
            _club_data = value;
        }
    }
}
