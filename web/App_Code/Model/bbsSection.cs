/*
 * Serializable holder for one forum section, filled and persisted column for column by the DAL
 * bbsSection queries.
 */
using System;
namespace Model
{
	/// <summary>
	/// bbsSection:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class bbsSection
	{
		public bbsSection()
		{}
		#region Model
		private int _id;
		/// <summary>
		/// Unset strings stay null and unset numbers 0; a null name or depict is written as an
		/// empty literal by the DAL.
		/// </summary>
		private string _name;
		private int _clickcount;
		private int _topiccount;
		private string _depict;
		private int _cataid;
		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 版块名称
		/// </summary>
		public string name
		{
			set{ _name=value;}
			get{return _name;}
		}
		/// <summary>
		/// 访问量
		/// </summary>
		public int clickCount
		{
			set{ _clickcount=value;}
			get{return _clickcount;}
		}
		/// <summary>
		/// 发言量
		/// </summary>
		public int topicCount
		{
			set{ _topiccount=value;}
			get{return _topiccount;}
		}
		/// <summary>
		/// 简介
		/// </summary>
		public string depict
		{
			set{ _depict=value;}
			get{return _depict;}
		}
		/// <summary>
		/// 论坛分类编号
		/// </summary>
		public int cataId
		{
			set{ _cataid=value;}
			get{return _cataid;}
		}
		#endregion Model

	}
}
