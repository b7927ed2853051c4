// The T-SQL forms this console sends, turned into SQLite's: "select top N ..." (or top (@p))
// becomes "select ... LIMIT N", and "+" beside a string literal concatenates. [Bracketed] names, UPPER
// and LIKE are SQLite's own. Text columns of the schema scripts get SQL Server's default collation,
// case-insensitive with trailing spaces ignored, registered on every connection.
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

public static class TSql
{
    private static readonly Regex Top = new(@"^\s*select\s+top\s*\(?\s*(\d+|@\w+)\s*\)?\s+", RegexOptions.IgnoreCase);
    private static readonly Regex LiteralOrPlus = new(@"'(?:[^']|'')*'|\+");
    private static readonly Regex TextType = new(@"\b(n?(?:var)?char\s*\(\s*(?:\d+|max)\s*\)|n?text\b)", RegexOptions.IgnoreCase);

    private const string Collation = "CI_AS";

    public static SqliteConnection Open(string file)
    {
        var connection = new SqliteConnection("Data Source=" + file);
        connection.Open();
        connection.CreateCollation(Collation, (x, y) => string.Compare(x.TrimEnd(' '), y.TrimEnd(' '), CultureInfo.InvariantCulture, CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth));
        return connection;
    }

    public static string SchemaToSqlite(string script) => TextType.Replace(script, "$1 COLLATE " + Collation);

    public static string ToSqlite(string sql)
    {
        Match top = Top.Match(sql);
        if (top.Success)
        {
            sql = "select " + sql[top.Length..].TrimEnd().TrimEnd(';') + " LIMIT " + top.Groups[1].Value;
        }
        return LiteralOrPlus.Replace(sql, m =>
        {
            if (m.Value != "+")
            {
                return m.Value;
            }
            bool afterLiteral = sql[..m.Index].TrimEnd().EndsWith('\'');
            bool beforeLiteral = sql[(m.Index + 1)..].TrimStart().StartsWith('\'');
            return afterLiteral || beforeLiteral ? "||" : "+";
        });
    }
}
