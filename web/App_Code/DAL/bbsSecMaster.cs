/*
 * Reads and writes bbsSecMaster rows, each linking a userId to a secId, by building SQL strings
 * and running them through DBUtility.DBAccess. All column values are integers, so they are
 * appended without quotes. GetModel maps a single row into Model.bbsSecMaster, or returns null
 * when the id is absent. GetList filters with a raw WHERE fragment, and GetDetailedList adds the
 * user's name by joining Employee. No state is kept between calls.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using DBUtility;//Please add references
namespace DAL
{
	/// <summary>
	/// 数据访问类:bbsSecMaster
	/// </summary>
	public class bbsSecMaster
	{
		public bbsSecMaster()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		return DBUtility.DBAccess.GetMaxID("id", "bbsSecMaster"); 
		}

		/// <summary>
		/// 判断是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from bbsSecMaster");
			strSql.Append(" where id="+id+" ");
			return DBUtility.DBAccess.Exists(strSql.ToString());
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(Model.bbsSecMaster model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into bbsSecMaster(");
			strSql.Append("userId,secId");
			strSql.Append(")");
			strSql.Append(" values (");
			// userId 7 and secId 3 produce "values (7,3)", because integers need no quoting.
			strSql.Append(""+model.userId+",");
			strSql.Append(""+model.secId+"");
			strSql.Append(")");
			// @@IDENTITY is read in the same batch to return the new row's id. A null result
			// becomes 0.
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
		public int Update(Model.bbsSecMaster model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update bbsSecMaster set ");
			strSql.Append("userId="+model.userId+",");
			strSql.Append("secId="+model.secId+"");
			// Both foreign keys are rewritten on the row with id model.id. ExecuteSql decides what
			// count is returned.
			strSql.Append(" where id="+model.id+" ");
			return DBUtility.DBAccess.ExecuteSql(strSql.ToString());
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete bbsSecMaster ");
			strSql.Append(" where id="+id+" ");
			return DBUtility.DBAccess.ExecuteSql(strSql.ToString());
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.bbsSecMaster GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" id,userId,secId ");
			strSql.Append(" from bbsSecMaster ");
			strSql.Append(" where id="+id+" ");
			Model.bbsSecMaster model=new Model.bbsSecMaster();
		DataSet ds=DBUtility.DBAccess.Query(strSql.ToString());
			// When no row is found the method returns null rather than an empty model.
			if(ds.Tables[0].Rows.Count>0)
			{
													if(ds.Tables[0].Rows[0]["id"].ToString()!="")
				{
					model.id=int.Parse(ds.Tables[0].Rows[0]["id"].ToString());
				}
																																// Each integer column is parsed only when its text
																																// is non-empty, so a DBNull value leaves that field
																																// at its default.
																																if(ds.Tables[0].Rows[0]["userId"].ToString()!="")
				{
					model.userId=int.Parse(ds.Tables[0].Rows[0]["userId"].ToString());
				}
																																if(ds.Tables[0].Rows[0]["secId"].ToString()!="")
				{
					model.secId=int.Parse(ds.Tables[0].Rows[0]["secId"].ToString());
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
			strSql.Append("select id,userId,secId ");
			strSql.Append(" FROM bbsSecMaster ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DBUtility.DBAccess.Query(strSql.ToString());
		}

		/// <summary>
		/// 获得详细数据列表
		/// </summary>
		public DataSet GetDetailedList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			// secId and userName are left unqualified and resolve to whichever joined table holds
			// them. id and userId are taken from sm, and Name is taken from e.
			strSql.Append("select sm.id,sm.userId,secId,userName,e.Name");
			strSql.Append(" from bbsSecMaster as sm ");
			// Because the join is inner, a bbsSecMaster row whose userId has no matching
			// Employeeid is left out of the result.
			strSql.Append(" inner join Employee as e ");
			strSql.Append(" on e.Employeeid=sm.userId ");
			if(strWhere.Trim()!="")
			{
				// The fragment is applied to the joined rows, so a column present in both tables
				// needs its alias, for example "sm.secId=3".
				strSql.Append(" where "+strWhere);
			}
			return DBUtility.DBAccess.Query(strSql.ToString());
		}
		#endregion  BasicMethod
	}
}
