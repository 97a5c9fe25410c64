// A float kept as an integer (named only by number, which does not use it)
public struct intedFloat
{
}
