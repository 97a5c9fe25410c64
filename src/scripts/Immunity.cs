// What a frog survives (GlobalSettings.GetFrogImmunity); a permanent immunity is never used up.
public struct Immunity
{
	public readonly AttackType type;
	public readonly bool permanent;
	
	public Immunity(AttackType type, bool permanent)
	{
		this.type = type;
		this.permanent = permanent;
	}
}
