/*
 * Extension methods that drive a DynamicWebServiceProxy: they point it at a WSDL, locate the
 * generated SOAP client type in its proxy assembly, and invoke or inspect one of that client's
 * operations. WebCall and GetParameterTypeName share the same lookup: the client type is the first
 * type whose direct base class is SoapHttpClientProtocolExtended, and the operation is the first
 * public instance method declared on it named either the operation or "Call" plus the operation.
 * WebCall then stores the chosen type and method names on the proxy, converts and adds the
 * arguments in order, and invokes.
 */
using System;
using System.Reflection;
using ixrinia.Tools.Web.Services.DynamicProxy;
using ixrinia.Tools.Web.Services.Extensions;

namespace obderio.Web.Helpers
{
    public static class DynamicWebServiceProxyHelper
    {
        public static object CreateObject(this DynamicWebServiceProxy wsp, string strTypeName)
        {
            return wsp.CreateObject(strTypeName);
        }

        /// <param name="wsp">WSP instance to get WSP description for</param>
        /// <param name="strWsdl">wsdl</param>
        /// <param name="strOperation">operation</param>
        /// <param name="strAlias">alias</param>
        public static void WebDescription(this DynamicWebServiceProxy wsp, string strWsdl, string strOperation, string strAlias)
        {
            // Message access is switched on and the WSDL assigned before ProxyAssembly is read.
            wsp.EnableMessageAccess = true;
            wsp.Wsdl = strWsdl;
            wsp.ProxyAssembly.GetTypes();
        }

        public static object WebCall(this DynamicWebServiceProxy wsp, string strOperation, object[] arguments)
        {
            if (wsp != null)
            {
                Type[] types = wsp.ProxyAssembly.GetTypes();

                Type clientType = null;
                foreach (Type type in types)
                {
                    // Only a direct subclass matches; a type deriving from
                    // SoapHttpClientProtocolExtended through an intermediate class is not picked,
                    // and the first match in GetTypes order wins.
                    if (type.BaseType == typeof(SoapHttpClientProtocolExtended))
                    {
                        clientType = type;
                        wsp.TypeName = type.Name;
                        break;
                    }
                }
                wsp.MethodName = strOperation;
                wsp.Url = new Uri(wsp.Url.AbsoluteUri);
                var methodInfos = clientType.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);

                ParameterInfo[] pi = null;
                // The first method in reflection order matching either name is taken; when it is
                // the "Call" form, MethodName is rewritten so the invocation targets that method.
                // Example: operation "GetRate" with only "CallGetRate" declared sets MethodName to
                // "CallGetRate".
                foreach (var methodInfo in methodInfos)
                {
                    if (methodInfo.Name == wsp.MethodName)
                    {
                        pi = methodInfo.GetParameters();
                        break;
                    }
                    if (methodInfo.Name == "Call" + wsp.MethodName)
                    {
                        pi = methodInfo.GetParameters();
                        wsp.MethodName = "Call" + wsp.MethodName;
                        break;
                    }
                }

                if (pi == null)
                {
                    throw new Exception("Couldn't find the operation inside a Web service you were trying to call.");
                }

                int index = 0;

                // Arguments pair with parameters by position; more arguments than parameters makes
                // pi[index] throw IndexOutOfRangeException.
                foreach (object obj in arguments)
                {
                    object arg = obj;

                    // do not change OUT parameters
                    if (!pi[index].IsOut)
                    {
                        // Convert.ChangeType coerces the value, e.g. the string "42" to Int32 for
                        // an int parameter, and throws when no conversion exists.
                        arg = Convert.ChangeType(obj, pi[index].ParameterType);
                    }
                    wsp.AddParameter(arg);
                    index++;
                }
                
                return wsp.InvokeCall();
            }
            return null;
        }

        /// <param name="index">parameter ordered index</param>
        public static string GetParameterTypeName(this DynamicWebServiceProxy wsp, string strOperation, int index)
        {
            if (wsp != null)
            {
                Type[] types = wsp.ProxyAssembly.GetTypes();

                Type clientType = null;
                foreach (Type type in types)
                {
                    if (type.BaseType == typeof(SoapHttpClientProtocolExtended))
                    {
                        clientType = type;
                        wsp.TypeName = type.Name;
                        break;
                    }
                }
                var methodInfos = clientType.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);

                ParameterInfo[] pi = null;
                foreach (var methodInfo in methodInfos)
                {
                    if (methodInfo.Name == strOperation || methodInfo.Name == "Call" + strOperation)
                    {
                        pi = methodInfo.GetParameters();
                        break;
                    }
                }

                if (pi == null)
                {
                    throw new Exception("Couldn't find the operation inside a Web service you were trying to call.");
                }
                // Returns the short CLR name, such as "Int32" or "String", without namespace; an
                // index outside the parameter list throws.
                return pi[index].ParameterType.Name;
            }
            return null;
        }
    }
}
