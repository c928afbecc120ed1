/*
 * Checks ByteString's joining, null handling and ASCII conversion: a width given at construction
 * must not cut off text added later, and a null argument compares as an empty string.
 */
using Xunit;

public class ByteStringTests
{
    [Fact]
    public void JoiningAFixedWidthStringKeepsTheAddedText()
    {
        ByteString name = new ByteString("AB", 10);
        Assert.Equal("ABCD", name.Concatenate("CD").ToText());
        name.AppendTextAssign("CD");
        Assert.Equal("ABCD", name.ToText());
    }

    [Fact]
    public void ANullStringComparesAsEmpty()
    {
        ByteString text = new ByteString("A");
        Assert.Equal(1, text.CompareWithValue(null));
        Assert.Equal(0, text.IsSame(null));
        Assert.Equal(0, ByteString.CompareBytes(null, null));
        Assert.Equal(-1, ByteString.CompareBounded(null, text, 1));
    }

    [Fact]
    public void ToAsciiReadsAStringWithoutAFixedWidth()
    {
        // The spaces and the ampersand are dropped from the result.
        Assert.Equal("RockRoll", new ByteString("Rock & Roll").ToAscii().ToText());
    }
}
