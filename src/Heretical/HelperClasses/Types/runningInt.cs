// Keeps the highest (or lowest) of the integers checked against it
public class runningInt
{
	private bool findLowest;
	private bool hasResult;

	public int result { get; private set; }

	public runningInt( bool findLowest )
	{
		this.findLowest = findLowest;
	}

	public void CheckAgainst( int value )
	{
		if( !hasResult || ( findLowest ? value < result : value > result ) )
		{
			result = value;
			hasResult = true;
		}
	}
}
