using System;

/// <summary>
/// Tells whether a text can stand in a file name: it holds none of the characters Windows refuses
/// in one (\ / : * ? " &lt; &gt; | and control characters). Each character is checked on its own, so
/// a whole name and a single typed key are checked alike; an empty text is valid, callers test the
/// length themselves.
/// </summary>
public class FileNameValidator
{
    private static readonly char[] invalidChars = "\\/:*?\"<>|".ToCharArray();

    public static bool IsValid(string name)
    {
        foreach (char c in name)
        {
            if (c < ' ' || Array.IndexOf(invalidChars, c) != -1)
            {
                return false;
            }
        }
        return true;
    }
}
