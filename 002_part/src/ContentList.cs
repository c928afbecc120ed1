using System.Collections.Generic;

/// <summary>
/// The contents the database hands out and the playlist files resolve their entries against.
/// </summary>
public class ContentList : List<ContentInfo>
{
}
