using System.Collections.Generic;

/// <summary>
/// The contents the database hands out and the playlist files resolve their entries against.
/// </summary>
public class ContentList : List<ContentInfo>
{
	// The content stored under folderPath with this file name, or null.
	public ContentInfo FindByPath(string folderPath, string fileName)
	{
		foreach (ContentInfo current in this)
		{
			if (current.FolderPath == folderPath && current.FileName == fileName)
			{
				return current;
			}
		}
		return null;
	}

	// The content with this id, or null; an id of 65535 never matches.
	public ContentInfo FindById(ushort id)
	{
		if (id != 65535)
		{
			foreach (ContentInfo current in this)
			{
				if (current.Id == id)
				{
					return current;
				}
			}
		}
		return null;
	}
}
