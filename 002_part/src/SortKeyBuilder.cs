using System.Windows.Forms;

/**
 * @file mp.cs
 */

public class SortKeyBuilder
{
	/**
	 * Remove a leading A, AN or THE from strS
	 * for the convenience of sorting.
	 *
	 * @param	strS
	 * @param	iLen
	 *
	 * @return	Converted string.
	 */
	public static ByteBlock BuildSortKey(ByteBlock strS, int iLen)
	{
		ByteBlock strRet = new ByteBlock((uint)iLen);
		ByteBlock strCheck;
		ByteBlock _strC;
		ByteBlock _strT;

		_strC = new ByteBlock();
		_strC.a("A ");
		_strT = new ByteBlock();
		_strT.a("AN ");
		strCheck = new ByteBlock();
		strCheck.a("THE ");
		
		// The trimming and case step runs before the article test, so the prefixes "A ", "AN " and
		// "THE " are matched on the normalised text.
		strRet.c(strS.a((sbyte)32));
		strRet.c(ByteBlock.a(strRet));
		// "A " is tested before "AN " and "THE "; the trailing space keeps words like "ANT" from
		// losing their first letter.
		if (strRet.g(_strC))
		{
			// Removes the 2-byte "A " prefix, so "A DAY" sorts as "DAY".
			strRet.c(strRet.a(2u, (uint)(strS.b() + 1)));
		}
		else if (strRet.g(_strT))
		{
			strRet.c(strRet.a(3u, (uint)(strS.b() + 1)));
		}
		else if (strRet.g(strCheck))
		{
			strRet.c(strRet.a(4u, (uint)(strS.b() + 1)));
		}
		// Trims again so that space left after the prefix is gone does not affect ordering.
		strRet.c(strRet.a((sbyte)32));
		strRet.c(strRet.e());
		return strRet;
	}
}
