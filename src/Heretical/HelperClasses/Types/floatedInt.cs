// An integer kept as a float (only named by number; nothing uses it yet)
public struct floatedInt
{
}
