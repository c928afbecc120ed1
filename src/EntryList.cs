/*
 * Keeps an ordered list of EntryRecord objects and serializes it in two layouts, each led by a
 * 32-bit record count passed through ByteOrder.Swap. ReadEntries and WriteEntries carry each
 * record with its numeric id. TryReadEntries and WriteEntriesResolved instead carry a file name
 * and folder path that are matched against a ContentList. The count field caches the list size,
 * and WriteEntries writes that cached value rather than entries.Count, so count has to be kept in
 * step with the list.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class EntryList : IDisposable
{
    private List<EntryRecord> entries;
    private int count;
    /// <summary>
    /// Limit checked only by AddEntry; the read methods add every stored record whatever its value.
    /// </summary>
    private int capacity;

    public EntryList(int capacity)
    {
      count = 0;
      this.capacity = capacity;
      entries = new List<EntryRecord>();
      entries.Clear();
    }

    public void ReadEntries(BinaryReader s)
    {
      entries.Clear();
      uint storedCount = ByteOrder.Swap(s.ReadUInt32());
      count = (int) storedCount;
      int index = 0;
      // A zero count reads no records, and so does a stored value above int.MaxValue, because the
      // cast turns it negative.
      if (0 >= (int) storedCount)
        return;
      do
      {
        EntryRecord entry = new EntryRecord();
        entry.ReadFrom(s);
        entries.Add(entry);
        ++index;
      }
      while (index < count);
    }

    public void WriteEntries(BinaryWriter s, bool zeroFields)
    {
      s.Write(ByteOrder.Swap(count));
      List<EntryRecord>.Enumerator enumerator = entries.GetEnumerator();
      if (!enumerator.MoveNext())
        return;
      do
      {
        enumerator.Current.WriteTo(s, zeroFields);
      }
      while (enumerator.MoveNext());
    }

    public bool TryReadEntries(BinaryReader s, ContentList contents)
    {
      bool allMatched = true;
      entries.Clear();
      int storedCount = (int) ByteOrder.Swap(s.ReadUInt32());
      count = 0;
      if (0 >= storedCount)
        return allMatched;
      // Every stored record is consumed, matched or not, because TryReadFrom reads the whole
      // record before its lookup and so the stream stays aligned. count ends as the number of
      // matched records only.
      uint remaining = (uint) storedCount;
      do
      {
        EntryRecord entry = new EntryRecord();
        if (entry.TryReadFrom(s, contents))
        {
          entries.Add(entry);
          ++count;
        }
        else
          allMatched = false;
        remaining--;
      }
      while (remaining > 0);
      return allMatched;
    }

    /// <summary>
    /// Records whose id has no content item are skipped, and the count written leaves them out.
    /// </summary>
    public void WriteEntriesResolved(BinaryWriter s, ContentList contents)
    {
      // The count uses the same FindById test that TryWriteTo uses, so it equals the number of
      // records actually written.
      s.Write(ByteOrder.Swap(entries.FindAll(e => contents.FindById(e.EntryId) != null).Count));
      List<EntryRecord>.Enumerator enumerator = entries.GetEnumerator();
      if (!enumerator.MoveNext())
        return;
      do
      {
        enumerator.Current.TryWriteTo(s, contents);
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
    /// Returns ushort.MaxValue without adding when the list already holds capacity entries.
    /// Otherwise it appends and returns the new size, not the new index: with capacity 4 and two
    /// entries, it adds one and returns 3.
    /// </summary>
    public ushort AddEntry(EntryRecord entry)
    {
      ushort position = ushort.MaxValue;
      int oldCount = entries.Count;
      count = oldCount;
      if (oldCount < capacity)
      {
        entries.Add(entry);
        int total = entries.Count;
        count = total;
        position = (ushort) total;
      }
      return position;
    }

    public ushort RemoveEntryAt(ushort index)
    {
      // ushort.MaxValue signals an index at or past the end; on success the removed index itself
      // is returned.
      ushort removed = ushort.MaxValue;
      int total = entries.Count;
      count = total;
      if (total > index)
      {
        entries.RemoveAt(index);
        count = entries.Count;
        removed = index;
      }
      return removed;
    }

    /// <summary>
    /// Moves the entry at index from to index to. Moving down, the insert shifts the old copy to
    /// from+1; moving up, the insert lands before removal, so it ends at to-1, which is returned.
    /// </summary>
    public ushort MoveEntry(ushort to, ushort from)
    {
      // A from past the end throws from the list indexer; when to equals from the list is left as
      // it is and to comes back unchanged.
      EntryRecord entry = entries[from];
      if (to < from)
      {
        entries.Insert(to, entry);
        entries.RemoveAt(from + 1);
      }
      else if (to > from)
      {
        entries.Insert(to, entry);
        entries.RemoveAt(from);
        to--;
      }
      return to;
    }

    /// <summary>
    /// Adds one ContentInfo per entry to contents, holding only that entry's id with an empty name
    /// and path.
    /// </summary>
    public ushort CollectEntries(ContentList contents)
    {
      List<EntryRecord>.Enumerator enumerator = entries.GetEnumerator();
      if (enumerator.MoveNext())
      {
        do
        {
          EntryRecord current = enumerator.Current;
          ContentInfo contentItem = new ContentInfo("", "");
          contentItem.Id = current.EntryId;
          contents.Add(contentItem);
        }
        while (enumerator.MoveNext());
      }
      return (ushort) entries.Count;
    }

    public ushort GetEntryCount()
    {
      return (ushort) entries.Count;
    }

    public bool ContainsId(ushort id)
    {
      bool found = false;
      List<EntryRecord>.Enumerator enumerator = entries.GetEnumerator();
      while (enumerator.MoveNext())
      {
        if (enumerator.Current.EntryId == id)
        {
          found = true;
          break;
        }
      }
      return found;
    }

    /// <summary>
    /// Empty here; Dispose calls it with true so a subclass can release its own resources.
    /// </summary>
    protected virtual void ReleaseResources(bool disposing)
    {
    }

    public void Dispose()
    {
      ReleaseResources(true);
      GC.SuppressFinalize(this);
    }
}
