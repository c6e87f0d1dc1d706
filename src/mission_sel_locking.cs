/// <summary>
/// A mission holds 20 levels, as main_menu_1.level_btn_pressed counts them.
/// </summary>
public static class mission_sel_locking
{
	public static int levels_in_mission = 20;
}
