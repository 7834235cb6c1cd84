// The TDS 7.4 side: packets, PRELOGIN, LOGIN7, SQL batch, RPC (sp_executesql), attention, result tokens.
using System.Globalization;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServer;

/// <summary>
/// Serves one client connection over TDS: Run reads whole messages, Handle dispatches them by
/// packet type, and each reply is built in a Buf and split into packets by Send. Rd decodes LOGIN7
/// fields and RPC parameters. SQL text and sp_executesql calls go to Engine.Execute with this
/// connection's Session, and the results come back as token streams.
/// </summary>
sealed class Buf
{
    public readonly MemoryStream M = new();
    public void U8(int v) => M.WriteByte((byte)v);
    public void U16(int v) { U8(v); U8(v >> 8); }
    public void U32(long v) { U16((int)(v & 0xFFFF)); U16((int)((v >> 16) & 0xFFFF)); }
    public void U64(long v) { U32(v); U32(v >> 32); }
    public void Bytes(byte[] b) => M.Write(b);
    public void Ucs(string s) => Bytes(Encoding.Unicode.GetBytes(s));
    public void BVar(string s) { U8(s.Length); Ucs(s); }
    public void UsVar(string s) { U16(s.Length); Ucs(s); }
}

sealed class Rd
{
    readonly byte[] b; public int P;
    public Rd(byte[] d) { b = d; }
    public bool More => P < b.Length;
    public int Peek => b[P];
    public int U8() => b[P++];
    public int U16() { int v = b[P] | b[P + 1] << 8; P += 2; return v; }
    public int I32() { int v = BitConverter.ToInt32(b, P); P += 4; return v; }
    public long I64() { long v = BitConverter.ToInt64(b, P); P += 8; return v; }
    public byte[] Take(int n) { var r = b[P..(P + n)]; P += n; return r; }
    public string Ucs(int chars) => Encoding.Unicode.GetString(Take(chars * 2));
}

sealed class Tds
{
    static readonly byte[] Coll = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // Latin1_General_CI_AS
    static readonly DateTime Base = new(1900, 1, 1);
    static int nextSpid = 51;
    readonly Stream s; readonly Engine eng; readonly Session ses = new();
    readonly int spid = Interlocked.Increment(ref nextSpid);
    int size = 4096;

    public Tds(TcpClient c, Engine e) { c.NoDelay = true; s = c.GetStream(); eng = e; }

    public void Run()
    {
        try { for (;;) { var (type, msg) = Read(); if (msg == null) return; Handle(type, msg); } }
        catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException) { }
        catch (Exception e) { Console.Error.WriteLine("TDS connection failed: " + e); }
        finally { s.Dispose(); }
    }

    (int, byte[]) Read()
    {
        var ms = new MemoryStream(); var h = new byte[8];
        for (;;)
        {
            if (!Fill(h)) return (0, null);
            int len = h[2] << 8 | h[3];
            if (len < 8) throw new IOException("bad packet");
            var body = new byte[len - 8];
            if (!Fill(body)) return (0, null);
            ms.Write(body);
            if ((h[1] & 1) != 0) return (h[0], ms.ToArray()); // EOM; the reset-connection bits are ignored
        }
    }

    bool Fill(byte[] b)
    {
        for (int o = 0; o < b.Length; ) { int n = s.Read(b, o, b.Length - o); if (n <= 0) return false; o += n; }
        return true;
    }

    // Split a message into packets of the negotiated size.
    void Send(Buf b)
    {
        var data = b.M.GetBuffer(); int len = (int)b.M.Length, max = size - 8, off = 0, id = 1;
        var o = new MemoryStream();
        do
        {
            int n = Math.Min(max, len - off);
            o.Write(new byte[] { 4, (byte)(off + n >= len ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), (byte)(spid >> 8), (byte)spid, (byte)id++, 0 });
            o.Write(data, off, n); off += n;
        } while (off < len);
        s.Write(o.GetBuffer(), 0, (int)o.Length); s.Flush();
    }

    void Handle(int type, byte[] msg)
    {
        var b = new Buf();
        switch (type)
        {
            case 0x12: Prelogin(b); break;
            case 0x10: Login(b, msg); return;
            case 0x01:
                {
                    var r = new Rd(msg); r.P = r.I32(); // skip ALL_HEADERS
                    Respond(b, eng.Execute(Encoding.Unicode.GetString(msg, r.P, msg.Length - r.P), null, null, ses), false);
                    break;
                }
            case 0x03: Rpc(b, msg); break;
            // Attention only gets a DONE with the attention bit set. Each request is fully
            // answered before the next one is read, so nothing is cancelled, unlike SQL Server,
            // which stops the running batch.
            case 0x06: Done(b, 0xFD, 0x20, 0, 0); break; // attention: DONE_ATTN
            default: Respond(b, new() { new Res { Error = $"TDS message type {type} is not supported." } }, false); break;
        }
        Send(b);
    }

    static void Prelogin(Buf b)
    {
        // Encryption option 2 tells the client that encryption is not supported, so no TLS
        // handshake ever follows. SQL Server, by contrast, can negotiate TLS.
        var opts = new (int tok, byte[] data)[] { (0, new byte[] { 11, 0, 0x08, 0x34, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (3, new byte[0]), (4, new byte[] { 0 }) };
        int off = opts.Length * 5 + 1;
        foreach (var (tok, data) in opts) { b.U8(tok); b.U8(off >> 8); b.U8(off); b.U8(data.Length >> 8); b.U8(data.Length); off += data.Length; }
        b.U8(0xFF);
        foreach (var (_, data) in opts) b.Bytes(data);
    }

    void Login(Buf b, byte[] m)
    {
        // Only the packet size and database fields of LOGIN7 are read. The user name and password
        // are never checked, so every login succeeds, and the database name is echoed back without
        // being validated, unlike SQL Server.
        int want = BitConverter.ToInt32(m, 8), dbOff = BitConverter.ToUInt16(m, 68), dbLen = BitConverter.ToUInt16(m, 70);
        string dbName = dbLen > 0 ? Encoding.Unicode.GetString(m, dbOff, dbLen * 2) : "master";
        int newSize = want >= 512 && want <= 32767 ? want : 4096;
        Env(b, 1, dbName, "master");
        b.U8(0xE3); b.U16(8); b.U8(7); b.U8(5); b.Bytes(Coll); b.U8(0); // collation
        Env(b, 2, "us_english", "");
        const string prog = "Microsoft SQL Server";
        b.U8(0xAD); b.U16(1 + 4 + 1 + prog.Length * 2 + 4); b.U8(1); b.Bytes(new byte[] { 0x74, 0, 0, 4 }); b.BVar(prog); b.Bytes(new byte[] { 11, 0, 0x08, 0x34 });
        Env(b, 4, newSize.ToString(), size.ToString());
        Done(b, 0xFD, 0, 0, 0);
        Send(b);
        size = newSize;
    }

    static void Env(Buf b, int type, string nv, string ov) { b.U8(0xE3); b.U16(3 + 2 * (nv.Length + ov.Length)); b.U8(type); b.BVar(nv); b.BVar(ov); }

    static void Done(Buf b, int tok, int status, int cmd, long count) { b.U8(tok); b.U16(status); b.U16(cmd); b.U64(count); }

    static void Error(Buf b, string msg)
    {
        if (msg.Length > 2000) msg = msg[..2000];
        var e = new Buf(); e.U32(50000); e.U8(1); e.U8(16); e.UsVar(msg); e.BVar("SqlServer-stand-in"); e.BVar(""); e.U32(1);
        b.U8(0xAA); b.U16((int)e.M.Length); b.Bytes(e.M.ToArray());
    }

    // Each statement ends in DONE (batch) or DONEINPROC (RPC) with DONE_MORE; the last DONE of a batch has it cleared.
    static void Respond(Buf b, List<Res> rs, bool rpc)
    {
        int tok = rpc ? 0xFF : 0xFD; long last = -1; bool err = false;
        foreach (var r in rs)
        {
            if (r.Error != null) { Error(b, r.Error); err = true; last = b.M.Length + 1; Done(b, tok, 0x03, 0, 0); continue; }
            if (r.Names != null) ResultSet(b, r);
            last = b.M.Length + 1;
            Done(b, tok, r.HasCount ? 0x11 : 0x01, r.Cmd, r.Count);
        }
        if (rpc) { b.U8(0x79); b.U32(0); Done(b, 0xFE, err ? 2 : 0, 0xE0, 0); }
        else if (last < 0) Done(b, 0xFD, 0, 0, 0);
        else b.M.GetBuffer()[last] &= 0xFE;
    }

    static void ResultSet(Buf b, Res r)
    {
        b.U8(0x81); b.U16(r.Names.Length);
        for (int i = 0; i < r.Names.Length; i++)
        {
            b.U32(0); b.U16(1); // user type, flags: nullable
            switch (r.Types[i])
            {
                case CT.Int: b.U8(0x26); b.U8(4); break;
                case CT.Big: b.U8(0x26); b.U8(8); break;
                case CT.Float: b.U8(0x6D); b.U8(8); break;
                case CT.Date: b.U8(0x6F); b.U8(8); break;
                case CT.NVar: b.U8(0xE7); b.U16(8000); b.Bytes(Coll); break;
                case CT.NVarMax: b.U8(0xE7); b.U16(0xFFFF); b.Bytes(Coll); break;
                case CT.Bin: b.U8(0xA5); b.U16(0xFFFF); break;
            }
            string n = r.Names[i]; b.BVar(n.Length > 128 ? n[..128] : n);
        }
        foreach (var row in r.Rows)
        {
            b.U8(0xD1);
            for (int i = 0; i < row.Length; i++) Value(b, r.Types[i], row[i]);
        }
    }

    static void Value(Buf b, CT t, object v)
    {
        switch (t)
        {
            case CT.Int: if (v == null) b.U8(0); else { b.U8(4); b.U32(Convert.ToInt64(v)); } break;
            case CT.Big: if (v == null) b.U8(0); else { b.U8(8); b.U64(Convert.ToInt64(v)); } break;
            case CT.Float: if (v == null) b.U8(0); else { b.U8(8); b.Bytes(BitConverter.GetBytes(Convert.ToDouble(v))); } break;
            case CT.Date:
                if (v == null) { b.U8(0); break; }
                var d = Dt.Round(Dt.Parse((string)v).Value);
                int days = (d.Date - Base).Days;
                long ticks = (long)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                if (ticks >= 25920000) { days++; ticks = 0; }
                b.U8(8); b.U32(days); b.U32(ticks); break;
            case CT.NVar:
                if (v == null) b.U16(0xFFFF); else { var x = Encoding.Unicode.GetBytes(Text(v)); b.U16(x.Length); b.Bytes(x); }
                break;
            default: // PLP: nvarchar(max) / varbinary(max)
                if (v == null) { b.U64(-1); break; }
                var y = t == CT.Bin ? (byte[])v : Encoding.Unicode.GetBytes(Text(v));
                b.U64(y.Length);
                if (y.Length > 0) { b.U32(y.Length); b.Bytes(y); }
                b.U32(0); break;
        }
    }

    static string Text(object v) => v switch
    {
        string s => s,
        double d => d.ToString("R", CultureInfo.InvariantCulture),
        byte[] x => "0x" + Convert.ToHexString(x),
        _ => Convert.ToString(v, CultureInfo.InvariantCulture)
    };

    void Rpc(Buf b, byte[] msg)
    {
        var r = new Rd(msg); r.P = r.I32();
        int nl = r.U16();
        // Only sp_executesql runs, whether it is named or given as procedure id 10. Any other
        // procedure is answered as not found, unlike SQL Server, which runs it.
        string proc = nl == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "proc id") : r.Ucs(nl);
        r.U16(); // option flags
        var ps = new List<(string name, object v, bool text)>();
        while (r.More && r.Peek is not (0xFF or 0x80 or 0xFE))
        {
            string name = r.Ucs(r.U8()).ToLowerInvariant(); r.U8();
            var (v, text) = ReadValue(r);
            ps.Add((name, v, text));
        }
        if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || ps.Count == 0 || ps[0].v is not string sql)
        {
            Respond(b, new() { new Res { Error = $"Could not find stored procedure '{proc}'." } }, true);
            return;
        }
        var prms = new Dictionary<string, object>(); var textParams = new HashSet<string>();
        for (int i = 1; i < ps.Count; i++)
        {
            // The @params declaration is skipped and never matched against the values passed,
            // unlike SQL Server, which rejects parameters that are not declared.
            if (i == 1 && ps[i].name is "" or "@params") continue;
            prms[ps[i].name] = ps[i].v;
            if (ps[i].text) textParams.Add(ps[i].name);
        }
        Respond(b, eng.Execute(sql, prms, textParams, ses), true);
    }

    // One RPC parameter: TYPE_INFO then the value. Datetimes become the stored text form.
    static (object, bool) ReadValue(Rd r)
    {
        int t = r.U8();
        switch (t)
        {
            case 0x1F: return (null, false);
            case 0x30: case 0x32: return ((long)r.U8(), false);
            case 0x34: return ((long)(short)r.U16(), false);
            case 0x38: return ((long)r.I32(), false);
            case 0x7F: return (r.I64(), false);
            case 0x3B: return (Fixed(0x6D, r.Take(4)), false);
            case 0x3E: return (Fixed(0x6D, r.Take(8)), false);
            case 0x3A: return (Fixed(0x6F, r.Take(4)), false);
            case 0x3D: return (Fixed(0x6F, r.Take(8)), false);
            case 0x7A: return (Fixed(0x6E, r.Take(4)), false);
            case 0x3C: return (Fixed(0x6E, r.Take(8)), false);
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
                { r.U8(); int n = r.U8(); return (n == 0 ? null : Fixed(t, r.Take(n)), false); }
            case 0x6A: case 0x6C:
                {
                    r.U8(); r.U8(); int scale = r.U8(), n = r.U8();
                    if (n == 0) return (null, false);
                    bool pos = r.U8() == 1; var mag = new BigInteger(r.Take(n - 1), isUnsigned: true);
                    if (!pos) mag = -mag;
                    return (scale == 0 && mag >= long.MinValue && mag <= long.MaxValue ? (long)mag : (double)mag / Math.Pow(10, scale), false);
                }
            case 0x28: { int n = r.U8(); return (n == 0 ? null : Dt.Fmt(new DateTime(1, 1, 1).AddDays(Le(r.Take(3)))), false); }
            case 0x29: case 0x2A: case 0x2B:
                {
                    int scale = r.U8(), n = r.U8();
                    if (n == 0) return (null, false);
                    int tl = n - (t == 0x29 ? 0 : t == 0x2A ? 3 : 5);
                    long ticks = Le(r.Take(tl)) * (long)Math.Pow(10, 7 - scale);
                    var d = t == 0x29 ? Base : new DateTime(1, 1, 1).AddDays(Le(r.Take(3)));
                    d = d.AddTicks(ticks);
                    if (t == 0x2B) d = d.AddMinutes((short)r.U16());
                    return (Dt.Fmt(d), false);
                }
            case 0xE7: case 0xEF: case 0xA7: case 0xAF:
                {
                    int max = r.U16(); var coll = r.Take(5);
                    var x = max == 0xFFFF ? Plp(r) : Short(r);
                    return (x == null ? null : t >= 0xE7 ? Encoding.Unicode.GetString(x) : Enc(coll).GetString(x), true);
                }
            case 0xA5: case 0xAD: { int max = r.U16(); return (max == 0xFFFF ? Plp(r) : Short(r), false); }
            case 0x63: case 0x23: case 0x22:
                {
                    r.I32(); var coll = t == 0x22 ? null : r.Take(5);
                    int n = r.I32(); var x = n < 0 ? null : r.Take(n);
                    return (x == null || t == 0x22 ? x : t == 0x63 ? Encoding.Unicode.GetString(x) : Enc(coll).GetString(x), t != 0x22);
                }
            default: throw new IOException($"unsupported RPC parameter type 0x{t:X2}");
        }
    }

    static long Le(byte[] x) { long v = 0; for (int i = x.Length - 1; i >= 0; i--) v = v << 8 | x[i]; return v; }

    static object Fixed(int t, byte[] x) => t switch
    {
        0x68 => x[0] != 0 ? 1L : 0L,
        0x6D => x.Length == 4 ? (double)BitConverter.ToSingle(x) : BitConverter.ToDouble(x),
        0x6E => (x.Length == 4 ? BitConverter.ToInt32(x) : (long)BitConverter.ToInt32(x) << 32 | BitConverter.ToUInt32(x, 4)) / 10000.0,
        0x6F => x.Length == 4
            ? Dt.Fmt(Base.AddDays(BitConverter.ToUInt16(x)).AddMinutes(BitConverter.ToUInt16(x, 2)))
            : Dt.Fmt(Base.AddDays(BitConverter.ToInt32(x)).AddTicks((long)Math.Round(BitConverter.ToInt32(x, 4) * (TimeSpan.TicksPerSecond / 300.0)))),
        0x24 => new Guid(x).ToString(),
        _ => x.Length switch { 1 => (long)x[0], 2 => (long)BitConverter.ToInt16(x), 4 => (long)BitConverter.ToInt32(x), _ => BitConverter.ToInt64(x) }
    };

    static byte[] Short(Rd r) { int n = r.U16(); return n == 0xFFFF ? null : r.Take(n); }

    static byte[] Plp(Rd r)
    {
        if (r.I64() == -1) return null;
        var ms = new MemoryStream();
        for (int n; (n = r.I32()) != 0; ) ms.Write(r.Take(n));
        return ms.ToArray();
    }

    // Code page of a VARCHAR parameter from its collation (LCID, or a SQL sort id -> 1252).
    static Encoding Enc(byte[] c)
    {
        int lcid = c[0] | c[1] << 8 | (c[2] & 0x0F) << 16;
        int cp = c[4] != 0 ? 1252 : lcid switch { 0x0804 or 0x1004 => 936, 0x0404 or 0x0C04 or 0x1404 => 950, 0x0411 => 932, 0x0412 => 949, _ => 1252 };
        return Encoding.GetEncoding(cp);
    }
}
