/*
 * Writes changes to the database behind the web pages. Each public method opens its own connection
 * from the Connection app setting, binds values through AddParam, runs one statement or a small
 * batch with ExecuteNonQuery, and closes the connection. No state is shared between calls, so
 * methods can be called in any order on any instance. Methods without a try block return true only
 * when exactly one row changed, and they let database errors reach the caller. Methods with a try
 * block turn any exception into false and return true whenever execution completes, even if no row
 * matched.
 */
using System;
using System.Data.SqlClient;
using System.Web.Security;
using System.Configuration;

/// <summary>
///SqlUpdate 的摘要说明
/// </summary>
public class SqlUpdate
{
    /// <summary>
    /// Every bound value goes through here. A null argument becomes DBNull.Value, so the column is
    /// set to SQL NULL. The parameter type follows the runtime type of value: a DateTime binds as a
    /// date and a string as text.
    /// </summary>
    private static void AddParam(SqlCommand com, string name, object value)
    {
        com.Parameters.AddWithValue(name, value ?? DBNull.Value);
    }

    /// <summary>
    /// Writes every permission column of one power row at once, so callers must pass all flags even
    /// when only one changes. Each string is bound to the placeholder named beside it. The order of
    /// the AddParam calls does not matter, but every name must match the SQL text exactly.
    /// </summary>
    public bool UpdatePower(int roleID, string powerNoticeAdd, string powerNoticeDel, string powerNewsAdd, string powerNewsDel, string powerDeptManage, string powerEmpoyee, string powerQuery, string powerAttendence, string powerSuggest, string powerCar, string powerMeetingroom, string powerManager, string powerLogin, string powerSalary, string powerFilemanage, string powerPower, string powerBBS, string powerOnline, string powerMoflow,string powerBroAgr,string powerBroTake,string powerUseAgr,string powerUseTake,string powerUnrecAgr,string powerUnrecTake,string noteReply,string noteCheck)
    {
        SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        // The row is chosen by roleID. If no role has that id, nothing is updated and the method
        // returns false.
        string sqlstr = "update power set noticeadd=@noticeadd,noticedel=@noticedel,newsadd=@newsadd,newsdel=@newsdel, deptManage=@deptManage,employee=@employee,query=@query,attendence=@attendence,suggest=@suggest,car=@car,meetingroom=@meetingroom,manager=@manager,login=@login,salary=@salary,filemanage=@filemanage,power=@power,BBS=@BBS,online=@online,moflow=@moflow,ofiBroAgr=@ofiBroAgr,ofiBroTake=@ofiBroTake,ofiUseAgr=@ofiUseAgr,ofiUseTake=@ofiUseTake,ofiUnrecAgr=@ofiUnrecAgr,ofiUnrecTake=@ofiUnrecTake,noteReply=@noteReply,noteCheck=@noteCheck where id=" + roleID + "";
        SqlCommand com = new SqlCommand(sqlstr, con);
        AddParam(com, "@noticeadd", powerNoticeAdd);
        AddParam(com, "@noticedel", powerNoticeDel);
        AddParam(com, "@newsadd", powerNewsAdd);
        AddParam(com, "@newsdel", powerNewsDel);
        AddParam(com, "@deptManage", powerDeptManage);
        AddParam(com, "@employee", powerEmpoyee);
        AddParam(com, "@query", powerQuery);
        AddParam(com, "@attendence", powerAttendence);
        AddParam(com, "@suggest", powerSuggest);
        AddParam(com, "@car", powerCar);
        AddParam(com, "@meetingroom", powerMeetingroom);
        AddParam(com, "@manager", powerManager);
        AddParam(com, "@login", powerLogin);
        AddParam(com, "@salary", powerSalary);
        AddParam(com, "@filemanage", powerFilemanage);
        AddParam(com, "@power", powerPower);
        AddParam(com, "@BBS", powerBBS);
        AddParam(com, "@online", powerOnline);
        AddParam(com, "@moflow", powerMoflow);
        AddParam(com, "@ofiBroAgr", powerBroAgr);
        AddParam(com, "@ofiBroTake", powerBroTake);
        AddParam(com, "@ofiUseAgr", powerUseAgr);
        AddParam(com, "@ofiUseTake", powerUseTake);
        AddParam(com, "@ofiUnrecAgr", powerUnrecAgr);
        AddParam(com, "@ofiUnrecTake", powerUnrecTake);
        AddParam(com, "@noteReply", noteReply);
        AddParam(com, "@noteCheck", noteCheck);
        con.Open();
        int re = com.ExecuteNonQuery();
        con.Close();
        // Exactly one affected row means the role existed and was written. Any other count,
        // including 0, gives false, and errors from ExecuteNonQuery go to the caller.
        if (re == 1)
            return true;
        else
            return false;
    }

    //更新岗位信息
    public bool updateRoleBound(string UserName, string roleBound)
    {
        SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        // Matches on UserName only. Because of the one-row rule, two employees sharing a UserName
        // would both be updated, yet the call would return false.
        string sqlstr = "Update Employee set roleBound=@roleBound where UserName=@UserName";
        SqlCommand com = new SqlCommand(sqlstr, con);
        AddParam(com, "@roleBound", roleBound);
        AddParam(com, "@UserName", UserName);
        con.Open();
        int re = com.ExecuteNonQuery();
        con.Close();
        if (re == 1)
            return true;
        else
            return false;
    }

    //更新会议室的使用状态
    public bool updateMeetingroomuseStatus(string id, string status)
    {
        SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        // Sets status on the meetingroomuse row with this id. It returns true only when one row
        // changed; a missing id gives false.
        string sqlstr = "Update meetingroomuse set status=@status where id=@id";
        SqlCommand com = new SqlCommand(sqlstr, con);
        AddParam(com, "@status", status);
        AddParam(com, "@id", id);
        con.Open();
        int re = com.ExecuteNonQuery();
        con.Close();
        if (re == 1)
            return true;
        else
            return false;
    }

    //更新车辆的使用状态
    public bool updateCaruseStatus(string id, string status)
    {
        SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        // Same pattern for the caruse table: true only when one row changed.
        string sqlstr = "Update caruse set status=@status where id=@id";
        SqlCommand com = new SqlCommand(sqlstr, con);
        AddParam(com, "@status", status);
        AddParam(com, "@id", id);
        con.Open();
        int re = com.ExecuteNonQuery();
        con.Close();
        if (re == 1)
            return true;
        else
            return false;
    }

    //回复留言板信息
    public bool updateDiaryReply(String id, String replyTxt, DateTime replyTime, String whoRe)
    {
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // Stores the reply text, who replied and when on one notepaper row. replyTime is bound as
        // a DateTime rather than formatted text, and the one-row rule decides the result.
        string sqlstr = "update notepaper set reply=@reply,whore=@whore,retime=@retime where id=@id";
        SqlCommand cmd = new SqlCommand(sqlstr, conn);
        AddParam(cmd, "@reply", replyTxt);
        AddParam(cmd, "@whore", whoRe);
        AddParam(cmd, "@retime", replyTime);
        AddParam(cmd, "@id", id);
        int m = cmd.ExecuteNonQuery();
        conn.Close();
        if (m == 1)
            return true;
        else
            return false;
    }

    //退回工作流
    public bool updateFlowBack(String flowid, String result)
    {
        SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        con.Open();
        // Order matters: the second subquery runs after the delete, so it finds the step before
        // the removed one. Example: a flow with steps 10, 11 and 12 loses step 12, and step 11
        // gets status '2'. The back reason is then stored on the flowdoc row of the same flowid.
        string sqlstr = "delete flowstep where id=(select top 1 id from flowstep where flowid=@flowid order by id desc); update flowstep set [status]='2' where id =(select top 1 id from flowstep where flowid=@flowid order by id desc);update flowdoc set backReason=@result where flowid=@flowid";
        SqlCommand com = new SqlCommand(sqlstr, con);
        AddParam(com, "@flowid", flowid);
        AddParam(com, "@result", result);
        // Any exception becomes false. A flowid with no steps still returns true, because the
        // statements simply affect no rows.
        try
        {
            com.ExecuteNonQuery();
        }
        catch
        {
            con.Close();
            return false;
        }
        con.Close();
        return true;

    }

    //修改总结心得
    public bool updateHqContent(String userName, String stepRelation, String hqTitle, String hqContent, DateTime hqTime)
    {
        SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        con.Open();
        // The where clause matches userName and stepRelation together, so every row with that pair
        // is rewritten.
        string sqlstr = "update flowHq set hqTitle=@hqTitle,hqContent=@hqContent,hqTime=@hqTime where userName=@userName and stepRelation=@stepRelation";
        SqlCommand com = new SqlCommand(sqlstr, con);
        AddParam(com, "@hqTitle", hqTitle);
        AddParam(com, "@hqContent", hqContent);
        // hqTime is bound as the text from ToString(), which follows the web server's current
        // culture. By contrast, the other methods bind DateTime values directly.
        AddParam(com, "@hqTime", hqTime.ToString());
        AddParam(com, "@userName", userName);
        AddParam(com, "@stepRelation", stepRelation);
        try
        {
            com.ExecuteNonQuery();
        }
        catch
        {
            con.Close();
            return false;
        }
        con.Close();
        return true;
    }

    //退回或提交工作流给指定指派人
    public bool updateFlowBack(String flowid, String username, String name, String branch)
    {
        SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        con.Open();
        // max(ID) picks the newest step of the flow, the same step that top 1 … order by id desc
        // finds in the other overload. Only that step's username, name and branch change. A flow
        // with no steps makes the subquery NULL, no row matches, and the method still returns
        // true.
        string sqlstr = @"update FlowStep set username = @username,name=@name,branch=@branch where ID = (select max(ID) from FlowStep where FlowID = @flowid)";
        SqlCommand com = new SqlCommand(sqlstr, con);
        AddParam(com, "@username", username);
        AddParam(com, "@name", name);
        AddParam(com, "@branch", branch);
        AddParam(com, "@flowid", flowid);
        try
        {
            com.ExecuteNonQuery();
        }
        catch
        {
            con.Close();
            return false;
        }
        con.Close();
        return true;

    }


    //结束工作流
    public bool updateFlowEnd(String id, String flowid, DateTime endtTime, String result, String content)
    {
        SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        con.Open();
        // Marks step id as status '3' with its result, content and time, then sets isend to '1' on
        // the flowdoc row of flowid. Nothing here checks that the step id belongs to flowid.
        string sqlstr = " update flowstep set [status]='3',result=@result,content=@content,time=@time where id =@id;update flowdoc set isend='1' where flowid=@flowid";
        SqlCommand com = new SqlCommand(sqlstr, con);
        AddParam(com, "@result", result);
        AddParam(com, "@content", content);
        AddParam(com, "@time", endtTime);
        AddParam(com, "@id", id);
        AddParam(com, "@flowid", flowid);
        try
        {
            com.ExecuteNonQuery();
        }
        catch
        {
            con.Close();
            return false;
        }
        con.Close();
        return true;
    }

    //修改考勤机对应员工时间
    public bool updateAttendence(String username, String chktimeid)
    {
        SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        con.Open();
        // Update-or-insert: an existing row for username gets the new chktimeid, otherwise one row
        // is inserted. Example: the first call for "a" with 5 inserts (a, 5); a later call with 7
        // changes that row to 7.
        string sqlstr = "if exists (select * from checktimerelation where username=@username) begin update checktimerelation set chktimeid=@chktimeid where username=@username end else begin insert checktimerelation (username,chktimeid)  values  (@username,@chktimeid) end";
        SqlCommand com = new SqlCommand(sqlstr, con);
        AddParam(com, "@username", username);
        AddParam(com, "@chktimeid", chktimeid);
        try
        {
            com.ExecuteNonQuery();
        }
        catch
        {
            con.Close();
            return false;
        }
        con.Close();
        return true;
    }

    //修改员工最新在线时间
    public bool updateOnlinePeo(String username, DateTime updateTime)
    {
        SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        con.Open();
        // Same update-or-insert shape on online. A user's first call inserts a row, and later
        // calls only overwrite updatetime.
        string sqlstr = "if exists (select * from online where username=@username) begin update online set updatetime=@updatetime where username=@username end else begin insert online (username,updatetime)  values  (@username,@updatetime) end";
        SqlCommand com = new SqlCommand(sqlstr, con);
        AddParam(com, "@username", username);
        AddParam(com, "@updatetime", updateTime);
        try
        {
            com.ExecuteNonQuery();
        }
        catch
        {
            con.Close();
            return false;
        }
        con.Close();
        return true;
    }

    //修改para表基本配置信息
    public bool updatePara(string sysTitle, int newsRo, int ntsRo, int ofiBroAut, int ofiUseAut, int ofiUnrecAut)
    {
        SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        con.Open();
        // There is no where clause, so every para row is updated. The five integers are part of
        // the statement text, while sysTitle is a parameter.
        string sqlstr = "update para set sysTitle=@sysTitle,newsRo=" + newsRo + ",ntsRo=" + ntsRo + ",ofiBroAut=" + ofiBroAut + ",ofiUseAut=" + ofiUseAut + ",ofiUnrecAut=" + ofiUnrecAut + "";
        SqlCommand com = new SqlCommand(sqlstr, con);
        AddParam(com, "@sysTitle", sysTitle);
        int re = com.ExecuteNonQuery();
        con.Close();
        // True only when exactly one row changed, so para is expected to hold a single settings
        // row. With 0 or 2+ rows the result is false, even though any rows present were written.
        // Errors go to the caller.
        if (re == 1)
            return true;
        else
            return false;
    }

    //修改员工个人资料和权限变更希可状态
    public bool updateUserInfoStatus(int status)
    {
        SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        con.Open();
        // No where clause: ReviseFlag is set to status on every employee row at once.
        string sqlstr = "update employee set ReviseFlag=" + status + "";
        SqlCommand com = new SqlCommand(sqlstr, con);
        try
        {
            com.ExecuteNonQuery();
        }
        catch
        {
            con.Close();
            return false;
        }
        con.Close();
        return true;
    }

    //修改本人密码：原密码不符时不改，返回 false
    public bool updatePassword(string username, string oldPassword, string newPassword)
    {
        SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        con.Open();
        string sql = "update employee set password=@newpassword where password=@oldpassword and username=@username";
        SqlCommand cmd = new SqlCommand(sql, con);
        AddParam(cmd, "@newpassword", newPassword);
        AddParam(cmd, "@oldpassword", oldPassword);
        AddParam(cmd, "@username", username);
        // The check is > 0 rather than == 1. If several rows share the username and old password,
        // all are changed and the result is true. Errors go to the caller.
        bool changed = cmd.ExecuteNonQuery() > 0;
        con.Close();
        return changed;
    }

    //重置员工密码为调用方生成的初始密码
    public bool updateClearPwd(int empID, string password)
    {
        SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        con.Open();
        // The subquery turns empID into a username, and every row with that username gets the new
        // password. If no employee has that id, the subquery yields NULL, nothing matches, and the
        // method still returns true. If it yields more than one username, SQL Server raises an
        // error, which the catch turns into false.
        string sqlstr = "update employee set password=@password where username =( select username from employee where EmployeeID=" + empID + ")";
        SqlCommand com = new SqlCommand(sqlstr, con);
        AddParam(com, "@password", password);
        try
        {
            com.ExecuteNonQuery();
        }
        catch
        {
            con.Close();
            return false;
        }
        con.Close();
        return true;
    }

    //修改日程
    public bool updateWorkReport(int id, String reportName, String reportSum, string reportPlan, string reportNote)
    {
        SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        con.Open();
        // Rewrites the four text fields of the report row with this id. A missing id still returns
        // true.
        string sqlstr = "update report set reportName=@reportName,reportSum=@reportSum,reportPlan=@reportPlan,reportNote=@reportNote where id=" + id + "";
        SqlCommand com = new SqlCommand(sqlstr, con);
        AddParam(com, "@reportName", reportName);
        AddParam(com, "@reportSum", reportSum);
        AddParam(com, "@reportPlan", reportPlan);
        AddParam(com, "@reportNote", reportNote);
        try
        {
            com.ExecuteNonQuery();
        }
        catch
        {
            con.Close();
            return false;
        }
        con.Close();
        return true;
    }

    //修改角色名称
    public bool updateRoleName(int roleID, String roleName)
    {
        SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        con.Open();
        // Renames the role in the same power table that UpdatePower and updateRoleScope write to.
        string sqlstr = "update power set role=@role where id=" + roleID + "";
        SqlCommand com = new SqlCommand(sqlstr, con);
        AddParam(com, "@role", roleName);
        try
        {
            com.ExecuteNonQuery();
        }
        catch
        {
            con.Close();
            return false;
        }
        con.Close();
        return true;
    }

    //修改角色权限范围scope
    public bool updateRoleScope(int roleID, String scope)
    {
        SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        con.Open();
        // Only the scope column changes; the permission flags written by UpdatePower keep their
        // values.
        string sqlstr = "update power set scope=@scope where id=" + roleID + "";
        SqlCommand com = new SqlCommand(sqlstr, con);
        AddParam(com, "@scope", scope);
        try
        {
            com.ExecuteNonQuery();
        }
        catch
        {
            con.Close();
            return false;
        }
        con.Close();
        return true;

    }


    //修改部门
    public bool updateBranch(String branchName, String codeid)
    {
        SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        con.Open();
        // Matches on codeid, so the code stays fixed and only the Branch text changes.
        string sqlstr = "update branch set Branch=@Branch where codeid=@codeid";
        SqlCommand com = new SqlCommand(sqlstr, con);
        AddParam(com, "@Branch", branchName);
        AddParam(com, "@codeid", codeid);
        try
        {
            com.ExecuteNonQuery();
        }
        catch
        {
            con.Close();
            return false;
        }
        con.Close();
        return true;
    }

    //审批办公用品使用申请
    public bool updateOfiUseAgr(String agrUserName, int agrState, int useid)
    {
        SqlConnection con = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        con.Open();
        // agrTime is the web server's DateTime.Now at the moment of approval, not a value from the
        // caller. agrState and useid are part of the statement text as integers.
        string sqlstr = "update ofiuse set agrState=" + agrState + " ,agrUserName=@agrUserName, agrTime=@agrTime where useid=" + useid + "";
        SqlCommand com = new SqlCommand(sqlstr, con);
        AddParam(com, "@agrUserName", agrUserName);
        AddParam(com, "@agrTime", System.DateTime.Now);
        try
        {
            com.ExecuteNonQuery();
        }
        catch
        {
            con.Close();
            return false;
        }
        con.Close();
        return true;
    }

    //审批办公用品借出申请
    public bool updateOfiBroAgr(String agrUserName, String agrState, int Broid)
    {
        SqlConnection con = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        con.Open();
        // Same approval update for ofiBro, except that agrState arrives as a string and is bound
        // as a parameter.
        string sqlstr = "update ofiBro set agrState=@agrState ,agrUserName=@agrUserName, agrTime=@agrTime where broid=" + Broid + "";
        SqlCommand com = new SqlCommand(sqlstr, con);
        AddParam(com, "@agrState", agrState);
        AddParam(com, "@agrUserName", agrUserName);
        AddParam(com, "@agrTime", System.DateTime.Now);
        try
        {
            com.ExecuteNonQuery();
        }
        catch
        {
            con.Close();
            return false;
        }
        con.Close();
        return true;
    }

    //修改目录权限类型
    public bool updateDiskPowerType(int DirID, String PowerType)
    {
        SqlConnection con = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        con.Open();
        // Only PowerType changes on the Directory row with this DirID. A missing DirID still
        // returns true.
        string sqlstr = "update Directory set PowerType=@PowerType where DirID=" + DirID + "";
        SqlCommand com = new SqlCommand(sqlstr, con);
        AddParam(com, "@PowerType", PowerType);
        try
        {
            com.ExecuteNonQuery();
        }
        catch
        {
            con.Close();
            return false;
        }
        con.Close();
        return true;
    }

    //办公用品领取
    public bool updateOfiUseTake(String useid, String ofiid, String takeState, String takeUserName)
    {
        SqlConnection con = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        con.Open();
        string sqlstr = "update ofiUse set takeState=@takeState,takeUserName=@takeUserName,takeTime=@takeTime,ofiid=@ofiid where useid=@useid";
        // Example: with ofiid "12", the batch also sets ofiDetail.ofiStatus to 0 for item 12. With
        // null, only ofiUse is updated. An empty string is not null, so it still appends the
        // second statement.
        if (ofiid != null)
        {
            sqlstr = sqlstr + "; update ofiDetail set ofiStatus=0 where ofiid=@ofiid";
        }
        SqlCommand com = new SqlCommand(sqlstr, con);
        AddParam(com, "@takeState", takeState);
        AddParam(com, "@takeUserName", takeUserName);
        AddParam(com, "@takeTime", System.DateTime.Now);
        // @ofiid is bound even when the second statement is absent, because the first statement
        // always sets ofiid. A null value therefore writes NULL into ofiUse.ofiid.
        AddParam(com, "@ofiid", ofiid);
        AddParam(com, "@useid", useid);
        try
        {
            com.ExecuteNonQuery();
        }
        catch
        {
            con.Close();
            return false;
        }
        con.Close();
        return true;

    }

    //办公用品借出领取
    public bool updateOfiBroTake(String broid, String takeState, String takeUserName)
    {
        SqlConnection con = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        con.Open();
        // Records who took the borrowed item and the state; takeTime is always the web server
        // clock at the moment of the call.
        string sqlstr = "update ofiBro set takeState=@takeState,takeUserName=@takeUserName,takeTime=@takeTime where broid=@broid";
        SqlCommand com = new SqlCommand(sqlstr, con);
        AddParam(com, "@takeState", takeState);
        AddParam(com, "@takeUserName", takeUserName);
        AddParam(com, "@takeTime", System.DateTime.Now);
        AddParam(com, "@broid", broid);
        try
        {
            com.ExecuteNonQuery();
        }
        catch
        {
            con.Close();
            return false;
        }
        con.Close();
        return true;

    }

    //办公用品归还
    public bool updateOfiUseReturn(String useid, String ofiid, DateTime returnTime, String returnReason, String takeState)
    {
        SqlConnection con = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        con.Open();
        // Counterpart of updateOfiUseTake: sets ofiStatus back to 1 for the item. A null ofiid
        // binds DBNull, and ofiid=NULL matches no row, so only ofiUse changes.
        string sqlstr = "update ofiUse set takeState=@takeState,returnTime=@returnTime,returnReason=@returnReason where useid=@useid;update ofiDetail set ofiStatus=1 where ofiid=@ofiid";
        SqlCommand com = new SqlCommand(sqlstr, con);
        AddParam(com, "@takeState", takeState);
        AddParam(com, "@returnTime", returnTime);
        AddParam(com, "@returnReason", returnReason);
        AddParam(com, "@useid", useid);
        AddParam(com, "@ofiid", ofiid);
        try
        {
            com.ExecuteNonQuery();
        }
        catch
        {
            con.Close();
            return false;
        }
        con.Close();
        return true;

    }

    //办公用品借出归还
    public bool updateOfiBroReturn(String broid, DateTime actualEndTime, String takeState)
    {
        SqlConnection con = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        con.Open();
        // actualEndTime comes from the caller, while returnTime is always the web server clock at
        // the moment of the call.
        string sqlstr = "update ofiBro set takeState=@takeState,actualEndTime=@actualEndTime,returnTime=@returnTime where broid=@broid";
        SqlCommand com = new SqlCommand(sqlstr, con);
        AddParam(com, "@takeState", takeState);
        AddParam(com, "@actualEndTime", actualEndTime);
        AddParam(com, "@returnTime", System.DateTime.Now);
        AddParam(com, "@broid", broid);
        try
        {
            com.ExecuteNonQuery();
        }
        catch
        {
            con.Close();
            return false;
        }
        con.Close();
        return true;

    }

    //停止或启用办公用品
    public bool updateOfiStopOrStart(String ofiid, DateTime stopTime, String stopReason, String UserName, String ofiStatus)
    {
        SqlConnection con = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        con.Open();
        // Stopping and restarting share this statement. The caller chooses ofiStatus, and the stop
        // time, reason and user are overwritten in both cases.
        string sqlstr = "update ofiDetail set ofiStatus=@ofiStatus,ofiStopTime=@ofiStopTime,ofiStopReason=@ofiStopReason,ofiStopUserName=@ofiStopUserName where ofiid=@ofiid";
        SqlCommand com = new SqlCommand(sqlstr, con);
        AddParam(com, "@ofiStatus", ofiStatus);
        AddParam(com, "@ofiStopTime", stopTime);
        AddParam(com, "@ofiStopReason", stopReason);
        AddParam(com, "@ofiStopUserName", UserName);
        AddParam(com, "@ofiid", ofiid);
        try
        {
            com.ExecuteNonQuery();
        }
        catch
        {
            con.Close();
            return false;
        }
        con.Close();
        return true;

    }

    //修改办公用品类型名称
    public bool updateOfiCateName(String ofiCateid, String ofiCateName)
    {
        SqlConnection con = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["Connection"]);
        con.Open();
        // Renames category cateid. A missing cateid still returns true.
        string sqlstr = "update ofiCate set cateName=@cateName where cateid=@cateid";
        SqlCommand com = new SqlCommand(sqlstr, con);
        AddParam(com, "@cateName", ofiCateName);
        AddParam(com, "@cateid", ofiCateid);
        try
        {
            com.ExecuteNonQuery();
        }
        catch
        {
            con.Close();
            return false;
        }
        con.Close();
        return true;
    }

}
