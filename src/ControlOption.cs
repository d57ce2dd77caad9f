/// <summary>
/// Control modes stored in Data.CurrentControl: swipe (and keys) or tilt.
/// </summary>
public class ControlOption
{
	public const int swipe = 0;
	public const int acceleration = 1;
}
