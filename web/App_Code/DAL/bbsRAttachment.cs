/*
 * Reads and writes rows of bbsRAttachment, which pairs a reply id (rpyId) with a file URL, by
 * building T-SQL text and passing it to DBAccess. Each method builds its own statement, so the
 * class keeps no state and calls may come in any order. Integers are concatenated directly, while
 * fileUrl goes through SafeSql before being wrapped in quotes. Add returns the new identity and
 * GetModel maps one row back into Model.bbsRAttachment.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using DBUtility;
namespace DAL
{
	/// <summary>
	/// 数据访问类:bbsRAttachment
	/// </summary>
	public partial class bbsRAttachment
	{
		public bbsRAttachment()
		{}
		#region  BasicMethod

		/// <summary>
		/// 转义字符串中的单引号
		/// </summary>
		private static string SafeSql(string value)
		{
			// Doubling quotes keeps a value inside its quoted literal, e.g. O'Neil becomes
			// O''Neil; null passes through and then concatenates as an empty literal ''.
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// 获取最大编号
		/// </summary>
		/// <returns></returns>
		public int  GetMaxId()
		{
			return DBAccess.GetMaxID("id", "bbsRAttachment"); 
		}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder s=new StringBuilder();
			s.Append("select count(1) from bbsRAttachment where id="+id+"");
			return DBAccess.Exists(s.ToString());
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.bbsRAttachment model)
		{
			StringBuilder s=new StringBuilder();
			s.Append("insert into bbsRAttachment(");
			s.Append("rpyId,fileUrl");
			s.Append(")");
			s.Append(" values (");
			s.Append(model.rpyId+",");
			s.Append("'"+SafeSql(model.fileUrl)+"'");
			s.Append(")");
			// Appending select @@IDENTITY makes the batch's scalar result the id just generated by
			// this insert; no result maps to 0.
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
		public int Update(Model.bbsRAttachment model)
		{
			StringBuilder s=new StringBuilder();
			s.Append("update bbsRAttachment set ");
			s.Append("rpyId="+model.rpyId+",");
			s.Append("fileUrl='"+SafeSql(model.fileUrl)+"'");
			s.Append(" where id="+model.id+"");
            return DBAccess.ExecuteSql(s.ToString());
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int id)
		{
			StringBuilder s=new StringBuilder();
			s.Append("delete bbsRAttachment ");
			s.Append(" where id="+id+"");
            return DBAccess.ExecuteSql(s.ToString());
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.bbsRAttachment GetModel(int id)
		{
			StringBuilder s=new StringBuilder();
			s.Append("select ");
			s.Append(" id,rpyId,fileUrl ");
			s.Append(" from bbsRAttachment ");
			s.Append(" where id="+id+"");
			Model.bbsRAttachment model=new Model.bbsRAttachment();
            DataSet ds = DBAccess.Query(s.ToString());
			// No matching row gives null rather than an empty model; a NULL column reads as an
			// empty string and leaves that field at 0.
			if(ds.Tables[0].Rows.Count>0)
			{
				if(ds.Tables[0].Rows[0]["id"].ToString()!="")
				{
					model.id=int.Parse(ds.Tables[0].Rows[0]["id"].ToString());
				}
				if(ds.Tables[0].Rows[0]["rpyId"].ToString()!="")
				{
					model.rpyId=int.Parse(ds.Tables[0].Rows[0]["rpyId"].ToString());
				}
				model.fileUrl=ds.Tables[0].Rows[0]["fileUrl"].ToString();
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
			strSql.Append("select id,rpyId,fileUrl ");
			strSql.Append(" FROM bbsRAttachment ");
			// strWhere is inserted as raw SQL after where; an empty or blank string lists every
			// row, and a null one throws on Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DBAccess.Query(strSql.ToString());
		}

		#endregion  BasicMethod
	}
}
