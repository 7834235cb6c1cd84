/*
 * Serializable holder for one forum topic, carrying every bbsTopic column that the DAL bbsTopic
 * methods insert, update and read back. Times are kept as strings and written into quoted SQL
 * literals as they are given.
 */
using System;
namespace Model
{
	/// <summary>
	/// bbsTopic:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class bbsTopic
	{
		public bbsTopic()
		{}
		#region Model
		private int _id;
		private int _userid;
		private int _secid;
		private string _title;
		private string _content;
		/// <summary>
		/// property, clickCount, replyCount and flag start explicitly at 0, which is what Add
		/// writes for a new topic unless the caller sets them.
		/// </summary>
		private int _property=0;
		/// <summary>
		/// sendTime and lastReplyTime stay null until set; GetModel overwrites them only when the
		/// column text is non-empty.
		/// </summary>
		private string _sendtime;
		private int _clickcount=0;
		private int _replycount=0;
		/// <summary>
		/// lastReplyUId defaults to 0, and Add writes that value as it is when the caller leaves it
		/// unset.
		/// </summary>
		private int _lastreplyuid;
		private string _lastreplytime;
		private string _ip;
		private int _flag=0;
		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 用户ID
		/// </summary>
		public int userId
		{
			set{ _userid=value;}
			get{return _userid;}
		}
		/// <summary>
		/// 版块ID
		/// </summary>
		public int secId
		{
			set{ _secid=value;}
			get{return _secid;}
		}
		/// <summary>
		/// 标题
		/// </summary>
		public string title
		{
			set{ _title=value;}
			get{return _title;}
		}
		/// <summary>
		/// 内容
		/// </summary>
		public string content
		{
			set{ _content=value;}
			get{return _content;}
		}
		/// <summary>
		/// 帖子属性
		/// </summary>
		public int property
		{
			set{ _property=value;}
			get{return _property;}
		}
		/// <summary>
		/// 发送时间
		/// </summary>
		public string sendTime
		{
			set{ _sendtime=value;}
			get{return _sendtime;}
		}
		/// <summary>
		/// 阅读量
		/// </summary>
		public int clickCount
		{
			set{ _clickcount=value;}
			get{return _clickcount;}
		}
		/// <summary>
		/// 回复量
		/// </summary>
		public int replyCount
		{
			set{ _replycount=value;}
			get{return _replycount;}
		}
		/// <summary>
		/// 最后回复者ID
		/// </summary>
		public int lastReplyUId
		{
			set{ _lastreplyuid=value;}
			get{return _lastreplyuid;}
		}
		/// <summary>
		/// 最近回复时间
		/// </summary>
		public string lastReplyTime
		{
			set{ _lastreplytime=value;}
			get{return _lastreplytime;}
		}
		/// <summary>
		/// IP
		/// </summary>
		public string ip
		{
			set{ _ip=value;}
			get{return _ip;}
		}
		/// <summary>
		/// 帖子标识（主楼是否有回复）
		/// </summary>
		public int flag
		{
			set{ _flag=value;}
			get{return _flag;}
		}
		#endregion Model

	}
}
