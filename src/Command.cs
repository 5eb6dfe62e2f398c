/// <summary>
/// One of the four unit steps that Player moves by.
/// </summary>
public enum Command
{
	UP,
	DOWN,
	LEFT,
	RIGHT
}
