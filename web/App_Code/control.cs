/*
 * Moves the stored database version forward, one upgrade step at a time. Each public method passes
 * a fixed version string to setVersion, and setVersion overwrites the version column of every para
 * row. Calling the steps in ascending order leaves the highest version stored.
 */
using System;
using System.Data.SqlClient;

/// <summary>
/// 数据库升级（sysManage/dbversion.aspx）。每一步把 para.version 推进到该步的版本，
/// upDBver 写入程序版本 4.1。
/// </summary>
public class control
{
    public control()
    {

    }

    public bool dbUpgrd25() { return setVersion("2.5"); }
    public bool dbUpgrd30() { return setVersion("3.0"); }
    public bool dbUpgrd31() { return setVersion("3.1"); }
    public bool dbUpgrd32() { return setVersion("3.2"); }
    public bool dbUpgrd33() { return setVersion("3.3"); }
    public bool upDBver() { return setVersion("4.1"); }

    private bool setVersion(string version)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        try
        {
            conn.Open();
            SqlCommand cmd = new SqlCommand("update para set version=@version", conn);
            cmd.Parameters.AddWithValue("@version", version);
            // Success means exactly one row changed, so an empty para table, or one with several
            // rows, reports false even though the update ran.
            return cmd.ExecuteNonQuery() == 1;
        }
        catch
        {
            // Any failure, including a missing connection setting or an unreachable server, is
            // reported only as false; the exception is discarded.
            return false;
        }
        finally
        {
            conn.Close();
        }
    }
}
