/*
 * Writes single records, and in two cases a pair of linked records, into the application's SQL
 * Server tables: logins, online entries, work logs, calendar notes, notices, vehicles, meeting
 * rooms and their booking requests, suggestions, workflow documents and steps, attendance times,
 * reports, roles, read records and office-supply requests. Every method opens its own
 * SqlConnection from the Connection app setting, runs one or more parameterized statements, and
 * closes the connection after they finish. The class keeps no fields, so calls share no state and
 * can come in any order. Most bool methods return true only when ExecuteNonQuery reports exactly
 * one affected row. Several methods look up the employee row for a username to fill in name and
 * branch, and InsertOfiBroApplyFor asks Sqlselete for a flag before choosing its statement.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using MyBind;
/// <summary>
/// SqlInsert 的摘要说明
/// </summary>
 public class SqlInsert
{
	/// <summary>
	/// The constructor does nothing, and the class has no fields, so one instance can serve any
	/// number of calls.
	/// </summary>
	public SqlInsert()
	{
		
	}
    public void InsertLoginInfo(string UserName, string LoginTime, string IP, string State)
    {
        // The connection string is read from AppSettings on every call; if the Connection key is
        // missing, the string is null and Open throws InvalidOperationException before any SQL
        // runs.
        SqlConnection con = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        con.Open();
        // The insert lists no columns, so Logininfo's insertable columns must be exactly these
        // four, in this order. LoginTime arrives as a string and must be in a form the column
        // accepts.
        string cmdText = "insert into Logininfo values(@UserName,@LoginTime,@IP,@State)";
        SqlCommand cmd = new SqlCommand(cmdText, con);
        cmd.Parameters.AddWithValue("@UserName", UserName);
        cmd.Parameters.AddWithValue("@LoginTime", LoginTime);
        cmd.Parameters.AddWithValue("@IP", IP);
        cmd.Parameters.AddWithValue("@State", State);
        cmd.ExecuteNonQuery();
        cmd.Dispose();
        con.Close();
    }
    /// <summary>
    /// 添加在线信息
    /// </summary>
    public void InsertOnline(string username, DateTime loginTime, string ip, string macName)
    {
        SqlConnection con = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        con.Open();
        // @loginTime fills both loginTime and updatetime, so a new row starts with the two columns
        // holding the same instant.
        string cmdText = "insert into online (username,loginTime,updatetime,ip,macname) values(@username,@loginTime,@loginTime,@ip,@macName)";
        SqlCommand cmd = new SqlCommand(cmdText, con);
        cmd.Parameters.AddWithValue("@username", username);
        cmd.Parameters.AddWithValue("@loginTime", loginTime);
        cmd.Parameters.AddWithValue("@ip", ip);
        cmd.Parameters.AddWithValue("@macName", macName);
        cmd.ExecuteNonQuery();
        cmd.Dispose();
        con.Close();
    }
    public void InsertWorkLog(string UserName, string WorkTime, string WorkInfo)
    {
        SqlConnection con = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        con.Open();
        // Positional insert: WorkLog's insertable columns must line up with UserName, WorkTime,
        // WorkInfo in that order, and WorkTime is passed through as the caller's string.
        string sql = "insert into WorkLog values(@UserName,@WorkTime,@WorkInfo)";
        SqlCommand comm = new SqlCommand(sql, con);
        comm.Parameters.AddWithValue("@UserName", UserName);
        comm.Parameters.AddWithValue("@WorkTime", WorkTime);
        comm.Parameters.AddWithValue("@WorkInfo", WorkInfo);
        comm.ExecuteNonQuery();
        con.Close();
    }
    /// <summary>
    /// 添加备忘录
    /// </summary>
    public void InsertCalendar(int TeacherID, string Motif, string Contert, string AddTime)
    {
        SqlConnection con = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        con.Open();
        // Positional insert: Calendar's insertable columns must match TeacherID, Motif, Contert,
        // AddTime in order. TeacherID is bound as an int and AddTime as a string.
        string cmdText = "insert into Calendar values(@TeacherID,@Motif,@Contert,@AddTime)";
        SqlCommand cmd = new SqlCommand(cmdText, con);
        cmd.Parameters.AddWithValue("@TeacherID", TeacherID);
        cmd.Parameters.AddWithValue("@Motif", Motif);
        cmd.Parameters.AddWithValue("@Contert", Contert);
        cmd.Parameters.AddWithValue("@AddTime", AddTime);
        cmd.ExecuteReader();
        cmd.Clone();
        con.Close();
    }
    /// <summary>
    /// 插入公告
    /// </summary>
    public bool InsertNotepaper(string Message, DateTime AddTime, string UserName,string title,DateTime WhichDay,string files)
    {
        SqlConnection con = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        con.Open();
        
        // file is a reserved word in T-SQL, so the column is bracketed as [file]. The parameter is
        // named @files but lands in that column by its position in the values list.
        string sql = "insert into Notepaper (Message,AddTime,UserName,title,WhichDay,[file]) values(@Message,@AddTime,@UserName,@title,@WhichDay,@files)";
        SqlCommand comm = new SqlCommand(sql, con);
        comm.Parameters.AddWithValue("@Message", Message);
        comm.Parameters.AddWithValue("@AddTime", AddTime);
        comm.Parameters.AddWithValue("@UserName", UserName);
        comm.Parameters.AddWithValue("@title", title);
        comm.Parameters.AddWithValue("@WhichDay", WhichDay);
        comm.Parameters.AddWithValue("@files", files);
        comm.ExecuteNonQuery();
        con.Close();
        // The result is true whenever ExecuteNonQuery returns without throwing. The affected-row
        // count is not checked, so a failed insert shows up only as an exception.
        return true;
    }
    /// <summary>
    /// 添加车辆
    /// </summary>
    public bool InsertCar(string carname, string carcard, string cartype)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);//创建数据库连接
        conn.Open();
        // T-SQL allows INSERT without INTO, so "insert car" is a complete statement.
        string strAddCar = "insert car (carname,carcard,cartype) values (@carname,@carcard,@cartype)";
        SqlCommand cmdAddCar = new SqlCommand(strAddCar, conn);
        cmdAddCar.Parameters.AddWithValue("@carname", carname);
        cmdAddCar.Parameters.AddWithValue("@carcard", carcard);
        cmdAddCar.Parameters.AddWithValue("@cartype", cartype);
        int row = cmdAddCar.ExecuteNonQuery();
        conn.Close();
        // ExecuteNonQuery returns the affected-row count. A one-row VALUES insert normally gives
        // 1, but the count can differ: it is -1 if NOCOUNT is on, and rows touched by triggers on
        // the table are added to it. Any value other than 1 maps to false.
        if (row == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 添加会议室
    /// </summary>
    public bool InsertMeetingroom(string meetingroomname, string meetingroomNo, string meetingroomtype)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);//创建数据库连接
        conn.Open();
        string strAddMeetingroom = "insert meetingroom (meetingroomname, meetingroomNo,meetingroomtype) values (@meetingroomname,@meetingroomNo,@meetingroomtype)";
        SqlCommand cmdAddMeetingroom = new SqlCommand(strAddMeetingroom, conn);
        cmdAddMeetingroom.Parameters.AddWithValue("@meetingroomname", meetingroomname);
        cmdAddMeetingroom.Parameters.AddWithValue("@meetingroomNo", meetingroomNo);
        cmdAddMeetingroom.Parameters.AddWithValue("@meetingroomtype", meetingroomtype);
        int row = cmdAddMeetingroom.ExecuteNonQuery();
        conn.Close();
        if (row == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 添加汽车使用申请
    /// </summary>
    public bool InsertCarApplyFor(string username, string carid, string type, string startTime, string endTime, string reason, string status)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // The parameter names differ from the columns: @carid fills whichcar. startTime, endTime
        // and status are stored as the caller's strings, so the caller sets the request's initial
        // status.
        string strApplyFor = "insert caruse (username,whichcar,type,starttime,endtime,reason,status) values (@username,@carid,@type,@startTime,@endTime,@reason,@status)";
        SqlCommand cmdApplyFor = new SqlCommand(strApplyFor, conn);
        cmdApplyFor.Parameters.AddWithValue("@username", username);
        cmdApplyFor.Parameters.AddWithValue("@carid", carid);
        cmdApplyFor.Parameters.AddWithValue("@type", type);
        cmdApplyFor.Parameters.AddWithValue("@startTime", startTime);
        cmdApplyFor.Parameters.AddWithValue("@endTime", endTime);
        cmdApplyFor.Parameters.AddWithValue("@reason", reason);
        cmdApplyFor.Parameters.AddWithValue("@status", status);
        int row = cmdApplyFor.ExecuteNonQuery();
        conn.Close();
        if (row == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 添加会议室使用申请
    /// </summary>
    public bool InsertMeetingroomApplyFor(string username, string meetingroomid, string type, string startTime, string endTime, string reason, string status)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // Same shape as InsertCarApplyFor, except that @meetingroomid fills the whichroom column
        // of meetingroomuse.
        string strApplyFor = "insert meetingroomuse (username,whichroom,type,starttime,endtime,reason,status) values (@username,@meetingroomid,@type,@startTime,@endTime,@reason,@status)";
        SqlCommand cmdApplyFor = new SqlCommand(strApplyFor, conn);
        cmdApplyFor.Parameters.AddWithValue("@username", username);
        cmdApplyFor.Parameters.AddWithValue("@meetingroomid", meetingroomid);
        cmdApplyFor.Parameters.AddWithValue("@type", type);
        cmdApplyFor.Parameters.AddWithValue("@startTime", startTime);
        cmdApplyFor.Parameters.AddWithValue("@endTime", endTime);
        cmdApplyFor.Parameters.AddWithValue("@reason", reason);
        cmdApplyFor.Parameters.AddWithValue("@status", status);
        int row = cmdApplyFor.ExecuteNonQuery();
        conn.Close();
        if (row == 1)
        {
            return true;
        }
        else
        {
            return false;
        }

    }
    /// <summary>
    /// 添加合理化建议
    /// </summary>
    public bool InsertSuggest(string username,string suggest)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // branch starts as "匿名". An anonymous suggestion therefore stores "匿名" in both branch and
        // name, because username is also "匿名" in that case.
        string branch = "匿名";
        // For any other username, the matching employee row replaces branch and also replaces the
        // username with the employee's name. If no row matches, branch stays "匿名" and name keeps
        // the raw username. If several rows match, the last one read wins.
        if (username != "匿名")
        {
            string strSelect = "select * from employee where username=@username";
            SqlCommand cmdselect = new SqlCommand(strSelect, conn);
            cmdselect.Parameters.AddWithValue("@username", username);
            SqlDataReader drSelect = cmdselect.ExecuteReader();
            while (drSelect.Read())
            {
                branch = drSelect["branch"].ToString();
                username = drSelect["name"].ToString();
            }
            // The reader has to be closed before cmdSuggest runs on the same connection. Without
            // MultipleActiveResultSets, SqlClient refuses a new command while a reader is still
            // open on that connection.
            drSelect.Close();
        }
        string strSuggest = "insert suggest (branch,name,suggest) values (@branch,@name,@suggest)";
        SqlCommand cmdSuggest = new SqlCommand(strSuggest, conn);
        cmdSuggest.Parameters.AddWithValue("@branch", branch);
        cmdSuggest.Parameters.AddWithValue("@name", username);
        cmdSuggest.Parameters.AddWithValue("@suggest", suggest);
        int row = cmdSuggest.ExecuteNonQuery();
        conn.Close();
        if (row == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 添加通知
    /// </summary>
    public bool InsertNotice(string username,DateTime addtime,string title,string content,string att)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string strInsertNotice ="insert notice (username,addtime,title,content,att) values (@username,@addtime,@title,@content,@att)";
        SqlCommand cmdInsertNotice = new SqlCommand(strInsertNotice, conn);
        cmdInsertNotice.Parameters.AddWithValue("@username", username);
        cmdInsertNotice.Parameters.AddWithValue("@addtime", addtime);
        cmdInsertNotice.Parameters.AddWithValue("@title", title);
        cmdInsertNotice.Parameters.AddWithValue("@content", content);
        cmdInsertNotice.Parameters.AddWithValue("@att", att);
        int row = cmdInsertNotice.ExecuteNonQuery();
        conn.Close();
        // True only for a single reported row, under the same counting rules as InsertCar.
        if (row == 1)
        { return true; }
        else
        { return false; }
    }
    /// <summary>
    /// 添加流程
    /// </summary>
    public bool InsertFlow(string typeID, string username, DateTime pubdate, string title, string nextBranch, string nextName, string nextUsername, string timemark, DateTime starttime,
       DateTime endtime, string isurgent, string att, string content,string hqType,string stepRelation)
    {
        // Creates a flowdoc record and then its first flowstep on one connection. The author's
        // branch and name come from employee, and the step goes to the caller-supplied next
        // handler.
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        SqlCommand cmdsel = new SqlCommand("select branch from employee where username=@username", conn);
        cmdsel.Parameters.AddWithValue("@username", username);
        // If username has no employee row, ExecuteScalar returns null and the ToString call throws
        // before anything is inserted. A NULL branch value becomes an empty string through
        // DBNull.ToString.
        string branch = cmdsel.ExecuteScalar().ToString();
        SqlCommand cmdsel2 = new SqlCommand("select name from employee where username=@username", conn);
        cmdsel2.Parameters.AddWithValue("@username", username);
        string name = cmdsel2.ExecuteScalar().ToString();
        // isend is fixed to '0' for a new document. The column written from @starttime is spelled
        // startime in this statement.
        string strCFlow = "insert flowdoc (typeid, username,name,branch,title,isurgent,pubdate,timemark,startime,endtime,content,attachment,isend) values ("
        + "@typeID,@username,@name,@branch,@title,@isurgent,"
        + "@pubdate,@timemark,@starttime,@endtime,@content,@att,'0')";
        SqlCommand cmdCFlow = new SqlCommand(strCFlow, conn);
        cmdCFlow.Parameters.AddWithValue("@typeID", typeID);
        cmdCFlow.Parameters.AddWithValue("@username", username);
        cmdCFlow.Parameters.AddWithValue("@name", name);
        cmdCFlow.Parameters.AddWithValue("@branch", branch);
        cmdCFlow.Parameters.AddWithValue("@title", title);
        cmdCFlow.Parameters.AddWithValue("@isurgent", isurgent);
        cmdCFlow.Parameters.AddWithValue("@pubdate", pubdate);
        cmdCFlow.Parameters.AddWithValue("@timemark", timemark);
        cmdCFlow.Parameters.AddWithValue("@starttime", starttime);
        cmdCFlow.Parameters.AddWithValue("@endtime", endtime);
        cmdCFlow.Parameters.AddWithValue("@content", content);
        cmdCFlow.Parameters.AddWithValue("@att", att);
        int rowsCFlow = cmdCFlow.ExecuteNonQuery();
        // The new document's flowID is read back by username plus pubdate, so the pubdate passed
        // in must single out this document for this user. Otherwise ExecuteScalar returns the
        // first row the server produces among the matches.
        SqlCommand cmdsel3 = new SqlCommand("select flowID from flowdoc where username=@username and pubdate=@pubdate", conn);
        cmdsel3.Parameters.AddWithValue("@username", username);
        cmdsel3.Parameters.AddWithValue("@pubdate", pubdate);
        string flowID = cmdsel3.ExecuteScalar().ToString();
        // The first step belongs to the next handler (nextUsername, nextName, nextBranch), not the
        // author, and starts with status '0'. hqType and stepRelation are stored in hqType and
        // hqStepRelation.
        string strCFFlow = "insert flowstep (flowID,flowtitle,username,name,branch,status,hqType,hqStepRelation) values (@flowID,"
        + "@title,@nextUsername,@nextName,@nextBranch,'0',@hqType,@stepRelation)";
        SqlCommand cmdCFFlow = new SqlCommand(strCFFlow, conn);
        cmdCFFlow.Parameters.AddWithValue("@flowID", flowID);
        cmdCFFlow.Parameters.AddWithValue("@title", title);
        cmdCFFlow.Parameters.AddWithValue("@nextUsername", nextUsername);
        cmdCFFlow.Parameters.AddWithValue("@nextName", nextName);
        cmdCFFlow.Parameters.AddWithValue("@nextBranch", nextBranch);
        cmdCFFlow.Parameters.AddWithValue("@hqType", hqType);
        cmdCFFlow.Parameters.AddWithValue("@stepRelation", stepRelation);
        int rowsCFFlow = cmdCFFlow.ExecuteNonQuery();
        conn.Close();
        // Both the document insert and the step insert must report exactly one row for the method
        // to return true.
        if (rowsCFlow == 1 && rowsCFFlow == 1)
        { return true; }
        else
        { return false; }
    }
    public bool InsertFlowHq(string stepRelation, string userName)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // The three-part table name fixes database and schema, so this insert targets that
        // database whatever Initial Catalog the connection string names.
        string strsql = @"INSERT INTO [FREEOADB].[dbo].[flowHq] ([stepRelation] ,[userName])
                             VALUES  (@stepRelation,@userName)";
        SqlCommand cmd = new SqlCommand(strsql, conn);
        cmd.Parameters.AddWithValue("@stepRelation", stepRelation);
        cmd.Parameters.AddWithValue("@userName", userName);
        int row = cmd.ExecuteNonQuery();
        conn.Close();
        if (row == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 流程审批
    /// </summary>
    public bool insertFlowNext(string id,string result,string content,string flowID,string flowTitle,DateTime time,string nextUsername,string nextName,string nextBranch,string hqStepRelation,string hqType)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // One batch does two things in order. It closes the current step (row id gets status '1'
        // plus the time, result and content), then inserts the next step for the named handler
        // with status '0'. Both statements run in a single ExecuteNonQuery call.
        string strsql = "update flowstep set [status]='1',time=@time,result="
            + "@result,content=@content where id=@id;"
        +"insert flowstep (flowID,flowtitle,username,name,branch,status,hqStepRelation,hqType) values (@flowID,"
        + "@flowTitle,@nextUsername,@nextName"
        + ",@nextBranch,'0',@hqStepRelation,@hqType)";
        SqlCommand cmd = new SqlCommand(strsql, conn);
        cmd.Parameters.AddWithValue("@time", time);
        cmd.Parameters.AddWithValue("@result", result);
        cmd.Parameters.AddWithValue("@content", content);
        cmd.Parameters.AddWithValue("@id", id);
        cmd.Parameters.AddWithValue("@flowID", flowID);
        cmd.Parameters.AddWithValue("@flowTitle", flowTitle);
        cmd.Parameters.AddWithValue("@nextUsername", nextUsername);
        cmd.Parameters.AddWithValue("@nextName", nextName);
        cmd.Parameters.AddWithValue("@nextBranch", nextBranch);
        cmd.Parameters.AddWithValue("@hqStepRelation", hqStepRelation);
        cmd.Parameters.AddWithValue("@hqType", hqType);
        // Any exception from the batch is caught, the connection is closed and false is returned.
        // The affected-row count is never read, so true means only that no error was raised.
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
    /// 插入考勤时间设置
    /// </summary>
    public bool insertCheckTime(string chkTimeName,DateTime chkOndutyTime,DateTime chkOffdutyTime)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // chkOndutyTime is stored in column shangTime and chkOffdutyTime in column xiaTime.
        string strsql = "insert checktime (chkTimeName,shangTime,xiaTime) values (@chkTimeName,@chkOndutyTime,@chkOffdutyTime)";
        SqlCommand cmd = new SqlCommand(strsql, conn);
        cmd.Parameters.AddWithValue("@chkTimeName", chkTimeName);
        cmd.Parameters.AddWithValue("@chkOndutyTime", chkOndutyTime);
        cmd.Parameters.AddWithValue("@chkOffdutyTime", chkOffdutyTime);
        int row = cmd.ExecuteNonQuery();
        conn.Close();
        if(row==1)
        { return true; }
        else  
        { return false; }
    }
    /// <summary>
    /// 插入工作流分类
    /// </summary>
    public bool insertFlowType(string FlowTypeName, string FlowTypeDesc, string UserName)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string strsql = "insert FlowType (TypeName,TypeDesc,AddUser,AddTime) values (@FlowTypeName,@FlowTypeDesc,@UserName,@AddTime)";
        SqlCommand cmd = new SqlCommand(strsql, conn);
        cmd.Parameters.AddWithValue("@FlowTypeName", FlowTypeName);
        cmd.Parameters.AddWithValue("@FlowTypeDesc", FlowTypeDesc);
        cmd.Parameters.AddWithValue("@UserName", UserName);
        // AddTime comes from the web server's local clock at the moment of the call, not from the
        // caller or the database.
        cmd.Parameters.AddWithValue("@AddTime", DateTime.Now);
        int row = cmd.ExecuteNonQuery();
        conn.Close();
        if (row == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 插入工作报告
    /// </summary>
    public bool insertReport(string username, string reportName, string reportYear, string reportType, string reportCircle, string reportSum, string reportPlan, string reportNote)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // INSERT ... SELECT copies name and branch from the employee row whose username matches.
        // With no matching employee, zero rows are inserted and the method returns false. With two
        // matches, two report rows are inserted, row is 2, and it also returns false.
        string strsql = "insert report (username,name,branch,reportName,reportYear,reportType,reportCircle,reportSum,reportPlan,reportNote) select "
            + "@username, name,branch ,@reportName,@reportYear,@reportType"
            + ",@reportCircle,@reportSum,@reportPlan,@reportNote"
            + " from employee where username=@username";
        SqlCommand cmd = new SqlCommand(strsql, conn);
        cmd.Parameters.AddWithValue("@username", username);
        cmd.Parameters.AddWithValue("@reportName", reportName);
        cmd.Parameters.AddWithValue("@reportYear", reportYear);
        cmd.Parameters.AddWithValue("@reportType", reportType);
        cmd.Parameters.AddWithValue("@reportCircle", reportCircle);
        cmd.Parameters.AddWithValue("@reportSum", reportSum);
        cmd.Parameters.AddWithValue("@reportPlan", reportPlan);
        cmd.Parameters.AddWithValue("@reportNote", reportNote);
        int row = cmd.ExecuteNonQuery();
        conn.Close();
        if (row == 1)
        { return true; }
        else
        { return false; }
    }
    /// <summary>
    /// 插入角色
    /// </summary>
    public bool insertRole(string roleName)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // Each call adds a power row holding only the role name. Calling it twice with the same
        // name adds a second row unless a constraint on the table rejects it.
        string strsql = "insert power (role) values (@roleName)";
        SqlCommand cmd = new SqlCommand(strsql, conn);
        cmd.Parameters.AddWithValue("@roleName", roleName);
        int row = cmd.ExecuteNonQuery();
        conn.Close();
        if (row == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 添加通知阅读记录
    /// </summary>
    public bool insertNtsRead(string userName,int noticeID)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // Upsert keyed on (noticeID, username). An existing row gets readCount + 1 and
        // lastReadTime set to the database server's getdate(); otherwise a row is inserted with
        // readCount 1. For example, a user's first read inserts count 1 and the second read
        // updates it to 2. If duplicate rows exist for the pair, the update touches more than one
        // row and the result is false.
        string strsql = "if(exists(select * from noticeRead where noticeID = @n and username = @u))\r\n                begin \r\n                   update noticeRead set readCount = readCount + 1 ,lastReadTime = getdate() where noticeID = @n and username = @u\r\n                end\r\n                else \r\n                  begin\r\n                insert into noticeRead(noticeID,userName,readCount,lastReadTime)values(@n,@u,1,getdate())\r\n                  end";
        SqlCommand cmd = new SqlCommand(strsql, conn);
        cmd.Parameters.AddWithValue("@n", noticeID);
        cmd.Parameters.AddWithValue("@u", userName);
        int row = cmd.ExecuteNonQuery();
        conn.Close();
        if (row == 1) { return true; } else { return false; }
    }
    /// <summary>
    /// 插入办公用品申请
    /// </summary>
    public bool insertOfiUseApply(string userName,int cateid,DateTime applyTime,DateTime applyNow,string applyNeed,string applyReason,string agrState)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // applyBranch is copied from the matching employee's Branch. If no employee has this
        // username, nothing is inserted and the method returns false; duplicate employee rows
        // insert duplicate requests and also return false.
        string strsql = "insert ofiUse (cateid,applyUserName,applyBranch,applyNeed,applyReason,applyTime,applyNow,agrState) select "
        + "@cateid,@userName, Branch,@applyNeed,@applyReason,@applyTime,@applyNow,@agrState"
        +" from employee where username=@userName";
        SqlCommand cmd =new SqlCommand(strsql,conn);
        cmd.Parameters.AddWithValue("@cateid", cateid);
        cmd.Parameters.AddWithValue("@userName", userName);
        cmd.Parameters.AddWithValue("@applyNeed", applyNeed);
        cmd.Parameters.AddWithValue("@applyReason", applyReason);
        cmd.Parameters.AddWithValue("@applyTime", applyTime);
        cmd.Parameters.AddWithValue("@applyNow", applyNow);
        cmd.Parameters.AddWithValue("@agrState", agrState);
        int row=cmd.ExecuteNonQuery();
        conn.Close();
        if (row == 1)
        { return true; }
        else
        { return false; }
    }
    /// <summary>
    /// 插入办公用品报废申请
    /// </summary>
    public bool InsertOfiBroApplyFor(string userName,string ofiid,string appTime,string appStartTime,string appEndTime,string appReason)
    {
        Sqlselete sqlselete = new Sqlselete();
        bool selAutType = sqlselete.selectOfiAutType("ofibroAut");
        string strApplyFor=null;
        // When selectOfiAutType("ofibroAut") returns true, the row is stored with agrState '未审批'
        // and no approver fields. Otherwise agrUserName is set to the literal '无需审批', agrTime to
        // appTime and agrState to '同意', so the request is recorded as already decided.
        if (selAutType)
        {
            strApplyFor="insert ofibro (ofiBroID,appUserName,appTime,appReason,appStartTime,appEndTime,agrState) values (@ofiid,@userName,@appTime," +
            "@appReason,@appStartTime,@appEndTime,'未审批')";
        }
        else
        {
            strApplyFor="insert ofibro (ofiBroID,appUserName,appTime,appReason,appStartTime,appEndTime,agrUserName,agrTime,agrState) values (@ofiid,@userName,@appTime," +
            "@appReason,@appStartTime,@appEndTime,'无需审批',@appTime,'同意')";
        }
        // The connection opens only after the statement text is chosen. Both statement variants
        // use the same six parameters, so the bindings below serve either one.
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        SqlCommand cmdApplyFor = new SqlCommand(strApplyFor,conn);
        cmdApplyFor.Parameters.AddWithValue("@ofiid", ofiid);
        cmdApplyFor.Parameters.AddWithValue("@userName", userName);
        cmdApplyFor.Parameters.AddWithValue("@appTime", appTime);
        cmdApplyFor.Parameters.AddWithValue("@appReason", appReason);
        cmdApplyFor.Parameters.AddWithValue("@appStartTime", appStartTime);
        cmdApplyFor.Parameters.AddWithValue("@appEndTime", appEndTime);
        int row=cmdApplyFor.ExecuteNonQuery();
        conn.Close();
        if (row == 1)
        { return true; }
        else
        { return false; }
    }
    /// <summary>
    /// 添加磁盘文件读写权限
    /// </summary>
    public bool insertDiskPower(int DirID, string PowerContent)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // DirID is bound as an int and PowerContent is stored as given, one diskPower row per
        // call.
        string strsql = "insert diskPower (DirID,PowerContent) values (@DirID,@PowerContent)";
        SqlCommand cmd = new SqlCommand(strsql, conn);
        cmd.Parameters.AddWithValue("@DirID", DirID);
        cmd.Parameters.AddWithValue("@PowerContent", PowerContent);
        int row = cmd.ExecuteNonQuery();
        conn.Close();
        if (row == 1)
        { return true; }
        else
        { return false; }
    }
    /// <summary>
    /// 添加可申请物品明细
    /// </summary>
    public bool insertOfiDetail(string ofiName,string ofiSerial,string ofiModel,string ofiPara,string ofiNote,string caterid)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // New items start with ofiStatus '1'. The column order here differs from the order in
        // which parameters are added, which is harmless because SqlClient matches parameters by
        // name.
        string strsql = "insert ofiDetail (caterid,ofiName,ofiModel,ofiPara,ofiSerial,ofiNote,ofiStatus) values (@caterid,@ofiName,@ofiModel,@ofiPara,@ofiSerial,@ofiNote,'1')";
        SqlCommand cmd = new SqlCommand(strsql, conn);
        cmd.Parameters.AddWithValue("@caterid", caterid);
        cmd.Parameters.AddWithValue("@ofiName", ofiName);
        cmd.Parameters.AddWithValue("@ofiModel", ofiModel);
        cmd.Parameters.AddWithValue("@ofiPara", ofiPara);
        cmd.Parameters.AddWithValue("@ofiSerial", ofiSerial);
        cmd.Parameters.AddWithValue("@ofiNote", ofiNote);
        int row = cmd.ExecuteNonQuery();
        conn.Close();
        if (row == 1)
        { return true; }
        else
        { return false; }
    }
    public bool insertOfiCate(string ofiCateName)
    {
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // groupid is fixed at 2 and status at 1 for every category added through this method; only
        // the name comes from the caller.
        string strsql = "insert oficate (groupid,cateName,status) values (2,@ofiCateName,1)";
        SqlCommand cmd = new SqlCommand(strsql, conn);
        cmd.Parameters.AddWithValue("@ofiCateName", ofiCateName);
        int row = cmd.ExecuteNonQuery();
        conn.Close();
        if (row == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
