// A float kept as an integer (only named by number; nothing uses it yet)
public struct intedFloat
{
}
