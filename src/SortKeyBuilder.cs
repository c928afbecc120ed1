using System.Windows.Forms;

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
	public static ByteString BuildSortKey(ByteString strS, int iLen)
	{
		ByteString strRet = new ByteString((uint)iLen);
		ByteString strCheck;
		ByteString _strC;
		ByteString _strT;

		_strC = new ByteString();
		_strC.AssignText("A ");
		_strT = new ByteString();
		_strT.AssignText("AN ");
		strCheck = new ByteString();
		strCheck.AssignText("THE ");
		
		// The trimming and case step runs before the article test, so the prefixes "A ", "AN " and
		// "THE " are matched on the normalised text.
		strRet.AssignFrom(strS.TrimLeading((sbyte)32));
		strRet.AssignFrom(ByteString.ToUpper(strRet));
		// "A " is tested before "AN " and "THE "; the trailing space keeps words like "ANT" from
		// losing their first letter.
		if (strRet.StartsWith(_strC))
		{
			// Removes the 2-byte "A " prefix, so "A DAY" sorts as "DAY".
			strRet.AssignFrom(strRet.Substring(2u, (uint)(strS.TerminatedLength() + 1)));
		}
		else if (strRet.StartsWith(_strT))
		{
			strRet.AssignFrom(strRet.Substring(3u, (uint)(strS.TerminatedLength() + 1)));
		}
		else if (strRet.StartsWith(strCheck))
		{
			strRet.AssignFrom(strRet.Substring(4u, (uint)(strS.TerminatedLength() + 1)));
		}
		// Trims again so that space left after the prefix is gone does not affect ordering.
		strRet.AssignFrom(strRet.TrimLeading((sbyte)32));
		strRet.AssignFrom(strRet.ToAscii());
		return strRet;
	}
}
