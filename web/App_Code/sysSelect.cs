/*
 * Runs read queries over the connection string from the "Connection" app setting. SelectInfo fills
 * a DataSet from caller-supplied SQL text. SelectWorkTime returns an open reader over WorkTimeSet.
 * Both methods use the one connection field each instance creates.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.Security;
using System.Configuration;

/// <summary>
///sysSelect 的摘要说明
/// </summary>
public class sysSelect
{
    private SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
    public sysSelect()
    {
       
    }
    public DataSet SelectInfo(string strsql)
    {
        DataSet ds = new DataSet();
        try
        {
            conn.Open();
            SqlDataAdapter DA = new SqlDataAdapter(strsql, conn);
            // Results land in a table named "table", which callers can also reach as Tables[0].
            DA.Fill(ds, "table");
        }
        catch (Exception e)
        {
            throw e;
        }
        finally
        {
            conn.Close();

        }
        return ds;
    }

    public SqlDataReader SelectWorkTime()
    {
        SqlDataReader dr = null; ;
        try
        {
            conn.Open();
            SqlCommand mycomm = new SqlCommand("select * from WorkTimeSet", conn);
            // With CloseConnection the shared connection stays open until the caller closes the
            // reader, so a second call on the same instance before then fails when it tries to
            // Open.
            dr = mycomm.ExecuteReader(CommandBehavior.CloseConnection);
        }
        catch (Exception ex)
        {
            throw ex;
        }
        return dr;
    }
}
