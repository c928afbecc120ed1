/// <summary>
/// Carries one Slot per handle kind plus Group: LinkTable.ExtractEntry fills the indexes,
/// ExcludeSharedHandles sets still-shared ones to 65535, and Relocate adds each Change to handles
/// at or above its Index.
/// </summary>
public class RemapSet
{
	public Slot ContentHandle;

	public Slot TitleHandle;

	public Slot FileHandle;

	public Slot ArtistHandle;

	public Slot AlbumHandle;

	public Slot KeywordHandle;

	public Slot GenreHandle;

	public Slot BpmHandle;

	public ushort Group;


	/**
	 * Constructor
	 */
	public RemapSet()
	{
		this.ContentHandle = new Slot();
		this.TitleHandle = new Slot();
		this.FileHandle = new Slot();
		this.ArtistHandle = new Slot();
		this.AlbumHandle = new Slot();
		this.KeywordHandle = new Slot();
		this.GenreHandle = new Slot();
		this.BpmHandle = new Slot();
	}
}
