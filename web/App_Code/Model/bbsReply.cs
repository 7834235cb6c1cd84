using System;

namespace Model
{
	/// <summary>
	/// 回复
	/// </summary>
	[Serializable]
	public class bbsReply
	{
		#region Model
		private int _id;
		private int _tpcid;
		private int _userid;
		private string _title;
		private string _content;
		private DateTime _replytime;

		/// <summary>
		/// 编号ID
		/// </summary>
		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 对应帖子ID
		/// </summary>
		public int tpcId
		{
			set{ _tpcid=value;}
			get{return _tpcid;}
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
		/// 回复时间
		/// </summary>
		public DateTime replyTime
		{
			set{ _replytime=value;}
			get{return _replytime;}
		}
		#endregion Model

	}
}
