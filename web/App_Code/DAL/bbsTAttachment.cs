/*
 * Reads and writes bbsTAttachment rows, each pairing a tpcId with a fileUrl string, by building
 * SQL text for DBUtility.DBAccess. The integer tpcId is appended as a number, and fileUrl is
 * quoted with its single quotes doubled. GetModel returns null when no row matches. GetList
 * filters with a caller-supplied WHERE fragment, and the methods share no state.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using DBUtility;//Please add references
namespace DAL
{
	/// <summary>
	/// 数据访问类:bbsTAttachment
	/// </summary>
	public class bbsTAttachment
	{
		public bbsTAttachment()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		return DBUtility.DBAccess.GetMaxID("id", "bbsTAttachment"); 
		}

		/// <summary>
		/// 判断是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from bbsTAttachment");
			strSql.Append(" where id="+id+" ");
			return DBUtility.DBAccess.Exists(strSql.ToString());
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(Model.bbsTAttachment model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into bbsTAttachment(");
			strSql.Append("tpcId,fileUrl");
			strSql.Append(")");
			strSql.Append(" values (");
			// tpcId 12 and fileUrl "a'b.doc" produce "values (12,'a''b.doc')".
			strSql.Append(""+model.tpcId+",");
			strSql.Append("'"+(model.fileUrl ?? "").Replace("'", "''")+"'");
			strSql.Append(")");
			// The identity created by the insert is read back in the same batch. A null result
			// makes Add return 0.
			strSql.Append(";select @@IDENTITY");
			object obj = DBUtility.DBAccess.GetSingle(strSql.ToString());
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
		public int Update(Model.bbsTAttachment model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update bbsTAttachment set ");
			strSql.Append("tpcId="+model.tpcId+",");
			// A null fileUrl is written as an empty string, and the row is chosen by model.id.
			strSql.Append("fileUrl='"+(model.fileUrl ?? "").Replace("'", "''")+"'");
			strSql.Append(" where id="+model.id+" ");
			return DBUtility.DBAccess.ExecuteSql(strSql.ToString());
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete bbsTAttachment ");
			strSql.Append(" where id="+id+" ");
			return DBUtility.DBAccess.ExecuteSql(strSql.ToString());
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.bbsTAttachment GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" id,tpcId,fileUrl ");
			strSql.Append(" from bbsTAttachment ");
			strSql.Append(" where id="+id+" ");
			Model.bbsTAttachment model=new Model.bbsTAttachment();
		DataSet ds=DBUtility.DBAccess.Query(strSql.ToString());
			if(ds.Tables[0].Rows.Count>0)
			{
													// The id and tpcId columns are parsed only when
													// their text is not empty, which keeps int.Parse
													// away from DBNull values.
													if(ds.Tables[0].Rows[0]["id"].ToString()!="")
				{
					model.id=int.Parse(ds.Tables[0].Rows[0]["id"].ToString());
				}
																																if(ds.Tables[0].Rows[0]["tpcId"].ToString()!="")
				{
					model.tpcId=int.Parse(ds.Tables[0].Rows[0]["tpcId"].ToString());
				}
																// fileUrl is copied as text, so a DBNull value
																// becomes "".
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
			strSql.Append("select id,tpcId,fileUrl ");
			strSql.Append(" FROM bbsTAttachment ");
			// A null strWhere throws at Trim, and a blank one returns all rows.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DBUtility.DBAccess.Query(strSql.ToString());
		}

		#endregion  BasicMethod
	}
}
