/*
 * Wraps two SOAP service clients, DORLERIA and MSAV, behind integer status codes and cached user
 * responses. The public IdentifyUser records the chosen product in _productType, calls the
 * matching private overload, and maps the service's error code to an integer. RequestTAN and
 * SendTAN identify a user by phone number and TAN over the MSAV client, and a successful SendTAN
 * switches the product to TAN. GetLicenseKey reads whichever cached response matches _productType,
 * so it yields a key only after an identify call has stored one. The other getters read the
 * DORLERIA or MSAV cache whatever the current product is.
 */
using System;
using System.Net;
using System.Windows.Forms;
using GuardxCsLib;
using soapclient;

namespace obtenia
{
    public class SoapclientInterface
    {
        /// <summary>
        /// TAN is set only by a successful SendTAN. Passing it to IdentifyUser hits the default
        /// case and returns -23.
        /// </summary>
        public enum ProductType
        {
            UNKNOWN = 0,
            DORLERIA = 1,
            MSAV = 2,
            TAN = 3
        }

        /// <summary>
        /// Starts as UNKNOWN, for which GetLicenseKey returns an empty string.
        /// </summary>
        private ProductType _productType = ProductType.UNKNOWN;

        private dorleriaLicenseServiceHandlerService _soapClientDorleria;
        private ClientWebserviceService _soapClientMSAV;

        /// <summary>
        /// fnMessage is stored and later used for the autologin-disabled prompt, so the caller
        /// decides how that dialog is shown.
        /// </summary>
        public SoapclientInterface(MessageBoxDelegate fnMessage)
        {
            MutableMessageBox = fnMessage;

            // force TLS 1.1 || TLS 1.2
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            // Both clients are created once here and reused by every later call. The
            // ServicePointManager protocol setting just above is process-wide, not tied to these
            // two clients.
            _soapClientDorleria = new dorleriaLicenseServiceHandlerService();
            _soapClientDorleria.Url = Globals.SOAPCLIENT_URL_DORLERIA;

            _soapClientMSAV = new ClientWebserviceService();
            _soapClientMSAV.Url = Globals.SOAPCLIENT_URL_MSAV;
        }

        /// <summary>
        /// Returns 0 on success, -22 when the service answers NOT_AUTH, -32 when autologin is
        /// disabled, -34 for any other outcome or two failed attempts, and -23 for a product other
        /// than DORLERIA or MSAV.
        /// </summary>
        public int IdentifyUser(ProductType productType, bool forceUserCreation = false)
        {
            int returnResult;
            string errorCode = "";
            string errorMessage = "";

            // _productType is set before the service call, so even a failed identify changes which
            // cache GetLicenseKey reads.
            switch ( productType )
            {
                case ProductType.DORLERIA:
                    _productType = ProductType.DORLERIA;
                    returnResult = IdentifyUser(forceUserCreation, out errorCode, out errorMessage);
                    break;

                case ProductType.MSAV:
                    _productType = ProductType.MSAV;
                    returnResult = IdentifyUser(out errorCode, out errorMessage);
                    break;

                default:
                    return -23;
            }

            // The private overloads return 0 whenever the service answered, even when it reported
            // an error, so the code must be "OK" as well. When both attempts throw, errorCode
            // stays "" and the final branch returns -34.
            if ( returnResult == 0 && errorCode == "OK" )
            {
                return 0;
            }
            else if ( errorCode == "NOT_AUTH" )
            {
                // For example, a DORLERIA reply with errorCode "NOT_AUTH" gives returnResult 0 but
                // fails the first test, so it lands here and returns -22.
                return -22;
            }
            else if ( errorCode == "AUTOLOGIN_DISABLED" )
            {
                Program.Log("Autologin is disabled", common.LogLevel.Alert);

                // The prompt goes through the supplied delegate. Answering Yes opens the account
                // login-data page with a shell start. Either answer returns -32.
                var dialogResult = MutableMessageBox(Lang.Get("SoapclientAutologin"), MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                if (dialogResult == DialogResult.Yes)
                {
                    System.Diagnostics.Process.Start("www.provider.example/account/login-data");
                }

                return -32;
            }
            else
            {
                Program.Log("Errorcode: " + errorCode + "Errormessage: " + errorMessage, common.LogLevel.Alert);
                return -34;
            }
        }

        /// <summary>
        /// Makes at most two attempts. It returns 0 as soon as the service answers, caches the
        /// reply in dorleriaUser, and leaves judging errorCode to the public caller.
        /// </summary>
        private int IdentifyUser(bool ForceUserCreation, out string errorCode, out string errorMessage)
        {
            // The out parameters are assigned first so the -34 path hands back empty strings.
            errorCode = "";
            errorMessage = "";

            //Webservice-Client dorleria
            try
            {
                dorleriaUser = _soapClientDorleria.identifyUser(ForceUserCreation);
            }
            catch ( Exception )
            {
                // The single retry runs immediately with the same argument.
                Program.Log("IdentifyUser DORLERIA #1 failed. Retrying...", common.LogLevel.Warn);

                try
                {
                    dorleriaUser = _soapClientDorleria.identifyUser(ForceUserCreation);
                }
                catch ( Exception )
                {
                    Program.Log("IdentifyUser DORLERIA #2 failed.", common.LogLevel.Alert);
                    // On this path dorleriaUser keeps whatever value it held before.
                    return -34;
                }
            }

            errorCode = dorleriaUser.errorCode;
            errorMessage = dorleriaUser.errorMessage;

            Program.Log("Identify Provider User - Name: " + dorleriaUser.name + "; ID: " + dorleriaUser.customerID + "; License type: " + dorleriaUser.licenseType + "; Code: " + dorleriaUser.errorCode + "; Error message: " + dorleriaUser.errorMessage, common.LogLevel.Info);

            return 0;
        }

        /// <summary>
        /// Same two-attempt pattern as the DORLERIA overload, sending an empty request.
        /// </summary>
        private int IdentifyUser(out string errorCode, out string errorMessage)
        {
            errorCode = "";
            errorMessage = "";

            //Webservice-Client msav
            IdentifyUserRequest identifyUserReq = new IdentifyUserRequest();
            // The same request object is sent on both attempts.
            try
            {
                msavUser = _soapClientMSAV.identifyUser(identifyUserReq);
            }
            catch ( Exception )
            {
                Program.Log("IdentifyUser MSAV #1 failed. Retrying...", common.LogLevel.Warn);

                try
                {
                    msavUser = _soapClientMSAV.identifyUser(identifyUserReq);
                }
                catch ( Exception )
                {
                    Program.Log("IdentifyUser MSAV #2 failed.", common.LogLevel.Alert);
                    return -34;
                }
            }

            // The enum is turned into its name so the public caller can compare it with the same
            // strings, such as "OK", used for DORLERIA.
            errorCode = msavUser.code.ToString();
            errorMessage = msavUser.errorMessage;

            Program.Log("Identify MSAV User: Code " + msavUser.code.ToString() + "; Error message: " + msavUser.errorMessage + "; Mail: " + msavUser.email + "; Status: " + msavUser.userStatus, common.LogLevel.Info);

            return 0;
        }

        /// <summary>
        /// Asks the MSAV service to send a TAN to the given number. It returns 0 only for
        /// ReturnCode.OK and -23 for any other code or an exception, and it changes no cached
        /// state.
        /// </summary>
        public int RequestTAN(string phoneNumber)
        {
            //Webservice-Client msav
            var reqRequestTan = new RequestTANRequest();
            reqRequestTan.msisdn = phoneNumber;
            try
            {
                var res = _soapClientMSAV.requestTAN(reqRequestTan);

                Program.Log("Requesting TAN: Code " + res.code.ToString() + "; Error message: " + res.errorMessage, common.LogLevel.Info);

                if ( res != null && res.code == ReturnCode.OK )
                {
                    return 0;
                }

                return -23;
            }
            catch ( Exception )
            {
                return -23;
            }
        }

        /// <summary>
        /// The reply is cached in tanUser even when it is not OK. Only an OK reply switches
        /// _productType to TAN. Exceptions from the service call are not caught here.
        /// </summary>
        public int SendTAN(string phoneNumber, string tan)
        {
            IdentifyUserTANRequest identifyUserTanReq = new IdentifyUserTANRequest();
            identifyUserTanReq.msisdn = phoneNumber;
            identifyUserTanReq.tan = tan;

            tanUser = _soapClientMSAV.identifyUserTAN(identifyUserTanReq);
            Program.Log("Identifying User via TAN: Code " + tanUser.code.ToString() + "; Error message: " + tanUser.errorMessage + "; Status: " + tanUser.userStatus, common.LogLevel.Info);

            if ( tanUser != null && tanUser.code == ReturnCode.OK )
            {
                _productType = ProductType.TAN;
                return 0;
            }

            return -23;
        }

        /// <summary>
        /// Returns an empty string when no DORLERIA client exists; otherwise whatever the service
        /// returns.
        /// </summary>
        public string setStatusReport(string serial, uint checksumSecId, string hostname, string windowsVersion, byte[] fileBytes)
        {
            // Passes the service's string through unchanged.
            if ( _soapClientDorleria != null )
            {
                return _soapClientDorleria.setStatusReport(serial, checksumSecId, hostname, windowsVersion, fileBytes);
            }

            return String.Empty;
        }

        public string setEmail(string email)
        {
            if ( _soapClientMSAV != null )
            {
                SetEmailRequest setEmailRequest = new SetEmailRequest();
                setEmailRequest.email = email;

                SetEmailResponse response = _soapClientMSAV.setEmail(setEmailRequest);

                // Returns the response code's enum name, for example "OK".
                return response.code.ToString();
            }

            return String.Empty;
        }

        public string addService(string email, string soc, out string licenseKey)
        {
            if ( _soapClientMSAV != null )
            {
                AddServiceRequest addServiceRequest = new AddServiceRequest();
                addServiceRequest.email = email;
                addServiceRequest.soc = soc;

                AddServiceResponse response = new AddServiceResponse();
                // The AddServiceResponse created on the line above is replaced by the service's
                // reply.
                response = _soapClientMSAV.addService(addServiceRequest);

                licenseKey = response.licenseKey;

                return response.code.ToString();
            }

            // licenseKey is assigned on both paths, as an out parameter must be.
            licenseKey = String.Empty;
            return String.Empty;
        }

        /// <summary>
        /// For example, IdentifyUser(MSAV) followed by a successful SendTAN makes this return
        /// tanUser.licenseKey, not msavUser.licenseKey. It returns empty when the product is
        /// UNKNOWN or the matching cache is null.
        /// </summary>
        public string GetLicenseKey()
        {
            if ( _productType == ProductType.DORLERIA )
            {
                if ( dorleriaUser != null )
                {
                    return dorleriaUser.licenseKey;
                }
            }
            else if ( _productType == ProductType.MSAV )
            {
                if ( msavUser != null )
                {
                    return msavUser.licenseKey;
                }
            }
            else if ( _productType == ProductType.TAN )
            {
                if ( tanUser != null )
                {
                    return tanUser.licenseKey;
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Reads the DORLERIA cache regardless of _productType.
        /// </summary>
        public string GetLicenseType()
        {
            if ( dorleriaUser != null )
            {
                return dorleriaUser.licenseType;
            }

            return String.Empty;
        }

        /// <summary>
        /// This getter and the two below it read the MSAV identify reply, never tanUser.
        /// </summary>
        public string GetUserStatus()
        {
            if ( msavUser != null )
            {
                return msavUser.userStatus;
            }

            return String.Empty;
        }

        public string GetEmail()
        {
            if ( msavUser != null )
            {
                return msavUser.email;
            }

            return String.Empty;
        }

        public string GetAgb()
        {
            if ( msavUser != null )
            {
                return msavUser.agb;
            }

            return String.Empty;
        }

        /// <summary>
        /// These three caches stay null until a service call assigns them, and each later call
        /// overwrites them.
        /// </summary>
        private DorleriaUser dorleriaUser = null;
        private soapclient.IdentifyUserResponse msavUser = null;
        private soapclient.IdentifyUserResponse tanUser = null;

        /// <summary>
        /// Set once in the constructor and used only for the autologin prompt.
        /// </summary>
        MessageBoxDelegate MutableMessageBox;
    }
}
