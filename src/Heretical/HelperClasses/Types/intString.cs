// An integer paired with a string (a key and its text, or a text and its number); built in either order
public struct intString
{
	public int value;
	public string valueString;

	public intString( int value, string valueString )
	{
		this.value = value;
		this.valueString = valueString;
	}

	public intString( string valueString, int value )
	{
		this.value = value;
		this.valueString = valueString;
	}
}
