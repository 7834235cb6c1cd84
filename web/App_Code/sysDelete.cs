/*
 * Runs a caller-built SQL statement on a connection held by the instance, opening it for each call
 * and closing it afterwards.
 */
using System;
using System.Data.SqlClient;
using System.Web.Security;
using System.Configuration;

/// <summary>
///sysDelete 的摘要说明
/// </summary>
public class sysDelete
{
    private SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
	public sysDelete()
	{
	}

    /// <summary>
    /// Returns true whenever it returns normally. Any failure is rethrown after finally closes
    /// conn, so the same instance can be called again.
    /// </summary>
    public bool LoginInfoDel(string sqlstr)
    {
        bool success = false;
        try
        {
            conn.Open();
            SqlCommand mycomm = new SqlCommand(sqlstr, conn);
            mycomm.ExecuteNonQuery();
            success = true;
           
        }
        catch (Exception e)
        {
            throw e;
            
        }
        finally
        {
            conn.Close();
        }
        return success;
    }
	
}
