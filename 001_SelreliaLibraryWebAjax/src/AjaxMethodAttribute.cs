/*
 * Holds the settings for marking a method: a method name and an HttpRequestType, each kept in a
 * plain field behind a read/write property. The one-argument and parameterless constructors chain
 * to the full one, so the request type defaults to HttpRequestType.ALL and the name to an empty
 * string.
 */
namespace Selrelia.Library.Web.Ajax {

    /// <summary>
    /// Allowed only on methods and at most once per method; because Inherited is false, an
    /// overriding method does not pick it up from the base method.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Method, Inherited=false, AllowMultiple=false)]
    public class AjaxMethodAttribute : System.Attribute {
        private string m_methodName;
        private HttpRequestType m_requestType;

        /// <summary>
        /// 获取或设置方法名称
        /// </summary>
        public string MethodName {
            get {
                return m_methodName;
            }
            set {
                m_methodName = value;
            }
        }

        /// <summary>
        /// 获取或设置请求类型
        /// </summary>
        public HttpRequestType RequestType {
            get {
                return m_requestType;
            }
            set {
                m_requestType = value;
            }
        }

        /// <summary>
        /// 创建一个特性对象实例
        /// </summary>
        /// <param name="methodName">方法名称</param>
        /// <param name="requestType">请求类型</param>
        public AjaxMethodAttribute(string methodName, HttpRequestType requestType) {
            // Both chained constructors end here with their default values.
            MethodName = methodName;
            RequestType = requestType;
        }

        /// <summary>
        /// 创建一个特性对象实例
        /// </summary>
        /// <param name="methodName">方法名称</param>
        public AjaxMethodAttribute(string methodName)
            : this(methodName, HttpRequestType.ALL) {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public AjaxMethodAttribute()
            : this(string.Empty) {
        }
    }
}
