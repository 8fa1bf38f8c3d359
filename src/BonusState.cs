/// <summary>
/// An enum of three bonus states, valued 0, 1 and 2 in order.
/// </summary>
public enum BonusState
{
	Already,
	Normal,
	Cannot
}
