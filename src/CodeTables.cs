/// <summary>
/// The byte maps the file format applies to stored keys and paths: UsMap (US English) or OtherMap
/// (other cultures) on the way in, UsUnmap or OtherUnmap, their inverses, on the way out.
/// Each maps every byte to itself.
/// </summary>
public static class CodeTables
{
	public static byte[] UsMap = IdentityMap();
	public static byte[] UsUnmap = IdentityMap();
	public static byte[] OtherMap = IdentityMap();
	public static byte[] OtherUnmap = IdentityMap();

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
