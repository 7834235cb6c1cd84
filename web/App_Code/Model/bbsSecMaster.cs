/*
 * Serializable holder pairing a user id with a section id under its own id, with no behavior
 * beyond get and set.
 */
using System;
namespace Model
{
	/// <summary>
	/// 实体类bbsSecMaster 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class bbsSecMaster
	{
		public bbsSecMaster()
		{}
		#region Model
		private int _id;
		private int _userid;
		private int _secid;
		/// <summary>
		/// ID
		/// </summary>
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
		#endregion Model

	}
}
