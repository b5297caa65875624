/// <summary>
/// Anchor positions; Manual means a position set by hand.
/// </summary>
public enum AlignPos
{
	none,
	
	/// <summary>
	/// |
	/// </summary>
	upperCenter,
	
	upperRight,
	
	upperLeft,
	
	/// <summary>
	/// |
	/// </summary>
	DownCenter,
	
	/// <summary>
	///  \
	/// </summary>
	DownRight,
	
	/// <summary>
	/// /
	/// </summary>
	DownLeft,
	
	/// <summary>
	/// |
	/// </summary>
	MiddleCenter,
	
	/// <summary>
	/// <-
	/// </summary>
	MiddleLeft,
	
	/// <summary>
	/// ->
	/// </summary>
	MiddleRight,
	
	/// <summary>
	/// custom
	/// </summary>
	Manual,
}
