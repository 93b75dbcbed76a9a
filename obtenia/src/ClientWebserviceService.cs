// Client of the MSAV client web service (SOAP 1.1 over HTTP, document/literal, one request and one
// response element per call): the calls obtenia makes and the fields it reads.
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace soapclient
{
    /// <summary>
    /// Proxy for the service's SOAP binding, where each public method sends one request element and
    /// returns the one response element. SoapHttpClientProtocol posts to its Url property, so Url
    /// must be set before any call. A SOAP fault comes back as a SoapException and a transport
    /// failure as a WebException, not as a ReturnCode.
    /// </summary>
    [WebServiceBinding(Name = "ClientWebserviceServiceSoapBinding", Namespace = ClientWebserviceService.NAMESPACE)]
    public class ClientWebserviceService : SoapHttpClientProtocol
    {
        /// <summary>
        /// Every request type, response type and the enum below are written in this namespace. The
        /// service matches elements by it, so it has to stay equal to the service's namespace.
        /// </summary>
        public const string NAMESPACE = "urn:msavClientWebservice";

        /// <summary>
        /// The server recognises the user from the connection itself.
        /// </summary>
        [SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("identifyUserResponse", Namespace = NAMESPACE)]
        public IdentifyUserResponse identifyUser([XmlElement(Namespace = NAMESPACE)] IdentifyUserRequest identifyUserRequest)
        {
            // Because of the Bare parameter style, Invoke writes the argument as the body's only
            // element and sends an empty SOAPAction. It returns the deserialized results as an
            // array whose first and only entry is the response element.
            return (IdentifyUserResponse)Invoke("identifyUser", new object[] { identifyUserRequest })[0];
        }

        /// <summary>
        /// Sends a TAN to the mobile number.
        /// </summary>
        [SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("requestTANResponse", Namespace = NAMESPACE)]
        public RequestTANResponse requestTAN([XmlElement(Namespace = NAMESPACE)] RequestTANRequest requestTANRequest)
        {
            return (RequestTANResponse)Invoke("requestTAN", new object[] { requestTANRequest })[0];
        }

        /// <summary>
        /// Identifies the user by the mobile number and the TAN sent to it.
        /// </summary>
        [SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("identifyUserTANResponse", Namespace = NAMESPACE)]
        public IdentifyUserResponse identifyUserTAN([XmlElement(Namespace = NAMESPACE)] IdentifyUserTANRequest identifyUserTANRequest)
        {
            // The answer has the same type as identifyUser's, only under the
            // identifyUserTANResponse element, so callers can read both answers the same way.
            return (IdentifyUserResponse)Invoke("identifyUserTAN", new object[] { identifyUserTANRequest })[0];
        }

        /// <summary>
        /// Sends the address in a setEmailRequest element; the answer carries only a ReturnCode.
        /// </summary>
        [SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("setEmailResponse", Namespace = NAMESPACE)]
        public SetEmailResponse setEmail([XmlElement(Namespace = NAMESPACE)] SetEmailRequest setEmailRequest)
        {
            return (SetEmailResponse)Invoke("setEmail", new object[] { setEmailRequest })[0];
        }

        /// <summary>
        /// The answer adds a licenseKey to the ReturnCode; email and soc go out as given.
        /// </summary>
        [SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("addServiceResponse", Namespace = NAMESPACE)]
        public AddServiceResponse addService([XmlElement(Namespace = NAMESPACE)] AddServiceRequest addServiceRequest)
        {
            return (AddServiceResponse)Invoke("addService", new object[] { addServiceRequest })[0];
        }
    }

    /// <summary>
    /// Callers compare the names with strings, so the names matter.
    /// </summary>
    [XmlType(Namespace = ClientWebserviceService.NAMESPACE)]
    public enum ReturnCode { OK, NOT_AUTH, AUTOLOGIN_DISABLED }

    /// <summary>
    /// Has no fields, so the request body is an empty identifyUserRequest element.
    /// </summary>
    [XmlType(Namespace = ClientWebserviceService.NAMESPACE)]
    public class IdentifyUserRequest
    {
    }

    /// <summary>
    /// userStatus is "NONE", "SUSPENDED", "UNDEF" or an active status.
    /// </summary>
    [XmlType(Namespace = ClientWebserviceService.NAMESPACE)]
    public class IdentifyUserResponse
    {
        /// <summary>
        /// XmlSerializer maps these fields to child elements in declaration order, so reordering
        /// them changes the wire format. A string whose element is missing stays null, and a code
        /// text that matches no ReturnCode member makes the call throw.
        /// </summary>
        public ReturnCode code;
        public string errorMessage;
        public string email;
        public string userStatus;
        public string licenseKey;
        public string agb;
    }

    [XmlType(Namespace = ClientWebserviceService.NAMESPACE)]
    public class RequestTANRequest
    {
        public string msisdn;
    }

    [XmlType(Namespace = ClientWebserviceService.NAMESPACE)]
    public class RequestTANResponse
    {
        public ReturnCode code;
        public string errorMessage;
    }

    [XmlType(Namespace = ClientWebserviceService.NAMESPACE)]
    public class IdentifyUserTANRequest
    {
        /// <summary>
        /// Pairs with requestTAN: tan is the code sent to the msisdn given there, and both go out
        /// as string elements in this order.
        /// </summary>
        public string msisdn;
        public string tan;
    }

    [XmlType(Namespace = ClientWebserviceService.NAMESPACE)]
    public class SetEmailRequest
    {
        public string email;
    }

    [XmlType(Namespace = ClientWebserviceService.NAMESPACE)]
    public class SetEmailResponse
    {
        public ReturnCode code;
    }

    [XmlType(Namespace = ClientWebserviceService.NAMESPACE)]
    public class AddServiceRequest
    {
        public string email;
        public string soc;
    }

    [XmlType(Namespace = ClientWebserviceService.NAMESPACE)]
    public class AddServiceResponse
    {
        public ReturnCode code;
        public string licenseKey;
    }
}
