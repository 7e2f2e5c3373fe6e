/*
 * Wraps the update web service as methods on one SoapHttpClientProtocol subclass. Each service
 * operation has three entry points. A blocking method calls Invoke and casts the first result
 * element. A Begin/End pair passes the same argument array to BeginInvoke and recovers the result
 * through EndInvoke. The constructor fixes the endpoint, which a caller can change through Url
 * before the first request. The one-argument and three-argument overloads reach separate service
 * operations, told apart by the request element names and actions in their attributes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace AutoUpdate.WebSvcAutoUpdate
{
    /// <summary>
    /// SOAP client for the update service: latest version checks and online news.
    /// </summary>
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "GeoStudioSoap", Namespace = "http://pelroto.com/webservices/")]
    public class GeoStudio : SoapHttpClientProtocol
    {
        /// <summary>
        /// Only the endpoint is set here, so timeouts, credentials and proxy settings keep the base
        /// class defaults unless a caller assigns them.
        /// </summary>
        public GeoStudio()
        {
            // Reassigning Url after construction redirects every later call made through this
            // instance.
            this.Url = "http://updates.example/AutoUpdate/GeoStudio.asmx";
        }

        /// <summary>
        /// The three-argument overload goes out as the GetLatestVersion2 request element with the
        /// matching action, so the service sees a different operation from the one-argument
        /// overload even though both share one .NET name.
        /// </summary>
        [SoapDocumentMethod("http://pelroto.com/webservices/GetLatestVersion2",
            RequestElementName = "GetLatestVersion2",
            RequestNamespace = "http://pelroto.com/webservices/",
            ResponseElementName = "GetLatestVersion2Response",
            ResponseNamespace = "http://pelroto.com/webservices/",
            Use = SoapBindingUse.Literal,
            ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("GetLatestVersion2Result")]
        public string GetLatestVersion(string CurrentVersion, string InstalledVersion, string LastSerialNum)
        {
            // Invoke writes the array into the wrapped request in order, so the element order here
            // must match the method's parameter list. A SOAP fault or transport failure surfaces
            // as an exception, not as a returned value.
            object[] results = this.Invoke("GetLatestVersion", new object[] { CurrentVersion, InstalledVersion, LastSerialNum });
            // Invoke puts the return value first, followed by any out parameters; this operation
            // has none, so index 0 is the whole result.
            return (string)results[0];
        }

        /// <summary>
        /// The callback runs when the reply arrives, and asyncState comes back unchanged on the
        /// returned IAsyncResult.
        /// </summary>
        public IAsyncResult BeginGetLatestVersion(string CurrentVersion, string InstalledVersion, string LastSerialNum, AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("GetLatestVersion", new object[] { CurrentVersion, InstalledVersion, LastSerialNum }, callback, asyncState);
        }

        /// <summary>
        /// Takes the IAsyncResult from BeginGetLatestVersion. EndInvoke waits for the reply and
        /// rethrows any fault or error raised by the request.
        /// </summary>
        public string EndGetLatestVersion(IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return (string)results[0];
        }

        /// <summary>
        /// MessageName gives this overload the distinct name GetLatestVersion1, the key that Invoke
        /// and BeginInvoke use below. The element actually sent is still GetLatestVersion.
        /// </summary>
        [WebMethod(MessageName = "GetLatestVersion1")]
        [SoapDocumentMethod("http://pelroto.com/webservices/GetLatestVersion",
            RequestElementName = "GetLatestVersion",
            RequestNamespace = "http://pelroto.com/webservices/",
            ResponseElementName = "GetLatestVersionResponse",
            ResponseNamespace = "http://pelroto.com/webservices/",
            Use = SoapBindingUse.Literal,
            ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("GetLatestVersionResult")]
        public string GetLatestVersion(string CurrentVersion)
        {
            object[] results = this.Invoke("GetLatestVersion1", new object[] { CurrentVersion });
            return (string)results[0];
        }

        /// <summary>
        /// Starts the one-argument operation without blocking; collect the result with
        /// EndGetLatestVersion1.
        /// </summary>
        public IAsyncResult BeginGetLatestVersion1(string CurrentVersion, AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("GetLatestVersion1", new object[] { CurrentVersion }, callback, asyncState);
        }

        public string EndGetLatestVersion1(IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return (string)results[0];
        }

        /// <summary>
        /// Same split as the version check: three arguments go out as GetLatestVersionInfo2, and
        /// one argument goes out as GetLatestVersionInfo.
        /// </summary>
        [SoapDocumentMethod("http://pelroto.com/webservices/GetLatestVersionInfo2",
            RequestElementName = "GetLatestVersionInfo2",
            RequestNamespace = "http://pelroto.com/webservices/",
            ResponseElementName = "GetLatestVersionInfo2Response",
            ResponseNamespace = "http://pelroto.com/webservices/",
            Use = SoapBindingUse.Literal,
            ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("GetLatestVersionInfo2Result")]
        public string GetLatestVersionInfo(string CurrentVersion, string InstalledVersion, string LastSerialNum)
        {
            object[] results = this.Invoke("GetLatestVersionInfo", new object[] { CurrentVersion, InstalledVersion, LastSerialNum });
            return (string)results[0];
        }

        public IAsyncResult BeginGetLatestVersionInfo(string CurrentVersion, string InstalledVersion, string LastSerialNum, AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("GetLatestVersionInfo", new object[] { CurrentVersion, InstalledVersion, LastSerialNum }, callback, asyncState);
        }

        public string EndGetLatestVersionInfo(IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return (string)results[0];
        }

        /// <summary>
        /// The 1 suffix in MessageName keeps this overload apart from the three-argument one when
        /// the protocol looks methods up by name.
        /// </summary>
        [WebMethod(MessageName = "GetLatestVersionInfo1")]
        [SoapDocumentMethod("http://pelroto.com/webservices/GetLatestVersionInfo",
            RequestElementName = "GetLatestVersionInfo",
            RequestNamespace = "http://pelroto.com/webservices/",
            ResponseElementName = "GetLatestVersionInfoResponse",
            ResponseNamespace = "http://pelroto.com/webservices/",
            Use = SoapBindingUse.Literal,
            ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("GetLatestVersionInfoResult")]
        public string GetLatestVersionInfo(string CurrentVersion)
        {
            object[] results = this.Invoke("GetLatestVersionInfo1", new object[] { CurrentVersion });
            return (string)results[0];
        }

        public IAsyncResult BeginGetLatestVersionInfo1(string CurrentVersion, AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("GetLatestVersionInfo1", new object[] { CurrentVersion }, callback, asyncState);
        }

        public string EndGetLatestVersionInfo1(IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return (string)results[0];
        }

        /// <summary>
        /// Without RequestElementName or ResponseElementName, the wrapper elements default to the
        /// method name and its Response form.
        /// </summary>
        [SoapDocumentMethod("http://pelroto.com/webservices/GetOnlineNews",
            RequestNamespace = "http://pelroto.com/webservices/",
            ResponseNamespace = "http://pelroto.com/webservices/",
            Use = SoapBindingUse.Literal,
            ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetOnlineNews(string CurrentVersion, string LastSerialNum)
        {
            object[] results = this.Invoke("GetOnlineNews", new object[] { CurrentVersion, LastSerialNum });
            return (string)results[0];
        }

        public IAsyncResult BeginGetOnlineNews(string CurrentVersion, string LastSerialNum, AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("GetOnlineNews", new object[] { CurrentVersion, LastSerialNum }, callback, asyncState);
        }

        /// <summary>
        /// Works like the other End methods: it waits for the reply, rethrows failures, and returns
        /// the single string result.
        /// </summary>
        public string EndGetOnlineNews(IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return (string)results[0];
        }
    }
}
