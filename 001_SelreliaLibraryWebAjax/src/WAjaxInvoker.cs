/*
 * Runs a method named by the request and writes its result back as the response. Invoke reads the
 * __returntype, __assembly, __class and __method fields and loads the class. GetMethodParamters
 * turns every other query or form field into typed argument values. The method is then looked up
 * by name and those types, checked by AllowRequest, and called on a fresh instance; any exception
 * ends in a 500 status with the exception text as the body.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reflection;
using System.Web;
using System.Text;
using System.Linq;
using Selrelia.Library.Web.Ajax.Exceptions;

namespace Selrelia.Library.Web.Ajax
{
    /// <summary>
    /// 类封装ashx中的方法调用
    /// <see cref="WAjaxHttpHandler"/>对该类的调用
    /// </summary>
    public class WAjaxInvoker
    {
		/// <summary>
		/// Http运行上下文
		/// </summary>
		private HttpContext _WebContext;

		/// <summary>
		/// Http运行上下文
		/// </summary>
		public HttpContext WebContext
		{
			get { return _WebContext; }
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="webContext">Http运行上下文</param>
		public WAjaxInvoker(HttpContext webContext)
		{
			_WebContext = webContext;
		}

		/// <summary>
		/// 执行Ajax调用的方法
		/// </summary>
		/// <param name="clearResponse">是否清除Response输出</param>
		/// <param name="responseBuffer">输出信息是否缓冲</param>
		/// <param name="charset">输出编码</param>
		/// <param name="contentEncoding">输出编码</param>
		public void Invoke(bool clearResponse, bool responseBuffer, string charset, Encoding contentEncoding)
		{
            ISerializeHelper helper = null;
            // __returntype picks both the serializer and the content type, with JSON sent as
            // text/html; any other value leaves helper null, so a non-null result then ends in the
            // catch below with status 500.
            switch (_WebContext.Request["__returntype"])
            {
                case "xml":
                    helper = SerializeHelper.Eval(SerializeType.XML);
                    _WebContext.Response.ContentType = "text/xml";
                    break;
                case "json":
                    helper = SerializeHelper.Eval(SerializeType.JSON);
                    _WebContext.Response.ContentType = "text/html";
                    break;
                case "html":
                    helper = SerializeHelper.Eval(SerializeType.Text);
                    _WebContext.Response.ContentType = "text/html";
                    break;
            }

            if (clearResponse)
            {
                _WebContext.Response.Clear();
            }
			_WebContext.Response.Buffer = responseBuffer;
			_WebContext.Response.Charset = charset;
			_WebContext.Response.ContentEncoding = contentEncoding;

            string result = string.Empty;

            try
            {
                //入口调用类
				string assemblyName = _WebContext.Request["__assembly"];
				// The three name fields are checked before any type loading, each missing one
				// raising its own exception that the catch turns into a 500 reply.
				if (string.IsNullOrEmpty(assemblyName))
				{
					throw new AssemblyNotFoundException();
				}

				string className = _WebContext.Request["__class"];
				if (string.IsNullOrEmpty(className))
				{
					throw new ClassNotFoundException();
				}

                string methodName = _WebContext.Request["__method"];// 要调用的方法
                if (string.IsNullOrEmpty(methodName))
                {
                    throw new MissingMethodException();
                }

                // Type.GetType expects an assembly-qualified name, e.g. __class=Demo.Calc and
                // __assembly=Demo give "Demo.Calc,Demo"; a type that is not found comes back null.
                Type t = Type.GetType(className + "," + assemblyName);
                if (t == null)
                {
                    throw new ClassNotFoundException();
                }

                Type[] parmTypes = null;
                Dictionary<string, object> parmValue = GetMethodParamters(t, methodName, out parmTypes);

                MethodInfo methodInfo = ObjectMethodHandler.GetMethodByName(t, methodName, parmTypes);

                // A method that is missing, lacks AjaxMethodAttribute, or does not accept this
                // HTTP verb gets the same request-type message.
                if (methodInfo == null || !AllowRequest(methodInfo))
                {
                    throw new InvalidOperationException("调用的方法不接受" + _WebContext.Request.RequestType + "请求方式.");
                }

                // A fresh instance per call, built with the type's parameterless constructor.
                object instance = Activator.CreateInstance(t);

            	// Arguments go in the dictionary's enumeration order, which must line up with the
            	// parmTypes used for the lookup.
            	object ret = methodInfo.Invoke(instance, parmValue.Values.ToArray());

                if (null == ret)
                {
                    result = null;
                }
                else
                {
                    result = helper.Serialize(ret); 
                }
            }
            catch(Exception ex)
            {
                // The full exception text, stack trace included, becomes the body of the 500
                // reply.
                _WebContext.Response.StatusCode = 500;
                result = ex.ToString();
            }

            _WebContext.Response.Write(result);
            _WebContext.Response.Flush();
		}

		/// <summary>
		/// 获取方法的参数
		/// </summary>
		/// <param name="classType">调用的类</param>
		/// <param name="methodName">调用的方法名</param>
		/// <param name="types">方法参数类型列表</param>
		/// <returns>方法参数值列表</returns>
		protected Dictionary<string, object> GetMethodParamters(Type classType, string methodName, out Type[] types)
		{
			// Starts as the empty type list so a request without argument fields matches a
			// parameterless overload.
			types = Type.EmptyTypes;

			NameValueCollection coll = null;

			// GET reads arguments from the query string and every other verb from the form,
			// compared case-insensitively.
			if (_WebContext.Request.RequestType.Equals("GET", StringComparison.CurrentCultureIgnoreCase))
			{
				coll = _WebContext.Request.QueryString;
			}
			else
			{
				coll = _WebContext.Request.Form;
			}

			if (coll != null)
			{
				string[] specKey = new string[] 
                { 
                    "__assembly"
                    , "__class"
                    , "__method"
                    , "__returntype" 
                    , "__temp"
                };

				//获取非特殊注册的key
				var query = from key in coll.AllKeys
							where Array.IndexOf(specKey, key) == -1
							select key;

				//构造函数参数字典列表
				Dictionary<string, object> parmPairs = new Dictionary<string, object>();

				//可调用的方法:类中标记为AjaxMethod且方法名或脚本名相符的方法
				MethodInfo[] targets = (from m in classType.GetMethods()
										where m.IsDefined(typeof(AjaxMethodAttribute), false)
											&& (m.Name == methodName || ObjectMethodHandler.GetAjaxScriptMethodName(m) == methodName)
										select m).ToArray();

				if (query.Count() > 0)
					types = new Type[query.Count()];

				int index = 0;
				//构造参数
				foreach (string pkey in query)
				{
					//方法参数类型及值
					string pValue = _WebContext.Server.UrlDecode(coll.Get(pkey));

					// Each argument field carries "json::TypeName", e.g. "5::System.Int32" splits
					// into "5" for the value and "System.Int32" for the type; a value with no "::"
					// fails on arrayVT[1].
					string[] arrayVT = pValue.Split(
						new string[] { "::" }, StringSplitOptions.None);

					Type parameterType = TypeFactory.CreateTypeByName(arrayVT[1]);
					//只接受可调用方法在该位置的参数类型或可赋给它的类型
					int position = index;
					// The field's position must hold a parameter of some matching
					// AjaxMethodAttribute method that this type can be assigned to; e.g. a second
					// field of System.Int32 passes only if a candidate's second parameter accepts
					// Int32, and an unresolved type name comes back null and is rejected.
					if (!targets.Any(m => m.GetParameters().Length > position && m.GetParameters()[position].ParameterType.IsAssignableFrom(parameterType)))
					{
						throw new InvalidOperationException("调用的方法不接受" + arrayVT[1] + "类型的参数" + pkey + ".");
					}
					ISerializeHelper jsHelper = SerializeHelper.Eval(SerializeType.JSON);

					//参数赋值
					parmPairs[pkey] = jsHelper.Deserialize(arrayVT[0], parameterType);

					//参数类型数组赋值
					if (types != null)
						types[index++] = parameterType;
				}

				return parmPairs;
			}

			return null;
		}

		/// <summary>
		/// 方法是否接受指定的请求方式
		/// </summary>
		/// <param name="method">方法</param>
		/// <returns>是否允许请求</returns>
		protected bool AllowRequest(MethodInfo method)
		{
			// Only the first AjaxMethodAttribute is read, and a method without one is refused.
			object[] method_attrs = 
                method.GetCustomAttributes(typeof(AjaxMethodAttribute), false);

			if (method_attrs != null && method_attrs.Length > 0)
			{
				AjaxMethodAttribute amAttr = method_attrs[0] as AjaxMethodAttribute;

				// ALL accepts every verb; otherwise the enum name is compared case-insensitively
				// with the request verb, so POST matches "post" and a PUT request matches neither
				// GET nor POST.
				return amAttr.RequestType == HttpRequestType.ALL ||
					amAttr.RequestType.ToString().Equals(_WebContext.Request.RequestType, StringComparison.CurrentCultureIgnoreCase);
			}

			return false;
		}
    }
}
