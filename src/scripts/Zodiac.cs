// A frog's star sign. The order is that of HelpString.ToZodiac's code table: each value is its row's index.
public enum Zodiac
{
	Unknown,
	Capricorn,
	Aquarius,
	Pisces,
	Aries,
	Taurus,
	Gemini,
	Cancer,
	Leo,
	Virgo,
	Libra,
	Scorpio,
	Ophiuchus,
	Sagittarius
}
