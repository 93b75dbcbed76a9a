// Client of the Dorleria licence service (SOAP 1.1 over HTTP, document/literal): the calls both
// programs make and the fields they read. In the global namespace, the one namespace both
// programs' callers see.
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

[WebServiceBinding(Name = "dorleriaLicenseServiceHandlerServiceSoapBinding", Namespace = dorleriaLicenseServiceHandlerService.NAMESPACE)]
public class dorleriaLicenseServiceHandlerService : SoapHttpClientProtocol
{
    public const string NAMESPACE = "urn:dorleriaLicenseService";

    /// <summary>
    /// The server recognises the user from the connection itself; with forceUserCreation it
    /// creates a new user for it.
    /// </summary>
    [SoapDocumentMethod("", RequestNamespace = NAMESPACE, ResponseNamespace = NAMESPACE, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    [return: XmlElement("return")]
    public DorleriaUser identifyUser(bool forceUserCreation)
    {
        return (DorleriaUser)Invoke("identifyUser", new object[] { forceUserCreation })[0];
    }

    /// <summary>
    /// A session for the web settings pages, by the licence alone (empty user and password) or by
    /// the user's login.
    /// </summary>
    [SoapDocumentMethod("", RequestNamespace = NAMESPACE, ResponseNamespace = NAMESPACE, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    [return: XmlElement("return")]
    public DorleriaSession createSession(string serial, uint sid, string user, string password)
    {
        return (DorleriaSession)Invoke("createSession", new object[] { serial, sid, user, password })[0];
    }

    /// <summary>
    /// Uploads the support file; the answer is "OK" or an error code.
    /// </summary>
    [SoapDocumentMethod("", RequestNamespace = NAMESPACE, ResponseNamespace = NAMESPACE, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    [return: XmlElement("return")]
    public string setStatusReport(string serial, uint checksumSecId, string hostname, string windowsVersion, [XmlElement(DataType = "base64Binary")] byte[] fileBytes)
    {
        return (string)Invoke("setStatusReport", new object[] { serial, checksumSecId, hostname, windowsVersion, fileBytes })[0];
    }
}

/// <summary>
/// errorCode is "OK", "NOT_AUTH", "AUTOLOGIN_DISABLED" or another error; licenseType "NONE" means
/// the user has no licence.
/// </summary>
[XmlType(Namespace = dorleriaLicenseServiceHandlerService.NAMESPACE)]
public class DorleriaUser
{
    public string errorCode;
    public string errorMessage;
    public string name;
    public string customerID;
    public string licenseType;
    public string licenseKey;
}

/// <summary>
/// errorCode is "OK", "NOT_AUTH", "INVALID_USER", "WRONG_LICENSE" or another error.
/// </summary>
[XmlType(Namespace = dorleriaLicenseServiceHandlerService.NAMESPACE)]
public class DorleriaSession
{
    public string errorCode;
    public string errorMessage;
    public string loginName;
    public string sessionID;
    public int? parentalControl;
}
