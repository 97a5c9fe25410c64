using System.Collections.Generic;

// A list of integers that keeps its string (comma separated)
public class stringedList
{
	private List<int> values = new List<int>();
	private string valuesString = string.Empty;

	public void Add( int value )
	{
		values.Add( value );
		valuesString = values.Count == 1 ? value.ToString() : string.Concat( valuesString, ", ", value );
	}
}
