public class SortKeyBuilder
{
	/**
	 * Remove a leading A, AN or THE from text
	 * for the convenience of sorting.
	 *
	 * @param	text
	 * @param	length
	 *
	 * @return	Converted string.
	 */
	public static ByteString BuildSortKey(ByteString text, int length)
	{
		ByteString key = new ByteString((uint)length);
		ByteString articleThe;
		ByteString articleA;
		ByteString articleAn;

		articleA = new ByteString();
		articleA.AssignText("A ");
		articleAn = new ByteString();
		articleAn.AssignText("AN ");
		articleThe = new ByteString();
		articleThe.AssignText("THE ");
		
		// The trimming and case step runs before the article test, so the prefixes "A ", "AN " and
		// "THE " are matched on the normalised text.
		key.AssignFrom(text.TrimLeading((sbyte)32));
		key.AssignFrom(ByteString.ToUpper(key));
		// "A " is tested before "AN " and "THE "; the trailing space keeps words like "ANT" from
		// losing their first letter.
		if (key.StartsWith(articleA))
		{
			// Removes the 2-byte "A " prefix, so "A DAY" sorts as "DAY".
			key.AssignFrom(key.Substring(2u, (uint)(text.TerminatedLength() + 1)));
		}
		else if (key.StartsWith(articleAn))
		{
			key.AssignFrom(key.Substring(3u, (uint)(text.TerminatedLength() + 1)));
		}
		else if (key.StartsWith(articleThe))
		{
			key.AssignFrom(key.Substring(4u, (uint)(text.TerminatedLength() + 1)));
		}
		// Trims again so that space left after the prefix is gone does not affect ordering.
		key.AssignFrom(key.TrimLeading((sbyte)32));
		key.AssignFrom(key.ToAscii());
		return key;
	}
}
