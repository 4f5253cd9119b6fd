/// <summary>
/// Difficulty modes, valued 0 to 3 in declaration order.
/// </summary>
public enum Difficulty{
Normal,
Dummy,
Reposition,
DumAndRepo
}
