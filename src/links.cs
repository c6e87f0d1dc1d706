/// <summary>
/// Addresses the menus open. more_games_link1 is replaced by the page remote_more_games fetches.
/// </summary>
public static class links
{
	public static string more_games_link = "https://www.moregames.example/more_games.html";
	public static string more_games_link1 = "https://www.moregames.example/more_games.html";
	public static string rate_us_link = "https://play.google.com/store/apps/details?id=com.moregames.sniper";
	public static string privacy_link = "https://www.moregames.example/privacy.html";
	public static string fb_link = "https://www.facebook.com/moregames.example";
}
