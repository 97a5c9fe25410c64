// An integer that keeps its string (in a format), remade only when the integer changes
public class stringedInt
{
	private int number;
	private string format;

	public string valueString { get; private set; }

	public stringedInt( int value, string format )
	{
		this.format = format;
		this.value = value;
	}

	public int value
	{
		get
		{
			return number;
		}
		set
		{
			if( valueString != null && value == number )
				return;

			number = value;
			valueString = number.ToString( format );
		}
	}
}
