/// <summary>
/// A round flag and an income amount; reset returns them to false and zero.
/// </summary>
public class cs_roulette_income
{
    public bool bOnRound = false;
    public double nIncome = 0;
    public cs_roulette_income() { }

    public void reset()
    {
        bOnRound = false;
        nIncome = 0;
    }
}
