/*
 * Changes the work-time settings in WorkTimeSet through a parameterized command on the instance's
 * own SqlConnection, built from the Connection app setting when the object is created.
 */
using System;
using System.Data.SqlClient;

/// <summary>
/// 系统设置的后台访问。
/// </summary>
public class sysUpdate
{
    public sysUpdate()
    {
        
    }
    //数据库连接
    SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);

    /// <summary>
    /// 修改上下班时间
    /// </summary>
    /// <param name="OndutyTime">上班时间</param>
    /// <param name="OffdutyTime">下班时间</param>
    /// <returns>受影响的行数</returns>
    public int UpdateWorkTime(string OndutyTime, string OffdutyTime)
    {
        int x = 0;
        try
        {
            conn.Open();
            // The update has no where clause, so every row of WorkTimeSet gets the same two times.
            SqlCommand sqlcommand = new SqlCommand("update WorkTimeSet set OndutyTime=@OndutyTime, OffdutyTime=@OffdutyTime", conn);
            // Null arguments are replaced by empty strings so both parameters always carry a
            // value.
            sqlcommand.Parameters.AddWithValue("@OndutyTime", OndutyTime ?? "");
            sqlcommand.Parameters.AddWithValue("@OffdutyTime", OffdutyTime ?? "");
            x = sqlcommand.ExecuteNonQuery();
        }
        catch (Exception e)
        {
            throw e;
        }
        finally
        {
            // Closing in finally lets the same instance open the connection again on a later call,
            // even after a failure.
            conn.Close();
        }
        return x;
        
    }    
}
