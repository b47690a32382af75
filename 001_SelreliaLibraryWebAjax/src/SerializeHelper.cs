using System;
using System.Text;


namespace Selrelia.Library.Web.Ajax
{
    /// <summary>
    /// 序列化格式化辅助
    /// </summary>
    public abstract class SerializeHelper : ISerializeHelper
    {
        /// <summary>
        /// 序列化时，是否包含Null项
        /// </summary>
        public abstract bool IncludeNull { get; set; }

        /// <summary>
        /// 对对象值进行序列化
        /// </summary>
        /// <typeparam name="T">目标类型</typeparam>
        /// <param name="obj">目标对象</param>
        /// <param name="encoding">序列化用编码格式</param>
        /// <returns>代表对象的序列化字符串</returns>
        public abstract string Serialize<T>(T obj, Encoding encoding);

        /// <summary>
        /// 对对象值进行序列化
        /// </summary>
        /// <param name="obj">目标对象</param>
        /// <param name="encoding">序列化用编码格式</param>
        /// <returns>代表对象的序列化字符串</returns>
        public abstract string Serialize(object obj, Encoding encoding);

        /// <summary>
        /// 对对象进行反序列化
        /// </summary>
        /// <typeparam name="T">目标类型</typeparam>
        /// <param name="serializeString">存放序列化后的对象值的流</param>
        /// <param name="encoding">序列化时用编码格式</param>
        /// <returns>new T;</returns>
        public abstract T Deserialize<T>(string serializeString, Encoding encoding);

        /// <summary>
        /// 对对象进行反序列化
        /// </summary>
        /// <param name="serializeString">存放序列化后的对象值的流</param>
        /// <param name="type">目标类型</param>
        /// <param name="encoding">序列化时用编码格式</param>
        /// <returns>new Object;</returns>
        public abstract object Deserialize(string serializeString, Type type, Encoding encoding);

        /// <summary>
        /// 对对象值进行序列化
        /// </summary>
        /// <typeparam name="T">目标类型</typeparam>
        /// <param name="obj">目标对象</param>
        /// <returns>代表对象的序列化字符串</returns>
        public virtual string Serialize<T>(T obj)
        { return this.Serialize<T>(obj, Encoding.UTF8); }

        /// <summary>
        /// 对对象值进行序列化
        /// </summary>
        /// <param name="obj">目标对象</param>
        /// <returns>代表对象的序列化字符串</returns>
        public virtual string Serialize(object obj)
        { return Serialize(obj, Encoding.UTF8); }

        /// <summary>
        /// 对对象进行反序列化
        /// </summary>
        /// <typeparam name="T">目标类型</typeparam>
        /// <param name="serializeString">存放序列化后的对象值的流</param>
        /// <returns>new T;</returns>
        public virtual T Deserialize<T>(string serializeString)
        { return this.Deserialize<T>(serializeString, Encoding.UTF8); }

        /// <summary>
        /// 对对象进行反序列化
        /// </summary>
        /// <param name="serializeString">存放序列化后的对象值的流</param>
        /// <param name="type">目标类型</param>
        /// <returns>new Object;</returns>
        public virtual object Deserialize(string serializeString, Type type)
        { return Deserialize(serializeString, type, Encoding.UTF8); }

        /// <summary>
        /// Factory that maps a SerializeType to a fresh helper instance; each call returns a new
        /// object, so settings such as IncludeNull are not shared between callers.
        /// </summary>
        public static ISerializeHelper Eval(SerializeType type)
        {
            switch (type)
            {
                case SerializeType.JSON:
                    return new JsonSerializeHelper();
                case SerializeType.XML:
                    return new XmlSerializeHelper();
                case SerializeType.Text:
                    return new TextSerializeHelper();
                // Any other enum value yields null rather than an exception, so callers must check
                // the result before use.
                default:
                    return null;
            }
        }

    }
}
