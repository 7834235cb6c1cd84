/*
 * Records forum replies and lists them with the poster's name. Add sends one batch that inserts
 * the reply, raises the parent topic's reply count, sets its last-reply user and time, and selects
 * the new identity. GetDetailedList joins replies to Employee and passes the finished SQL to
 * DBAccess.Query.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Configuration;
using DBUtility;
namespace DAL
{
	/// <summary>
	/// 数据访问类:bbsReply
	/// </summary>
	public partial class bbsReply
	{
		public bbsReply()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据，并记入主题的回复数、最后回复人和时间
		/// </summary>
		public int Add(Model.bbsReply model)
		{
			StringBuilder s=new StringBuilder();
			s.Append("insert into bbsReply(");
			s.Append("tpcId,userId,title,content,replyTime");
			s.Append(")");
			s.Append(" values (");
			s.Append("@tpcId,@userId,@title,@content,@replyTime");
			s.Append(")");
			// The insert and the topic update go in one command, so the counters change in the
			// same round trip. @@IDENTITY is read last and still reports the reply's identity,
			// because the update inserts no row.
			s.Append(";update bbsTopic set replyCount=replyCount+1,lastReplyUId=@userId,lastReplyTime=@replyTime where id=@tpcId");
			s.Append(";select @@IDENTITY");
			using (SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]))
			{
				SqlCommand cmd = new SqlCommand(s.ToString(), conn);
				cmd.Parameters.AddWithValue("@tpcId", model.tpcId);
				cmd.Parameters.AddWithValue("@userId", model.userId);
				// A null title or content is stored as an empty string.
				cmd.Parameters.AddWithValue("@title", model.title ?? "");
				cmd.Parameters.AddWithValue("@content", model.content ?? "");
				cmd.Parameters.AddWithValue("@replyTime", model.replyTime);
				conn.Open();
				object obj = cmd.ExecuteScalar();
				if (obj == null || obj == DBNull.Value)
				{
					return 0;
				}
				else
				{
					return Convert.ToInt32(obj);
				}
			}
		}

		/// <summary>
		/// 获得详细数据列表(条件用别名r)
		/// </summary>
		public DataSet GetDetailedList(string strWhere)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("select r.id,r.tpcId,r.title,e.name,r.content,r.replyTime");
			strSql.Append(" From bbsReply as r");
			strSql.Append(" inner join Employee as e ");
			strSql.Append(" on r.userId=e.Employeeid ");
			// strWhere must name columns through the aliases r and e. An empty or blank string
			// lists every reply, ordered by r.id.
			if (strWhere.Trim() != "")
			{
				strSql.Append(" where " + strWhere);
			}
			strSql.Append(" order by r.id ");
			return DBAccess.Query(strSql.ToString());
		}
		#endregion  BasicMethod
	}
}
