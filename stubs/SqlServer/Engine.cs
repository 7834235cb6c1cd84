// Runs parsed T-SQL statements on one shared SQLite connection (one lock), and shapes result sets.
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServer;

enum CT { Int, Big, Float, Date, NVar, NVarMax, Bin }

// One statement's outcome: an error, a result set (Names != null), or a DONE with or without a row count.
sealed class Res
{
    public string Error;
    public string[] Names; public CT[] Types; public List<object[]> Rows;
    public int Cmd; public long Count; public bool HasCount;
}

sealed class Session { public long? Identity; public long RowCount; }

sealed class Engine
{
    // TDS "current command" values in DONE tokens.
    const int CmdSelect = 0xC1, CmdInsert = 0xC3, CmdDelete = 0xC4, CmdUpdate = 0xC5;
    static readonly Regex Stored = new(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}\.\d{3}$");
    readonly SqliteConnection conn;
    readonly sqlite3 db;
    readonly Dictionary<string, Table> tables = new(StringComparer.OrdinalIgnoreCase);

    public Engine(string file)
    {
        conn = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Pooling = false }.ToString());
        conn.Open();
        db = conn.Handle;
        conn.CreateFunction("tds_dt", (object v) => Dt.Cmp(v));
        conn.CreateFunction("tds_dtstore", (object v) => Dt.Store(v));
        conn.CreateFunction("tds_num", (object v) => Num(v));
        conn.CreateFunction("object_id", (string n) => ObjectId(n));
        conn.CreateFunction("object_id", (string n, string _) => ObjectId(n));
        conn.CreateFunction("getdate", () => Dt.Fmt(DateTime.Now));
        conn.CreateFunction("tds_datediff", (string u, object a, object b) => Dt.Diff(u, a, b));
        Exec("PRAGMA journal_mode=WAL; PRAGMA synchronous=NORMAL;");
        LoadSchema();
        if (Query("SELECT 1 FROM sqlite_master WHERE name='tds_functions'").Count > 0)
            foreach (var f in Query("SELECT name, params, body FROM tds_functions")) Define((string)f[0], (string)f[1], (string)f[2]);
    }

    // CREATE FUNCTION name (@p type, ...) RETURNS type AS BEGIN RETURN expr END, alone in its batch:
    // a scalar function, kept in tds_functions and run as "SELECT expr" with its arguments bound.
    static readonly Regex Function = new(@"^(?:\s*--[^\n]*)*\s*CREATE\s+FUNCTION\s+(?:\[?\w+\]?\.)*\[?(\w+)\]?\s*\((.*?)\)\s*RETURNS\s+\w+(?:\s*\([^)]*\))?\s*(?:AS\s+)?BEGIN\s+RETURN\s+(.*?);?\s*END\s*;?\s*$",
        RegexOptions.IgnoreCase | RegexOptions.Singleline);

    // CREATE TRIGGER name ON table AFTER|FOR INSERT|UPDATE|DELETE AS statements, alone in its batch: a SQLite
    // row trigger, in which the pseudo-tables inserted and deleted hold that row's NEW and OLD values.
    static readonly Regex Trigger = new(@"^(?:\s*--[^\n]*)*\s*CREATE\s+TRIGGER\s+(?:\[?\w+\]?\.)*\[?(\w+)\]?\s+ON\s+(?:\[?\w+\]?\.)*\[?(\w+)\]?\s+(?:AFTER|FOR)\s+(INSERT|UPDATE|DELETE)\s+AS\s+(.*)$",
        RegexOptions.IgnoreCase | RegexOptions.Singleline);

    string RowTrigger(Match m)
    {
        var tb = tables[m.Groups[2].Value];
        var body = new List<string>();
        foreach (Simple st in Parser.Parse(Lexer.Lex(m.Groups[4].Value)))
        {
            var t = new List<Tok>();
            foreach (var k in st.T)
                if ((k.Is("inserted") || k.Is("deleted")) && t.Count > 0 && (t[^1].Is("FROM") || t[^1].Is("JOIN")))
                    t.AddRange(Lexer.Lex("(SELECT " + string.Join(", ", tb.Cols.Select(c => $"{(k.Is("inserted") ? "NEW" : "OLD")}.[{c.Name}] AS [{c.Name}]")) + ") AS " + k.Text));
                else t.Add(k);
            body.Add(Translator.Translate(t, new Ctx { Tables = tables }) + ";");
        }
        return $"CREATE TRIGGER [{m.Groups[1].Value}] AFTER {m.Groups[3].Value} ON [{tb.Name}] FOR EACH ROW BEGIN {string.Join(" ", body)} END";
    }

    void Define(string name, string prms, string body)
    {
        var names = Regex.Matches(prms, @"@\w+").Select(m => m.Value.ToLowerInvariant()).ToArray();
        string sql = Translator.Translate(Lexer.Lex("SELECT " + body), new Ctx { Tables = tables });
        conn.CreateFunction(name, (object[] a) =>
        {
            var p = new Dictionary<string, object>();
            for (int i = 0; i < names.Length; i++) p[names[i]] = i < a.Length && a[i] is not DBNull ? a[i] : null;
            return Step(sql, p).Rows is [var r, ..] ? r[0] : null;
        }, true);
    }

    object ObjectId(string n) => n != null && tables.ContainsKey(n.Split('.')[^1].Trim('[', ']')) ? 1L : null;

    public void Close() { lock (this) conn.Close(); }

    // Values stored into int/float columns: '' becomes 0 as on SQL Server; other text must be a number.
    static object Num(object v) => v switch
    {
        DBNull or null => null,
        string s when s.Trim() == "" => 0L,
        string s when long.TryParse(s.Trim(), out var l) => l,
        string s when double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) => d,
        string s => throw new SqlError($"Conversion failed when converting the nvarchar value '{s}' to data type int."),
        _ => v
    };

    void Exec(string sql) { using var c = conn.CreateCommand(); c.CommandText = sql; c.ExecuteNonQuery(); }

    List<object[]> Query(string sql)
    {
        using var c = conn.CreateCommand(); c.CommandText = sql;
        using var r = c.ExecuteReader(); var l = new List<object[]>();
        while (r.Read()) { var a = new object[r.FieldCount]; r.GetValues(a); l.Add(a); }
        return l;
    }

    // The table/column model comes from SQLite itself: declared types are INTEGER/TEXT/DATETIME/REAL/BLOB.
    void LoadSchema()
    {
        tables.Clear();
        foreach (var t in Query("SELECT name, sql FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite%' AND name <> 'tds_functions'"))
        {
            var tb = new Table { Name = (string)t[0] };
            bool auto = ((string)t[1]).Contains("AUTOINCREMENT", StringComparison.OrdinalIgnoreCase);
            foreach (var c in Query($"PRAGMA table_info([{tb.Name}])"))
            {
                string type = ((string)c[2]).ToUpperInvariant();
                tb.Cols.Add(new Col { Name = (string)c[1], Type = type, Default = c[4] as string, Identity = auto && (long)c[5] == 1 && type == "INTEGER" });
            }
            tables[tb.Name] = tb;
        }
    }

    // Triggers normalize what lands in DATETIME columns (one sortable text form) and int/float columns ('' -> 0).
    void MakeTriggers(Table tb)
    {
        var sets = tb.Cols.Where(c => !c.Identity && c.Type is "DATETIME" or "INTEGER" or "REAL")
            .Select(c => $"[{c.Name}]={(c.Type == "DATETIME" ? "tds_dtstore" : "tds_num")}([{c.Name}])").ToList();
        if (sets.Count == 0) return;
        foreach (var ev in new[] { "INSERT", "UPDATE" })
            Exec($"CREATE TRIGGER [tds_{ev}_{tb.Name}] AFTER {ev} ON [{tb.Name}] BEGIN UPDATE [{tb.Name}] SET {string.Join(", ", sets)} WHERE rowid = NEW.rowid; END");
    }

    public List<Res> Execute(string text, Dictionary<string, object> prms, HashSet<string> textParams, Session s)
    {
        var res = new List<Res>();
        lock (this)
        {
            if (Function.Match(text) is { Success: true } fm)
            {
                try
                {
                    Exec("CREATE TABLE IF NOT EXISTS tds_functions (name TEXT PRIMARY KEY, params TEXT, body TEXT)");
                    Step("INSERT INTO tds_functions VALUES (@n, @p, @b)", new() { ["@n"] = fm.Groups[1].Value, ["@p"] = fm.Groups[2].Value, ["@b"] = fm.Groups[3].Value });
                    Define(fm.Groups[1].Value, fm.Groups[2].Value, fm.Groups[3].Value);
                    res.Add(new Res());
                }
                catch (Exception e) { Fail(res, e.Message, text); }
                return res;
            }
            if (Trigger.Match(text) is { Success: true } tm)
            {
                try { Exec(RowTrigger(tm)); res.Add(new Res()); }
                catch (Exception e) { Fail(res, e.Message, text); }
                return res;
            }
            List<Stmt> stmts;
            try { stmts = Parser.Parse(Lexer.Lex(text)); }
            catch (SqlError e) { Fail(res, e.Message, text); return res; }
            var c = new Ctx { Tables = tables, TextParams = textParams ?? new(), Identity = s.Identity, RowCount = s.RowCount };
            Run(stmts, text, prms ?? new(), c, res);
            s.Identity = c.Identity; s.RowCount = c.RowCount;
        }
        return res;
    }

    static void Fail(List<Res> res, string msg, string sql)
    {
        Console.Error.WriteLine($"SQL error: {msg}\n    in: {sql.Trim()}");
        res.Add(new Res { Error = msg });
    }

    static string Orig(string text, List<Tok> t) => t.Count > 0 && t[0].Pos >= 0 ? text[t[0].Pos..t[^1].End] : string.Join(" ", t);

    bool Run(List<Stmt> list, string text, Dictionary<string, object> prms, Ctx c, List<Res> res)
    {
        foreach (var st in list)
        {
            if (st is IfStmt f)
            {
                bool yes = true;
                if (f.Cond != null)
                {
                    try { yes = Step("SELECT CASE WHEN " + Translator.Translate(f.Cond, c) + " THEN 1 ELSE 0 END", prms).Rows[0][0] is long v && v != 0; }
                    catch (Exception e) { Fail(res, e.Message, Orig(text, f.Cond)); return false; }
                }
                if (!Run(yes ? f.Then : f.Else, text, prms, c, res)) return false;
                continue;
            }
            var t = ((Simple)st).T;
            string first = t[0].Text.ToUpperInvariant();
            try
            {
                if (first is "SET" or "USE" or "PRINT" or "DECLARE" or "BEGIN" or "COMMIT" or "ROLLBACK") { res.Add(new Res()); continue; }
                if (first == "CREATE" && t.Count > 2 && t[1].Is("TABLE"))
                {
                    Step(Translator.CreateTable(t, out var name, out var seed), null);
                    LoadSchema();
                    if (seed is long sd && sd != 1) Exec($"INSERT INTO sqlite_sequence(name, seq) VALUES ('{name.Replace("'", "''")}', {sd - 1})");
                    MakeTriggers(tables[name]);
                    res.Add(new Res()); continue;
                }
                var r = Step(Translator.Translate(t, c), prms);
                if (r.Names != null) { r.Cmd = CmdSelect; r.HasCount = true; r.Count = r.Rows.Count; c.RowCount = r.Count; }
                else if (first is "INSERT" or "UPDATE" or "DELETE")
                {
                    r.Cmd = first == "INSERT" ? CmdInsert : first == "UPDATE" ? CmdUpdate : CmdDelete;
                    r.HasCount = true; c.RowCount = r.Count;
                    if (first == "INSERT" && r.Count > 0) c.Identity = raw.sqlite3_last_insert_rowid(db);
                }
                else if (first is "CREATE" or "DROP" or "ALTER") LoadSchema();
                res.Add(r);
            }
            catch (Exception e) { Fail(res, e.Message, Orig(text, t)); return false; }
        }
        return true;
    }

    // Prepare, bind, step one SQLite statement; read every row.
    Res Step(string sql, Dictionary<string, object> prms)
    {
        if (raw.sqlite3_prepare_v2(db, sql, out sqlite3_stmt st, out string _) != raw.SQLITE_OK)
            throw new SqlError(raw.sqlite3_errmsg(db).utf8_to_string());
        using (st)
        {
            if (st.IsInvalid) return new Res();
            for (int i = 1, n = raw.sqlite3_bind_parameter_count(st); i <= n; i++)
            {
                string name = raw.sqlite3_bind_parameter_name(st, i).utf8_to_string();
                object v = null;
                if (name == null || prms == null || !prms.TryGetValue(name.ToLowerInvariant(), out v))
                    throw new SqlError($"Must declare the scalar variable \"{name}\".");
                _ = v switch
                {
                    null => raw.sqlite3_bind_null(st, i),
                    long l => raw.sqlite3_bind_int64(st, i, l),
                    double d => raw.sqlite3_bind_double(st, i, d),
                    byte[] b => raw.sqlite3_bind_blob(st, i, b),
                    _ => raw.sqlite3_bind_text(st, i, Convert.ToString(v, CultureInfo.InvariantCulture)),
                };
            }
            int nc = raw.sqlite3_column_count(st), rc;
            var rows = new List<object[]>();
            while ((rc = raw.sqlite3_step(st)) == raw.SQLITE_ROW)
            {
                var row = new object[nc];
                for (int j = 0; j < nc; j++)
                    row[j] = raw.sqlite3_column_type(st, j) switch
                    {
                        raw.SQLITE_INTEGER => raw.sqlite3_column_int64(st, j),
                        raw.SQLITE_FLOAT => raw.sqlite3_column_double(st, j),
                        raw.SQLITE_TEXT => raw.sqlite3_column_text(st, j).utf8_to_string(),
                        raw.SQLITE_BLOB => raw.sqlite3_column_blob(st, j).ToArray(),
                        _ => null
                    };
                rows.Add(row);
            }
            if (rc != raw.SQLITE_DONE) throw new SqlError(raw.sqlite3_errmsg(db).utf8_to_string());
            if (nc == 0) return new Res { Count = raw.sqlite3_changes(db) };
            var r = new Res { Rows = rows, Names = new string[nc], Types = new CT[nc] };
            for (int j = 0; j < nc; j++)
            {
                string decl = raw.sqlite3_column_decltype(st, j).utf8_to_string(), nm = raw.sqlite3_column_name(st, j).utf8_to_string() ?? "";
                // SQL Server gives an unaliased expression no name.
                if (decl == null && (nm == "" || nm.IndexOfAny("( '+-*/|".ToCharArray()) >= 0 || char.IsDigit(nm[0]) || nm.Equals("NULL", StringComparison.OrdinalIgnoreCase))) nm = "";
                r.Names[j] = nm;
                r.Types[j] = Classify(decl, rows, j);
            }
            return r;
        }
    }

    // A table column gets the type it was declared with; an expression gets one from its values.
    static CT Classify(string decl, List<object[]> rows, int j)
    {
        var vals = rows.Select(r => r[j]).Where(v => v != null).ToList();
        decl = decl?.ToUpperInvariant() ?? "";
        bool allLong = vals.All(v => v is long), allNum = vals.All(v => v is long or double), allText = vals.All(v => v is string);
        CT Int() => vals.Any(v => (long)v is > int.MaxValue or < int.MinValue) ? CT.Big : CT.Int;
        CT Txt() => vals.Any(v => v is string s && s.Length > 4000 || v is byte[]) ? CT.NVarMax : CT.NVar;
        if (decl.Contains("DATE") || decl.Contains("TIME")) { if (allText && vals.All(v => Dt.Parse((string)v) != null)) return CT.Date; }
        else if (decl.Contains("INT")) { if (allLong) return Int(); }
        else if (decl.Contains("REAL") || decl.Contains("FLOA") || decl.Contains("DOUB")) { if (allNum) return CT.Float; }
        else if (decl.Contains("CHAR") || decl.Contains("TEXT") || decl.Contains("CLOB")) return Txt();
        else if (decl.Contains("BLOB") && vals.All(v => v is byte[])) return CT.Bin;
        if (vals.Count == 0) return decl == "" ? CT.Int : CT.NVar;
        if (allLong) return Int();
        if (allNum) return CT.Float;
        if (allText && vals.All(v => Stored.IsMatch((string)v))) return CT.Date;
        if (vals.All(v => v is byte[])) return CT.Bin;
        return Txt();
    }
}
