/// <summary>
/// The byte maps the file format applies to stored keys and paths: b (US English) or d (other
/// cultures) on the way in, c or e, their inverses, on the way out. No source gives other values,
/// so each maps every byte to itself.
/// </summary>
public static class CodeTables
{
	public static byte[] b = IdentityMap();
	public static byte[] c = IdentityMap();
	public static byte[] d = IdentityMap();
	public static byte[] e = IdentityMap();

	private static byte[] IdentityMap()
	{
		byte[] map = new byte[256];
		for (int i = 0; i < map.Length; i++)
		{
			map[i] = (byte)i;
		}
		return map;
	}
}
