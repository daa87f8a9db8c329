// Stand-in for SQL Server (for the IS-FOX Encrypt Database Manager's tests and local runs):
// turns the few T-SQL forms the program sends into SQLite SQL. Everything is matched outside string literals.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    internal static class SqlRewriter
    {
        const RegexOptions Opt = RegexOptions.IgnoreCase;

        /// <summary>Splits a batch at semicolons outside string literals; drops empty statements.</summary>
        public static List<string> Split(string batch)
        {
            var list = new List<string>();
            string m = Mask(batch);
            int start = 0;
            for (int i = 0; i <= m.Length; i++)
            {
                if (i < m.Length && m[i] != ';') continue;
                string s = batch.Substring(start, i - start);
                if (s.Trim().Length > 0) list.Add(s.Trim());
                start = i + 1;
            }
            return list;
        }

        /// <summary>Rewrites one statement. colLength(table, column) gives COL_LENGTH's value as SQL text ("NULL" if none).</summary>
        public static string Rewrite(string sql, Func<string, string, string> colLength, string database)
        {
            sql = Sub(sql, @"\bCOL_LENGTH\s*\(\s*'[^']*'\s*,\s*'[^']*'\s*\)", text =>
            {
                var lits = Regex.Matches(text, "'((?:[^']|'')*)'");
                string table = Unquote(lits[0].Groups[1].Value), column = Unquote(lits[1].Groups[1].Value);
                string[] parts = table.Split('.');
                return colLength(parts[parts.Length - 1].Trim().Trim('[', ']'), column.Trim().Trim('[', ']'));
            });
            sql = Sub(sql, @"\bIS_(SRV)?ROLEMEMBER\s*\(\s*'[^']*'\s*\)", text => "1");
            sql = Sub(sql, @"(\[dbo\]|\bdbo)\s*\.\s*", text => "");
            sql = Sub(sql, @"\s*\bON\s+\[PRIMARY\]\s*$", text => "");
            sql = Sub(sql, @"\bINFORMATION_SCHEMA\s*\.\s*TABLES\b", text =>
                "(SELECT '" + database.Replace("'", "''") + "' AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, name AS TABLE_NAME, " +
                "'BASE TABLE' AS TABLE_TYPE FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%')");
            return RewriteIf(sql);
        }

        // IF cond SELECT a ELSE SELECT b  ->  SELECT CASE WHEN cond THEN (a) ELSE (b) END
        static string RewriteIf(string sql)
        {
            string m = Mask(sql);
            var start = Regex.Match(m, @"^\s*IF\b", Opt);
            if (!start.Success) return sql;
            int sel = FindWord(m, "SELECT", start.Length);
            int els = sel < 0 ? -1 : FindWord(m, "ELSE", sel + 6);
            int sel2 = els < 0 ? -1 : FindWord(m, "SELECT", els + 4);
            if (sel2 < 0 || m.Substring(els + 4, sel2 - els - 4).Trim().Length > 0) return sql;
            string cond = sql.Substring(start.Length, sel - start.Length).Trim();
            string a = sql.Substring(sel + 6, els - sel - 6).Trim();
            string b = sql.Substring(sel2 + 6).Trim().TrimEnd(';').Trim();
            return "SELECT CASE WHEN " + cond + " THEN (" + a + ") ELSE (" + b + ") END";
        }

        // Position of a keyword at parenthesis depth 0 (literals are already masked), or -1.
        static int FindWord(string m, string word, int from)
        {
            int depth = 0;
            for (int i = from; i < m.Length; i++)
            {
                char c = m[i];
                if (c == '(') depth++;
                else if (c == ')') depth--;
                else if (depth == 0 && string.Compare(m, i, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) == 0
                         && (i == 0 || !IsWordChar(m[i - 1]))
                         && (i + word.Length >= m.Length || !IsWordChar(m[i + word.Length])))
                    return i;
            }
            return -1;
        }

        static bool IsWordChar(char c) { return char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#' || c == '$'; }

        static string Unquote(string s) { return s.Replace("''", "'"); }

        // Applies a replacement to every match found in the masked text, keeping string literals as they are.
        static string Sub(string sql, string pattern, Func<string, string> replace)
        {
            var matches = Regex.Matches(Mask(sql), pattern, Opt);
            for (int i = matches.Count - 1; i >= 0; i--)
            {
                var x = matches[i];
                sql = sql.Substring(0, x.Index) + replace(sql.Substring(x.Index, x.Length)) + sql.Substring(x.Index + x.Length);
            }
            return sql;
        }

        // Same length as sql, with the inside of every '...' literal replaced by \u0001 (the quotes stay).
        static string Mask(string sql)
        {
            char[] c = sql.ToCharArray();
            bool inLiteral = false;
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] == '\'')
                {
                    if (inLiteral && i + 1 < c.Length && c[i + 1] == '\'') { c[i] = c[i + 1] = '\u0001'; i++; }
                    else inLiteral = !inLiteral;
                }
                else if (inLiteral) c[i] = '\u0001';
            }
            return new string(c);
        }
    }
}
