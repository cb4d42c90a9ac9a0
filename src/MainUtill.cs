public static class MainUtill {

	/// <summary>
	/// Set when a vehicle is bought, so that the buy sound plays.
	/// </summary>
	public static bool PlayBuySound;
}
