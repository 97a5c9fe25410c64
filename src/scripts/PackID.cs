// Shop packs, in the order of the shop's pack buttons (PackManager.LoadButtonData).
public enum PackID
{
	Rate,
	Micro,
	Mini,
	Big,
	Mega,
	Ultra
}
