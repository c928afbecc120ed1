/// <summary>
/// The keywords a new database starts with. No source gives them, so there are none.
/// </summary>
public static class Defaults
{
	public static string[] Keywords = new string[0];
}
