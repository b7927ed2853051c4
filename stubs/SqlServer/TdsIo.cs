// TDS encodings for the SQL Server stand-in: tokens written to the client, typed RPC parameter
// values read from it, and result sets turned into COLMETADATA and ROW tokens.
using System.Globalization;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

public sealed class TdsWriter
{
    /// <summary>The collation sent with every NVARCHAR: Latin1, case-insensitive (LCID 1033).</summary>
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

    /// <summary>Day 0 of DATETIME values.</summary>
    public static readonly DateTime SqlEpoch = new(1900, 1, 1);

    private readonly MemoryStream buffer = new();

    public byte[] ToArray() => buffer.ToArray();

    public void Byte(byte value) => buffer.WriteByte(value);

    public void Bytes(byte[] value) => buffer.Write(value);

    public void UShort(int value) => Bytes(BitConverter.GetBytes((ushort)value));

    public void Int(int value) => Bytes(BitConverter.GetBytes(value));

    public void Long(long value) => Bytes(BitConverter.GetBytes(value));

    public void BVarChar(string value)
    {
        Byte((byte)value.Length);
        Bytes(Encoding.Unicode.GetBytes(value));
    }

    public void UsVarChar(string value)
    {
        UShort(value.Length);
        Bytes(Encoding.Unicode.GetBytes(value));
    }

    /// <summary>A token with a USHORT length before its body.</summary>
    public void Token(byte type, Action<TdsWriter> body)
    {
        var inner = new TdsWriter();
        body(inner);
        byte[] bytes = inner.ToArray();
        Byte(type);
        UShort(bytes.Length);
        Bytes(bytes);
    }

    public void EnvChange(byte type, string newValue, string oldValue) => Token(0xE3, t =>
    {
        t.Byte(type);
        t.BVarChar(newValue);
        t.BVarChar(oldValue);
    });

    public void Error(int number, byte severity, string message) => Token(0xAA, t =>
    {
        t.Int(number);
        t.Byte(1);
        t.Byte(severity);
        t.UsVarChar(message);
        t.BVarChar("SQLSTANDIN");
        t.BVarChar("");
        t.Int(1);
    });

    public void Done(byte token, ushort status, long rowCount)
    {
        Byte(token);
        UShort(status);
        UShort(0xC1);
        Long(rowCount);
    }

    public void ReturnStatus(int value)
    {
        Byte(0x79);
        Int(value);
    }
}

public sealed class TdsReader
{
    private readonly byte[] data;
    private int position;

    public TdsReader(byte[] data, int position)
    {
        this.data = data;
        this.position = position;
    }

    public bool AtEnd => position >= data.Length;

    public byte Byte() => data[position++];

    public int UShort()
    {
        position += 2;
        return BitConverter.ToUInt16(data, position - 2);
    }

    public byte[] Bytes(int count)
    {
        byte[] value = data[position..(position + count)];
        position += count;
        return value;
    }

    public string Unicode(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));

    /// <summary>A TYPE_INFO and the value after it, as SQLite takes it (dates as yyyy-MM-dd HH:mm:ss.fff).</summary>
    public object TypedValue()
    {
        // Only string, integer, bit, float, datetime and decimal parameters are read, and any
        // other type throws NotSupportedException, while SQL Server accepts many more parameter
        // types such as uniqueidentifier or varbinary.
        byte type = Byte();
        switch (type)
        {
            case 0xE7: // NVARCHAR, NCHAR, VARCHAR, CHAR
            case 0xEF:
            case 0xA7:
            case 0xAF:
                bool unicode = type == 0xE7 || type == 0xEF;
                int maxLength = UShort();
                Bytes(5);
                byte[] text = maxLength == 0xFFFF ? Plp() : ShortBytes();
                return text == null ? null : unicode ? Encoding.Unicode.GetString(text) : Encoding.Latin1.GetString(text);
            case 0x26: // INTN
            case 0x68: // BITN
            case 0x6D: // FLTN
            case 0x6F: // DATETIMN
                Byte();
                byte[] value = Bytes(Byte());
                if (value.Length == 0)
                {
                    return null;
                }
                if (type == 0x6D)
                {
                    return value.Length == 4 ? BitConverter.ToSingle(value) : BitConverter.ToDouble(value);
                }
                if (type == 0x6F)
                {
                    DateTime date = value.Length == 4
                        ? TdsWriter.SqlEpoch.AddDays(BitConverter.ToUInt16(value, 0)).AddMinutes(BitConverter.ToUInt16(value, 2))
                        : TdsWriter.SqlEpoch.AddDays(BitConverter.ToInt32(value, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(value, 4) / 0.3));
                    return date.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                }
                long number = 0;
                for (int i = value.Length - 1; i >= 0; i--)
                {
                    number = (number << 8) | value[i];
                }
                return value.Length == 4 ? (int)number : value.Length == 2 ? (short)number : number;
            case 0x6A: // DECIMALN, NUMERICN
            case 0x6C:
                Byte();
                Byte();
                byte scale = Byte();
                byte[] digits = Bytes(Byte());
                if (digits.Length == 0)
                {
                    return null;
                }
                decimal magnitude = 0;
                for (int i = digits.Length - 1; i >= 1; i--)
                {
                    magnitude = magnitude * 256 + digits[i];
                }
                return (double)((digits[0] == 1 ? magnitude : -magnitude) / (decimal)Math.Pow(10, scale));
            default:
                throw new NotSupportedException("The SQL Server stand-in does not take parameters of TDS type 0x" + type.ToString("X2") + ".");
        }
    }

    private byte[] ShortBytes()
    {
        int length = UShort();
        return length == 0xFFFF ? null : Bytes(length);
    }

    private byte[] Plp()
    {
        ulong total = BitConverter.ToUInt64(Bytes(8));
        if (total == ulong.MaxValue)
        {
            return null;
        }
        var value = new MemoryStream();
        int chunk;
        while ((chunk = BitConverter.ToInt32(Bytes(4))) > 0)
        {
            value.Write(Bytes(chunk));
        }
        return value.ToArray();
    }
}

/// <summary>A SQLite result set as TDS: INTN for integers, FLTN for reals, DATETIMN for columns
/// declared datetime, NVARCHAR (PLP past 4000 characters) for the rest.</summary>
public static class ResultSet
{
    private enum Kind { Int, Float, Date, Text }

    /// <summary>
    /// Column types here follow the values returned, not the declared schema as SQL Server's do: an
    /// integer column is sent as INT or BIGINT by the range of its values, and every text column as
    /// NVARCHAR(4000) or NVARCHAR(MAX) whatever its declared length.
    /// </summary>
    public static int Write(TdsWriter writer, SqliteDataReader reader)
    {
        int count = reader.FieldCount;
        string[] declared = new string[count];
        for (int i = 0; i < count; i++)
        {
            try
            {
                declared[i] = reader.GetDataTypeName(i).ToLowerInvariant();
            }
            catch (InvalidOperationException)
            {
                declared[i] = "";
            }
        }
        var rows = new List<object[]>();
        while (reader.Read())
        {
            object[] row = new object[count];
            reader.GetValues(row);
            rows.Add(row);
        }

        Kind[] kinds = new Kind[count];
        int[] sizes = new int[count];
        for (int i = 0; i < count; i++)
        {
            var values = rows.Select(r => r[i]).Where(v => v is not DBNull).ToList();
            bool integers = values.All(v => v is long);
            kinds[i] = declared[i].Contains("date") ? Kind.Date
                : (declared[i].Contains("int") || declared[i].Contains("bit") || declared[i] == "") && integers ? Kind.Int
                : (declared[i].Contains("real") || declared[i].Contains("float") || declared[i] == "") && values.All(v => v is long or double) ? Kind.Float
                : Kind.Text;
            sizes[i] = kinds[i] == Kind.Int ? (values.All(v => (long)v is >= int.MinValue and <= int.MaxValue) ? 4 : 8)
                : kinds[i] == Kind.Text ? values.Select(v => Text(v).Length).DefaultIfEmpty(0).Max() : 8;
        }

        writer.Byte(0x81);
        writer.UShort(count);
        for (int i = 0; i < count; i++)
        {
            // Every column goes out with user type 0 and flagged nullable, where SQL Server
            // reports each column's real nullability.
            writer.Int(0);
            writer.UShort(0x0001);
            switch (kinds[i])
            {
                case Kind.Int: writer.Byte(0x26); writer.Byte((byte)sizes[i]); break;
                case Kind.Float: writer.Byte(0x6D); writer.Byte(8); break;
                case Kind.Date: writer.Byte(0x6F); writer.Byte(8); break;
                default:
                    writer.Byte(0xE7);
                    writer.UShort(sizes[i] > 4000 ? 0xFFFF : 8000);
                    // Every text column carries this one collation, where SQL Server sends each
                    // column's own.
                    writer.Bytes(TdsWriter.Collation);
                    break;
            }
            writer.BVarChar(reader.GetName(i));
        }

        foreach (object[] row in rows)
        {
            writer.Byte(0xD1);
            for (int i = 0; i < count; i++)
            {
                WriteValue(writer, kinds[i], sizes[i], row[i]);
            }
        }
        return rows.Count;
    }

    private static string Text(object value) => Convert.ToString(value, CultureInfo.InvariantCulture);

    private static void WriteValue(TdsWriter writer, Kind kind, int size, object value)
    {
        DateTime date = default;
        bool isNull = value is DBNull || (kind == Kind.Date && !DateTime.TryParse(Text(value), CultureInfo.InvariantCulture, DateTimeStyles.None, out date));
        switch (kind)
        {
            case Kind.Int:
                writer.Byte((byte)(isNull ? 0 : size));
                if (!isNull)
                {
                    writer.Bytes(BitConverter.GetBytes((long)value)[..size]);
                }
                break;
            case Kind.Float:
                writer.Byte((byte)(isNull ? 0 : 8));
                if (!isNull)
                {
                    writer.Bytes(BitConverter.GetBytes(Convert.ToDouble(value, CultureInfo.InvariantCulture)));
                }
                break;
            case Kind.Date:
                writer.Byte((byte)(isNull ? 0 : 8));
                if (!isNull)
                {
                    writer.Int((date.Date - TdsWriter.SqlEpoch).Days);
                    writer.Int((int)Math.Round(date.TimeOfDay.TotalMilliseconds * 0.3));
                }
                break;
            default:
                byte[] text = isNull ? null : Encoding.Unicode.GetBytes(Text(value));
                if (size > 4000)
                {
                    writer.Long(isNull ? -1 : text.Length);
                    if (text?.Length > 0)
                    {
                        writer.Int(text.Length);
                        writer.Bytes(text);
                    }
                    if (!isNull)
                    {
                        writer.Int(0);
                    }
                }
                else
                {
                    writer.UShort(isNull ? 0xFFFF : text.Length);
                    if (!isNull)
                    {
                        writer.Bytes(text);
                    }
                }
                break;
        }
    }
}
