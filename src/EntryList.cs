using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Ordered entries, limited to the capacity given at construction.
/// </summary>
public class EntryList : IDisposable
{
    private List<EntryRecord> entries;
    /// <summary>
    /// Cached copy of entries.Count; methods that change the list refresh it.
    /// </summary>
    private int count;
    private int capacity;

    public EntryList(int cnt)
    {
      count = 0;
      capacity = cnt;
      List<EntryRecord> entryList = new List<EntryRecord>();
      entries = entryList;
      entryList.Clear();
    }

    public void ReadEntries(BinaryReader s)
    {
      entries.Clear();
      // A count read as 0x80000000 or above becomes negative and yields an empty list.
      uint num1 = ByteOrder.Swap(s.ReadUInt32());
      count = (int) num1;
      int num2 = 0;
      if (0 >= (int) num1)
        return;
      do
      {
        EntryRecord entry = new EntryRecord();
        entry.ReadFrom(s);
        entries.Add(entry);
        ++num2;
      }
      while (num2 < count);
    }

    public void WriteEntries(BinaryWriter s, [MarshalAs(UnmanagedType.U1)] bool val)
    {
      // Writes the cached count, which may differ from entries.Count if the list changed without a
      // refresh.
      s.Write(ByteOrder.Swap(count));
      List<EntryRecord>.Enumerator enumerator = entries.GetEnumerator();
      if (!enumerator.MoveNext())
        return;
      do
      {
        enumerator.Current.WriteTo(s, val);
      }
      while (enumerator.MoveNext());
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool TryReadEntries(BinaryReader s, ContentList t)
    {
      bool flag = true;
      entries.Clear();
      // Every record is consumed even when unmatched, keeping the stream aligned; count ends as
      // the number matched.
      int num1 = (int) ByteOrder.Swap(s.ReadUInt32());
      count = 0;
      if (0 >= num1)
        return flag;
      uint num2 = (uint) num1;
      do
      {
        EntryRecord entry = new EntryRecord();
        if (entry.TryReadFrom(s, t))
        {
          entries.Add(entry);
          ++count;
        }
        else
          flag = false;
        num2--;
      }
      while (num2 > 0);
      return flag;
    }

    /// <summary>
    /// Records whose id has no content item are skipped, and the count written leaves them out.
    /// </summary>
    public void WriteEntriesResolved(BinaryWriter s, ContentList t)
    {
      s.Write(ByteOrder.Swap(entries.FindAll(e => t.FindById(e.EntryId) != null).Count));
      List<EntryRecord>.Enumerator enumerator = entries.GetEnumerator();
      if (!enumerator.MoveNext())
        return;
      do
      {
        enumerator.Current.TryWriteTo(s, t);
      }
      while (enumerator.MoveNext());
    }

    public int GetCount()
    {
      int total = entries.Count;
      count = total;
      return total;
    }

    /// <summary>
    /// Returns the new count, which is the 1-based position of the added entry, or ushort.MaxValue
    /// when full.
    /// </summary>
    public ushort AddEntry(EntryRecord t)
    {
      ushort num1 = ushort.MaxValue;
      int num2 = entries.Count;
      count = num2;
      if (num2 < capacity)
      {
        entries.Add(t);
        int total = entries.Count;
        count = total;
        num1 = (ushort) total;
      }
      return num1;
    }

    /// <summary>
    /// Returns the removed index, or ushort.MaxValue when it is out of range.
    /// </summary>
    public ushort RemoveEntryAt(ushort t)
    {
      ushort num = ushort.MaxValue;
      int total = entries.Count;
      count = total;
      if (total > (int) t)
      {
        entries.RemoveAt((int) t);
        count = entries.Count;
        num = t;
      }
      return num;
    }

    /// <summary>
    /// Moves the entry at u to index t. Moving down, the insert shifts the old copy to u+1; moving
    /// up, the insert lands before removal, so it ends at t-1, which is returned.
    /// </summary>
    public ushort MoveEntry(ushort t, ushort u)
    {
      EntryRecord entry = entries[(int) u];
      if ((int) t < (int) u)
      {
        entries.Insert((int) t, entry);
        entries.RemoveAt((int) u + 1);
      }
      else if ((int) t > (int) u)
      {
        entries.Insert((int) t, entry);
        entries.RemoveAt((int) u);
        t--;
      }
      return t;
    }

    public ushort CollectEntries(ContentList t)
    {
      List<EntryRecord>.Enumerator enumerator = entries.GetEnumerator();
      if (enumerator.MoveNext())
      {
        do
        {
          EntryRecord current = enumerator.Current;
          // Only the id is carried over; name and path are empty.
          ContentInfo contentItem = new ContentInfo("", "");
          contentItem.Id = current.EntryId;
          ((List<ContentInfo>) t).Add(contentItem);
        }
        while (enumerator.MoveNext());
      }
      return (ushort) entries.Count;
    }

    public ushort GetEntryCount()
    {
      return (ushort) entries.Count;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool ContainsId(ushort t)
    {
      bool flag = false;
      List<EntryRecord>.Enumerator enumerator = entries.GetEnumerator();
      while (enumerator.MoveNext())
      {
        if ((int) enumerator.Current.EntryId == (int) t)
        {
          flag = true;
          break;
        }
      }
      return flag;
    }

    protected virtual void ReleaseResources([MarshalAs(UnmanagedType.U1)] bool val)
    {
    }

    public void Dispose()
    {
      ReleaseResources(true);
      GC.SuppressFinalize((object) this);
    }
}
