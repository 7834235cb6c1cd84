/*
 * Reads and writes rows of the bbsCatalog table by building SQL text with StringBuilder and
 * handing it to DBUtility.DBAccess, which runs it. Text values are put in quotes with each single
 * quote doubled, and integer ids are appended as plain numbers. GetModel maps a single row into
 * Model.bbsCatalog, and GetList returns a DataSet filtered by a caller-written WHERE fragment.
 * GetHasSectionList lists only the catalogs that at least one bbsSection row points to. The class
 * holds no state, so the methods can be called in any order.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using DBUtility;//Please add references
namespace DAL
{
	/// <summary>
	/// 数据访问类:bbsCatalog
	/// </summary>
	public class bbsCatalog
	{
		public bbsCatalog()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		// The column name and table name are passed to DBAccess.GetMaxID, and its result is
		// returned as it is.
		return DBUtility.DBAccess.GetMaxID("id", "bbsCatalog"); 
		}

		/// <summary>
		/// 判断是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from bbsCatalog");
			// Because id is an int it is appended without quotes, so id 5 gives "select count(1)
			// from bbsCatalog where id=5 ".
			strSql.Append(" where id="+id+" ");
			return DBUtility.DBAccess.Exists(strSql.ToString());
		}
		
		public bool Exists(string name)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from bbsCatalog");
			// A null name is treated as empty, and every ' is doubled, so O'Neil becomes
			// 'O''Neil'. The match is exact, and the database collation decides whether case
			// matters.
			strSql.Append(" where name='"+ (name ?? "").Replace("'", "''") + "' ");
			return DBUtility.DBAccess.Exists(strSql.ToString());
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(Model.bbsCatalog model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into bbsCatalog(");
			strSql.Append("name,depict");
			strSql.Append(")");
			strSql.Append(" values (");
			// Null name or depict values are stored as empty strings, never as NULL, and quotes
			// are doubled as in Exists(string).
			strSql.Append("'"+(model.name ?? "").Replace("'", "''")+"',");
			strSql.Append("'"+(model.depict ?? "").Replace("'", "''")+"'");
			strSql.Append(")");
			// The batch runs the insert and then reads back @@IDENTITY in the same command, so
			// GetSingle sees the new id.
			strSql.Append(";select @@IDENTITY");
			object obj = DBUtility.DBAccess.GetSingle(strSql.ToString());
			// A null result is reported as 0, which callers can read as "no new id obtained".
			if (obj == null)
			{
				return 0;
			}
			else
			{
				return Convert.ToInt32(obj);
			}
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.bbsCatalog model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update bbsCatalog set ");
			strSql.Append("name='"+(model.name ?? "").Replace("'", "''")+"',");
			strSql.Append("depict='"+(model.depict ?? "").Replace("'", "''")+"'");
			// Both columns are always overwritten on the single row whose id equals model.id, and
			// ExecuteSql's return value is passed through unchanged.
			strSql.Append(" where id="+model.id+" ");
			return DBUtility.DBAccess.ExecuteSql(strSql.ToString());
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete bbsCatalog ");
			strSql.Append(" where id="+id+" ");
			return DBUtility.DBAccess.ExecuteSql(strSql.ToString());
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.bbsCatalog GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select id,name,depict ");
			strSql.Append(" from bbsCatalog ");
			strSql.Append(" where id="+id+" ");
			// The model is created before the query runs, but it is returned only when a row comes
			// back.
			Model.bbsCatalog model=new Model.bbsCatalog();
		DataSet ds=DBUtility.DBAccess.Query(strSql.ToString());
			// When no row matches, the method returns null, so callers must check for null before
			// using the result.
			if(ds.Tables[0].Rows.Count>0)
			{
												// The id is parsed only when its text is not empty.
												// name and depict are copied as text, so a DBNull
												// value turns into "".
												if(ds.Tables[0].Rows[0]["id"].ToString()!="")
				{
					model.id=int.Parse(ds.Tables[0].Rows[0]["id"].ToString());
				}
																model.name=ds.Tables[0].Rows[0]["name"].ToString();
																model.depict=ds.Tables[0].Rows[0]["depict"].ToString();
																return model;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select id,name,depict ");
			strSql.Append(" FROM bbsCatalog ");
			// A null strWhere would throw at Trim. An empty or blank strWhere returns every row.
			if(strWhere.Trim()!="")
			{
				// strWhere is appended verbatim, so it must be a valid SQL condition written
				// without the word "where".
				strSql.Append(" where "+strWhere);
			}
			return DBUtility.DBAccess.Query(strSql.ToString());
		}

        /// <summary>
        /// 获取含有板块的模型
        /// </summary>
        /// <returns></returns>
        public DataSet GetHasSectionList()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT c.id, c.name ");
            strSql.Append(" FROM bbsCatalog as c ");
            strSql.Append(" inner join bbsSection as se ");
            // The inner join drops catalogs that have no section, and the group by turns a catalog
            // with three sections into one row.
            strSql.Append(" on c.id=se.cataId group by c.id,c.name ");
            return DBUtility.DBAccess.Query(strSql.ToString());
        }

		#endregion  BasicMethod
	}
}
