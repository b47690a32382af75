/*
 * Stringifies only: both Serialize overloads return obj.ToString() and ignore the encoding and
 * IncludeNull. Both Deserialize overloads throw NotImplementedException.
 */
using System;
using System.Text;


namespace Selrelia.Library.Web.Ajax
{
    /// <summary>
    /// 普通文本序列化类(只会返回对象ToString方法的值)
    /// </summary>
    class TextSerializeHelper : SerializeHelper
    {
        /// <summary>
        /// 序列化时，是否包含Null项
        /// </summary>
        public override bool IncludeNull { get; set; }

        /// <summary>
        /// A null obj raises NullReferenceException, since ToString is called on it directly.
        /// </summary>
        public override string Serialize<T>(T obj, Encoding encoding)
        { return obj.ToString(); }

        public override string Serialize(object obj, Encoding encoding)
        { return obj.ToString(); }

        /// <summary>
        /// 未执行此项操作
        /// </summary>
        public override T Deserialize<T>(string serializeString, Encoding encoding)
        { throw new NotImplementedException(); }

        /// <summary>
        /// 未执行此项操作
        /// </summary>
        public override object Deserialize(string serializeString, Type type, Encoding encoding)
        { throw new NotImplementedException(); }
    }
}
