// Currency a frog is priced in (Mystery: unlocked by a secret, not bought).
public enum Currency
{
	Null,
	Flies,
	Gems,
	Mystery
}
