/*
 * Handles forum topics in bbsTopic: inserting them with or without reply fields, updating all
 * columns or only title and content, deleting, loading one into Model.bbsTopic, and listing them
 * with poster names joined from Employee. All SQL is built as text and run through DBAccess;
 * numbers are concatenated directly and text goes through SafeSql inside single quotes. Listing
 * methods take a raw where fragment, and GetDetailedList sorts by flag before reply time. getFlag
 * turns a flag into the icon path pages show, and AddClickCount raises a topic's view count by
 * one.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using DBUtility;
namespace DAL
{
	/// <summary>
	/// 数据访问类:bbsTopic
	/// </summary>
	public partial class bbsTopic
	{
		public bbsTopic()
		{}
		#region  BasicMethod

		/// <summary>
		/// 转义字符串中的单引号
		/// </summary>
		private static string SafeSql(string value)
		{
			// Doubles each ' so text stays inside its quoted literal, e.g. it's becomes it''s;
			// null stays null and concatenates as an empty literal.
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// 获取最大编号
		/// </summary>
		/// <returns></returns>
		public int  GetMaxId()
		{
			return DBAccess.GetMaxID("id", "bbsTopic"); 
		}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder s=new StringBuilder();
			s.Append("select count(1) from bbsTopic where id="+id+"");
			return DBAccess.Exists(s.ToString());
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int AddNoReply(Model.bbsTopic model)
		{
			StringBuilder s=new StringBuilder();
			s.Append("insert into bbsTopic(");
			// Leaves clickCount, replyCount, lastReplyUId and lastReplyTime out of the insert, so
			// the table itself supplies them, unlike Add, which writes all twelve columns.
			s.Append("userId,secId,title,content,property,sendTime,ip,flag");
			s.Append(")");
			s.Append(" values (");
			s.Append(model.userId+",");
			s.Append(model.secId+",");
			s.Append("'"+SafeSql(model.title)+"',");
			s.Append("'"+SafeSql(model.content)+"',");
			s.Append(model.property+",");
			s.Append("'"+SafeSql(model.sendTime)+"',");
			s.Append("'"+SafeSql(model.ip)+"',");
			s.Append(model.flag+"");
			s.Append(")");
			// select @@IDENTITY makes the returned scalar the new topic's id; a null result maps
			// to 0.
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
		/// 增加一条数据
		/// </summary>
		public int Add(Model.bbsTopic model)
		{
			StringBuilder s=new StringBuilder();
			s.Append("insert into bbsTopic(");
			s.Append("userId,secId,title,content,property,sendTime,clickCount,replyCount,lastReplyUId,lastReplyTime,ip,flag");
			s.Append(")");
			s.Append(" values (");
			s.Append(model.userId+",");
			s.Append(model.secId+",");
			s.Append("'"+SafeSql(model.title)+"',");
			s.Append("'"+SafeSql(model.content)+"',");
			s.Append(model.property+",");
			s.Append("'"+SafeSql(model.sendTime)+"',");
			s.Append(model.clickCount+",");
			s.Append(model.replyCount+",");
			s.Append(model.lastReplyUId+",");
			// A null lastReplyTime is written as '' rather than NULL, because concatenating null
			// yields an empty string.
			s.Append("'"+SafeSql(model.lastReplyTime)+"',");
			s.Append("'"+SafeSql(model.ip)+"',");
			s.Append(model.flag+"");
			s.Append(")");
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
		public int Update(Model.bbsTopic model)
		{
			StringBuilder s=new StringBuilder();
			s.Append("update bbsTopic set ");
			s.Append("userId="+model.userId+",");
			s.Append("secId="+model.secId+",");
			s.Append("title='"+SafeSql(model.title)+"',");
			s.Append("content='"+SafeSql(model.content)+"',");
			s.Append("property="+model.property+",");
			s.Append("sendTime='"+SafeSql(model.sendTime)+"',");
			s.Append("clickCount="+model.clickCount+",");
			s.Append("replyCount="+model.replyCount+",");
			s.Append("lastReplyUId="+model.lastReplyUId+",");
			s.Append("lastReplyTime='"+SafeSql(model.lastReplyTime)+"',");
			s.Append("ip='"+SafeSql(model.ip)+"',");
			s.Append("flag="+model.flag+"");
			// Overwrites every column from the model, so counts and reply fields must be loaded
			// first or they are replaced by the model's values.
			s.Append(" where id="+model.id+"");
            return DBAccess.ExecuteSql(s.ToString());
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int UpdateNoReply(Model.bbsTopic model)
		{
			// Touches only title and content, so counts, reply data and flag stay as stored.
			StringBuilder s=new StringBuilder();
			s.Append("update bbsTopic set ");
			s.Append("title='"+SafeSql(model.title)+"',");
			s.Append("content='"+SafeSql(model.content)+"'");
			s.Append(" where id="+model.id+"");
            return DBAccess.ExecuteSql(s.ToString());
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int id)
		{
			StringBuilder s=new StringBuilder();
			s.Append("delete bbsTopic ");
			s.Append(" where id="+id+"");
            return DBAccess.ExecuteSql(s.ToString());
		}
		/// <summary>
		/// Deletes from bbsReply, not bbsTopic, by reply id; the topic's replyCount is not changed
		/// here.
		/// </summary>
		public int DeleteReply(int id)
		{
			StringBuilder s=new StringBuilder();
			s.Append("delete bbsReply ");
			s.Append(" where id="+id+"");
            return DBAccess.ExecuteSql(s.ToString());
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.bbsTopic GetModel(int id)
		{
			StringBuilder s=new StringBuilder();
			s.Append("select ");
			s.Append(" id,userId,secId,title,content,property,sendTime,clickCount,replyCount,lastReplyUId,lastReplyTime,ip,flag ");
			s.Append(" from bbsTopic ");
			s.Append(" where id="+id+"");
			Model.bbsTopic model=new Model.bbsTopic();
            DataSet ds = DBAccess.Query(s.ToString());
			// Null when the id is absent; columns that read as empty keep the model's defaults,
			// which are 0 for numbers and null for sendTime and lastReplyTime.
			if(ds.Tables[0].Rows.Count>0)
			{
				if(ds.Tables[0].Rows[0]["id"].ToString()!="")
				{
					model.id=int.Parse(ds.Tables[0].Rows[0]["id"].ToString());
				}
				if(ds.Tables[0].Rows[0]["userId"].ToString()!="")
				{
					model.userId=int.Parse(ds.Tables[0].Rows[0]["userId"].ToString());
				}
				if(ds.Tables[0].Rows[0]["secId"].ToString()!="")
				{
					model.secId=int.Parse(ds.Tables[0].Rows[0]["secId"].ToString());
				}
				model.title=ds.Tables[0].Rows[0]["title"].ToString();
				model.content=ds.Tables[0].Rows[0]["content"].ToString();
				if(ds.Tables[0].Rows[0]["property"].ToString()!="")
				{
					model.property=int.Parse(ds.Tables[0].Rows[0]["property"].ToString());
				}
				if(ds.Tables[0].Rows[0]["sendTime"].ToString()!="")
				{
					model.sendTime=ds.Tables[0].Rows[0]["sendTime"].ToString();
				}
				if(ds.Tables[0].Rows[0]["clickCount"].ToString()!="")
				{
					model.clickCount=int.Parse(ds.Tables[0].Rows[0]["clickCount"].ToString());
				}
				if(ds.Tables[0].Rows[0]["replyCount"].ToString()!="")
				{
					model.replyCount=int.Parse(ds.Tables[0].Rows[0]["replyCount"].ToString());
				}
				if(ds.Tables[0].Rows[0]["lastReplyUId"].ToString()!="")
				{
					model.lastReplyUId=int.Parse(ds.Tables[0].Rows[0]["lastReplyUId"].ToString());
				}
				if(ds.Tables[0].Rows[0]["lastReplyTime"].ToString()!="")
				{
					model.lastReplyTime=ds.Tables[0].Rows[0]["lastReplyTime"].ToString();
				}
				model.ip=ds.Tables[0].Rows[0]["ip"].ToString();
				if(ds.Tables[0].Rows[0]["flag"].ToString()!="")
				{
					model.flag=int.Parse(ds.Tables[0].Rows[0]["flag"].ToString());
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
			strSql.Append("select id,userId,secId,title,content,property,sendTime,clickCount,replyCount,lastReplyUId,lastReplyTime,ip,flag ");
			strSql.Append(" FROM bbsTopic ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DBAccess.Query(strSql.ToString());
		}

        /// <summary>
        /// 获取最新主题
        /// </summary>
        public DataSet GetNewTopic(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // top 1 with order by sendTime DESC picks the newest matching topic; a topic whose
            // userid has no Employee row is excluded by the inner join.
            strSql.Append("select top 1 e.name,title,sendTime from bbsTopic as t ");
            strSql.Append(" inner join Employee as e ");
            strSql.Append(" on t.userid=e.Employeeid ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" order by sendTime DESC ");
            return DBAccess.Query(strSql.ToString());
        }

        /// <summary>
        /// 获得查询数据列表
        /// </summary>
        public DataSet GetDetailedList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select t.id,e.name,t.title,t.secId,t.content,t.property,t.sendTime,t.clickCount,t.replyCount,");
            // The correlated subquery gives NULL for lastReplyUser when no Employee matches
            // lastReplyUId, so the topic row is still kept.
            strSql.Append(" (select name from Employee where t.lastReplyUId=Employeeid) as lastReplyUser,");
            strSql.Append(" t.lastReplyTime,t.ip,t.flag");
            strSql.Append(" From bbsTopic as t");
            strSql.Append(" inner join Employee as e ");
            strSql.Append(" on t.userid=e.Employeeid ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // Higher flag values come first, then the most recent reply, e.g. a flag 1 topic lists
            // above every flag 0 topic whatever its reply time.
            strSql.Append(" order by flag DESC,lastReplyTime DESC ");
            return DBAccess.Query(strSql.ToString());
        }


        /// <summary>
        /// 根据Flag标致返回不同的图片路径
        /// </summary>
        /// <param name="f"></param>
        /// <returns></returns>
        public string getFlag(int f)
        {
            string[] imageUrl = new string[2] { "Images/topic.gif", "Images/topicup.gif" };
            // Flag 1 gives Images/topicup.gif; 0 and any other value, such as 2 or -1, fall back
            // to Images/topic.gif.
            switch (f)
            {
                case 0:
                    return imageUrl[0];
                case 1:
                    return imageUrl[1];
                default:
                    return imageUrl[0];
            }
        }

        /// <summary>
        /// 增加主题的阅读量
        /// </summary>
        /// <param name="tpcId"></param>
        public void AddClickCount(string tpcId)
        {
            int topicId;
            // Input that does not parse, such as abc, returns without touching the database;
            // otherwise only the parsed number reaches the SQL text, e.g. "12" gives where id=12.
            if (!int.TryParse(tpcId, out topicId))
            {
                return;
            }
            // The database adds one within a single statement, so no prior read of the count is
            // needed.
            string strSql = "update bbsTopic set clickcount = clickcount+1 where id=" + topicId;
            DBAccess.ExecuteSql(strSql); 
        }
		#endregion  BasicMethod
	}
}
