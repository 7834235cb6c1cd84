/*
 * Query layer for an office web application, covering settings, employees and role powers,
 * calendars, cars, meeting rooms, office supplies, mail, diaries, attendance, notices, workflow
 * documents and disk directories. Every method builds its own SqlConnection from the "Connection"
 * app setting, runs its query and closes the connection, so calls share no state and can come in
 * any order. Most DataSet methods swallow errors and return an empty set. SqlDataReader methods
 * use CommandBehavior.CloseConnection, so the caller must close the reader. Visibility scoping
 * runs from selectAllEmpInfoByRole through selectAllEmpString into the office-supply queries.
 */
using System;
using System.Web;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Configuration;


/// <summary>
/// The class holds no fields, so a fresh instance for each call behaves exactly like a shared one.
/// </summary>
public class Sqlselete
{
	public Sqlselete()
	{
	}


    /// <summary>
    /// Wraps a column name in brackets and doubles any closing bracket inside it, so "a]b" becomes
    /// "[a]]b]" and null becomes "[]". It is used wherever a column is chosen by a string argument.
    /// </summary>
    private static string QuoteIdentifier(string name)
    {
        return "[" + (name ?? "").Replace("]", "]]") + "]";
    }

    private static string AddInParameters(SqlCommand cmd, string prefix, string values)
    {
        // StringSplitOptions.None keeps empty items, so every separator adds one parameter, even
        // between two separators.
        string[] items = (values ?? "").Split(new string[] { "','" }, StringSplitOptions.None);
        string[] names = new string[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            names[i] = "@" + prefix + i;
            cmd.Parameters.AddWithValue(names[i], items[i]);
        }
        // The names are joined with bare commas so the result can go straight between the
        // parentheses of IN.
        return string.Join(",", names);
    }

    /// <summary>
    /// ExecuteScalar reads sysTitle from the first row of para. An empty para gives null, and a
    /// NULL column makes the string cast throw.
    /// </summary>
    public string SelectSysTitle()
    {
        string sysTitle = "";
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string selectSysTitleStr = "select sysTitle from para";
        SqlCommand cmd = new SqlCommand(selectSysTitleStr, conn);
        sysTitle=(string)cmd.ExecuteScalar();
        conn.Close();
        return sysTitle;

    }

    /// <summary>
    /// Returns every para row, and the caller reads the settings from Tables[0].
    /// </summary>
    public DataSet SelectPara()
    {
       
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string SelectParaStr = "select * from para";
        SqlDataAdapter adapter = new SqlDataAdapter(SelectParaStr, conn);
        DataSet ds = new DataSet();
        adapter.Fill(ds);
        conn.Close();
        return ds;

    }

    /// <summary>
    /// Follows the pattern of SelectSysTitle, reading the version column of the first para row.
    /// </summary>
    public string SelectDBVersion()
    {
        string sysVersion = "";
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string selectSysVersionStr = "select version from para";
        SqlCommand cmd = new SqlCommand(selectSysVersionStr, conn);
        sysVersion = (string)cmd.ExecuteScalar();
        conn.Close();
        return sysVersion;

    }
   
    /// <summary>
    /// Finds the employees a user may see. The user's roleBound lists power ids, each ended by ';'.
    /// The scope of every referenced power row adds a BranchCodeid prefix filter, and a scope of
    /// "1" short-circuits to all active employees through selectAllEmpInfo. Only active users
    /// (status 1) other than admin are returned, ordered by BranchCodeid.
    /// </summary>
    public  DataSet selectAllEmpInfoByRole(string username)
    {
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();

        string selectScope = "select roleBound from employee where username=@username and status=1";
        SqlCommand cmdScope = new SqlCommand(selectScope, conn);
        cmdScope.Parameters.AddWithValue("@username", username ?? "");

        string roleBound = cmdScope.ExecuteScalar().ToString();
        // Drops the trailing ';' and then swaps separators, so "2;5;" becomes "2;5" and then "2,5"
        // for the IN list below.
        roleBound = roleBound.Remove(roleBound.Length - 1);
        string filterStr = roleBound.Replace(";", ",");

        // Each referenced role contributes one scope row. Two roles with the same scope simply
        // repeat the same LIKE test.
        selectScope = "select scope from power where id in (" + filterStr + ")";
        SqlDataAdapter adapterScope = new SqlDataAdapter(selectScope, conn);

        DataSet dsScope = new DataSet();
        adapterScope.Fill(dsScope);

        // The loop appends one LIKE test per scope. Only the first has no leading "or", which is
        // why each branch checks i == 0.
        string selectStr = "select * from employee where ( BranchCodeid like ";

        for (int i = 0; i < dsScope.Tables[0].Rows.Count; i++)
        {
            
            string tempStr = dsScope.Tables[0].Rows[i]["scope"].ToString();
            // Scope "0" means the user's own branch, so the user's BranchCodeid is looked up and
            // used as the prefix. Example: BranchCodeid "0102" adds BranchCodeid like '0102%',
            // covering that code and every longer code starting with it.
            if (tempStr == "0")
            {
                string selectDeptid = "select BranchCodeid from employee where username=@username and status=1";
                SqlCommand cmdUserInfo = new SqlCommand(selectDeptid, conn);
                cmdUserInfo.Parameters.AddWithValue("@username", username ?? "");
                string dept = cmdUserInfo.ExecuteScalar().ToString();
                selectStr += (i == 0 ? "'" : " or BranchCodeid like '") + dept + "%'";
            }
            else if (tempStr == "1")
            {
                // Scope "1" ends the search at once with all active non-admin employees, whatever
                // the other roles say. selectAllEmpInfo uses its own connection, so this one is
                // closed before returning.
                DataSet deptDs = selectAllEmpInfo();
                conn.Close();
                return deptDs;
            }            
            else
            {
                if (i == 0)
                {
                    // Any other scope is itself used as a branch prefix. Example: scopes "0" (user
                    // branch "0102") and then "03" build ( BranchCodeid like '0102%' or
                    // BranchCodeid like '03%' ).
                    selectStr += "'" + tempStr + "%'";
                }
                else
                {
                    selectStr += " or BranchCodeid like '" + tempStr + "%' ";
                }
            }
        }

        // Closes the OR group and adds the filters every caller relies on. Admin and inactive
        // employees are always left out.
        selectStr += ") AND (username <> 'admin') AND (Status = 1) order by BranchCodeid";

        SqlDataAdapter adapter = new SqlDataAdapter(selectStr, conn);
        DataSet ds = new DataSet();
        adapter.Fill(ds);
        conn.Close();
        return ds;

    }
    //返回可见指定用户谁的字符串，在判断包含关系的地方使用
    public string selectAllEmpString(string userName)
    {
        // Builds a parenthesised, quoted username list for IN tests from the employees that
        // selectAllEmpInfoByRole returns.
        DataSet ds = selectAllEmpInfoByRole(userName);
        string empStr = "(";
        for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
        {
            // Each quote inside a name is doubled, so the username a'b is written as 'a''b'.
            empStr += "'" + ds.Tables[0].Rows[j]["username"].ToString().Replace("'", "''") + "',";
        }
        // The last comma is cut and the closing parenthesis added. Example: users ann and bo give
        // ('ann','bo').
        empStr = empStr.Remove(empStr.Length - 1) + ")";

        return empStr;

    }

    /*
     * 登录验证
     */
    public bool Login(string UserName, string Password)
    {
        // Succeeds when at least one active employee row matches both the username and the
        // password exactly as passed. Both values are sent as parameters.
        bool LoginResult = false;

        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string LoginStr;
        LoginStr = "select * from employee where username=@UserName and Password=@Password and [status]=1";


        SqlCommand cmd = new SqlCommand(LoginStr, conn);
        cmd.Parameters.AddWithValue("@UserName", UserName ?? "");
        cmd.Parameters.AddWithValue("@Password", Password ?? "");
        SqlDataReader reader = cmd.ExecuteReader();
        // Only the presence of a row matters, so the reader is never advanced past the first row.
        // Closing the connection also ends the reader.
        if (reader.Read())
        {
            conn.Close();
            return LoginResult = true;
        }
        conn.Close();
        return LoginResult;

    }

    /// <summary>
    /// Reads the password of the userinfo row named admin and returns its UTF-8 bytes as a Base64
    /// string.
    /// </summary>
    public string SelectAdminPasswordBase64()
    {
        string password = "";
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string selectPasswordStr = "select password from userinfo where username='admin'";
        SqlCommand cmd = new SqlCommand(selectPasswordStr, conn);
        password = (string)cmd.ExecuteScalar();
        conn.Close();
        return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(password));
    }

    /*
     * 查询日志提醒
     */
    public SqlDataReader SelectCalendar(int TeacherID, string AddTime)
    {
        
        // Returns an open reader over the Calendar rows for one id and add-time text.
        // CommandBehavior.CloseConnection makes the reader own the connection, so the caller must
        // close the reader to release it.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string sql = "select * from Calendar where id=" + TeacherID + " and AddTime=@AddTime";
        SqlCommand cmd = new SqlCommand(sql, conn);
        cmd.Parameters.AddWithValue("@AddTime", AddTime ?? "");
        SqlDataReader sdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
        return sdr;
    }

    /*
     * 查询用户ID
     */
    public int SelectTeacherID(string UserName)
    {
        
        // Reads the id of the UserInfo row with that user name.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string sql = "select id from UserInfo where UserName=@UserName";
        SqlCommand cmd = new SqlCommand(sql, conn);
        cmd.Parameters.AddWithValue("@UserName", UserName ?? "");
        SqlDataReader sdr = cmd.ExecuteReader();
        // When no row matches, Read returns false and reading sdr["id"] throws. The id goes
        // through text before Convert.ToInt32.
        sdr.Read();
        int id = Convert.ToInt32(sdr["id"].ToString());
        conn.Close();
        return id;
    }

    /*
     * 查询日程细节
     */
    public System.Collections.ArrayList SelectCalendars(int Id)
    {
        // Returns up to three strings, and position carries the meaning: 0 is Motif, 1 is Content,
        // 2 is AddTime of the matching calendar entry.
        System.Collections.ArrayList arr = new System.Collections.ArrayList();
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string sql = "select * from Calendar where CalendarID=" + Id;
        SqlCommand cmd = new SqlCommand(sql, conn);
        SqlDataReader dr = cmd.ExecuteReader();
        // Only the first matching row is read. An id that matches nothing returns an empty list.
        if (dr.Read())
        {
            arr.Add(dr["Motif"].ToString());
            arr.Add(dr["Content"].ToString());
            arr.Add(dr["AddTime"].ToString());
        }
        conn.Close();
        return arr;
    }


    /*
     * 选择我的日程记录
     */
    public DataSet MyCalendar(int id)
    {
        // Returns the nine highest CalendarID entries for one id, newest first.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string MyCalendarStr = "select top 9 * from Calendar where id=" + id + " order by CalendarID desc";
        SqlDataAdapter adapter = new SqlDataAdapter(MyCalendarStr, conn);
        DataSet ds = new DataSet();
        adapter.Fill(ds);
        conn.Close();
        return ds;

    }

    /*
     * 查询通讯录
     */
    public DataSet SelectAddressList(int id)
    {
        // Returns every AddressList row for the given id.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string SelectAddressListStr = "select * from AddressList where id=" + id;
        SqlDataAdapter adapter = new SqlDataAdapter(SelectAddressListStr, conn);
        DataSet ds = new DataSet();
        adapter.Fill(ds);
        conn.Close();
        return ds;
    }

    /*
     * 查询便签
     */
    public DataSet SelectNotepaper(string UserName)
    {
        // Lists a user's Notepaper rows. The name is passed as a parameter.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string SelectNotepaperStr = "select * from Notepaper where UserName=@UserName";
        SqlDataAdapter adapter = new SqlDataAdapter(SelectNotepaperStr, conn);
        adapter.SelectCommand.Parameters.AddWithValue("@UserName", UserName ?? "");
        DataSet ds = new DataSet();
        adapter.Fill(ds);
        conn.Close();
        return ds;
    }

    /*
     * 查询Employee 表
     */
    public DataSet SelectEmp(string strWhere)
    {
        // strWhere is appended verbatim after where, so it must be a complete SQL condition on
        // Employee columns. An empty string returns the whole table.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string SelectEmpStr = "select * from Employee";
        if (!strWhere.Equals(""))
        {
            SelectEmpStr += " where " + strWhere;
        }
        SqlDataAdapter adapter = new SqlDataAdapter(SelectEmpStr, conn);
        DataSet ds = new DataSet();
        adapter.Fill(ds);
        conn.Close();
        return ds;
    }

    /*
     * 通过Name查询

     */
    public string SelectEmpByName(string name)
    {
        // Returns the Employeeid, as text, of the first employee with that exact name, or an empty
        // string when none matches. With duplicate names only the first row returned is used.
        string empid = "";
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string SelectEmpStr = "select Employeeid from Employee where name=@name";
        SqlDataAdapter adapter = new SqlDataAdapter(SelectEmpStr, conn);
        adapter.SelectCommand.Parameters.AddWithValue("@name", name ?? "");
        DataSet ds = new DataSet();
        adapter.Fill(ds);
        if (ds.Tables[0].Rows.Count > 0)
        {
            empid = ds.Tables[0].Rows[0][0].ToString();
        }
        conn.Close();
        return empid;
    }
    /*
     * 通过username查询
     */
    public string SelectEmpByUserName(string username)
    {
        // Same lookup keyed on username. An empty string means there is no such user.
        string empid = "";
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string SelectEmpStr = "select Employeeid from Employee where username=@username";
        SqlDataAdapter adapter = new SqlDataAdapter(SelectEmpStr, conn);
        adapter.SelectCommand.Parameters.AddWithValue("@username", username ?? "");
        DataSet ds = new DataSet();
        adapter.Fill(ds);
        if (ds.Tables[0].Rows.Count > 0)
        {
            empid = ds.Tables[0].Rows[0][0].ToString();
        }
        conn.Close();
        return empid;
    }
    /*
     * 通过id查询
     */
    public string SelectEmpById(string id)
    {
        // Reverse lookup: the name for an Employeeid, or an empty string when the id is unknown.
        string empname = "";
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string SelectEmpStr = "select name from Employee where Employeeid=@id";
        SqlDataAdapter adapter = new SqlDataAdapter(SelectEmpStr, conn);
        adapter.SelectCommand.Parameters.AddWithValue("@id", id ?? "");
        DataSet ds = new DataSet();
        adapter.Fill(ds);
        if (ds.Tables[0].Rows.Count > 0)
        {
            empname = ds.Tables[0].Rows[0][0].ToString();
        }
        conn.Close();
        return empname;
    }

    /*
     * 查询工资密码
     */
    public string selectSalary(string username)
    {
        // Returns the cardid column for the user. No matching row gives null, and a NULL column
        // makes the string cast throw.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string selectSalaryStr = "select cardid from employee where username=@username";
        SqlCommand cmd = new SqlCommand(selectSalaryStr, conn);
        cmd.Parameters.AddWithValue("@username", username ?? "");
        string password = (string)cmd.ExecuteScalar();
        
        conn.Close();
        return password;

    }
    /*
     * 查询用户权限
     */
    public string selectPower(string username, string powername)
    {
        // Reads the power column named by powername from the power row whose username matches.
        string rolepower,result;
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // The column is bracket-quoted, so "noticeadd" is read as [noticeadd].
        string selectPowerStr = "select " + QuoteIdentifier(powername) + " from power where username=@username";
        SqlCommand cmd = new SqlCommand(selectPowerStr, conn);
        cmd.Parameters.AddWithValue("@username", username ?? "");
        try
        {
            // A missing row gives null. Any failure, such as an unknown column or a value that is
            // not a string, is turned into "0" by the catch.
            rolepower = (string)cmd.ExecuteScalar();
            conn.Close();
            result = rolepower;
           
        }
        catch
        {
            conn.Close();  
            result="0";
        }
        return result;

    }
    /*
     * 查询论坛版主 根据SECTID
     */
    public string selectBBSMaster(string secId)
    {
        // Returns the username of one master of the section secId. With several masters only the
        // first value ExecuteScalar sees comes back.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string selectBBSMasterStr = "select username from Employee where EmployeeId in (select userId from bbsSecMaster where secId=@secId)";
        SqlCommand cmd = new SqlCommand(selectBBSMasterStr, conn);
        cmd.Parameters.AddWithValue("@secId", secId ?? "");
        try
        {
            string user = (string)cmd.ExecuteScalar();
            conn.Close();
            return user;
        }
        catch
        {
            conn.Close();
            // Any failure returns "0" instead of throwing.
            return "0";
        }

    }

    /*
     * 通过username查询角色授权并判断是否拥有权限。
     */ 
    public bool selectRolePowerForUser(string username,string funcName)
    {
        // Decides whether any of a user's roles grants funcName. roleBound is split on ';' and the
        // funcName column of each power id is read. The first value equal to "1" returns true;
        // otherwise the result is false.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string selectRoleBoundStr = "select roleBound from Employee where username=@username";

        SqlCommand cmd = new SqlCommand(selectRoleBoundStr,conn);
        cmd.Parameters.AddWithValue("@username", username ?? "");
        string roleBound = "";
        try
        {
            // A failed roleBound lookup counts as no permission.
            roleBound = (string)cmd.ExecuteScalar();

        }
        catch 
        {
            conn.Close();
            return false;
        }
        // A trailing ';' leaves an empty last item, which is queried like the others: "2;5;" gives
        // "2", "5" and "".
        string[] roleArray=roleBound.Split(';');
        string isHavePower = "";
        for(int i=0;i<roleArray.Length;i++)
        {
            // funcName is bracket-quoted, so only the column name varies. The id stays a
            // parameter.
            string selectRolePowerStr = "select "+QuoteIdentifier(funcName)+" from power where id=@id";
            cmd.CommandText = selectRolePowerStr;
            // The same command object is reused. Clearing removes the previous @id, so each pass
            // sends exactly one @id.
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@id", roleArray[i]);
            // Convert.ToString turns a missing row into an empty string, so an unknown role id
            // counts as no permission.
            isHavePower = Convert.ToString(cmd.ExecuteScalar());
            // Only the exact text "1" grants the permission.
            if (isHavePower == "1")
            {
                conn.Close();
                return true;
            }
            
            
        }

        conn.Close();
        return false;

    }

    /*
     * 查询网络分割
     * 
     */
    public DataSet selectBranch()
    {
        
        // The adapter opens the closed connection for Fill and closes it again, so no explicit
        // Open is needed. Branches come back sorted by codeid.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        string selectBranchStr = "select * from branch where 1=1 order by codeid";
        SqlDataAdapter adapter = new SqlDataAdapter(selectBranchStr, conn);
        DataSet ds = new DataSet();
        adapter.Fill(ds);
        conn.Close();
        return ds;
    }


    /*
     * 查询网络分割(根据codeid)
     * 
     */
    public SqlDataReader selectBranchInfo(string codeid)
    {

        // Opens the reader with CloseConnection, which hands the connection to the caller, who
        // must close the reader.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        string selectBranchStr = "select * from branch where codeid=@codeid";
        SqlCommand cmd = new SqlCommand(selectBranchStr, conn);
        cmd.Parameters.AddWithValue("@codeid", codeid ?? "");
        conn.Open();
        SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
        return reader;
    }

    /*
     * 查询网络分割下的人的名字
     * 
     */
    public DataSet selectName(string codeid)
    {
        // Lists the name and username of active, non-admin employees in exactly one branch code.
        // There is no prefix match here, so longer codes under it are not included.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        string selectNameStr = "select name,username from employee where BranchCodeid=@codeid and username<>'admin' and status=1";
        SqlDataAdapter adapter = new SqlDataAdapter(selectNameStr, conn);
        adapter.SelectCommand.Parameters.AddWithValue("@codeid", codeid ?? "");
        DataSet ds = new DataSet();
        adapter.Fill(ds);
        conn.Close();
        return ds;
    }
    /*
     * 知道角色ID返回权限设置
     * */
    public DataSet selectRolePowerByRoleID(int roleID)
    {
        
        // Returns the full power row for a role id. The id is written into the SQL as a number.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        conn.Open();
        string selectRolePowerStr = "select * from power where id=" + roleID;
        SqlDataAdapter adapter = new SqlDataAdapter(selectRolePowerStr, conn);
        DataSet ds = new DataSet();
        adapter.Fill(ds);
        conn.Close();
        return ds;
    }
    /*查询角色权限设置信息
    */
    public DataSet selectRolePower()
    {
        // Builds a role grid for display. Each power column is turned into one of two text labels,
        // with 1 and 0 mapped to the two texts. A value that matches no WHEN arm becomes NULL. The
        // role named in the WHERE clause is excluded from the list.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        string selectRolePowerStr = @"SELECT id , role, 
      CASE noticeadd WHEN 1 THEN '有' WHEN 0  THEN '无' WHEN '' THEN '无' END AS noticeadd, 
      CASE noticedel WHEN 1 THEN '有' WHEN 0 THEN '无' WHEN NULL THEN '无' END AS noticedel,
      CASE newsadd WHEN 1 THEN '有' WHEN 0 THEN '无' END AS newsadd, 
      CASE newsdel WHEN 1 THEN '有' WHEN 0 THEN '无' END AS newsdel, 
      CASE employee WHEN 1 THEN '有' WHEN 0 THEN '无' END AS employee, 
      CASE deptManage WHEN 1 THEN '有' WHEN 0 THEN '无' END AS deptManage, 
      CASE suggest WHEN 1 THEN '有' WHEN 0 THEN '无' END AS suggest, 
      CASE query WHEN 1 THEN '有' WHEN 0 THEN '无' END AS query, 
      CASE attendence WHEN 1 THEN '有' WHEN 0 THEN '无' END AS attendence, 
      CASE car WHEN 1 THEN '有' WHEN 0 THEN '无' END AS car, 
      CASE meetingroom WHEN 1 THEN '有' WHEN 0 THEN '无' END AS meetingroom, 
      CASE manager WHEN 1 THEN '有' WHEN 0 THEN '无' END AS manager, 
      CASE login WHEN 1 THEN '有' WHEN 0 THEN '无' END AS login, 
      CASE salary WHEN 1 THEN '有' WHEN 0 THEN '无' END AS salary, 
      CASE filemanage WHEN 1 THEN '有' WHEN 0 THEN '无' END AS filemanage, 
      CASE power WHEN 1 THEN '有' WHEN 0 THEN '无' END AS power, 
      CASE bbs WHEN 1 THEN '有' WHEN 0 THEN '无' END AS bbs, 
      CASE online WHEN 1 THEN '有' WHEN 0 THEN '无' END AS online,
      CASE moflow WHEN 1 THEN '有' WHEN 0 THEN '无' END AS moflow
      FROM power
      WHERE role<>'超级管理员'";
        SqlDataAdapter adapter = new SqlDataAdapter(selectRolePowerStr, conn);
        DataSet ds = new DataSet();
        adapter.Fill(ds);
        conn.Close();
        return ds;
    }


    /*查询用户权限
    */
    public string selectRoleBoundByUserName(string username)
    {
        // Returns the raw roleBound text, a ';'-terminated list of power ids. An unknown user
        // gives null, and a failed query gives "0".
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        conn.Open();
        string selectRoleBoundStr = "select roleBound from Employee where username=@username";
        SqlCommand cmd = new SqlCommand(selectRoleBoundStr, conn);
        cmd.Parameters.AddWithValue("@username", username ?? "");
        try
        {
            string roleBount = (string)cmd.ExecuteScalar();
            conn.Close();
            return roleBount;
        }
        catch
        {
            conn.Close();
            return "0";
        }

    }

    /*
     * 查询拥有某种权限的用户
     * power可用
     * meetingroom
     * newsadd
     * newsdel
     * noticeadd
     * noticedel
     * emp
     * compinfo
     * car
     * 示例：DataSet ds = selectPowerpossesser("noticedel");
     */
    public DataSet selectPowerpossesser(string powername)
    {
        // Finds active, non-admin employees whose power row has powername set to '1'. The
        // usernames are read first, then used to fill the IN list of a second query against
        // employee.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        string selectUsernameStr = "select username from power where " + QuoteIdentifier(powername) + "='1'";
        SqlDataAdapter adapter = new SqlDataAdapter(selectUsernameStr, conn);
        DataSet ds = new DataSet();
        adapter.Fill(ds);
        string filterStr = "";
        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
        {
            // Each username is trimmed, its quotes doubled and a comma added, so "a'b " becomes
            // 'a''b',.
            filterStr += "'" + ds.Tables[0].Rows[i][0].ToString().Trim().Replace("'", "''") + "',";

        }
        DataSet empds = new DataSet();
        try
        {
            // The last comma is removed here. When no power row matches, filterStr is empty and
            // Substring with length -1 throws, so the catch returns the empty DataSet.
            string selectEmp = "select * from employee where username in(" + filterStr.Substring(0, filterStr.Length - 1) + ") and status=1 and username<>'admin'";
            SqlDataAdapter ad = new SqlDataAdapter(selectEmp, conn);
            ad.Fill(empds);
        }
        catch
        {
            conn.Close();
            return empds;
        }
       

        return empds;

    }
    /*
    * 查询所有的车辆信息
    */
    public DataSet selectAllCar()
    {
        // Lists all cars. Any error is swallowed and yields an empty DataSet.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        string selectCarStr = "select * from car";
        DataSet ds = new DataSet();
        try
        {
            SqlDataAdapter ad = new SqlDataAdapter(selectCarStr, conn);
            ad.Fill(ds);
        }
        catch
        { 
        }
        conn.Close();
        return ds;
    }
    /*
     * 查询车辆预定情况
     * */
    public DateTime selectCarDate(string id)
    {
        // Returns the start time of one car booking. Any failure is rethrown after the connection
        // is closed.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string selectCarDateStr = "select startTime from caruse where id=@id";
       
        DateTime reDate = DateTime.Now;
        try
        {
            SqlCommand cmd = new SqlCommand(selectCarDateStr, conn);
            cmd.Parameters.AddWithValue("@id", id ?? "");
            // When no booking matches, ExecuteScalar returns null and Convert.ToDateTime gives
            // DateTime.MinValue. The DateTime.Now default is therefore always replaced, or the
            // call throws.
            reDate =Convert.ToDateTime(cmd.ExecuteScalar());
        }
        catch (Exception ex)
        {
            conn.Close();
            throw ex;
        }
        conn.Close();
        return reDate;
    }

    /*
     * 查询某人的车辆预定情况
     * */
    public DataSet selectOneAllCarUse(string username)
    {
        // Lists one user's car bookings with the car name joined in, latest start time first.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        string selectCarStr = "select caruse.*,car.carname from caruse,car where username=@username and caruse.whichCar=car.id order by starttime desc";
        DataSet ds = new DataSet();
        try
        {
            SqlDataAdapter ad = new SqlDataAdapter(selectCarStr, conn);
            ad.SelectCommand.Parameters.AddWithValue("@username", username ?? "");
            ad.Fill(ds);
        }
        catch
        {
        }
        conn.Close();
        return ds;
    }
    /*
     * 查询所有的车辆预定情况
     * */
    public DataSet selectAllCaruse(DateTime sDate,DateTime eDate, string whichCar)
    {
        // Returns the start and end times of approved bookings (status '1') for one car whose
        // start falls between the two dates, both ends included.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        // The bounds are written as short date strings in the current culture. A bare date means
        // midnight, so a booking that starts later on the day of eDate falls outside the range.
        string selectCarStr = @"select starttime,endtime from caruse where starttime between '" + sDate.ToShortDateString() + "' and '" + eDate.ToShortDateString() + @"' and whichCar=@whichCar and status='1'";
        SqlDataAdapter ad = new SqlDataAdapter(selectCarStr, conn);
        ad.SelectCommand.Parameters.AddWithValue("@whichCar", whichCar ?? "");
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        {
        }
        conn.Close();
        return ds;
    }
    //查询所有指定状态的
    public DataSet selectAllCaruseItems(string status)
    {
        // Lists bookings whose status is in the given list, joined with the employee's branch and
        // name and the car name, newest id first.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        // The command is created before the SQL text so that AddInParameters can attach its
        // parameters to it. CommandText is filled in afterwards.
        SqlCommand cmd = new SqlCommand("", conn);
        // status uses the "','" list form: "0','1" matches statuses 0 and 1 and produces
        // @status0,@status1 in the IN clause.
        string selectAllCaruseItemsStr = "select caruse.id, employee.branch,employee.[name],car.carname,caruse.starttime,caruse.endtime,caruse.reason,caruse.[status]"
        + "from employee,car,caruse where  caruse.username=employee.username and caruse.whichcar=car.id and caruse.status in (" + AddInParameters(cmd, "status", status) + ") order by caruse.id desc";
        cmd.CommandText = selectAllCaruseItemsStr;
        SqlDataAdapter ad = new SqlDataAdapter(cmd);
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        {
        }
        conn.Close();
        return ds;
    }
    /*
     * 查询会议室预定情况
     * */
    public DateTime selectroomDate(string id)
    {
        // Meeting-room counterpart of selectCarDate. It returns the start time of one
        // meetingroomuse row, DateTime.MinValue when there is none, and rethrows failures.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string selectRoomDateStr = "select starttime from meetingroomuse where id=@id";

        DateTime reDate = DateTime.Now;
        try
        {
            SqlCommand cmd = new SqlCommand(selectRoomDateStr, conn);
            cmd.Parameters.AddWithValue("@id", id ?? "");
            reDate = Convert.ToDateTime(cmd.ExecuteScalar());
        }
        catch (Exception ex)
        {
            conn.Close();
            throw ex;
        }
        conn.Close();
        return reDate;
    }

    /*
    * 查询所有的会议室信息
    */
    public DataSet selectAllMeetingroom()
    {
        // Lists all meeting rooms. Errors give an empty DataSet.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        string selectMeetingroomStr = "select * from meetingroom";
        DataSet ds = new DataSet();
        try
        {
            SqlDataAdapter ad = new SqlDataAdapter(selectMeetingroomStr, conn);
            ad.Fill(ds);
        }
        catch
        {
        }
        conn.Close();
        return ds;
    }
    /*
     * 查询所有的会议室预定情况
     * */
    public DataSet selectAllMeetingroomuse(DateTime sDate, DateTime eDate, string whichMeetingroom)
    {
        // Approved (status '1') bookings for one room that start between the two short-date
        // bounds, with the same date handling as selectAllCaruse.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        string selectMeetingroomuseStr = @"select starttime,endtime from meetingroomuse where starttime between '" + sDate.ToShortDateString() + "' and '" + eDate.ToShortDateString() + @"' and whichroom=@whichMeetingroom and status='1'";
        SqlDataAdapter ad = new SqlDataAdapter(selectMeetingroomuseStr, conn);
        ad.SelectCommand.Parameters.AddWithValue("@whichMeetingroom", whichMeetingroom ?? "");
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        {
        }
        conn.Close();
        return ds;
    }
    /// <summary>
    /// Room bookings whose status is in a "','" list, with the booker's branch and name and the
    /// room name.
    /// </summary>
    public DataSet selectAllMeetingroomuseWithStatus(string status)
    {
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);


        // As in selectAllCaruseItems, the command must exist before AddInParameters runs, and
        // CommandText is set only once the SQL text is complete.
        SqlCommand cmd = new SqlCommand("", conn);
        string selectAllMeetingroomuseStr = "select meetingroomuse.id, employee.branch,employee.[name],meetingroom.meetingroomname,meetingroomuse.starttime,meetingroomuse.endtime,meetingroomuse.reason,meetingroomuse.[status]"
            + "from employee,meetingroom,meetingroomuse where  meetingroomuse.username=employee.username and meetingroomuse.whichroom=meetingroom.id and meetingroomuse.status in (" + AddInParameters(cmd, "status", status) + ")";

        

        cmd.CommandText = selectAllMeetingroomuseStr;
        SqlDataAdapter ad = new SqlDataAdapter(cmd);
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;
    }
    /// <summary>
    /// One user's room bookings with room names, highest id first.
    /// </summary>
    public DataSet selectAllMeetingroomuseWithUsername(string username)
    {
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        string selectAllMeetingroomuseStr = "select meetingroom.meetingroomname,meetingroomuse.id,meetingroomuse.starttime,meetingroomuse.endtime ,meetingroomuse.reason,meetingroomuse.status from meetingroomuse,meetingroom where  username=@username and meetingroomuse.whichroom=meetingroom.id order by meetingroomuse.id desc";
        SqlDataAdapter ad = new SqlDataAdapter(selectAllMeetingroomuseStr, conn);
        ad.SelectCommand.Parameters.AddWithValue("@username", username ?? "");
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;
    }
    /*
     * 查询所有的办公用品预定情况
     * */
    public DataSet selectAllOfibro(DateTime sDate, DateTime eDate, string whichOfibro)
    {
        // Office-supply reservations for one item whose appStartTime falls in the date range and
        // that have an approving user (agrUserName not null). The date bounds are handled as in
        // selectAllCaruse.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        string selectOfibroStr = @"select * from ofiBro where appStartTime between '" + sDate.ToShortDateString() + "' and '" + eDate.ToShortDateString() + @"' and ofibroID=@whichOfibro and agrUserName is not null";
        SqlDataAdapter ad = new SqlDataAdapter(selectOfibroStr, conn);
        ad.SelectCommand.Parameters.AddWithValue("@whichOfibro", whichOfibro ?? "");
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        {
        }
        conn.Close();
        return ds;
    }
    /*
     * 查询某个人的办公用品预定情况
     * */
    public DataSet selectAllOfibroWithUsername(string username)
    {
        // One applicant's supply reservations with item names, newest broid first.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        string selectAllOfibroStr = "select ofiDetail.ofiName,ofiBro.broid,ofiBro.appStartTime,ofiBro.appEndTime,ofiBro.appReason,ofiBro.agrState from ofiBro,ofiDetail where appUserName=@username and ofiBro.ofiBroID=ofiDetail.ofiid order by ofiBro.broid desc";
        SqlDataAdapter ad = new SqlDataAdapter(selectAllOfibroStr, conn);
        ad.SelectCommand.Parameters.AddWithValue("@username", username ?? "");
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;
    }
    /*
     * 查询日志，根据具体情况
     */
    public DataSet selectDeptAllDiary(string emp, string timeScope)
    {
        // Lists diary rows, with author names, for the usernames in emp.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // emp is placed inside IN ( ) exactly as written, so it must already be a comma-separated
        // list of quoted usernames such as 'ann','bo'.
        string selectDeptAllDiaryStr = @"select notepaper.*, employee.name from notepaper,employee where notepaper.username in 
                    (" + emp + ") and notepaper.username=employee.username ";
        // A non-empty timeScope is added as one more AND condition, written as complete SQL.
        if (timeScope != "")
        {
            selectDeptAllDiaryStr += " and " + timeScope;
        }

        selectDeptAllDiaryStr += " order by id desc ";
        SqlDataAdapter ad = new SqlDataAdapter(selectDeptAllDiaryStr, conn);
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        {
        }
        conn.Close();
        return ds;
    }
    /*
     * 根据用户名和时间查询，单条查询
     */
    public bool selectIsExistSomeoneDiary(string username,DateTime dairyDate)
    {
        // Tells whether a user wrote a diary entry on a given day, by counting rows whose Addtime
        // runs from dairyDate up to, but not including, one day later.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        // Both DateTime bounds are turned into text by their default formatting. With a midnight
        // dairyDate the window covers exactly that day, and a later time of day shifts the window
        // by the same amount.
        string selectDiaryWithUsernameAndTimeStr = "select count(*) from notepaper where username=@username"
            + " and Addtime>='" + dairyDate + "' and Addtime<'" + dairyDate.AddDays(1) + "'";
        int count = 0;
        conn.Open();
        try
        {
            SqlCommand cmd = new SqlCommand(selectDiaryWithUsernameAndTimeStr, conn);
            cmd.Parameters.AddWithValue("@username", username ?? "");
            count = Convert.ToInt32(cmd.ExecuteScalar());
            
        }
        catch { }
        conn.Close();
        // A failed query leaves count at 0, so it reads as no entry.
        if (count == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    /*
     * 查询某人的日志、
     */
    public DataSet selectAllDiaryWithUsername(string username)
    {
        // All of a user's diary rows, newest Addtime first.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        string selectAllDiaryWithUsernameStr = "select * from notepaper where username=@username order by Addtime desc";
        SqlDataAdapter ad = new SqlDataAdapter(selectAllDiaryWithUsernameStr, conn);
        ad.SelectCommand.Parameters.AddWithValue("@username", username ?? "");
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;
    }
    /*
     * 查询某人某段时间的日志
     */

    public DataSet selectAllDiaryWithUsernameAndTime(string username, DateTime sDate, DateTime eDate)
    {
        // Diary rows for a user whose whichday lies between the two dates, both bounds included
        // and written with default DateTime formatting.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        string selectDiaryStr = "select * from Notepaper where whichday between '" + sDate + "' and '" + eDate + "' and username=@username";
        SqlDataAdapter ad = new SqlDataAdapter(selectDiaryStr, conn);
        ad.SelectCommand.Parameters.AddWithValue("@username", username ?? "");
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;
    }
    /*
     * 根据ID查询某条日志
     */

    public SqlDataReader selectDiaryWithID(int diaryID)
    {
        // Reader over one diary row. The caller closes the reader, and that closes the connection.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        string selectDiaryWithIDStr = "select * from Notepaper where id=" + diaryID;
        SqlCommand cmd = new SqlCommand(selectDiaryWithIDStr, conn);
        conn.Open();
        SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);

        return reader;
    }
    /*
     * 根据用户名和日期查询签到
     * */
    public bool selectIsExistSomeoneCheck(string username, DateTime checkDate)
    {
        // Applies the same one-day count as selectIsExistSomeoneDiary to Ondutytime in [check].
        // The brackets are needed because CHECK is a reserved word.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        string selectIsExistSomeoneCheckStr = "select count(*) from [check] where username=@username"
            + " and Ondutytime>='" + checkDate + "' and Ondutytime<'" + checkDate.AddDays(1) + "'";
        int count = 0;
        conn.Open();
        try
        {
            SqlCommand cmd = new SqlCommand(selectIsExistSomeoneCheckStr, conn);
            cmd.Parameters.AddWithValue("@username", username ?? "");
            count = Convert.ToInt32(cmd.ExecuteScalar());

        }
        catch { }
        conn.Close();
        if (count == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    /*
     * 查询某人的邮件
     * 收件箱
     */ 
    public DataSet selectMailWithUsername(string username)
    {
        // Inbox listing: mails addressed to the user (meetname), each with the sender's display
        // name, highest sid first.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        string selectMailWithUsernameStr = "select employee.name,email.sid, email.title,email.type,email.pubdate,email.status from email,employee where meetname=@username and email.sendname=employee.username order by sid desc";
        SqlDataAdapter ad = new SqlDataAdapter(selectMailWithUsernameStr, conn);
        ad.SelectCommand.Parameters.AddWithValue("@username", username ?? "");
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;
    }
    /*
     * 查询某人的邮件
     * 收件箱 一段时间
     */ 
    public DataSet selectMailWithUsernameAndTimespan(string username,DateTime sDate,DateTime eDate)
    {
        // Inbox listing limited to a pubdate between the two dates, inclusive. The bounds use
        // default DateTime formatting.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        string selectMailWithUsernameAndTimespanStr = "select employee.name,email.sid, email.title,email.type,email.pubdate,email.status from email,employee where email.meetname=@username and email.pubdate between '"+sDate+"' and '"+eDate+"' and email.sendname=employee.username order by sid desc";
        SqlDataAdapter ad = new SqlDataAdapter(selectMailWithUsernameAndTimespanStr, conn);
        ad.SelectCommand.Parameters.AddWithValue("@username", username ?? "");
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;
    }
    /*
     * 查询邮件详细
     * 及更改邮件状态
     * 收件箱
     */
    public DataSet selectMailDetailWithSid(string sid)
    {
        // Loads one received mail with the sender's branch and name. In the same batch it
        // overwrites that mail's status with a fixed text value.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        string selectMailDetailWithSidStr = "select email.*,employee.branch,employee.name from email,employee where sid=@sid and  email.sendname=employee.username;"+
        "update email set status='已查看' where sid=@sid";

        SqlDataAdapter ad = new SqlDataAdapter(selectMailDetailWithSidStr, conn);
        ad.SelectCommand.Parameters.AddWithValue("@sid", sid ?? "");
        DataSet ds = new DataSet();
        try
        {
            // Fill runs both statements. Only the select yields a table, so Tables[0] holds the
            // mail, and the status change happens simply because the mail was opened.
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;


    }
    /*
     * 查询邮件详细
     * 草稿箱
     */
    public DataSet selectDraftMailWithSid(string sid)
    {
        // Loads a draft by draftid. The parameter keeps the name @sid.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        string selectMailDetailWithSidStr = @"select * from draft where draftid=@sid";

        SqlDataAdapter ad = new SqlDataAdapter(selectMailDetailWithSidStr, conn);
        ad.SelectCommand.Parameters.AddWithValue("@sid", sid ?? "");
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;
    }
    /*
     * 查询邮件详细
     * 发件箱
     */
    public DataSet selectSendMailWithSid(string sid)
    {
        // Loads a sent-mail copy by sid.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        string selectMailDetailWithSidStr = @"select * from sendmail where sid=@sid";

        SqlDataAdapter ad = new SqlDataAdapter(selectMailDetailWithSidStr, conn);
        ad.SelectCommand.Parameters.AddWithValue("@sid", sid ?? "");
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;
    }
    /*
     * 根据username查询姓名
     */
    public DataSet selectMeetName(string meetName)
    {
        // Returns the Name of every employee whose username is in a "','"-joined list. For
        // example, "ann','bo" looks up two users through @meetName0 and @meetName1.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        SqlCommand cmd = new SqlCommand("", conn);
        string selectMeetNameStr = @"select Name from employee where username in ( " + AddInParameters(cmd, "meetName", meetName) + ")";

        cmd.CommandText = selectMeetNameStr;
        SqlDataAdapter ad = new SqlDataAdapter(cmd);
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        {}
        conn.Close();
        return ds;
    }
    /// <summary>
    /// Attendance rows for the usernames in emp, which is inserted verbatim into IN ( ), with the
    /// employee's name and xiaolingtong joined in.
    /// </summary>
    public DataSet selectDeptAllAttendence(string emp,string month)
    {
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        // checkdate like @month + '%' keeps the rows whose checkdate starts with the month text.
        // An empty month matches every row.
        string selectDeptStr = "select [check].*,employee.name,employee.xiaolingtong from [check],employee where [check].username in (" + emp + ") and [check].username=employee.username and checkdate like @month + '%' order by  ondutytime desc ,employee.name";
        SqlDataAdapter ad = new SqlDataAdapter(selectDeptStr, conn);
        ad.SelectCommand.Parameters.AddWithValue("@month", month ?? "");
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        {
        }
        conn.Close();
        return ds;
    }
    /*
     * 查询所有考勤信息
     */
    public DataSet selectAllEmpAttendence(string month)
    {
        // Every employee's attendance for a month prefix, with all employee columns appended to
        // each row.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        string selectAttendenceStr = @"select [check].*,employee.* from [check],employee where [check].username=employee.username and checkdate like @month + '%'" + @" order by  ondutytime desc ,employee.name";

        SqlDataAdapter ad = new SqlDataAdapter(selectAttendenceStr, conn);
        ad.SelectCommand.Parameters.AddWithValue("@month", month ?? "");
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;
    }
    /*
     * 查询某替具体人员考勤信息
     */
    public DataSet selectAllEmpDayCheck(DateTime startTime, DateTime endTime, string emp)
    {
        // Attendance from startTime up to, but not including, endTime for the usernames in emp,
        // which is placed verbatim inside IN ( ).
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        // The two DateTime bounds are written as text with default formatting, the same way as in
        // selectIsExistSomeoneCheck.
        string selectDayCheckStr = @"select [check].*,employee.* from [check],employee where [check].username=employee.username and Ondutytime>='" + startTime + @"'" +
             " and Ondutytime<'" + endTime + @"' and [check].username in (" + emp + ") order by  ondutytime desc ,employee.name";

        SqlDataAdapter ad = new SqlDataAdapter(selectDayCheckStr, conn);
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;
    }

    /*
     * 查询签到情况
     */

    public DataSet selectAllAttendence(string month, string branch)
    {
        // Attendance for a month prefix, limited by employee.branch like @branch.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        // branch is used as a LIKE pattern exactly as given, so any wildcards must come from the
        // caller. A plain value matches only that exact branch.
        string selectAttendenceStr = "select [check].*,employee.name,employee.branch from [check],employee where checkdate like @month + '%'" + " and employee.branch like @branch" + " and [check].username=employee.username  order by ondutytime desc";

        SqlDataAdapter ad = new SqlDataAdapter(selectAttendenceStr, conn);
        ad.SelectCommand.Parameters.AddWithValue("@month", month ?? "");
        ad.SelectCommand.Parameters.AddWithValue("@branch", branch ?? "");
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;
    }
    /*
     * 查询签到时间
     */
    public DataSet selectAllOndutytime()
    {
        // Returns only the checkdate column of every [check] row.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        string selectOndutytimeStr = "select checkdate from [check]";

        SqlDataAdapter ad = new SqlDataAdapter(selectOndutytimeStr, conn);
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;
    }


    /*
     * 查询某个部门的人员的人员资料信息
     */
    public DataSet selectAllDeptEmpInfoWithUsername(string username)
    {
        // Active non-admin employees who share a branch value with the given user. A user missing
        // from employee gives no rows.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        string selectAllUserInfoStr = "select * from employee where branch in (select branch from employee where username=@username) and username<>'admin' and status=1 ";
        SqlDataAdapter ad = new SqlDataAdapter(selectAllUserInfoStr, conn);
        ad.SelectCommand.Parameters.AddWithValue("@username", username ?? "");
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;
    }
    /*
     * 查询所有人员的人员资料信息
     */
    public DataSet selectAllEmpInfo()
    {
        // All active employees except admin. selectAllEmpInfoByRole returns this set for a scope
        // of "1".
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        string selectAllUserInfoStr = "select * from employee where username <> 'admin' and status=1";
        SqlDataAdapter ad = new SqlDataAdapter(selectAllUserInfoStr, conn);
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;
    }
    /*
     * 查询所有意见建议
     */

    public DataSet selectAllSuggest()
    {
        // Returns every suggestion row.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        string selectSuggestStr = "select * from suggest";
        SqlDataAdapter ad = new SqlDataAdapter(selectSuggestStr, conn);
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;

    }

    /*
     * 查询通知详细信息
     */
   public SqlDataReader selectNoticeItems(string noticeID)
    {
        // Reader over one notice joined with its author's Name. The connection closes when the
        // caller closes the reader.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        string selectNoticeStr = @"select notice.*,employee.Name from notice,employee where id=@noticeID and notice.username=employee.username";
        SqlCommand cmd = new SqlCommand(selectNoticeStr, conn);
        cmd.Parameters.AddWithValue("@noticeID", noticeID ?? "");
        conn.Open();
        SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);

        return reader;

    }

   /*
   * 查询所有通知信息
   */
   public DataSet selectAllNotice()
   {
       // All notices, newest addtime first.
       SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

       string selectNoticeStr = @"select * from notice order by addtime desc";
       SqlDataAdapter ad = new SqlDataAdapter(selectNoticeStr, conn);
       DataSet ds = new DataSet();
       try
       {
           ad.Fill(ds);
       }
       catch
       { }
       conn.Close();
       return ds;

   }

   /*
    * 根据ID条件查询通知信息
    */
   public SqlDataReader selectNoticeWithID(string id)
   {
       // Reader over one notice without the author join. Ownership of the connection passes to the
       // reader.
       SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
       string selectNoticeWithIDStr = @"select * from notice where id=@id";
       SqlCommand cmd = new SqlCommand(selectNoticeWithIDStr, conn);
       cmd.Parameters.AddWithValue("@id", id ?? "");
       conn.Open();
       SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);

       return reader;
   }
   /*
    * 查询某人的个人计划
    */
   public DataSet selectPeoplePlanWithUsername(string username)
   {
       // A user's [plan] rows, each with the user's name joined in.
       SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

       string selectPeoplePlanStr = "select employee.name,[plan].* from employee ,[plan] where [plan].username=@username and employee.username=[plan].username";
       SqlDataAdapter ad = new SqlDataAdapter(selectPeoplePlanStr, conn);
       ad.SelectCommand.Parameters.AddWithValue("@username", username ?? "");
       DataSet ds = new DataSet();
       try
       {
           ad.Fill(ds);
       }
       catch
       { }
       conn.Close();
       return ds;
   }

   /*
    * 查询某人的个人工作
    */
   public DataSet selectPeopleFlowWithUsername(string username)
   {
       // Flow documents whose flowdoc.username is the given user, newest flowid first.
       SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

       string selectStr = "select * from flowdoc where username=@username order by flowid desc";
       SqlDataAdapter ad = new SqlDataAdapter(selectStr, conn);
       ad.SelectCommand.Parameters.AddWithValue("@username", username ?? "");
       DataSet ds = new DataSet();
       try
       {
           ad.Fill(ds);
       }
       catch
       { }
       conn.Close();
       return ds;
   }

   /*
    * 查询某人的需要办理的工作
    */
   public DataSet selectPeopleAuthoringFlowDetials(string username)
   {
       // Work waiting for the user: for each flow still open (isend '0'), the newest step among
       // the user's steps with status '0' or '2'.
       SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

       // group by flowid with max(id) keeps one step per flow, the one with the highest id, so
       // older steps of the same flow are not listed.
       string selectStr = "select * from flowstep where id in( select max(id) from flowstep where username=@username and [status] in ('0','2') and flowid in (select flowid from flowdoc where isend='0') group by flowid) order by id desc";
       SqlDataAdapter ad = new SqlDataAdapter(selectStr, conn);
       ad.SelectCommand.Parameters.AddWithValue("@username", username ?? "");
       DataSet ds = new DataSet();
       try
       {
           ad.Fill(ds);
       }
       catch
       { }
       conn.Close();
       return ds;
   }

   /*
    * 查询公文会签List
    */
   public DataSet selectHuiqianList(string username)
   {
       // Pending countersign items: flowHq rows for the user that have no hqTime yet.
       SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

       // Rows are joined to the step through stepRelation = hqStepRelation and to the document
       // through FlowID. Repeated column names are aliased Expr1 to Expr7.
       string selectHuiqianListStr = @"SELECT     flowHq.hqID, flowHq.stepRelation, flowHq.userName, flowHq.branch, flowHq.hqTitle, flowHq.hqContent, flowHq.hqTime, FlowStep.ID, FlowStep.FlowID, 
                      FlowStep.FlowTitle, FlowStep.username AS Expr1, FlowStep.name, FlowStep.branch AS Expr2, FlowStep.time, FlowStep.result, FlowStep.content, FlowStep.status, 
                      FlowStep.hqStepRelation, FlowStep.hqType, FlowDoc.FlowID AS Expr3, FlowDoc.TypeID, FlowDoc.username AS Expr4, FlowDoc.name AS Expr5, 
                      FlowDoc.branch AS Expr6, FlowDoc.Title, FlowDoc.IsUrgent, FlowDoc.PubDate, FlowDoc.timeMark, FlowDoc.startime, FlowDoc.endtime, FlowDoc.Content AS Expr7, 
                      FlowDoc.Attachment, FlowDoc.isend, FlowDoc.backReason
                        FROM         flowHq INNER JOIN
                      FlowStep ON flowHq.stepRelation = FlowStep.hqStepRelation INNER JOIN
                      FlowDoc ON FlowDoc.FlowID = FlowStep.FlowID
                       WHERE     (flowHq.hqTime IS NULL) and flowHq.userName=@username";

       SqlDataAdapter ad = new SqlDataAdapter(selectHuiqianListStr, conn);
       ad.SelectCommand.Parameters.AddWithValue("@username", username ?? "");
       DataSet ds = new DataSet();
       try
       {
           ad.Fill(ds);
       }
       catch
       { }
       conn.Close();
       return ds;
   }

   /*
    * 选择某个的会签信息
    */
    public DataSet selectHuiqianCotent(string stepRelation)
    {
        // All countersign entries of one step relation, with each signer's branch and name.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        string selectHuiqianLStr = "SELECT employee.branch,employee.name,flowhq.* from flowHq,employee where employee.username=flowhq.userName and flowhq.stepRelation =@stepRelation";
        SqlDataAdapter ad = new SqlDataAdapter(selectHuiqianLStr, conn);
        ad.SelectCommand.Parameters.AddWithValue("@stepRelation", stepRelation ?? "");
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;
    }

    /*
     * 根据流程ID查询流程的内容。
     */
    public SqlDataReader selectFlowDocDetailWithID(string flowid)
    {
        // Reader over one flow document. The caller must close it to release the connection.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        string selectStr = @"select * from flowdoc where flowid=@flowid";
        SqlCommand cmd = new SqlCommand(selectStr, conn);
        cmd.Parameters.AddWithValue("@flowid", flowid ?? "");
        conn.Open();
        SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);

        return reader;
    }
    /*
     * 根据流程ID查询流程步骤。
     */
    public DataSet selectFlowStepDetailWithID(string flowid)
    {
        // All steps of one flow, in server order, since no order by is given.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        string selectStr = @"select * from flowstep where flowid=@flowid";
        SqlDataAdapter ad = new SqlDataAdapter(selectStr, conn);
        ad.SelectCommand.Parameters.AddWithValue("@flowid", flowid ?? "");
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;
    }
    /*
     * 根据流程ID查询流程会签内容
     */
    public DataSet selectFlowHqDetailWithID(string stepRelation)
    {
        // Countersign entries for a step relation with the signer's branch and name. This query
        // returns the same columns and rows as selectHuiqianCotent.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        string selectStr = @"select employee.branch,employee.name, flowHq.* from flowHq,employee where employee.username=flowHq.userName and stepRelation=@stepRelation";
        SqlDataAdapter ad = new SqlDataAdapter(selectStr, conn);
        ad.SelectCommand.Parameters.AddWithValue("@stepRelation", stepRelation ?? "");
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;
    }

    /*
     * 显示我已会签的公文。
     */
    public DataSet selectFlowHqedList(string userName)
    {
        // Flow documents on which the user has countersigned.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        // The chain runs from the user's flowHq rows with hqTitle set, to their stepRelation, to
        // the steps carrying that hqStepRelation, to those steps' FlowID.
        string selectStr = @"select * from flowdoc where flowid in (select FlowID from flowstep where hqStepRelation in (select stepRelation from flowHq where hqTitle is not null and userName=@userName))";
        SqlDataAdapter ad = new SqlDataAdapter(selectStr, conn);
        ad.SelectCommand.Parameters.AddWithValue("@userName", userName ?? "");
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;
    }

    /*
     * 根据流程ID查询流程是否结束。
     */
    public bool selectFlowIsend(string flowid)
    {
        // True only when the flow's isend text, once trimmed, is "1".
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string selectStr = "select isend from flowdoc where flowid=@flowid";
        string isend = "";
        try
        {
            SqlCommand cmd = new SqlCommand(selectStr, conn);
            cmd.Parameters.AddWithValue("@flowid", flowid ?? "");
            // A missing flow makes ExecuteScalar return null, so ToString throws and the exception
            // propagates to the caller.
            isend = cmd.ExecuteScalar().ToString().Trim();

        }
        catch (Exception ex)
        {
            throw ex;
        }
        conn.Close();
        if (isend == "1")
            return true;
        else
            return false;
    }
    /*
     * 查询全部我拟写而已经办理的流程
     * 
     */
    public DataSet selectAllMyAuthoredFlow(string username)
    {

        // Flow documents where the user has at least one step whose status is not 0, newest flowid
        // first.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        string selectStr = @"select * from flowdoc where flowid in( select distinct flowid from flowstep where [username]=@username and [status] <> 0) order by flowid desc";
        SqlDataAdapter ad = new SqlDataAdapter(selectStr, conn);
        ad.SelectCommand.Parameters.AddWithValue("@username", username ?? "");
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;
    }
    /*
     * 查询全部已经办理的流程
     * 
     */
    public DataSet selectAllWorkFlow()
    {

        // Every flow document, newest flowid first.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        string selectStr = @"select * from flowdoc order by flowid desc";
        SqlDataAdapter ad = new SqlDataAdapter(selectStr, conn);
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;
    }
    /*
     * 根据流程ID查询退回原因。
     */
    public string selectBackReason(string flowid)
    {
        // Back reason text for a flow. An unknown flow or any failure gives an empty string.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string selectStr = "select backreason from flowdoc where flowid =@flowid";
        SqlCommand cmd = new SqlCommand(selectStr, conn);
        cmd.Parameters.AddWithValue("@flowid", flowid ?? "");
        string backReason = "";
        try
        {
            backReason = cmd.ExecuteScalar().ToString();
        }
        catch
        {
     
        }
        conn.Close();

        return backReason;
    }

     /*
      * 查询签到时间表
      */
    public DataSet selectAllCheckTime()
    {
        // Lists all check-time schedules.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        string selectStr = @"select * from checktime";
        SqlDataAdapter ad = new SqlDataAdapter(selectStr, conn);
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;
    }

    /*
     * 根据签到时间表ID查询人员
     */
    public DataSet selectUsernameWithChktimeid(string chktimeid)
    {
        // Usernames bound to one check-time schedule through checkTimeRelation.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        string selectStr = @"select username from checkTimeRelation where chktimeid=@chktimeid";
        SqlDataAdapter ad = new SqlDataAdapter(selectStr, conn);
        ad.SelectCommand.Parameters.AddWithValue("@chktimeid", chktimeid ?? "");
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;
    }
    /*
  * 查询没有绑定签到时间的用户
  * */
    public DataSet selectUserWhoNotSetAttendence()
    {
        // Employees with no row in checktimerelation, that is, with no check-time schedule
        // assigned.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);

        string selectStr = @"select * from employee where username not in (select username from checktimerelation)";
        SqlDataAdapter ad = new SqlDataAdapter(selectStr, conn);
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;
    }



    /*
     * 查询所有在线人员
     */
    public DataSet selectAllOnlinePeo()
    {

        // Online entries joined with each user's branch and name. Users missing from employee drop
        // out of the inner join.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        string selectStr = "select online.*,employee.branch,employee.name from online,employee where online.username=employee.username";
        SqlDataAdapter ad = new SqlDataAdapter(selectStr, conn);
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;
    }


    /*
     * 查询在线统计
     */
    public int selectOnlineCount()
    {

        // Row count of online, or 0 if the query fails.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string selectStr = "select count(*) from online";
        SqlCommand cmd = new SqlCommand(selectStr, conn);
        int reCount = 0;
        try
        {
            reCount = Convert.ToInt32(cmd.ExecuteScalar());
        }
        catch
        {
        }
        conn.Close();
        return reCount;
    }

    /*
     * 查询常见文书模板培训
     */
    public DataSet selectAllFlowType()
    {
        // Lists all FlowType rows.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        string selectStr = "select * from FlowType";
        SqlDataAdapter ad = new SqlDataAdapter(selectStr, conn);
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;
    }

    /*
        * 查询常见文书模板培训详细信息
        */
    public DataSet selectFlowTypeContent(string TypeID)
    {
        // Loads one FlowType by TypeID.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        string selectStr = "select * from FlowType where TypeID=@TypeID";
        SqlDataAdapter ad = new SqlDataAdapter(selectStr, conn);
        ad.SelectCommand.Parameters.AddWithValue("@TypeID", TypeID ?? "");
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;
    }

    /*
     * 查询自己的工作计划与总结
    */
    public DataSet selectReport(string username, string reportType)
    {
        // A user's reports of one reportType.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        string selectStr = "select * from report where username=@username and reportType=@reportType";
        SqlDataAdapter ad = new SqlDataAdapter(selectStr, conn);
        ad.SelectCommand.Parameters.AddWithValue("@username", username ?? "");
        ad.SelectCommand.Parameters.AddWithValue("@reportType", reportType ?? "");
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;
    }
    /*
     * 查询部门的工作计划与总结
    */
    public DataSet selectReportByBranch(string emp, string reportType)
    {
        // Reports of one type for the usernames in emp, which is inserted verbatim inside IN ( ).
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        string selectStr = "select * from report where username in (" + emp + ") and reportType=@reportType";
        SqlDataAdapter ad = new SqlDataAdapter(selectStr, conn);
        ad.SelectCommand.Parameters.AddWithValue("@reportType", reportType ?? "");
        DataSet ds = new DataSet();
        try
        {
            ad.Fill(ds);
        }
        catch
        { }
        conn.Close();
        return ds;
    }
    /*
    * 查询工作计划与总结
    * */
    public SqlDataReader selectReportDetailByID(string reportID)
    {
        // Reader over one report. Closing the reader releases the connection.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        string selectReportDetailStr = @"select * from report where id=@reportID";
        SqlCommand cmd = new SqlCommand(selectReportDetailStr, conn);
        cmd.Parameters.AddWithValue("@reportID", reportID ?? "");
        conn.Open();
        SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
        return reader;
    }
    /*
     * 选择详细人员信息
    */
    public DataSet selectUserInfo()
    {
        // Every employee row, including admin and inactive ones.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        string selectStr = "select * from employee";
        SqlDataAdapter adapter = new SqlDataAdapter(selectStr, conn);
        DataSet ds = new DataSet();
        try
        {
            adapter.Fill(ds);
        }
        catch { }
        conn.Close();
        return ds;
    }
    /*
    * 根据角色统计人数
    */
    public int selectRoleCount(int roleID)
    {
        // Counts the active employees holding a role by pattern-matching roleBound.
        int count = 0;
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        try
        {
            conn.Open();

            // A ';' is prepended so every id is framed by semicolons: "2;15;" becomes ";2;15;",
            // which matches '%;15;%' for role 15 but not '%;5;%' for role 5. The match needs every
            // id, including the last, to be followed by ';'.
            string selectStr = "select count(*) from employee where status=1 and ';' + roleBound like '%;" + roleID + ";%'";
            SqlCommand cmd = new SqlCommand(selectStr, conn);
            count = Convert.ToInt32(cmd.ExecuteScalar());
        }
        catch { }
        finally
        {
            // finally closes the connection whether or not the count succeeded. A failure returns
            // 0.
            conn.Close();
        }
        return count;
    }

    /*
    * 查询未读人员
    */
    public DataSet selectNtsRead(int noticeID)
    {
        // Lists the noticeRead entries for one notice with the reader's branch and name, the
        // notice title, readCount and lastReadTime, sorted by branch.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        // The inner joins drop readers whose BranchCodeid has no Branch row.
        string selectstr = @"select b.Branch,e.[Name],nn.title,n.readCount,n.lastReadTime 
                       from Employee e join noticeRead n on e.username = n.username 
                       join notice nn on n.noticeID = nn.[id] join Branch b 
                       on e.BranchCodeid = b.codeid where noticeID=" + noticeID + " order by b.Branch";
        SqlDataAdapter adapter = new SqlDataAdapter(selectstr, conn);
        DataSet ntsreadds = new DataSet();
        try
        {
            adapter.Fill(ntsreadds);
        }
        catch { }
        conn.Close();
        return ntsreadds;
    }

    /*查询所有办公用品 通过种类排序
    */
    public DataSet selectOfiSupplies(int cateid)
    {
        // Active (ofiStatus 1) supply items in one category.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        string selectstr = @"select * from ofiDetail where ofiStatus=1 and caterid=" + cateid;
        SqlDataAdapter adapter = new SqlDataAdapter(selectstr, conn);
        DataSet ofisupplies = new DataSet();
        try
        {
            adapter.Fill(ofisupplies);
        }
        catch { }
        conn.Close();
        return ofisupplies;
    }
    /*
    * 查询所有办公用品种类
    */
    public DataSet selectOfiCateSupplies(int cateid)
    {
        // Active supply categories in one group.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        string selectstr = @"select * from oficate where status=1 and groupid=" + cateid;
        SqlDataAdapter adapter = new SqlDataAdapter(selectstr, conn);
        DataSet ofisupplies = new DataSet();
        try
        {
            adapter.Fill(ofisupplies);
        }
        catch { }
        conn.Close();
        return ofisupplies;
    }
    /*
* 查询选择的通知新闻
*/
    public SqlDataReader SelectNews(int newsID)
    {
        // Reader over one News row. The caller owns the reader and must close it.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string sql = "select * from News where NewsID=" + newsID + " ";
        SqlCommand cmd = new SqlCommand(sql, conn);
        SqlDataReader sdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
        return sdr;
    }


    /*
     * 查询办公用品领取(分配)
     */
    public DataSet selectOfiUseAgr(string userName)
    {
        // Supply pick-up requests from every employee the user may see.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        // selectAllEmpString supplies the parenthesised username list, so the role lookup runs on
        // its own connections before this query.
        string empstr = selectAllEmpString(userName);
        string selectstr = @"SELECT ofiUse.*, ofiCate.cateName,employee.name FROM ofiUse INNER JOIN ofiCate ON ofiUse.cateid = ofiCate.cateid INNER JOIN employee ON ofiUse.applyUserName=employee.username
                       WHERE (ofiUse.applyUserName in " + empstr + ")";
        SqlDataAdapter adapter = new SqlDataAdapter(selectstr, conn);
        DataSet ofiagrds = new DataSet();
        try
        {
            adapter.Fill(ofiagrds);
        }
        catch { }
        conn.Close();
        return ofiagrds;
    }
    /*
    * 查询办公用品预定(分配)
    */
    public DataSet selectOfiBroAgr(string userName)
    {
        // Reservation counterpart of selectOfiUseAgr. It joins reservations with all employee and
        // item columns for the visible users.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        string empstr = selectAllEmpString(userName);
        string selectstr = @"SELECT ofiBro.*, employee.*,ofiDetail.* FROM ofiBro INNER JOIN ofiDetail ON ofiBro.ofiBroID = ofiDetail.ofiid INNER JOIN employee ON ofiBro.appUserName=employee.username
                       WHERE (ofiBro.appUserName in " + empstr + ")";
        SqlDataAdapter adapter = new SqlDataAdapter(selectstr, conn);
        DataSet ofiagrds = new DataSet();
        try
        {
            adapter.Fill(ofiagrds);
        }
        catch { }
        conn.Close();
        return ofiagrds;
    }
    /*查询办公用品领取领用
    */
    public DataSet selectOfiUseTake(int agrState)
    {
        // Pick-up requests in one agrState, with category and applicant name, newest useid first.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        string selectstr = @"SELECT ofiUse.*, ofiCate.cateName,employee.name FROM ofiUse INNER JOIN ofiCate ON ofiUse.cateid = ofiCate.cateid INNER JOIN employee ON ofiUse.applyUserName=employee.username
                       WHERE (ofiUse.agrState= " + agrState + ") order by useid desc";
        SqlDataAdapter adapter = new SqlDataAdapter(selectstr, conn);
        DataSet ofiagrds = new DataSet();
        try
        {
            adapter.Fill(ofiagrds);
        }
        catch { }
        conn.Close();
        return ofiagrds;
    }
    /*查询办公用品预定领用
    */
    public DataSet selectOfiBroTake(string agrState)
    {
        // Reservations in one agrState, with item columns and the applicant's branch and name.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        string selectstr = @"select ofibro.*,ofiDetail.*, employee.branch,employee.name from ofibro,employee ,ofiDetail where ofibro.ofibroid=ofiDetail.ofiid and ofibro.appUserName=employee.userName and ofibro.agrState =@agrState";
        SqlDataAdapter adapter = new SqlDataAdapter(selectstr, conn);
        adapter.SelectCommand.Parameters.AddWithValue("@agrState", agrState ?? "");
        DataSet ofiagrds = new DataSet();
        try
        {
            adapter.Fill(ofiagrds);
        }
        catch { }
        conn.Close();
        return ofiagrds;
    }
    /*
    * 查询办公用品领取申请状态
    */
    public DataSet selectOfiUseApplyState(string UserName)
    {
        // One applicant's pick-up requests, with category and name.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        string selectstr = @"SELECT ofiUse.*, ofiCate.cateName,employee.name FROM ofiUse INNER JOIN ofiCate ON ofiUse.cateid = ofiCate.cateid INNER JOIN employee ON ofiUse.applyUserName=employee.username
                       WHERE (ofiUse.applyUserName= @UserName)";
        SqlDataAdapter adapter = new SqlDataAdapter(selectstr, conn);
        adapter.SelectCommand.Parameters.AddWithValue("@UserName", UserName ?? "");
        DataSet ofiUseApplyState = new DataSet();
        try
        {
            adapter.Fill(ofiUseApplyState);
        }
        catch { }
        conn.Close();
        return ofiUseApplyState;
    }
    /*
    * 根据办公表ofiUse字段查询办公用品状态
    */
    public int selectOfiUseState(int useid)
    {
        // agrState of one ofiUse row. A missing row converts from null to 0, and a failure also
        // leaves 0.
        int agrState = 0;
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        try
        {
            conn.Open();
            string selectstr = @"select agrState from ofiuse where useid=" + useid;
            SqlCommand cmd = new SqlCommand(selectstr, conn);
            agrState = Convert.ToInt32(cmd.ExecuteScalar());
        }
        catch { }
        finally
        {
            conn.Close();
        }
        return agrState;

    }
    /*
    * 根据办公表ofiBro字段查询办公用品状态
    */
    public string selectOfiBroState(int ofiBroid)
    {
        // agrState of one reservation, as text. A missing row makes ToString throw, and the catch
        // turns that into an empty string.
        string agrState = "";
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        try
        {
            conn.Open();
            string selectstr = @"select agrState from ofiBro where broid=" + ofiBroid;
            SqlCommand cmd = new SqlCommand(selectstr, conn);
            agrState = cmd.ExecuteScalar().ToString();
        }
        catch { }
        finally
        {
            conn.Close();
        }
        return agrState;

    }
    /*
    * 根据办公用品类型查询办公用品详细ofiType=0表示领取，1表示预定
    */
    public DataSet selectOfiDetails(string ofiStatus, string ofiType)
    {
        // Supply items of one status and category, newest ofiid first.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string selectstr = @"select * from ofiDetail where ofiStatus=@ofiStatus and caterid=@ofiType order by ofiid desc";
        SqlDataAdapter adapter = new SqlDataAdapter(selectstr, conn);
        adapter.SelectCommand.Parameters.AddWithValue("@ofiStatus", ofiStatus ?? "");
        adapter.SelectCommand.Parameters.AddWithValue("@ofiType", ofiType ?? "");
        DataSet ofiuseds = new DataSet();
        try
        {
            adapter.Fill(ofiuseds);
        }
        catch { }
        // The connection was opened before Fill, so Fill leaves it open and this Close is what
        // releases it.
        conn.Close();
        return ofiuseds;
    }
    /*
    * 根据办公用品领取信息号查询办公用品详细
    */
    public DataSet selectOfiUseDetails(int useid)
    {
        // Full pick-up record for one useid.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // Correlated subqueries add the category name, the item name and model, and the display
        // names of the applicant, approver and taker. Each subquery yields NULL when its row is
        // missing.
        string selectstr = @"select *,(select oficate.catename from oficate where oficate.cateid=ofiuse.cateid) as cateName,
                         (select ofiName from ofiDetail where ofiDetail.ofiid=ofiuse.ofiid) as ofiName,
                         (select ofiModel from ofiDetail where ofiDetail.ofiid=ofiuse.ofiid) as ofiModel,
                         (select employee.name from employee  where username=applyUserName) as applyName,
                         (select employee.name from employee where username=agrUserName) as agrName,
                         (select employee.name from employee where username=takeUserName) as takeName from ofiUse where useid=" + useid;
        SqlDataAdapter adapter = new SqlDataAdapter(selectstr, conn);
        DataSet ofiUseDetails = new DataSet();
        try
        {
            adapter.Fill(ofiUseDetails);
        }
        catch { }
        conn.Close();
        return ofiUseDetails;
    }
    /*
    * 根据办公用品类型组别查询办公用品种类groupid=0表示领取，1表示预定
    */
    public DataSet selectOfiCate(int groupid)
    {

        // Active categories of one group.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        string selectstr = @"select * from oficate where groupid=" + groupid + " and status=1";
        SqlDataAdapter adapter = new SqlDataAdapter(selectstr, conn);
        DataSet oficte = new DataSet();
        try
        {
            adapter.Fill(oficte);
        }
        catch { }
        conn.Close();
        return oficte;
    }


    /*
    * 根据办公用品预定OFIBROID查询办公用品详细
    */
    public DataSet selectOfiBroDetails(int broid)
    {
        // One reservation by broid, with item columns and the applicant's branch and name.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        conn.Open();
        // broid is written as a quoted literal and converted by the server for the comparison.
        string selectstr = @"select ofibro.*,ofiDetail.*, employee.branch,employee.name from ofibro,employee ,ofiDetail where ofibro.ofibroid=ofiDetail.ofiid and ofibro.appUserName=employee.userName and ofibro.broid ='" + broid + "'";
        SqlDataAdapter adapter = new SqlDataAdapter(selectstr, conn);
        DataSet ofiBroDetails = new DataSet();
        try
        {
            adapter.Fill(ofiBroDetails);
        }
        catch { }
        conn.Close();
        return ofiBroDetails;
    }


    /*
     * 查询办公用品设置信息
     */
    public bool selectOfiAutType(string ofiType)
    {
        // Reads the para column named by ofiType and maps it to a flag.
        int autflag = 0;
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        try
        {
            conn.Open();
            string selectStr = "select " + QuoteIdentifier(ofiType) + " from para";
            SqlCommand cmd = new SqlCommand(selectStr, conn);
            autflag = Convert.ToInt32(cmd.ExecuteScalar());
        }
        catch
        {
        }
        finally
        {
            conn.Close();
        }
        // 0 gives false, while 1 or any other number gives true, so a value of 2 returns true. A
        // failed read leaves 0 and therefore false.
        if (autflag == 0)
        {
            return false;
        }
        else if (autflag == 1)
        {
            return true;
        }
        else
        {
            return true;
        }
    }
    /*
     * 读取目录名称
     */

    public string selectDirNameByDirID(int DirID)
    {
        // Directory name for DirID. Convert.ToString yields an empty string when no row matches,
        // and errors also give an empty string.
        string reName = "";
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        try
        {
            conn.Open();
            string selectStr = "select Name from Directory where DirID=" + DirID;
            SqlCommand cmd = new SqlCommand(selectStr, conn);
            reName = Convert.ToString(cmd.ExecuteScalar());
        }
        catch { }
        finally
        {
            conn.Close();
        }
        return reName;
    }
    /*
     * 读取目录的权限类型
     */
    public string selectDirPowerType(int DirID)
    {
        // powerType of a directory, or an empty string when there is no row or an error occurs.
        string rePowerType = "";
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        try
        {
            conn.Open();
            string selectStr = "select powerType from Directory where DirID=" + DirID;
            SqlCommand cmd = new SqlCommand(selectStr, conn);
            rePowerType = Convert.ToString(cmd.ExecuteScalar());
        }
        catch { }
        finally
        {
            conn.Close();
        }
        return rePowerType;
    }
    /*
     * 读取目录内存储的角色或组织信息
     */
    public DataSet selectDirPowerContent(int DirID, string PowerType)
    {
        // Lists the grants stored for a directory.
        SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
        string selectStr = "";
        // For "org", each PowerContent is joined to Branch.codeid and shown as the branch name.
        // For "role", it is joined to power.id and shown as the role name. Any other type returns
        // every DiskPower row of every directory.
        if (PowerType == "org")
        {
            selectStr = "select DiskPower.DirID, DiskPower.PowerContent,Branch.Branch as contentList from DiskPower,Branch where DiskPower.PowerContent=Branch.codeid and DiskPower.DirID=" + DirID;
        }
        else if (PowerType == "role")
        {
            selectStr = "select DiskPower.DirID, DiskPower.PowerContent,[power].role as contentList from DiskPower,[power] where DiskPower.PowerContent=[power].id and DiskPower.DirID=" + DirID;
        }
        else
        { selectStr = "select * from DiskPower"; }


        SqlDataAdapter adapter = new SqlDataAdapter(selectStr, conn);
        DataSet ds = new DataSet();
        try
        {
            adapter.Fill(ds);
        }
        catch { }
        conn.Close();

        return ds;
    }
    
}
