// A frog's gender. The order is that of HelpString.ToGender's code table: each value is its row's index.
public enum Gender
{
	Unknown,
	Female,
	Male,
	Both,
	BothFemale,
	BothMale,
	Agender,
	Androgene,
	Neutrois,
	Genderqueer,
	Demifemale,
	Demimale,
	Fluid,
	Questioning,
	All,
	Agellow,
	Omnigen,
	IceFire,
	RoyCel
}
