/*
 * Wraps one SqlConnection per instance. The connection string comes from the appSettings key
 * "Connection", and any method that runs a command opens the connection when it is closed and
 * leaves it open until Close is called. BeginTransaction stores a SqlTransaction and sets InTran,
 * and while that flag is set every command is enlisted in the transaction until Commit or RollBack
 * clears it. Failures are caught rather than thrown: the message goes into ErrMsg and is appended
 * with the SQL text to the log file, and the method returns false or null. GetReader hands back a
 * reader that needs the shared connection to stay open.
 */
using System;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;

namespace DataFactory
{
	/// <summary>
	/// Summary description for SQLDataFactory.
	/// </summary>
	public class SQLDataFactory
	{
		
		/// <summary>
		/// The same connection serves every call on this instance, which is what lets a transaction
		/// span several calls.
		/// </summary>
		private SqlConnection conn;
		/// <summary>
		/// This is reset to null at the start of each command method, so ErrMsg reflects only the
		/// most recent call.
		/// </summary>
		private string _errStr;
		/// <summary>
		/// This is the default append target for WriteLog, and it can be changed through LogFile.
		/// </summary>
		private string _logFile="c:\\freeoalog.log";
		private SqlTransaction tr;
		/// <summary>
		/// This flag is true between BeginTransaction and Commit or RollBack. tr is left in place
		/// afterwards, and the flag alone decides whether commands are enlisted.
		/// </summary>
		private bool InTran;
		#region 属性

		public string LogFile
		{
			get{return _logFile;}
			set{_logFile = value;}
		}

		public string ErrMsg
		{
			get{return _errStr;}
		}

		#endregion

		#region 构造，析构

		public SQLDataFactory()
		{
			this.conn=new SqlConnection();
			// If the "Connection" key is missing, calling ToString on null throws inside the
			// constructor.
			this.ConnectionString=System.Configuration.ConfigurationManager.AppSettings["Connection"].ToString();
		}
		#endregion

		#region 方法

		/// <summary>
		/// 连接字符串
		/// </summary>
		public string ConnectionString
		{
			get
			{
				return this.conn.ConnectionString;
			}
			set
			{
				// SqlConnection refuses a new ConnectionString while it is open, so an open
				// connection is closed first.
				if (this.conn.State==System.Data.ConnectionState.Open)
				{
					this.conn.Close();
				}
				this.conn.ConnectionString=value;
			}
		}
		
		/// <summary>
		/// 启动一个事务
		/// </summary>
	    public void BeginTransaction()
		{
			// Only the Closed state triggers Open, so a connection that is already open is reused.
			if (this.conn.State==System.Data.ConnectionState.Closed)
			{
				this.conn.Open();
			}
			this.tr=this.conn.BeginTransaction();
			this.InTran=true;
		}
		/// <summary>
		/// 提交事务
		/// </summary>
		public void Commit()
		{
			// Calling Commit with no active transaction does nothing. RollBack below follows the
			// same rule.
			if (!this.InTran)
			{
				return;
			}
			this.tr.Commit();
			this.InTran=false;
		}
		
		/// <summary>
		/// 回滚
		/// </summary>
		public void RollBack()
		{
			if (!this.InTran)
			{
				return;
			}
			this.tr.Rollback();
			this.InTran=false;
		}

	
		/// <summary>
		/// 执行一个SQL语句
		/// </summary>
		/// <param name="sqlstr">sql语句</param>
		/// <param name="sqlParams">参数集合</param>
		/// <param name="isProc">是否是存储过程</param>
		/// <returns>true:成功 false:失败</returns>
		public bool ExecCommand(string sqlstr,SqlParameter[] sqlParams,bool isProc)
		{
			_errStr=null;
			try
			{
				
				if (this.conn.State==System.Data.ConnectionState.Closed)
				{
					this.conn.Open();
				}
				SqlCommand cmd=new SqlCommand(sqlstr,this.conn);
				if (this.InTran)
				{
					cmd.Transaction=tr;
				}
			   
				if (sqlParams!=null)
				{
					//使可空参数为Null==>>DBNull.Value
					foreach (SqlParameter param in sqlParams)
					{
						// ADO.NET treats a parameter whose Value is null as not supplied, so each
						// null is replaced with DBNull.Value and sent as SQL NULL.
						param.IsNullable=true;
						if (param.Value==null)
						{
							param.Value=System.DBNull.Value;
						}
					}
				
				}
				if (sqlParams!=null)
				{
					cmd.Parameters.AddRange(sqlParams);
				}
				// With isProc set, sqlstr is taken as a stored procedure name and its parameters
				// are bound by name.
				if (isProc)
				{
					cmd.CommandType=CommandType.StoredProcedure;
				}

				// The affected row count is discarded, so true means only that no exception was
				// raised.
				cmd.ExecuteNonQuery();
                return true; 
			}
			catch (Exception exp)
			{
				// On any exception, including a failed Open, the message is kept, the SQL is
				// logged, and false is returned.
				this._errStr=exp.Message;
                WriteLog(sqlstr, _errStr);
				return false;
			}
		}

		/// <summary>
		/// 查询数据
		/// </summary>
		/// <param name="sqlstr"></param>
		/// <param name="sqlParams"></param>
		/// <returns></returns>
		public DataTable GetData(string sqlstr,SqlParameter[] sqlParams)
		{
			_errStr=null;
			// dt stays null when something fails, so null signals an error while an empty table
			// means no rows matched.
			DataTable dt=null;
			
			try
			{
				if (this.conn.State==System.Data.ConnectionState.Closed)
				{
					this.conn.Open();
				}

				SqlCommand cmd=new SqlCommand(sqlstr,conn);
				if (InTran)
				{
					cmd.Transaction=tr;
				}
				if (sqlParams!=null)
				{
					//使可空参数为Null==>>DBNull.Value
					foreach (SqlParameter param in sqlParams)
					{
						param.IsNullable=true;
						if (param.Value==null)
						{
							param.Value=System.DBNull.Value;
						}
					}
				
				}
				if (sqlParams!=null)
				{
					cmd.Parameters.AddRange(sqlParams);
				}
				SqlDataAdapter adp=new SqlDataAdapter(cmd);
				dt=new DataTable();
				adp.Fill(dt);
			}
			catch (Exception exp)
			{

				this._errStr=exp.Message;
                WriteLog(sqlstr, _errStr);
				
			}
           
			return dt;
		
		}

		/// <summary>
		/// 查询第一行，第一列
		/// </summary>
		/// <param name="sqlstr"></param>
		/// <param name="sqlParams"></param>
		/// <returns></returns>
		public object GetValue(string sqlstr,SqlParameter[] sqlParams)
		{
			_errStr=null;
			
			object obj=null;
            
			try
			{
				if (this.conn.State==System.Data.ConnectionState.Closed)
				{
					this.conn.Open();
				}
				SqlCommand cmd=new SqlCommand(sqlstr,this.conn);
				if (InTran)
				{
					cmd.Transaction=tr;
				}
				if (sqlParams!=null)
				{
					// Unlike the other methods, parameters are added as given, with no
					// null-to-DBNull substitution.
					cmd.Parameters.AddRange(sqlParams);
				}
                // ExecuteScalar returns the first column of the first row, null when there are no
                // rows, and DBNull when that value is NULL. Clearing the parameters afterwards
                // frees the array to be passed again.
                obj = cmd.ExecuteScalar();
				cmd.Parameters.Clear();
			}
			catch (Exception exp)
			{

				this._errStr=exp.Message;
                WriteLog(sqlstr, _errStr);
			}
			return obj;
		}

		/// <summary>
		/// 得到一个DataReader
		/// </summary>
		/// <param name="sqlstr"></param>
		/// <param name="sqlParams"></param>
		/// <returns></returns>
		public IDataReader GetReader(string sqlstr,System.Data.Common.DbParameter[] sqlParams,bool isProc)
		{
			
			_errStr=null;
			
			IDataReader idr=null;
            
			try
			{
				if (this.conn.State==System.Data.ConnectionState.Closed)
				{
					this.conn.Open();
				}
				SqlCommand cmd=new SqlCommand(sqlstr,conn);
				if (InTran)
				{
					cmd.Transaction=tr;
				}
				// Each DbParameter is cast to SqlParameter. Any other kind raises an
				// InvalidCastException, which is caught and makes the method return null.
				if (sqlParams!=null)
				{
					
					//使可空参数为Null==>>DBNull.Value
					foreach (SqlParameter param in sqlParams)
					{
						param.IsNullable=true;
						if (param.Value==null)
						{
							param.Value=System.DBNull.Value;
						}
					}
				
				}
				if (sqlParams!=null)
				{
					cmd.Parameters.AddRange(sqlParams);
				}
				if (isProc)
				{
					cmd.CommandType=CommandType.StoredProcedure;
				}
				// The reader reads through conn, so Close or a ConnectionString change while it is
				// being read ends it.
				idr=cmd.ExecuteReader();
				
				cmd.Parameters.Clear();
			}
			catch (Exception exp)
			{

				this._errStr=exp.Message;
                WriteLog(sqlstr, _errStr);
			}
			return idr;
		}

		
			
		/// <summary>
		/// 关闭数据库联结
		/// </summary>
		public void Close()
		{
			// Only an open connection is closed. Any active transaction ends with it, but InTran
			// stays as it was.
			if (this.conn.State==System.Data.ConnectionState.Open)
			{
				this.conn.Close();
				
			}
		}
		/// <summary>
		/// 将脚本为写入日志文件,或者其它文件
		/// </summary>
		/// <param name="cmd"></param>
		/// <param name="errMsg"></param>
		public void WriteLog(string cmd,string errMsg)
		{
			try
			{
				// The file is opened in append mode. Any failure, such as a missing folder, is
				// swallowed so that logging never hides the original error.
				StreamWriter sw=new StreamWriter(this._logFile,true);
				
				// Each entry is a timestamp, a blank line, the SQL, the message, then two lines of
				// 20 dashes.
				sw.WriteLine(System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
				sw.WriteLine();
				sw.WriteLine(cmd);
				sw.WriteLine(errMsg);
				sw.WriteLine();
				sw.WriteLine(new string('-',20));
				sw.WriteLine(new string('-',20));
				sw.WriteLine();
				sw.Flush();
				sw.Close();
			}
			catch
			{
				//避免这里可能出现的错误,万一出现问题就不管,比如权限不足
			}
		}

        #endregion

    }
}
