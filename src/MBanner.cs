/// <summary>
/// The banner strip at the bottom of the screen.
/// </summary>
public class MBanner {
	// In screen pixels.
	public static float height = 50;
}
