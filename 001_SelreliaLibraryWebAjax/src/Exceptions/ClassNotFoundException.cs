using System;

namespace Selrelia.Library.Web.Ajax.Exceptions
{
	/// <summary>
	/// 请求类没有找到
	/// </summary>
    public class ClassNotFoundException : Exception
    {
		/// <summary>
		/// 构造方法
		/// </summary>
        public ClassNotFoundException()
            : base("类不存在")
        {
        }

    }
}
