/// <summary>
/// The string-resource ids of the database's errors; LastError holds None after a check that passed.
/// </summary>
public enum ErrorCode
{
	None = 0,
	IDS_E_DATABASE_FULL,
	IDS_E_TITLE_DIC_FULL,
	IDS_E_LABEL_DIC_FULL,
	IDS_E_ARTIST_DIC_FULL,
	IDS_E_PLAYLIST_FULL,
	IDS_E_PLAYLIST_TABLE_FULL
}
