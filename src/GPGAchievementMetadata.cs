/// <summary>Models a GPGAchievementMetadata object.</summary>
public class GPGAchievementMetadata {
	/*
	   Steps are formatted according to the user's formatting
      locale. When incrementing, it is incremented using default
      formatting locale.
	*/
	public string formattedCompletedSteps;

	public string achievementId;

	public string achievementDescription;

	/*
	   Number of steps for this achievement. For standard
      achievements this will be 0, for incremental achievements it will
      be the number of steps required to fully unlock it.
	*/
	public int numberOfSteps;

	/*
	   Steps are formatted according to the user's formatting
      locale. When incrementing, they are incremented using default
      formatting locale.
	*/
	public string formattedNumberOfSteps;

	/// <summary>
	/// Kind of achievement; the text above says standard ones have 0 steps and incremental ones
	/// have a step target.
	/// </summary>
	public int type;

	public int state;

	public double lastUpdatedTimestamp;

	/// <summary>
	/// Progress as a double; its range is set by the plugin filling this record.
	/// </summary>
	public double progress;

	/// <summary>
	/// URL for the Revealed Image
	/// </summary>
	public string revealedIconUrl;

	/// <summary>
	/// URL for Unlocked Image
	/// </summary>
	public string unlockedIconUrl;

	public string name;

	/*
	   Completed steps for achievement, pending incrementals available, 
      etc. For standard achievements this will be 0 if not unlocked and 1
      if unlocked. For incremental achievements this will report how
      many steps the player has taken. If they have completed the
      achievement, this value should equal getNumberOfSteps(). Note that
      if a player has unlocked an achievement and then access the
      incremental API to make more progress, it is possible for
      getCompletedSteps() to be greater than getNumberOfSteps() and this
      achievement to have a STATE_REVEALED state. This indicates the
      player has in fact made progress on what will actually be an
      achievement when it syncs to the server.
	*/
	public int completedSteps;
}
