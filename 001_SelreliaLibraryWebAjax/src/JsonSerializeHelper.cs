/*
 * Turns objects into JSON text and back with DataContractJsonSerializer, working through an
 * in-memory byte stream. Serializing writes the object to a MemoryStream and decodes its bytes
 * with the caller's encoding. Deserializing encodes the string with that encoding and reads the
 * object back from a stream over those bytes. A new serializer is built on every call for the
 * requested type, so calls share no serializer state.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.Serialization.Json;

namespace Selrelia.Library.Web.Ajax
{
    /// <summary>
    /// Json序列化组件
    /// </summary>
    internal class JsonSerializeHelper : SerializeHelper
    {
		private bool m_IncludeNull;

		/// <summary>
		/// 包括null值
		/// </summary>
		public override bool IncludeNull
		{
			get{ return m_IncludeNull; }
			set{ m_IncludeNull = value; }
		}

		/// <summary>
		/// 序列化为字符串
		/// </summary>
		/// <typeparam name="T">序列化类型参数</typeparam>
		/// <param name="obj">序列化对象</param>
		/// <param name="encoding">编码方式</param>
		/// <returns>返回序列化后的字符串</returns>
		public override string Serialize<T>(T obj, Encoding encoding)
		{
			try
			{
				// The contract comes from the static type T, not from the object's runtime type as
				// in the object overload below.
				DataContractJsonSerializer dcjs =
					new DataContractJsonSerializer(typeof(T));

				using (MemoryStream stream = new MemoryStream())
				{
					dcjs.WriteObject(stream, obj);
					// WriteObject emits UTF-8 bytes; the encoding argument only decides how those
					// bytes are decoded into the returned string.
					string jsonObj = encoding.GetString(stream.ToArray());

					return jsonObj;
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// 序列化为string
		/// </summary>
		/// <param name="obj">序列化的对象</param>
		/// <param name="encoding">编码方式</param>
		/// <returns>返回序列化后的字符串</returns>
		public override string Serialize(object obj, Encoding encoding)
		{
			try
			{
				DataContractJsonSerializer dcjs =
					new DataContractJsonSerializer(obj.GetType());

				using (MemoryStream stream = new MemoryStream())
				{
					dcjs.WriteObject(stream, obj);
					string jsonObj = encoding.GetString(stream.ToArray());

					return jsonObj;
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

        /// <summary>
        /// 反序列化为对象
        /// </summary>
        /// <typeparam name="T">反序列化到的类型的参数</typeparam>
        /// <param name="serializeString">序列化后的字符串</param>
        /// <param name="encoding">序列化时进行编码的编码方式</param>
        /// <returns>返回反序列化后的对象</returns>
		public override T Deserialize<T>(string serializeString, Encoding encoding)
		{
			try
			{
				// The caller's encoding turns the text into the bytes the serializer then reads
				// from the start of the stream.
				byte[] byteObj = encoding.GetBytes(serializeString);
				
				using (MemoryStream stream = new MemoryStream(byteObj))
				{
					DataContractJsonSerializer dcjs =
						new DataContractJsonSerializer(typeof(T));
					return (T)dcjs.ReadObject(stream);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// 反序列化為對象
		/// </summary>
		/// <param name="serializeString">序列化的字符串</param>
		/// <param name="type">類型变量</param>
		/// <param name="encoding">编码方式</param>
		/// <returns>返回序列化后的对象</returns>
		public override object Deserialize(
			string serializeString, Type type, Encoding encoding)
		{
			try
			{
				byte[] byteObj = encoding.GetBytes(serializeString);

				using (MemoryStream stream = new MemoryStream(byteObj))
				{
					DataContractJsonSerializer dcjs =
						new DataContractJsonSerializer(type);
					return dcjs.ReadObject(stream);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
    }
}
