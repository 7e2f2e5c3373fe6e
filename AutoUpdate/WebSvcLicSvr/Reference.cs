/*
 * Implements a client for the license server, together with the XML types its replies deserialize
 * into. LicSvr exposes each operation as a blocking call plus a Begin/End pair over
 * SoapHttpClientProtocol. All operations share one namespace and use wrapper elements named after
 * the methods. Calls can chain through a customer Guid: host ids, serial numbers or a customer
 * number resolve to a Guid, which is the parameter for licenses, the company name and
 * CustomerInfo. License lists come back either as LicenseFileStruct records or as LicenseFileInfo
 * pairs that add a LicenseTerms value, and GetLicenseFile takes the int ProductHistoryId those
 * records carry.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace AutoUpdate.WebSvcLicSvr
{
    /// <summary>
    /// SOAP client for the license server.
    /// </summary>
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [WebServiceBinding(Name = "LicSvrSoap", Namespace = "http://pelroto.com/licsvr/")]
    public class LicSvr : SoapHttpClientProtocol
    {
        /// <summary>
        /// The endpoint is set once per instance; reassign Url before calling to reach another
        /// server.
        /// </summary>
        public LicSvr()
        {
            this.Url = "http://licsvr.pelroto.com/licsvr.asmx";
        }

        /// <summary>
        /// Takes no parameters, so Invoke gets an empty array and the wrapped request is an empty
        /// Test element.
        /// </summary>
        [SoapDocumentMethod("http://pelroto.com/licsvr/Test",
            RequestNamespace = "http://pelroto.com/licsvr/",
            ResponseNamespace = "http://pelroto.com/licsvr/",
            Use = SoapBindingUse.Literal,
            ParameterStyle = SoapParameterStyle.Wrapped)]
        public string Test()
        {
            object[] results = this.Invoke("Test", new object[0]);
            // The single string reply is the first and only element of the results array.
            return (string)results[0];
        }

        public IAsyncResult BeginTest(AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("Test", new object[0], callback, asyncState);
        }

        public string EndTest(IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return (string)results[0];
        }

        /// <summary>
        /// A void operation: the call still waits for the reply and still throws on a fault, but
        /// there is no result element to read.
        /// </summary>
        [SoapDocumentMethod("http://pelroto.com/licsvr/ReloadDatabase",
            RequestNamespace = "http://pelroto.com/licsvr/",
            ResponseNamespace = "http://pelroto.com/licsvr/",
            Use = SoapBindingUse.Literal,
            ParameterStyle = SoapParameterStyle.Wrapped)]
        public void ReloadDatabase()
        {
            // The returned array is discarded because the method declares no return value and no
            // out parameters.
            this.Invoke("ReloadDatabase", new object[0]);
        }

        public IAsyncResult BeginReloadDatabase(AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("ReloadDatabase", new object[0], callback, asyncState);
        }

        /// <summary>
        /// Still has to be called to finish the request; this is where an error from the
        /// asynchronous call is thrown.
        /// </summary>
        public void EndReloadDatabase(IAsyncResult asyncResult)
        {
            this.EndInvoke(asyncResult);
        }

        /// <summary>
        /// The returned array's items are declared as non-nullable LicenseFileStruct elements, the
        /// only result in this class with that setting.
        /// </summary>
        [SoapDocumentMethod("http://pelroto.com/licsvr/GetLicensesFromHostIdsAndSNs",
            RequestNamespace = "http://pelroto.com/licsvr/",
            ResponseNamespace = "http://pelroto.com/licsvr/",
            Use = SoapBindingUse.Literal,
            ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlArrayItem(IsNullable = false)]
        public LicenseFileStruct[] GetLicensesFromHostIdsAndSNs(string[] hostids, string[] sns)
        {
            // Both arrays go into the request as two separate wrapped array elements. Nothing here
            // checks that they are non-null or that their lengths match.
            object[] results = this.Invoke("GetLicensesFromHostIdsAndSNs", new object[] { hostids, sns });
            return (LicenseFileStruct[])results[0];
        }

        /// <summary>
        /// Captures both arrays when it is called, so the caller should not change them until the
        /// request has been sent.
        /// </summary>
        public IAsyncResult BeginGetLicensesFromHostIdsAndSNs(string[] hostids, string[] sns, AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("GetLicensesFromHostIdsAndSNs", new object[] { hostids, sns }, callback, asyncState);
        }

        public LicenseFileStruct[] EndGetLicensesFromHostIdsAndSNs(IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return (LicenseFileStruct[])results[0];
        }

        /// <summary>
        /// Returns LicenseFileInfo, which pairs a LicenseFileStruct with a term, unlike the
        /// struct-only result of GetLicensesFromHostIdsAndSNs.
        /// </summary>
        [SoapDocumentMethod("http://pelroto.com/licsvr/GetLicensesFromHostIds",
            RequestNamespace = "http://pelroto.com/licsvr/",
            ResponseNamespace = "http://pelroto.com/licsvr/",
            Use = SoapBindingUse.Literal,
            ParameterStyle = SoapParameterStyle.Wrapped)]
        public LicenseFileInfo[] GetLicensesFromHostIds(string[] hostids)
        {
            object[] results = this.Invoke("GetLicensesFromHostIds", new object[] { hostids });
            return (LicenseFileInfo[])results[0];
        }

        public IAsyncResult BeginGetLicensesFromHostIds(string[] hostids, AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("GetLicensesFromHostIds", new object[] { hostids }, callback, asyncState);
        }

        public LicenseFileInfo[] EndGetLicensesFromHostIds(IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return (LicenseFileInfo[])results[0];
        }

        /// <summary>
        /// The Guid returned here is the key that GetLicensesFromCustomerGuid, GetCompanyName and
        /// GetCustomerInfo take.
        /// </summary>
        [SoapDocumentMethod("http://pelroto.com/licsvr/GetCustomerGuidFromHostId",
            RequestNamespace = "http://pelroto.com/licsvr/",
            ResponseNamespace = "http://pelroto.com/licsvr/",
            Use = SoapBindingUse.Literal,
            ParameterStyle = SoapParameterStyle.Wrapped)]
        public Guid GetCustomerGuidFromHostId(string hostid)
        {
            object[] results = this.Invoke("GetCustomerGuidFromHostId", new object[] { hostid });
            // The cast unboxes a value type, so it never yields null, unlike the string and array
            // results elsewhere in this class.
            return (Guid)results[0];
        }

        public IAsyncResult BeginGetCustomerGuidFromHostId(string hostid, AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("GetCustomerGuidFromHostId", new object[] { hostid }, callback, asyncState);
        }

        public Guid EndGetCustomerGuidFromHostId(IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return (Guid)results[0];
        }

        /// <summary>
        /// Same Guid lookup, keyed by a single serial number.
        /// </summary>
        [SoapDocumentMethod("http://pelroto.com/licsvr/GetCustomerGuidFromSN",
            RequestNamespace = "http://pelroto.com/licsvr/",
            ResponseNamespace = "http://pelroto.com/licsvr/",
            Use = SoapBindingUse.Literal,
            ParameterStyle = SoapParameterStyle.Wrapped)]
        public Guid GetCustomerGuidFromSN(string sn)
        {
            object[] results = this.Invoke("GetCustomerGuidFromSN", new object[] { sn });
            return (Guid)results[0];
        }

        public IAsyncResult BeginGetCustomerGuidFromSN(string sn, AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("GetCustomerGuidFromSN", new object[] { sn }, callback, asyncState);
        }

        public Guid EndGetCustomerGuidFromSN(IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return (Guid)results[0];
        }

        /// <summary>
        /// Takes the customer number as a string, while CustomerInfo.CustomerNumber holds it as an
        /// int, so a caller starting from a CustomerInfo must format it first.
        /// </summary>
        [SoapDocumentMethod("http://pelroto.com/licsvr/GetCustomerGuidFromCustomerNumber",
            RequestNamespace = "http://pelroto.com/licsvr/",
            ResponseNamespace = "http://pelroto.com/licsvr/",
            Use = SoapBindingUse.Literal,
            ParameterStyle = SoapParameterStyle.Wrapped)]
        public Guid GetCustomerGuidFromCustomerNumber(string cn)
        {
            object[] results = this.Invoke("GetCustomerGuidFromCustomerNumber", new object[] { cn });
            return (Guid)results[0];
        }

        public IAsyncResult BeginGetCustomerGuidFromCustomerNumber(string cn, AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("GetCustomerGuidFromCustomerNumber", new object[] { cn }, callback, asyncState);
        }

        public Guid EndGetCustomerGuidFromCustomerNumber(IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return (Guid)results[0];
        }

        /// <summary>
        /// Combines both identifier lists into one lookup and returns one Guid rather than one per
        /// identifier.
        /// </summary>
        [SoapDocumentMethod("http://pelroto.com/licsvr/GetCustomerGuidFromHostIdsAndSNs",
            RequestNamespace = "http://pelroto.com/licsvr/",
            ResponseNamespace = "http://pelroto.com/licsvr/",
            Use = SoapBindingUse.Literal,
            ParameterStyle = SoapParameterStyle.Wrapped)]
        public Guid GetCustomerGuidFromHostIdsAndSNs(string[] hostids, string[] sns)
        {
            object[] results = this.Invoke("GetCustomerGuidFromHostIdsAndSNs", new object[] { hostids, sns });
            return (Guid)results[0];
        }

        public IAsyncResult BeginGetCustomerGuidFromHostIdsAndSNs(string[] hostids, string[] sns, AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("GetCustomerGuidFromHostIdsAndSNs", new object[] { hostids, sns }, callback, asyncState);
        }

        public Guid EndGetCustomerGuidFromHostIdsAndSNs(IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return (Guid)results[0];
        }

        /// <summary>
        /// CustomerGuid is sent as a Guid, which the XML serializer writes in its string form
        /// inside the request element.
        /// </summary>
        [SoapDocumentMethod("http://pelroto.com/licsvr/GetLicensesFromCustomerGuid",
            RequestNamespace = "http://pelroto.com/licsvr/",
            ResponseNamespace = "http://pelroto.com/licsvr/",
            Use = SoapBindingUse.Literal,
            ParameterStyle = SoapParameterStyle.Wrapped)]
        public LicenseFileInfo[] GetLicensesFromCustomerGuid(Guid CustomerGuid)
        {
            object[] results = this.Invoke("GetLicensesFromCustomerGuid", new object[] { CustomerGuid });
            return (LicenseFileInfo[])results[0];
        }

        public IAsyncResult BeginGetLicensesFromCustomerGuid(Guid CustomerGuid, AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("GetLicensesFromCustomerGuid", new object[] { CustomerGuid }, callback, asyncState);
        }

        public LicenseFileInfo[] EndGetLicensesFromCustomerGuid(IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return (LicenseFileInfo[])results[0];
        }

        /// <summary>
        /// The result comes back as a char array rather than a string. ProductHistoryId matches the
        /// int field of the same name in LicenseFileStruct.
        /// </summary>
        [SoapDocumentMethod("http://pelroto.com/licsvr/GetLicenseFile",
            RequestNamespace = "http://pelroto.com/licsvr/",
            ResponseNamespace = "http://pelroto.com/licsvr/",
            Use = SoapBindingUse.Literal,
            ParameterStyle = SoapParameterStyle.Wrapped)]
        public char[] GetLicenseFile(int ProductHistoryId)
        {
            object[] results = this.Invoke("GetLicenseFile", new object[] { ProductHistoryId });
            return (char[])results[0];
        }

        public IAsyncResult BeginGetLicenseFile(int ProductHistoryId, AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("GetLicenseFile", new object[] { ProductHistoryId }, callback, asyncState);
        }

        public char[] EndGetLicenseFile(IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return (char[])results[0];
        }

        /// <summary>
        /// Returns only the company name for the Guid; GetCustomerInfo returns the fuller record.
        /// </summary>
        [SoapDocumentMethod("http://pelroto.com/licsvr/GetCompanyName",
            RequestNamespace = "http://pelroto.com/licsvr/",
            ResponseNamespace = "http://pelroto.com/licsvr/",
            Use = SoapBindingUse.Literal,
            ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetCompanyName(Guid CustomerGuid)
        {
            object[] results = this.Invoke("GetCompanyName", new object[] { CustomerGuid });
            return (string)results[0];
        }

        public IAsyncResult BeginGetCompanyName(Guid CustomerGuid, AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("GetCompanyName", new object[] { CustomerGuid }, callback, asyncState);
        }

        public string EndGetCompanyName(IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return (string)results[0];
        }

        /// <summary>
        /// Returns one CustomerInfo record, filled from the child elements of the reply.
        /// </summary>
        [SoapDocumentMethod("http://pelroto.com/licsvr/GetCustomerInfo",
            RequestNamespace = "http://pelroto.com/licsvr/",
            ResponseNamespace = "http://pelroto.com/licsvr/",
            Use = SoapBindingUse.Literal,
            ParameterStyle = SoapParameterStyle.Wrapped)]
        public CustomerInfo GetCustomerInfo(Guid CustomerGuid)
        {
            object[] results = this.Invoke("GetCustomerInfo", new object[] { CustomerGuid });
            return (CustomerInfo)results[0];
        }

        public IAsyncResult BeginGetCustomerInfo(Guid CustomerGuid, AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("GetCustomerInfo", new object[] { CustomerGuid }, callback, asyncState);
        }

        public CustomerInfo EndGetCustomerInfo(IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return (CustomerInfo)results[0];
        }

        /// <summary>
        /// Takes the license id as an int, while LicenseFileStruct.licenseId is a string, so a
        /// caller starting from that record has to parse it first.
        /// </summary>
        [SoapDocumentMethod("http://pelroto.com/licsvr/UnpublishLicense",
            RequestNamespace = "http://pelroto.com/licsvr/",
            ResponseNamespace = "http://pelroto.com/licsvr/",
            Use = SoapBindingUse.Literal,
            ParameterStyle = SoapParameterStyle.Wrapped)]
        public bool UnpublishLicense(int LicenseId)
        {
            object[] results = this.Invoke("UnpublishLicense", new object[] { LicenseId });
            // The unboxing cast turns the reply's boolean result element into the returned success
            // flag.
            return (bool)results[0];
        }

        public IAsyncResult BeginUnpublishLicense(int LicenseId, AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("UnpublishLicense", new object[] { LicenseId }, callback, asyncState);
        }

        /// <summary>
        /// Waits for the reply to BeginUnpublishLicense and rethrows any failure before reading the
        /// flag.
        /// </summary>
        public bool EndUnpublishLicense(IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return (bool)results[0];
        }
    }

    /// <summary>
    /// A plain data holder for XmlSerializer. Each public field maps to a child element of the same
    /// name in the license server namespace, and the empty public constructor lets the serializer
    /// create instances.
    /// </summary>
    [XmlType(Namespace = "http://pelroto.com/licsvr/")]
    public class LicenseFileStruct
    {
        public string filename;
        public string productDescription;
        public string productCode;
        public string version;
        /// <summary>
        /// DateTime cannot be null, so if this element is missing from a reply the field keeps
        /// DateTime.MinValue.
        /// </summary>
        public DateTime expires;
        public DateTime issued;
        public bool perpetual;
        public string licenseId;
        public string serialNumber;
        public string licenseType;
        public string keyType;
        /// <summary>
        /// A bool and an int like count here default to false and 0 when their elements are absent,
        /// which cannot be told apart from real values.
        /// </summary>
        public bool network;
        public int count;
        public string hostid;
        public int ProductHistoryId;

        public LicenseFileStruct()
        {
        }
    }

    /// <summary>
    /// Filled by GetCustomerInfo. The field names here are the element names, capital letters
    /// included, unlike the lower-case names in LicenseFileStruct.
    /// </summary>
    [XmlType(Namespace = "http://pelroto.com/licsvr/")]
    public class CustomerInfo
    {
        public string Name;
        public bool Academic;
        public int CustomerNumber;
        public string Address1;
        public string Address2;
        public string City;
        public string Province;
        public string PostalCode;
        public string Country;
        public string Phone;

        /// <summary>
        /// The serializer needs this public parameterless constructor to build instances before
        /// filling their fields.
        /// </summary>
        public CustomerInfo()
        {
        }
    }

    [XmlType(Namespace = "http://pelroto.com/licsvr/")]
    public class LicenseFileInfo
    {
        /// <summary>
        /// A nested record: the lfs element holds a complete LicenseFileStruct with all its own
        /// fields.
        /// </summary>
        public LicenseFileStruct lfs;
        /// <summary>
        /// Read from the licenseTerm element as one of the LicenseTerms names.
        /// </summary>
        public LicenseTerms licenseTerm;

        public LicenseFileInfo()
        {
        }
    }

    /// <summary>
    /// XmlSerializer writes and reads these values by member name, so a reply carries Perpetual,
    /// not 2. The numbers matter only inside the program, for example in casts or comparisons.
    /// </summary>
    [XmlType(Namespace = "http://pelroto.com/licsvr/")]
    public enum LicenseTerms : int
    {
        Leased = 0,
        Renewable = 1,
        Perpetual = 2,
    }
}
