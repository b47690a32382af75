using System;
using System.Text;

namespace Selrelia.Library.Web.Ajax
{
	/// <summary>
	/// 序列化与反序列化操作辅助类
	/// </summary>
	public interface ISerializeHelper
	{
		/// <summary>
		/// 包含null值
		/// </summary>
		bool IncludeNull { get; set; }

		#region 序列化操作

		#region Serialize<T>

		/// <summary>
		/// 序列化为字符串
		/// </summary>
		/// <param name="obj">序列化对象</param>
		/// <param name="encoding">编码方式</param>
		/// <returns>返回序列化后的字符串</returns>
		string Serialize<T>(T obj, Encoding encoding);

		/// <summary>
		/// 序列化为字符串
		/// </summary>
		/// <param name="obj">序列化对象</param>
		/// <returns>返回序列化后的字符串</returns>
		string Serialize<T>(T obj);

		#endregion

		#region Serialize

		/// <summary>
		/// 序列化为string
		/// </summary>
		/// <param name="obj">序列化的对象</param>
		/// <param name="encoding">编码方式</param>
		/// <returns>返回序列化后的字符串</returns>
		string Serialize(object obj, Encoding encoding);

		/// <summary>
		/// 序列化为string
		/// </summary>
		/// <param name="obj">序列化的对象</param>
		/// <returns>返回序列化后的字符串</returns>
		string Serialize(object obj);

		#endregion

		#endregion

		#region 反序列化操作

		/// <summary>
		/// 反序列化为泛型对象
		/// </summary>
		/// <param name="serializeString">序列化的字符串</param>
		/// <param name="encoding">编码方式</param>
		T Deserialize<T>(string serializeString, Encoding encoding);

		/// <summary>
		/// 反序列化為泛型對象
		/// </summary>
		/// <param name="serializeString">序列化的字符串</param>
		T Deserialize<T>(string serializeString);

		/// <summary>
		/// 反序列化為對象
		/// </summary>
		/// <param name="serializeString">序列化的字符串</param>
		/// <param name="type">要反序列化到的类型</param>
		/// <param name="encoding">编码方式</param>
		/// <returns>返回序列化后的对象</returns>
		object Deserialize(string serializeString, Type type, Encoding encoding);

		/// <summary>
		/// 反序列化為對象
		/// </summary>
		/// <param name="serializeString">序列化的字符串</param>
		/// <param name="type">类型变量</param>
		/// <returns>返回序列化后的对象</returns>
		object Deserialize(string serializeString, Type type);

		#endregion
	}

	/// <summary>
	/// 序列化类型
	/// </summary>
	public enum SerializeType
	{
		/// <summary>
		/// 对象序列化为JSON
		/// </summary>
		JSON = 0,
		/// <summary>
		/// 对象序列化为XML
		/// </summary>
		XML = 1,
		/// <summary>
		/// 对象序列化为ToString
		/// </summary>
		Text = 2
	}
}
