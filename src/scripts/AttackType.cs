// What kills the frog, and what an Immunity protects against (PlayerScript.HasLife groups them).
public enum AttackType
{
	None,
	All,
	Creature,
	Cat,
	Crab,
	Croc,
	Eel,
	Fish,
	Shark,
	SharkMouth,
	Snake,
	Spider,
	Squid,
	Scorpion,
	Fire,
	Fence,
	FencePark,
	NotFence,
	Projectile,
	Bullet,
	Spear,
	Vehicle,
	Chopper
}
