/*
 * Pairs a record index with its change of count; 65535 means no record.
 */
using System;

public class Slot
{
	public ushort Index;

	public short Change;

	/**
	 * Constructor
	 */
	public Slot()
	{
		this.Index = 65535;
		this.Change = 0;
	}
}
