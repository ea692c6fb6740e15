namespace Eltetix.CrazySlingShoot.Enums
{
	public enum AINO
	{
		One,
		Two,
		Three,
		Four,
		Five
	}

	public enum Gender
	{
		Male,
		Female
	}

	/// <summary>
	/// A zombie's difficulty; Extrme is spelled as its callers name it.
	/// </summary>
	public enum AILEVEL
	{
		Normal,
		Medium,
		High,
		Extrme
	}
}
