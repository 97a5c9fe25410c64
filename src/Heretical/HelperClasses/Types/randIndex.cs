// A random index below a count that never repeats the last one, and remembers it
public class randIndex
{
	private HelpMath.RandomIndex randomIndex;
	private int count;

	// The index picked last
	public int value { get; private set; }

	public randIndex( int count )
	{
		this.count = count;
		randomIndex = new HelpMath.RandomIndex( count );
	}

	// Picks the next random index (not the same as the last)
	public int next
	{
		get
		{
			value = randomIndex.GetNext();
			return value;
		}
	}

	// Picks this index instead of a random one
	public int ForcedTo( int forcedIndex )
	{
		value = randomIndex.ForceTo( forcedIndex );
		return value;
	}

	/// <summary>
	/// True when the index lies within the count as HelpProof.VerifyIndex judges it, whether or not
	/// it was ever picked.
	/// </summary>
	public bool Contains( int queryIndex )
	{
		return HelpProof.VerifyIndex( queryIndex, count );
	}
}
