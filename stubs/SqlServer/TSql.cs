// The T-SQL forms this console sends, turned into SQLite's: "select top N ..." (or top (@p))
// becomes "select ... LIMIT N", and "+" beside a string literal concatenates. [Bracketed] names, UPPER
// and LIKE are SQLite's own.
using System.Text.RegularExpressions;

namespace SqlServerStandIn;

public static class TSql
{
    private static readonly Regex Top = new(@"^\s*select\s+top\s*\(?\s*(\d+|@\w+)\s*\)?\s+", RegexOptions.IgnoreCase);
    private static readonly Regex LiteralOrPlus = new(@"'(?:[^']|'')*'|\+");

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
