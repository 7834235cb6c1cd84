/*
 * Serializable holder for one attachment row: its own id, the owning record's id in rpyId, and the
 * file location in fileUrl, each a plain get/set property over a private field.
 */
using System;

namespace Model
{
	/// <summary>
	/// 附件
	/// </summary>
	[Serializable]
	public class bbsRAttachment
	{
		#region Model
		private int _id;
		private int _rpyid;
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
		/// 对应帖子ID
		/// </summary>
		public int rpyId
		{
			set{ _rpyid=value;}
			get{return _rpyid;}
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
