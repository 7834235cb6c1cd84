/*
 * Same shape as bbsRAttachment, except that the owning record's id is kept in tpcId. Each of the
 * three values is a plain get/set property over a private field, with no checks on what is stored.
 */
using System;

namespace Model
{
	/// <summary>
	/// 附件
	/// </summary>
	[Serializable]
	public class bbsTAttachment
	{
		#region Model
		private int _id;
		private int _tpcid;
		private string _fileurl;
		
		/// <summary>
		/// 编号ID
		/// </summary>
		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 对应主题ID值
		/// </summary>
		public int tpcId
		{
			set{ _tpcid=value;}
			get{return _tpcid;}
		}
		/// <summary>
		/// 文件绝对路径
		/// </summary>
		public string fileUrl
		{
			set{ _fileurl=value;}
			get{return _fileurl;}
		}
		#endregion Model

	}
}
