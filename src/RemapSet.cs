/**
 * @file ad4.cs
 */

public class RemapSet
{
	public Slot PrimaryHandle;

	public Slot SecondaryHandle;

	public Slot TertiaryHandle;

	public Slot QuaternaryHandle;

	public Slot QuinaryHandle;

	public Slot SenaryHandle;

	public Slot SeptenaryHandle;

	public Slot OctonaryHandle;

	/// <summary>
	/// Stored with the handles but never shifted by Relocate.
	/// </summary>
	public ushort Group;


	/**
	 * Constructor
	 */
	public RemapSet()
	{
		// All eight handles start at 65535 with a change of 0, so an unset handle shifts nothing.
		this.PrimaryHandle = new Slot();
		this.SecondaryHandle = new Slot();
		this.TertiaryHandle = new Slot();
		this.QuaternaryHandle = new Slot();
		this.QuinaryHandle = new Slot();
		this.SenaryHandle = new Slot();
		this.SeptenaryHandle = new Slot();
		this.OctonaryHandle = new Slot();
	}
}
