/*
 * Deletes rows from assorted office tables, with each method opening its own SqlConnection from
 * the appSettings key "Connection", running one or two DELETE statements, and closing it. Results
 * follow three conventions. DeleteMyCalendar returns the affected row count. The car, meeting
 * room, car use, ofiBro, meeting room use, email and notice methods return true only when exactly
 * one row was removed. The rest return true whenever execution raised no exception. String keys
 * are bound as parameters with null mapped to an empty string, while integer keys are concatenated
 * into the SQL text.
 */
using DBUtility;
using System.Data.SqlClient;
using System;

/// <summary>
///SqlDelete 的摘要说明
/// </summary>
public class SqlDelete
{
	public SqlDelete()
	{
	}
   
    /// <summary>
    /// 删除行事历
    /// </summary>
    /// <param name="id">行事历ID</param>
    /// <returns></returns>
    public int DeleteMyCalendar(int id)
    {
        // The connection is created and opened per call, and no connection is shared between
        // methods.
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // id 12 yields "delete from Calendar where CalendarID=12". The return value is the row
        // count, which is 0 when nothing matched.
        string str = "delete from Calendar where CalendarID=" + id;
        SqlCommand cmd = new SqlCommand(str, conn);
        int r = cmd.ExecuteNonQuery();
        conn.Close();
        return r;
    }


    /// <summary>
    /// 删除车辆
    /// </summary>
    /// <param name="carid">车号</param>
    /// <returns></returns>
    public bool deleteCar(string carid)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string str = "delete from car where id=@id";
        SqlCommand cmd = new SqlCommand(str, conn);
        // A null carid becomes "" so the parameter always carries a value. AddWithValue types it
        // from the .NET string.
        cmd.Parameters.AddWithValue("@id", carid ?? string.Empty);
        int r = cmd.ExecuteNonQuery();
        conn.Close();
        // The result is true only for exactly one deleted row. Zero rows, or a key that matched
        // several rows, give false.
        if (r == 1)
            return true;
        else
            return false;
    }


    /// <summary>
    /// 删除会议室
    /// </summary>
    /// <param name="id">会议室ID</param>
    /// <returns></returns>
    public bool deleteMeetingroom(string id)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string str = "delete from meetingroom where id=@id";
        SqlCommand cmd = new SqlCommand(str, conn);
        // This uses the same null-to-empty binding and exactly-one-row test as deleteCar, applied
        // to the meetingroom table.
        cmd.Parameters.AddWithValue("@id", id ?? string.Empty);
        int r = cmd.ExecuteNonQuery();
        conn.Close();
        if (r == 1)
            return true;
        else
            return false;
    }

    /// <summary>
    /// 删除车辆安排记录
    /// </summary>
    /// <param name="id">记录号</param>
    /// <returns></returns>
    public bool deleteCaruse(string id)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string str = "delete from caruse where id=@id";
        SqlCommand cmd = new SqlCommand(str, conn);
        // The caruse row is matched on id, and success again means exactly one row deleted.
        cmd.Parameters.AddWithValue("@id", id ?? string.Empty);
        int r = cmd.ExecuteNonQuery();
        conn.Close();
        if (r == 1)
            return true;
        else
            return false;
    }
    /// <summary>
    /// 删除办公设备借用记录
    /// </summary>
    /// <param name="id">记录号</param>
    /// <returns></returns>
    public bool deleteOfiBro(string id)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // This table is keyed by broid rather than id, and the value is still passed as @id.
        string str = "delete from ofiBro where broid=@id";
        SqlCommand cmd = new SqlCommand(str, conn);
        cmd.Parameters.AddWithValue("@id", id ?? string.Empty);
        int r = cmd.ExecuteNonQuery();
        conn.Close();
        if (r == 1)
            return true;
        else
            return false;
    }
    /// <summary>
    /// 删除会议室安排记录
    /// </summary>
    /// <param name="id">记录号</param>
    /// <returns></returns>
    public bool deleteMeetingroomuse(string id)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string str = "delete from meetingroomuse where id=@id";
        SqlCommand cmd = new SqlCommand(str, conn);
        // The meetingroomuse row is deleted by id, with the same single-row success rule.
        cmd.Parameters.AddWithValue("@id", id ?? string.Empty);
        int r = cmd.ExecuteNonQuery();
        conn.Close();
        if (r == 1)
            return true;
        else
            return false;
    }
    /// <summary>
    /// 删除邮件
    /// </summary>
    /// <param name="sid">groupId</param>
    /// <returns></returns>
    public bool deleteMailWithSid(string sid)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string str = "delete from email where sid=@sid";
        SqlCommand cmd = new SqlCommand(str, conn);
        cmd.Parameters.AddWithValue("@sid", sid ?? string.Empty);
        // r starts at 0 and the delete's exceptions are swallowed, so a failure shows up only as
        // false.
        int r = 0;
        try
        {
            r = cmd.ExecuteNonQuery();
        }
        catch { }
        conn.Close();
        // A sid shared by three emails deletes all three, but r is 3, so the method returns false.
        if (r == 1)
            return true;
        else
            return false;
    }

    /// <summary>
    /// 删除通知
    /// </summary>
    /// <param name="id">auto</param>
    /// <returns></returns>
    public bool deleteNoticeWithID(string id)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string str = "delete from notice where id=@id";
        SqlCommand cmd = new SqlCommand(str, conn);
        cmd.Parameters.AddWithValue("@id", id ?? string.Empty);
        // As with the email delete, an exception leaves r at 0 and the result at false.
        int r = 0;
        try
        {
            r = cmd.ExecuteNonQuery();
        }
        catch
        { }
        conn.Close();
        if (r == 1)
            return true;
        else
            return false;
    }

    /// <summary>
    /// 删除工作流
    /// </summary>
    /// <param name="flowid">flowid</param>
    /// <returns></returns>
    public bool deleteFlowWithFlowID(string flowid)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // Both statements run in one batch and share @flowid, removing the flowdoc rows first and
        // then the flowstep rows.
        string str = "delete from flowdoc where flowid=@flowid;delete from flowstep where flowid=@flowid";
        SqlCommand cmd = new SqlCommand(str, conn);
        cmd.Parameters.AddWithValue("@flowid", flowid ?? string.Empty);
        try
        {
            // The row count is ignored, so deleting nothing still returns true. Only an exception
            // returns false, after closing the connection.
            cmd.ExecuteNonQuery();
        }
        catch
        {
            conn.Close();
            return false;
        }
        conn.Close();
        return true;

    }



    /// <summary>
    /// 删除考勤记录
    /// </summary>
    /// <param name="chkTimeID">记录考勤ID</param>
    /// <returns></returns>
    public bool deleteCheckTimeWithID(string chkTimeID)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string str = "delete from checktime where chktimeid=@chktimeid";
        SqlCommand cmd = new SqlCommand(str, conn);
        // The checktime row is chosen by chktimeid. A null ID is bound as "".
        cmd.Parameters.AddWithValue("@chktimeid", chkTimeID ?? string.Empty);
        try
        {
            cmd.ExecuteNonQuery();
        }
        catch
        {
            conn.Close();
            return false;
        }
        conn.Close();
        return true;

    }  
    
    
    /// <summary>
    /// 删除在线记录
    /// </summary>
    /// <param name="username">用户名</param>
    /// <returns></returns>
    public bool deleteOnlinePeo(string username,DateTime outTime)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // Only this user's rows older than outTime are removed. With outTime 10:00, a row updated
        // at 9:59 goes but one at 10:00 stays.
        string str = "delete from online where username=@username and updatetime<@outtime";
        SqlCommand cmd = new SqlCommand(str, conn);
        cmd.Parameters.AddWithValue("@username", username ?? string.Empty);
        cmd.Parameters.AddWithValue("@outtime", outTime);
        try
        {
            cmd.ExecuteNonQuery();
        }
        catch
        {
            conn.Close();
            return false;
        }
        conn.Close();
        return true;

    }    
    
    /// <summary>
    /// 删除工作报告
    /// </summary>
    /// <param name="id">ID</param>
    /// <returns></returns>
    public bool deleteWorkReport(int id)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // The integer id is concatenated, so 8 gives "delete from report where id=8".
        string str = "delete from report where id="+id;
        SqlCommand cmd = new SqlCommand(str, conn);
        try
        {
            cmd.ExecuteNonQuery();
        }
        catch
        {
            conn.Close();
            return false;
        }
        conn.Close();
        return true;

    }    
    
    
    
    /// <summary>
    /// 删除便条
    /// </summary>
    /// <param name="id">Id</param>
    /// <returns></returns>
    public bool deleteNotePaper(int id)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // The notepaper row is removed by its integer id, and true means no exception.
        string str = "delete from notepaper where id=" + id;
        SqlCommand cmd = new SqlCommand(str, conn);
        try
        {
            cmd.ExecuteNonQuery();
        }
        catch
        {
            conn.Close();
            return false;
        }
        conn.Close();
        return true;

    }    

    
    
    /// <summary>
    /// 删除工作流种类
    /// </summary>
    /// <param name="typeid">typeid</param>
    /// <returns></returns>
    public bool deleteFlowType(int typeid)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // Only the flowtype row with this typeid is removed by this statement.
        string str = "delete from flowtype where typeid=" + typeid;

        SqlCommand cmd = new SqlCommand(str, conn);
        try
        {
            cmd.ExecuteNonQuery();
        }
        catch
        {
            conn.Close();
            return false;
        }
        conn.Close();
        return true;

    }    
        
    /// <summary>
    /// 删除角色
    /// </summary>
    /// <param name="roleID">roleID</param>
    /// <returns></returns>
    public bool deleteRole(int roleID)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // The role id matches the id column of the power table.
        string str = "delete from power where id=" + roleID;

        SqlCommand cmd = new SqlCommand(str, conn);
        try
        {
            cmd.ExecuteNonQuery();
        }
        catch
        {
            conn.Close();
            return false;
        }
        conn.Close();
        return true;

    }   
    
    /// <summary>
    /// 删除行政区域
    /// </summary>
    /// <param name="codeid">codeid</param>
    /// <returns></returns>
    public bool deleteBranch(string codeid,string grade)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string str = "delete from branch where codeid=@codeid";
        // When grade is "0", a second statement also removes rows whose parentid equals codeid.
        // For codeid "01", that deletes branch 01 and its direct children. Any other grade,
        // including null, deletes only the row itself.
        if(grade=="0")
        {
            str += ";delete from branch where parentid=@codeid";
        }
        SqlCommand cmd = new SqlCommand(str, conn);
        cmd.Parameters.AddWithValue("@codeid", codeid ?? string.Empty);
        try
        {
            cmd.ExecuteNonQuery();
        }
        catch
        {
            conn.Close();
            return false;
        }
        conn.Close();
        return true;

    }   
    


    /// <summary>
    /// 删除意见
    /// </summary>
    /// <param name="id">id</param>
    /// <returns></returns>
    public bool deleteSuggest(string id)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // The suggest row is matched by id, and a null id is bound as "".
        string str = "delete from suggest where id=@id";

        SqlCommand cmd = new SqlCommand(str, conn);
        cmd.Parameters.AddWithValue("@id", id ?? string.Empty);
        try
        {
            cmd.ExecuteNonQuery();
        }
        catch
        {
            conn.Close();
            return false;
        }
        conn.Close();
        return true;

    }

    public bool deleteDiskPower(int DirID)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // Every DiskPower row for this DirID is removed, whatever the count.
        string str = "delete from DiskPower where DirID=" + DirID;

        SqlCommand cmd = new SqlCommand(str, conn);
        try
        {
            cmd.ExecuteNonQuery();
        }
        catch
        {
            conn.Close();
            return false;
        }
        conn.Close();
        return true;
    }


}
