/// <summary>
/// The keywords a new database starts with: none.
/// </summary>
public static class Defaults
{
	public static string[] Keywords = new string[0];
}
