// A chance (0 to 1) to roll against
public struct randChance
{
	private float chance;

	public randChance( float chance )
	{
		this.chance = chance;
	}

	// True with the probability of the chance
	public bool roll
	{
		get
		{
			return HelpMath.RollAgainst( chance );
		}
	}
}
