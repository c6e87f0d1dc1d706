/// <summary>
/// Settings shared across scenes for the running session.
/// </summary>
public static class GameManager1
{
	/// <summary>
	/// Set by the in-game next button so the menu opens at level selection.
	/// </summary>
	public static bool make_weapon_selection;
	public static bool isMusicMute;
	public static bool isSoundMute;
}
