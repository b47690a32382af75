using System;

namespace Selrelia.Library.Web.Ajax.Exceptions
{
	/// <summary>
	/// 在<see cref="WAjaxInvoker"/>调用过程中找不到程序集异常
	/// </summary>
    public class AssemblyNotFoundException : Exception
    {
		/// <summary>
		/// 构造函数
		/// </summary>
        public AssemblyNotFoundException()
            : base("缺少程序集信息.")
        { 
        }

    }
}
