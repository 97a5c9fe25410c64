// An integer kept as a float (named only by number, which does not use it)
public struct floatedInt
{
}
