// A pair of strings
public struct stringPair
{
	public string first;
	public string last;

	public stringPair( string first, string last )
	{
		this.first = first;
		this.last = last;
	}
}
