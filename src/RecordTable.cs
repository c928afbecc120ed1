/*
 * A fixed-capacity table of SortRecord rows, which Database uses to store play list entries text.
 * After every change, non-empty primary keys are kept sorted ahead of empty rows. AddRecord and
 * RemoveRecord report their effect in a Slot so the caller can shift indexes into this table. Read
 * and Write stream every row and return a sum that feeds the database checksum.
 */
using System;
using System.IO;
using System.Collections.Generic;

public class RecordTable : TableBase
{
	/* Field */
	public List<SortRecord> Records;

	/// <summary>
	/// Holds capacity empty records.
	/// </summary>
	public RecordTable(int capacity)
	{
		this.Capacity = capacity;
		this.Records = EmptyRecords(capacity, () => new SortRecord());
	}

	private void ReleaseRecords()
	{
		IDisposable iDisposable = this.Records as IDisposable;
		if (iDisposable != null)
		{
			iDisposable.Dispose();
		}
	}

	/// <summary>
	/// Replaces all records with Capacity records read after the base header, returning the base
	/// sum plus each record's sum; Write produces the same layout.
	/// </summary>
	public uint Read(BinaryReader binaryReader)
	{
		this.Records.Clear();
		this.Count = 0;
		uint num = base.Read(binaryReader);
		for (int i = 0; i < (int)this.Capacity; i++)
		{
			SortRecord item = new SortRecord();
			num += item.Read(binaryReader);
			this.Records.Add(item);
		}
		return num;
	}

    public uint Write(BufferedStream bufferedStream)
    {
        uint num = base.Write(bufferedStream);
        foreach (SortRecord current in this.Records)
        {
            num += current.Write(bufferedStream);
        }
        return num;
    }

	public void Reset()
	{
		this.Records.Clear();
		this.Records.AddRange(EmptyRecords(this.Capacity, () => new SortRecord()));
		this.Count = 0;
	}

	/// <summary>
	/// An empty source returns a default Slot, and an equal existing record is reused. Otherwise
	/// the new record goes into position Count, which the sort keeps empty while Count is below
	/// Capacity, and its post-sort position is returned with Change 1.
	/// </summary>
	public Slot AddRecord(ByteString source)
	{
		Slot slot = new Slot();
		if (!source.IsEmpty())
		{
			ushort num = this.FindRecord(source);
			slot.Index = num;
			if (num == 65535)
			{
				ByteString copy = new ByteString(50u);
				copy.AssignFrom(source);
				this.Records[(int)this.Count].PrimaryKey.AssignFrom(copy);
				this.Count += 1;
				this.SortRecords();
				slot.Index = this.FindRecord(copy);
				slot.Change = 1;
			}
		}
		return slot;
	}

	public Slot RemoveRecord(ushort num)
	{
		Slot slot = new Slot();
		// Position 65535 or an already-empty record leaves the table unchanged and returns a
		// default Slot.
		if (num != 65535 && !this.Records[(int)num].PrimaryKey.IsEmpty())
		{
			this.Records[(int)num].PrimaryKey.AssignText("");
			this.Records[(int)num].SortKey.AssignText("");
			this.Count -= 1;
			this.SortRecords();
			slot.Index = num;
			slot.Change = -1;
		}
		return slot;
	}

	/// <summary>
	/// For 65535 a fresh empty 50-byte block is returned, so callers can AssignFrom without a
	/// special case.
	/// </summary>
	public ByteString GetRecordData(ushort num)
	{
		if (num == 65535)
		{
			return new ByteString(50u);
		}
		return this.Records[(int)num].PrimaryKey;
	}

    /// <summary>
    /// An insertion sort over the whole capacity. An empty record stops its own move, while a
    /// non-empty one moves past empty records and larger keys; for example, B, empty, A becomes A,
    /// B, empty.
    /// </summary>
    private void SortRecords()
    {
        try
        {
            for (int i = 1; i < this.Capacity; i++)
            {
                SortRecord record = this.Records[i];
                int j;
                for (j = i; j >= 1; j--)
                {
                    int index = j - 1;
                    if ((this.Records[index].PrimaryKey.CompareWith(record.PrimaryKey, true) <= 0 && !this.Records[index].PrimaryKey.IsEmpty()) || record.PrimaryKey.IsEmpty())
                    {
                        break;
                    }
                    this.Records[j] = this.Records[index];
                }
                this.Records[j] = record;
            }
        }
        catch (Exception ex)
        {
            string text = "A fatal error occurred.\n";
            text += ex.Message;
            System.Windows.Forms.MessageBox.Show(text, "CTTable::Sort Error");
        }
    }

	/// <summary>
	/// A linear scan that returns the first position whose key equals source, or 65535 if none
	/// does.
	/// </summary>
	private ushort FindRecord(ByteString source)
	{
		ushort num = 0;
		foreach (SortRecord current in this.Records)
		{
			if (current.PrimaryKey.CompareWithValue(source) == 0)
			{
				return num;
			}
			num += 1;
		}
        return 65535;
	}

	/// <summary>
	/// base.Dispose(true) runs in finally, so the base is disposed even if releasing the records
	/// throws.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			try
			{
				this.ReleaseRecords();
				return;
			}
			finally
			{
				base.Dispose(true);
			}
		}
		base.Dispose(false);
	}
}
