namespace Selrelia.Library.Web.Ajax
{
	/// <summary>
	/// Ajax脚本生成器接口
	/// </summary>
	public interface IAjaxScriptPageHandler
	{
		/// <summary>
		/// 获取脚本内容的字符串表示
		/// </summary>
		/// <returns>返回脚本内容的字符串表示</returns>
		string GetPageContent();
	}
}
