/// <summary>
/// Gamble states of the Mario table.
/// </summary>
public enum DefGABlESTATE
{
	STATE00 = 0,
	STATE01,
	STATE02,
	STATE03,
	STATE04,
	STATE05,
	STATE06,
	STATE07,
	STATE08,
}
