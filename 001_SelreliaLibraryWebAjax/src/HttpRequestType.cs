namespace Selrelia.Library.Web.Ajax
{
	/// <summary>
	/// Http请求方式
	/// </summary>
	public enum HttpRequestType
	{
		/// <summary>
		/// Get方式
		/// </summary>
		GET = 0,

		/// <summary>
		/// Post方式
		/// </summary>
		POST = 1,

		/// <summary>
		/// 任意方式
		/// </summary>
		ALL = 2
	}
}
