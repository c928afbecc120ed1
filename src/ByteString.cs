using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// String held as a byte array, optionally with a fixed length.
/// </summary>
public class ByteString : IDisposable {

    private UInt32 fixedLength = 0;
    private System.Text.Encoding encoding = System.Text.Encoding.Default;
    private Byte[] data = null;

    /**
     * Copies another string into a buffer of the given length.
     */
    public ByteString(ByteString source, UInt32 length) {
        if (source == null) {
            SetData(null, length);
        } else {
            // The encoding must be taken before SetData, because SetData reads it to decide
            // whether to stop at the first zero byte.
            encoding = source.encoding;
            SetData(source.data, length);
        }
    }

    /**
     * Encodes text into a buffer of the given length.
     */
    public ByteString(string text, UInt32 length) {
        encoding = System.Text.Encoding.Default;
        if (text == null) {
            SetData(null, length);
        } else {
            SetData(encoding.GetBytes(text), length);
        }
    }

    /**
     * Copies a null-terminated native string into a buffer of the given length.
     */
    public unsafe ByteString(sbyte* text, UInt32 length) {
        encoding = System.Text.Encoding.Default;
        AssignPointerWithLength(text, length);
    }

    /**
     * Copies bytes into a buffer of the given length.
     */
    public ByteString(byte[] bytes, UInt32 length) {
        encoding = System.Text.Encoding.Default;
        SetData(bytes, length);
    }

    /**
     * Copies another string.
     */
    public ByteString(ByteString source) {
        if (source == null) {
            SetData(null, 0);
        } else {
            encoding = source.encoding;
            SetData(source.data, 0);
        }
    }

    /**
     * Encodes text.
     */
    public ByteString(string text) {
        encoding = System.Text.Encoding.Default;
        if (text == null) {
            SetData(null, 0);
        } else {
            SetData(encoding.GetBytes(text), 0);
        }
    }

    /**
     * Copies a null-terminated native string.
     */
    public unsafe ByteString(sbyte* text) {
        encoding = System.Text.Encoding.Default;
        AssignPointerWithLength(text, 0);
    }

    /**
     * Copies bytes.
     */
    public ByteString(byte[] bytes) {
        encoding = System.Text.Encoding.Default;
        SetData(bytes, 0);
    }

    /**
     * Creates an empty buffer of the given length.
     */
    public ByteString(UInt32 length) {
        encoding = System.Text.Encoding.Default;
        SetData(null, length);
    }

    /**
     * Creates an empty string.
     */
    public ByteString() {
        encoding = System.Text.Encoding.Default;
        SetData(null, 0);
    }

    /**
     * The encoding used to convert to and from text.
     */
    public System.Text.Encoding Encoding {
        get {
            return encoding;
        }
        set { encoding = value; }
    }

    /**
     * Assigns another string, keeping the current length.
     */
    public void AssignFrom(ByteString source) {
        // Keeps this buffer's current fixed length rather than the source's.
        UInt32 length = fixedLength;
        if (source == null) {
            SetData(null, length);
        } else {
            encoding = source.encoding;
            SetData(source.data, length);
        }
    }

    /**
     * Assigns text, keeping the current length.
     */
    public void AssignText(string text) {
        UInt32 length = fixedLength;
        if (text == null) {
            SetData(null, length);
        } else {
            SetData(encoding.GetBytes(text), length);
        }
    }

    /**
     * Assigns a native string, keeping the current length.
     */
    public unsafe void AssignPointer(sbyte* text) {
        AssignPointerWithLength(text, fixedLength);
    }

    /**
     * Assigns bytes, keeping the current length.
     */
    public void SetBytes(Byte[] bytes) {
        SetData(bytes, fixedLength);
    }

    /**
     * Assigns another string with the given length.
     */
    public void AssignFromWithLength(ByteString source, UInt32 length) {
        if (source == null) {
            SetData(null, length);
        } else {
            encoding = source.encoding;
            SetData(source.data, length);
        }
    }

    /**
     * Assigns text with the given length.
     */
    public void AssignTextWithLength(string text, UInt32 length) {
        if (text == null) {
            SetData(null, length);
        } else {
            SetData(encoding.GetBytes(text), length);
        }
    }

    /**
     * Assigns a null-terminated native string with the given length.
     */
    public unsafe void AssignPointerWithLength(sbyte* text, UInt32 length) {
        if (text == null) {
            SetData(null, length);
        } else {
            // text must point to memory that ends with a zero byte. The scan reads until it finds
            // one.
            sbyte* end = text;
            while ((*end) != 0) {
                end++;
            }
            Int32 count = (int)(end - text);
            Byte[] bytes = new Byte[count];
            for (Int32 i = 0; i < count; i++) {
                bytes[i] = (byte)text[i];
            }
            SetData(bytes, length);
        }
    }

    /**
     * Stores bytes up to their terminator into a buffer of the given length
     * (or a fitting one if the length is 0), padding with zeros.
     */
    public void SetData(Byte[] bytes, UInt32 length) {
        // The fixed length is stored before the branch, so every other member sees the new size
        // rule. The data buffer always ends up at least one byte long and ends with a zero.
        fixedLength = length;
        if (bytes == null) {
            UInt32 size;
            if (length != 0) {
                size = length;
            } else {
                size = 1;
            }
            data = new Byte[size];
            for (Int32 i = 0; i < data.Length; i++) {
                data[i] = 0;
            }
        } else {
            // count includes the terminator. With no zero byte, one slot is added for it: "ABC"
            // with length 0 gives a 4-byte buffer A B C 0.
            Int32 terminated = NullTerminatedLength(bytes);
            Int32 count;
            if (terminated != 0) {
                count = terminated;
            } else {
                count = bytes.Length + 1;
            }
            // For UTF-16 encodings a zero byte can sit inside a character, so the whole array is
            // kept instead of stopping at the first zero; UTF8 is treated the same way.
            if (encoding == System.Text.Encoding.Unicode || encoding == System.Text.Encoding.BigEndianUnicode || encoding == System.Text.Encoding.UTF8) {
                count = bytes.Length + 1;
            }
            UInt32 size;
            if (fixedLength != 0) {
                size = fixedLength;
            } else {
                size = (uint)count;
            }
            data = new Byte[size];
            Int32 index = 0;
            // The copy stops one short of the buffer end, so the last byte is always zero. "ABC"
            // with fixed length 3 becomes A B 0.
            while (index < (count - 1) && index < (data.Length - 1)) {
                data[index] = bytes[index];
                index++;
            }
            while (index < data.Length) {
                data[index] = 0;
                index++;
            }
        }
    }

    /**
     * Stores all bytes into a buffer of the given length
     * (or a fitting one if the length is 0), padding with zeros.
     */
    public void AssignBytes(Byte[] bytes, UInt32 length) {
        // Unlike SetData, zero bytes inside the array are copied too. Only the last slot is forced
        // to zero.
        fixedLength = length;
        if (bytes == null) {
            UInt32 size;
            if (length != 0) {
                size = length;
            } else {
                size = 1;
            }
            data = new Byte[size];
            for (Int32 i = 0; i < data.Length; i++) {
                data[i] = 0;
            }
        } else {
            Int32 count = bytes.Length + 1;
            UInt32 size;
            if (length != 0) {
                size = length;
            } else {
                size = (uint)count;
            }
            data = new Byte[size];
            Int32 index = 0;
            while (index < (count - 1) && index < (data.Length - 1)) {
                data[index] = bytes[index];
                index++;
            }
            while (index < data.Length) {
                data[index] = 0;
                index++;
            }
        }
    }

    /**
     * Returns this string followed by another.
     */
    public ByteString Concatenate(ByteString other) {
        if (other == null) {
            // A null argument gives a copy of this string.
            return new ByteString(this);
        }
        return ConcatBytes(other.data);
    }

    /**
     * Returns this string followed by text.
     */
    public ByteString Concatenate(string text) {
        if (text == null) {
            return new ByteString(this);
        }
        return ConcatBytes(encoding.GetBytes(text));
    }

    /**
     * Returns this string followed by a null-terminated native string.
     */
    public unsafe ByteString Concatenate(sbyte* text) {
        if (text == null) {
            return new ByteString(this);
        }
        sbyte* end = text;
        while ((*end) != 0) {
            end++;
        }
        Int32 count = (int)(end - text);
        Byte[] bytes = new Byte[count];
        for (Int32 i = 0; i < count; i++) {
            bytes[i] = (byte)text[i];
        }
        return ConcatBytes(bytes);
    }

    /**
     * Returns this string followed by bytes up to their terminator.
     */
    public ByteString ConcatBytes(Byte[] bytes) {
        if (bytes == null) {
            return new ByteString(this);
        }
        // Copies this string's bytes up to its terminator, so the zero padding of a fixed-length
        // buffer is left out. For "AB\0" plus "CD", total is 2 + 3 = 5 and the result is A B C
        // D 0, with no fixed length.
        Int32 ownCount = TerminatedLength();
        Int32 terminated = NullTerminatedLength(bytes);
        Int32 otherCount;
        if (terminated != 0) {
            otherCount = terminated;
        } else {
            otherCount = bytes.Length + 1;
        }
        // otherCount already includes one slot, which holds the final zero.
        Int32 total = otherCount + ownCount;
        Byte[] result = new Byte[total];
        Int32 index = 0;
        while (index < ownCount) {
            result[index] = data[index];
            index++;
        }
        for (Int32 i = 0; i < (otherCount - 1); i++) {
            result[i + index] = bytes[i];
        }
        result[total - 1] = 0;
        return new ByteString(result);
    }

    /**
     * Appends another string to this one and returns a copy.
     */
    public ByteString AppendAssign(ByteString other) {
        ByteString joined;
        if (other == null) {
            joined = new ByteString(this);
        } else {
            joined = ConcatBytes(other.data);
        }
        // AssignFrom keeps this object's fixed length, so a fixed buffer truncates the joined text
        // to fit. The returned copy has no fixed length.
        AssignFrom(joined);
        return new ByteString(this);
    }

    /**
     * Appends text to this string and returns a copy.
     */
    public ByteString AppendTextAssign(string text) {
        ByteString joined;
        if (text == null) {
            joined = new ByteString(this);
        } else {
            joined = ConcatBytes(encoding.GetBytes(text));
        }
        AssignFrom(joined);
        return new ByteString(this);
    }

    /**
     * Appends a native string to this string and returns a copy.
     */
    public unsafe ByteString AppendPointerAssign(sbyte* text) {
        AssignFrom(Concatenate(text));
        return new ByteString(this);
    }

    /**
     * Appends bytes to this string and returns a copy.
     */
    public ByteString AppendBytes(Byte[] bytes) {
        AssignFrom(ConcatBytes(bytes));
        return new ByteString(this);
    }

    /**
     * Returns the bytes resized to the given length.
     */
    public Byte[] ToBytesOfLength(UInt32 length) {
        // A fixed length of 0 gives a buffer that just fits the text.
        return new ByteString(this, length).data;
    }

    /**
     * Returns the underlying bytes.
     */
    public Byte[] GetBytes() {
        // Returns the internal array itself, so writes to it change this string.
        return data;
    }

    /**
     * Returns the text resized to the given length.
     */
    public string ToStringOfLength(UInt32 length) {
        return new ByteString(this, length).ToText();
    }

    /**
     * Decodes the bytes up to the terminator into text.
     */
    public string ToText() {
        UInt32 count;
        Int32 terminated = NullTerminatedLength(data);
        // Counts only the bytes before the terminator. A fixed length further caps the count.
        if (terminated != 0) {
            count = (uint)(terminated - 1);
        } else {
            count = (uint)data.Length;
        }
        // For these encodings the whole buffer but its last byte (always the terminator, which would
        // leave UTF-16 text one odd byte) is decoded; the text ends at its first NUL character.
        if (encoding == System.Text.Encoding.Unicode || encoding == System.Text.Encoding.BigEndianUnicode || encoding == System.Text.Encoding.UTF8) {
            count = (uint)(data.Length - 1);
        }
        if (fixedLength != 0 && fixedLength < count) {
            count = fixedLength;
        }
        Byte[] bytes = new Byte[count];
        for (UInt32 i = 0; i < count; i++) {
            bytes[i] = data[i];
        }
        string text = encoding.GetString(bytes);
        Int32 end = text.IndexOf('\0');
        return end < 0 ? text : text.Substring(0, end);
    }

    /**
     * Returns the position of the first zero byte plus one, or 0 if there is none.
     */
    public static Int32 NullTerminatedLength(Byte[] bytes) {
        // Returns the position plus one so that 0 can mean "no zero byte": {65, 0, 66} gives 2 and
        // {65, 66} gives 0.
        if (bytes == null) {
            return 0;
        }
        for (Int32 i = 0; i < bytes.Length; i++) {
            if (bytes[i] == 0) {
                return i + 1;
            }
        }
        return 0;
    }

    /**
     * Returns an upper-case copy of a string.
     */
    public static ByteString ToUpper(ByteString source) {
        if (source == null) {
            return null;
        }
        return new ByteString(ToUpperBytes(source.data));
    }

    /**
     * Returns an upper-case copy of bytes up to their terminator.
     */
    public static Byte[] ToUpperBytes(Byte[] bytes) {
        if (bytes == null) {
            return null;
        }
        Int32 terminated = NullTerminatedLength(bytes);
        Int32 count;
        if (terminated != 0) {
            count = terminated;
        } else {
            count = bytes.Length;
        }
        Byte[] result = new Byte[count];
        for (Int32 i = 0; i < count; i++) {
            byte value = bytes[i];
            // Only ASCII a–z (97–122) are shifted by 32. Bytes from 128 up are left unchanged.
            // count includes the terminator when there is one.
            if (value >= 97 && value <= 122) {
                result[i] = (byte)(value - 32);
            } else {
                result[i] = value;
            }
        }
        return result;
    }

    /**
     * Returns the upper-case form of an ASCII letter.
     */
    public static byte ToUpperByte(byte value) {
        if (value >= 97 && value <= 122) {
            return (byte)(value - 32);
        }
        return value;
    }

    /**
     * Compares two strings over at most the given number of bytes.
     */
    public static Int32 CompareBounded(ByteString first, ByteString second, Int32 limit) {
        // Bounded like a C strncmp. A limit of 0 or less always compares equal. "ABC" against
        // "ABD" gives 0 with limit 2 and -1 with limit 3.
        if (limit <= 0) {
            return 0;
        }
        Int32 firstLength;
        if (first != null) {
            Int32 terminated = NullTerminatedLength(first.data);
            if (terminated != 0) {
                firstLength = terminated - 1;
            } else {
                firstLength = first.data.Length;
            }
        } else {
            firstLength = 0;
        }
        Int32 secondLength;
        if (second != null) {
            Int32 terminated = NullTerminatedLength(second.data);
            if (terminated != 0) {
                secondLength = terminated - 1;
            } else {
                secondLength = second.data.Length;
            }
        } else {
            secondLength = 0;
        }
        Int32 shorter;
        if (firstLength < secondLength) {
            shorter = firstLength;
        } else {
            shorter = secondLength;
        }
        Byte[] firstBytes = (first == null) ? null : first.data;
        Byte[] secondBytes = (second == null) ? null : second.data;
        Int32 end;
        if (shorter < limit) {
            end = shorter;
        } else {
            end = limit;
        }
        for (Int32 i = 0; i < end; i++) {
            byte a = firstBytes[i];
            byte b = secondBytes[i];
            if (a < b) {
                return -1;
            }
            if (a > b) {
                return 1;
            }
        }
        // Both strings reached the limit with equal bytes, so their lengths past it do not matter.
        if (shorter >= limit) {
            return 0;
        }
        if (firstLength == secondLength) {
            return 0;
        }
        // The result is always -1, 0 or 1, never a byte difference. Bytes compare unsigned, so
        // values from 128 up sort after ASCII.
        return firstLength > secondLength ? 1 : -1;
    }

    /**
     * Compares two strings, optionally ignoring case.
     */
    public static Int32 Compare(ByteString first, ByteString second, Boolean ignoreCase) {
        if (ignoreCase) {
            ByteString upperSecond;
            if (second == null) {
                upperSecond = null;
            } else {
                // Both strings are upper-cased before the compare. The results are new strings, so
                // the originals are not changed.
                upperSecond = new ByteString(ToUpperBytes(second.data));
            }
            ByteString upperFirst;
            if (first == null) {
                upperFirst = null;
            } else {
                upperFirst = new ByteString(ToUpperBytes(first.data));
            }
            return CompareBytes(upperFirst, upperSecond);
        }
        return CompareBytes(first, second);
    }

    /**
     * Compares two strings byte by byte, the shorter one first when one is a prefix.
     */
    public static Int32 CompareBytes(ByteString first, ByteString second) {
        Int32 firstLength;
        if (first != null) {
            Int32 terminated = NullTerminatedLength(first.data);
            if (terminated != 0) {
                firstLength = terminated - 1;
            } else {
                firstLength = first.data.Length;
            }
        } else {
            firstLength = 0;
        }
        Int32 secondLength;
        if (second != null) {
            Int32 terminated = NullTerminatedLength(second.data);
            if (terminated != 0) {
                secondLength = terminated - 1;
            } else {
                secondLength = second.data.Length;
            }
        } else {
            secondLength = 0;
        }
        Int32 shorter;
        if (firstLength < secondLength) {
            shorter = firstLength;
        } else {
            shorter = secondLength;
        }
        Byte[] firstBytes = (first == null) ? null : first.data;
        Byte[] secondBytes = (second == null) ? null : second.data;
        for (Int32 i = 0; i < shorter; i++) {
            byte a = firstBytes[i];
            byte b = secondBytes[i];
            if (a < b) {
                return -1;
            }
            if (a > b) {
                return 1;
            }
        }
        if (firstLength == secondLength) {
            return 0;
        }
        return firstLength > secondLength ? 1 : -1;
    }

    /**
     * Compares two strings byte by byte up to the first terminator.
     */
    public static Int32 CompareNullTerminated(ByteString first, ByteString second) {
        Byte[] firstBytes = first.data;
        Byte[] secondBytes = second.data;
        Int32 count = firstBytes.Length;
        // Walks the length of the first buffer. Equal bytes up to a shared zero count as equal,
        // and later bytes are ignored.
        for (Int32 i = 0; i < count; i++) {
            byte a = firstBytes[i];
            byte b = secondBytes[i];
            if (a != b) {
                if (a < b) {
                    return -1;
                }
                return 1;
            }
            if (a == 0) {
                return 0;
            }
        }
        return 0;
    }

    /**
     * Compares this string with another, optionally ignoring case.
     */
    public Int32 CompareWith(ByteString other, Boolean ignoreCase) {
        return Compare(this, other, ignoreCase);
    }

    /**
     * Compares this string with another.
     */
    public Int32 CompareWithValue(ByteString other) {
        return CompareBytes(this, other);
    }

    /**
     * Compares this string with another.
     */
    public Int32 CompareToOther(ByteString other) {
        return CompareBytes(this, other);
    }

    /**
     * Returns 1 if both strings are equal, otherwise 0.
     */
    public Int32 IsSame(ByteString other) {
        // Returns an Int32 of 1 or 0 rather than a Boolean.
        return CompareBytes(this, other) == 0 ? 1 : 0;
    }

    /**
     * Returns the bytes before the terminator in reverse order, padded with zeros.
     */
    public static Byte[] ReverseBytes(Byte[] bytes) {
        if (bytes == null) {
            return null;
        }
        Int32 terminated = NullTerminatedLength(bytes);
        Int32 count;
        if (terminated != 0) {
            count = terminated;
        } else {
            count = bytes.Length;
        }
        // The result keeps one slot per terminator, so the reversed text stays terminated. {65,
        // 66, 0, 67} gives {66, 65, 0}, and {65, 66} gives {66, 65}.
        Byte[] result = new Byte[count];
        Int32 source;
        if (terminated != 0) {
            // Starts before the terminator so that it is not moved to the front.
            source = count - 2;
        } else {
            source = count - 1;
        }
        Int32 index = 0;
        while (index < count) {
            if (source < 0) {
                while (index < count) {
                    result[index] = 0;
                    index++;
                }
                break;
            }
            result[index] = bytes[source];
            index++;
            source--;
        }
        return result;
    }

    /**
     * Tells whether this string starts with another.
     */
    public Boolean StartsWith(ByteString other) {
        return StartsWith(other, false);
    }

    /**
     * Tells whether this string starts with another, optionally ignoring case.
     */
    public Boolean StartsWith(ByteString other, Boolean ignoreCase) {
        if (other == null) {
            // A null prefix never matches.
            return false;
        }
        // Uses the other string's text length plus its terminator, so padding is left out. Cutting
        // this string to that size keeps size - 1 bytes plus a zero. "HELLO" cut to "HE\0"'s size 3
        // becomes "HE", which then compares equal.
        Int32 otherLength = other.TerminatedLength() + 1;
        if (otherLength > data.Length) {
            return false;
        }
        return Compare(new ByteString(this, (uint)otherLength), other, ignoreCase) == 0;
    }

    /**
     * Tells whether this string ends with another.
     */
    public Boolean EndsWith(ByteString other) {
        return EndsWith(other, false);
    }

    /**
     * Tells whether this string ends with another, optionally ignoring case.
     */
    public Boolean EndsWith(ByteString other, Boolean ignoreCase) {
        if (other == null) {
            return false;
        }

        // A suffix test is done as a prefix test on both strings reversed: "HELLO" ends with "LO"
        // because "OLLEH" starts with "OL".
        ByteString reversed = new ByteString(ReverseBytes(data));
        ByteString otherReversed = new ByteString(ReverseBytes(other.data));
        return reversed.StartsWith(otherReversed, ignoreCase);
    }

    /**
     * Removes leading occurrences of a character.
     */
    public ByteString TrimLeading(sbyte character) {
        return TrimLeading(character, false);
    }

    /**
     * Removes leading occurrences of a character, upper-casing first if asked.
     */
    public ByteString TrimLeading(sbyte character, Boolean ignoreCase) {
        Byte[] source;
        if (ignoreCase) {
            // With ignoreCase the returned text is upper-cased as well, and so is the character.
            source = ToUpperBytes(data);
            character = (sbyte)ToUpperByte((byte)character);
        } else {
            source = data;
        }
        // Wrapping the bytes in a new ByteString cuts them at the first zero and adds a
        // terminator.
        Byte[] bytes = new ByteString(source).data;
        Int32 count = bytes.Length;
        Int32 skip = 0;
        // A byte compared with an sbyte is promoted to int, so a negative character (128 and up as
        // a byte) never matches.
        while (skip < count && bytes[skip] == character) {
            skip++;
        }
        Int32 remaining = count - skip;
        Byte[] result = new Byte[remaining];
        for (Int32 i = 0; i < remaining; i++) {
            result[i] = bytes[i + skip];
        }
        return new ByteString(result);
    }

    /**
     * Removes trailing occurrences of a character.
     */
    public ByteString TrimTrailing(sbyte character) {
        // Trailing trim is done as reverse, trim the leading characters, then reverse back.
        return new ByteString(ReverseBytes(new ByteString(ReverseBytes(data)).TrimLeading(character, false).data));
    }

    /**
     * Removes trailing occurrences of a character, upper-casing first if asked.
     */
    public ByteString TrimTrailing(sbyte character, Boolean ignoreCase) {
        return new ByteString(ReverseBytes(new ByteString(ReverseBytes(data)).TrimLeading(character, ignoreCase).data));
    }

    /**
     * Parses the bytes as an integer, or returns the default value.
     */
    public Int32 ParseInt(Int32 defaultValue) {
        Int32 value;
        // The whole buffer is decoded, including the terminator and any zero padding, and any text
        // that does not parse gives defaultValue.
        if (Int32.TryParse(System.Text.Encoding.ASCII.GetString(data), out value)) {
            return value;
        }
        return defaultValue;
    }

    /**
     * Parses the bytes as a floating-point number, or returns the default value.
     */
    public Double ParseDouble(Double defaultValue) {
        Double value;
        // Double.TryParse uses the current culture, so the decimal separator follows the machine
        // settings.
        if (Double.TryParse(System.Text.Encoding.ASCII.GetString(data), out value)) {
            return value;
        }
        return defaultValue;
    }

    /**
     * Returns up to length - 1 bytes starting at the given position.
     */
    public ByteString Substring(UInt32 start, UInt32 length) {
        // length is the size of the new buffer, so at most length - 1 bytes are copied and the
        // last stays zero. For "HELLO", Substring(1, 3) gives "EL".
        Byte[] result = new Byte[length];
        UInt32 last = length > 0 ? (length - 1) : 0;
        UInt32 index = 0;
        while (index < last) {
            Int32 position = (int)(start + index);
            // The unsigned comparison also stops the copy when start + index wraps past Int32 and
            // turns negative.
            if ((uint)position >= (uint)data.Length) {
                break;
            }
            result[index] = data[position];
            index++;
        }
        return new ByteString(result);
    }

    /**
     * Tells whether the string is empty.
     */
    public Boolean IsEmpty() {
        // data always holds at least one byte, so index 0 can be read.
        return data[0] == 0;
    }

    /**
     * Returns the size of the buffer.
     */
    public Int32 GetLength() {
        // This is the buffer size, terminator and padding included: "AB" gives 3.
        return data.Length;
    }

    /**
     * Returns the number of bytes before the terminator, or 0 if there is none.
     */
    public Int32 TerminatedLength() {
        // Buffers built by SetData and AssignBytes always end in zero, so this is the length of
        // the text.
        Int32 terminated = NullTerminatedLength(data);
        if (terminated != 0) {
            return terminated - 1;
        }
        return 0;
    }

    /**
     * Replaces accented and special Latin-1 characters by plain ASCII
     * and drops punctuation.
     */
    public ByteString ToAscii() {
        // Reads the whole buffer, which is fixedLength bytes for a string with a fixed length. The
        // result buffer is three times that size because one input byte can produce two output
        // bytes.
        Byte[] result = new Byte[data.Length * 3];
        Int32 count = 0;
        try {
            for (Int32 i = 0; i < data.Length; i++) {
                byte value = data[i];
                // Bytes below 160 are kept except the separators. The branches below map Latin-1
                // letters of either case to upper-case ASCII.
                if (value < 160) {
                    if (!IsSeparator(value)) {
                        result[count] = value;
                        count++;
                    }
                } else if ((value >= 192 && value <= 197) || (value >= 224 && value <= 229)) {
                    result[count] = 65;
                    count++;
                } else if (value == 199 || value == 231) {
                    result[count] = 67;
                    count++;
                } else if ((value >= 200 && value <= 203) || (value >= 232 && value <= 235)) {
                    result[count] = 69;
                    count++;
                } else if ((value >= 217 && value <= 220) || (value >= 249 && value <= 252)) {
                    result[count] = 85;
                    count++;
                } else if ((value >= 210 && value <= 214) || (value >= 242 && value <= 246) || value == 216 || value == 248) {
                    result[count] = 79;
                    count++;
                } else if ((value >= 204 && value <= 207) || (value >= 236 && value <= 239)) {
                    result[count] = 73;
                    count++;
                } else if (value == 223) {
                    result[count] = 83;
                    count++;
                } else if (value >= 162 && value <= 165) {
                    result[count] = 36;
                    count++;
                } else if (value == 169) {
                    result[count] = 67;
                    count++;
                } else if (value == 171 || value == 187) {
                } else if (value == 181) {
                    // µ becomes lower-case 'u'.
                    result[count] = 117;
                    count++;
                } else if (value == 183) {
                } else if (value == 161) {
                    result[count] = 33;
                    count++;
                } else if (value == 191) {
                    result[count] = 63;
                    count++;
                } else if (value == 198 || value == 230) {
                    result[count] = 65;
                    count++;
                    result[count] = 69;
                    count++;
                } else if (value == 208 || value == 240) {
                    result[count] = 68;
                    count++;
                    result[count] = 72;
                    count++;
                } else if (value == 222 || value == 254) {
                    result[count] = 84;
                    count++;
                    result[count] = 72;
                    count++;
                } else if (value == 215) {
                    result[count] = 42;
                    count++;
                } else if (value == 247) {
                } else {
                    result[count] = value;
                    count++;
                }
            }
        } catch (Exception error) {
            // On any exception the message is shown in a dialog box and the bytes converted so far
            // are still returned.
            MessageBox.Show("A fatal error occurred.\n" + error.Message, "ByteString::ToASCII Error");
        }
        return new ByteString(result);
    }

    public void Dispose()
    {
        // Only managed memory is held. Dispose(bool) is the point subclasses override to release
        // anything else.
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }

    private void Initialize(ByteString source, UInt32 length) {
        if (source == null) {
            SetData(null, length);
        } else {
            encoding = source.encoding;
            SetData(source.data, length);
        }
    }

    private void Initialize(string text, UInt32 length) {
        encoding = System.Text.Encoding.Default;
        if (text == null) {
            SetData(null, length);
        } else {
            SetData(encoding.GetBytes(text), length);
        }
    }

    private unsafe void Initialize(sbyte* text, UInt32 length) {
        encoding = System.Text.Encoding.Default;
        AssignPointerWithLength(text, length);
    }

    private void Initialize(Byte[] bytes, UInt32 length) {
        encoding = System.Text.Encoding.Default;
        SetData(bytes, length);
    }

    /**
     * Tells whether a character is dropped when converting to ASCII.
     */
    private Boolean IsSeparator(Byte value) {
        // ASCII space, ", &, ', ( ), comma, -, ., /, :, <, >, [, \, ], _, { and } are removed by
        // ToAscii.
        switch (value) {
            case 32:
            case 34:
            case 38:
            case 39:
            case 40:
            case 41:
            case 44:
            case 45:
            case 46:
            case 47:
            case 58:
            case 60:
            case 62:
            case 91:
            case 92:
            case 93:
            case 95:
            case 123:
            case 125:
                return true;
        }
        return false;
    }

    protected virtual void Dispose(Boolean disposing) {
    }
}
