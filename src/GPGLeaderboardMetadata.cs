/// <summary>Models a GPGLeaderboardMetadata object.</summary>
public class GPGLeaderboardMetadata {
	public string title;

	/// <summary>
	/// Sort order of the leaderboard as delivered by the service.
	/// </summary>
	public double order;

	public string leaderboardId;

	public string iconUrl;
}
