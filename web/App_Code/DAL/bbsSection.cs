/*
 * Stores and queries forum sections in bbsSection through DBAccess, mapping them to and from
 * Model.bbsSection. Every method assembles its own SQL text, so the class is stateless. Numbers
 * are concatenated as they are, and the text columns name and depict pass through SafeSql first.
 * Beyond the basic insert, update, delete and load, it can check a name for duplicates, join
 * sections to their bbsCatalog row for display, and fetch a single name. Filter strings given to
 * GetList, GetDetailedList and GetName are appended verbatim after where.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using DBUtility;
namespace DAL
{
	/// <summary>
	/// 数据访问类:bbsSection
	/// </summary>
	public partial class bbsSection
	{
		public bbsSection()
		{}
		#region  BasicMethod

		/// <summary>
		/// 转义字符串中的单引号
		/// </summary>
		private static string SafeSql(string value)
		{
			// Turns each ' into '' so text stays within the surrounding quotes, e.g. Tom's becomes
			// Tom''s.
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// 获取最大编号
		/// </summary>
		/// <returns></returns>
		public int  GetMaxId()
		{
			return DBAccess.GetMaxID("id", "bbsSection"); 
		}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder s=new StringBuilder();
			s.Append("select count(1) from bbsSection where id="+id+"");
			return DBAccess.Exists(s.ToString());
		}

        /// <summary>
        /// 判断版块名称是否存在
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool Exists(string name)
        {
            StringBuilder s = new StringBuilder();
            // Matches the whole name exactly, with the same quote doubling used by Add and Update,
            // so a stored name containing ' is compared in the same form.
            s.Append("select count(1) from bbsSection where name='" + SafeSql(name) + "'");
            return DBAccess.Exists(s.ToString());
        }
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.bbsSection model)
		{
			StringBuilder s=new StringBuilder();
			s.Append("insert into bbsSection(");
			s.Append("name,clickCount,topicCount,depict,cataId");
			s.Append(")");
			s.Append(" values (");
			s.Append("'"+SafeSql(model.name)+"',");
			s.Append(model.clickCount+",");
			s.Append(model.topicCount+",");
			s.Append("'"+SafeSql(model.depict)+"',");
			s.Append(model.cataId+"");
			s.Append(")");
			// The scalar returned is the identity generated by this insert; a null result gives 0.
			s.Append(";select @@IDENTITY");
            object obj = DBAccess.GetSingle(s.ToString());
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
		public int Update(Model.bbsSection model)
		{
			StringBuilder s=new StringBuilder();
			s.Append("update bbsSection set ");
			s.Append("name='"+SafeSql(model.name)+"',");
			s.Append("clickCount="+model.clickCount+",");
			s.Append("topicCount="+model.topicCount+",");
			s.Append("depict='"+SafeSql(model.depict)+"',");
			s.Append("cataId="+model.cataId+"");
			// Every column is rewritten from the model, so a caller should load the current row
			// first (for example via GetModel), or clickCount and topicCount are replaced by
			// whatever the model holds.
			s.Append(" where id="+model.id+"");
            return DBAccess.ExecuteSql(s.ToString());
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int id)
		{
			StringBuilder s=new StringBuilder();
			s.Append("delete bbsSection ");
			s.Append(" where id="+id+"");
            return DBAccess.ExecuteSql(s.ToString());
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.bbsSection GetModel(int id)
		{
			StringBuilder s=new StringBuilder();
			s.Append("select ");
			s.Append(" id,name,clickCount,topicCount,depict,cataId ");
			s.Append(" from bbsSection ");
			s.Append(" where id="+id+"");
			Model.bbsSection model=new Model.bbsSection();
            DataSet ds = DBAccess.Query(s.ToString());
			// Returns null when no row has this id; empty column text, which is what a database
			// NULL reads as, leaves that field at its default.
			if(ds.Tables[0].Rows.Count>0)
			{
				if(ds.Tables[0].Rows[0]["id"].ToString()!="")
				{
					model.id=int.Parse(ds.Tables[0].Rows[0]["id"].ToString());
				}
				model.name=ds.Tables[0].Rows[0]["name"].ToString();
				if(ds.Tables[0].Rows[0]["clickCount"].ToString()!="")
				{
					model.clickCount=int.Parse(ds.Tables[0].Rows[0]["clickCount"].ToString());
				}
				if(ds.Tables[0].Rows[0]["topicCount"].ToString()!="")
				{
					model.topicCount=int.Parse(ds.Tables[0].Rows[0]["topicCount"].ToString());
				}
				model.depict=ds.Tables[0].Rows[0]["depict"].ToString();
				if(ds.Tables[0].Rows[0]["cataId"].ToString()!="")
				{
					model.cataId=int.Parse(ds.Tables[0].Rows[0]["cataId"].ToString());
				}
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
			strSql.Append("select id,name,clickCount,topicCount,depict,cataId ");
			strSql.Append(" FROM bbsSection ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
            return DBAccess.Query(strSql.ToString());
		}

        /// <summary>
        /// 获得详细数据列表
        /// </summary>
        public DataSet GetDetailedList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // The aliases sename and cname keep the two name columns apart in the result.
            strSql.Append("SELECT se.[id], se.[name] as sename, [clickCount], [topicCount], se.[depict], c.name as cname");
            strSql.Append(" FROM [bbsSection] as se ");
            strSql.Append(" inner join bbsCatalog as c ");
            // The inner join drops any section whose cataId has no bbsCatalog row; because both
            // tables have id and name, a filter must qualify them as se. or c.
            strSql.Append(" on se.cataId=c.id ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DBAccess.Query(strSql.ToString());
        }

        public string GetName(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT name");
            strSql.Append(" FROM [bbsSection] ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // Only the first row is read; with no match the result is an empty string, not null.
            DataTable dt = DBAccess.Query(strSql.ToString()).Tables[0];
            String name = "";
            if (dt.Rows.Count > 0)
            {
                name = dt.Rows[0]["name"].ToString();
            }
            return name;
        }
		#endregion  BasicMethod
	}
}
