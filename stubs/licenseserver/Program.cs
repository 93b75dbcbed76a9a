// Stand-in for the Dorleria and MSAV licence servers, which this machine cannot reach. It listens
// on the addresses of the SOAPCLIENT_URL_DORLERIA and SOAPCLIENT_URL_MSAV settings and answers every
// SOAP call with a refusal. Dorleria calls get errorCode NOT_AUTH, or the answer "NOT_AUTH" where
// the call returns a string; MSAV calls get code NOT_AUTH with an errorMessage in their bare
// response element. It never grants anything: no OK, no licence key and no TAN.
//   mono licenseserver.exe
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace licenseserver
{
    static class Program
    {
        private static readonly XNamespace SOAP = "http://schemas.xmlsoap.org/soap/envelope/";

        static void Main()
        {
            Uri service = new Uri(ConfigurationManager.AppSettings["SOAPCLIENT_URL_DORLERIA"]);
            Uri msavService = new Uri(ConfigurationManager.AppSettings["SOAPCLIENT_URL_MSAV"]);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(service.GetLeftPart(UriPartial.Authority) + "/");
            listener.Prefixes.Add(msavService.GetLeftPart(UriPartial.Authority) + "/");
            listener.Start();
            Console.WriteLine("licenseserver: refusing every call at " + service + " and " + msavService);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context, service.AbsolutePath, msavService.AbsolutePath);
                }
                catch (Exception ex)
                {
                    // Whatever the request was, the server goes on refusing.
                    Console.WriteLine("licenseserver: " + ex.Message);
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        private static void Answer(HttpListenerContext context, string servicePath, string msavServicePath)
        {
            string path = context.Request.Url.AbsolutePath.TrimEnd('/');
            bool msav = path == msavServicePath.TrimEnd('/');
            if (context.Request.HttpMethod != "POST" || !(msav || path == servicePath.TrimEnd('/')))
            {
                context.Response.StatusCode = 404;
                return;
            }

            XElement call = XDocument.Load(context.Request.InputStream).Root.Element(SOAP + "Body").Elements().First();
            XNamespace ns = call.Name.Namespace;
            string method = call.Name.LocalName;
            Console.WriteLine("licenseserver: " + method + " refused");

            XElement response;
            if (msav)
            {
                // Document/literal bare: the request element "xRequest" is answered by "xResponse".
                response = new XElement(ns + (method.Substring(0, method.Length - "Request".Length) + "Response"),
                    new XElement(ns + "code", "NOT_AUTH"), new XElement(ns + "errorMessage", "Not authorized."));
            }
            else
            {
                // setStatusReport answers with a string; every other call with a user or session.
                object refusal = method == "setStatusReport"
                    ? (object)"NOT_AUTH"
                    : new object[] { new XElement(ns + "errorCode", "NOT_AUTH"), new XElement(ns + "errorMessage", "Not authorized.") };
                response = new XElement(ns + (method + "Response"), new XElement(ns + "return", refusal));
            }
            XDocument answer = new XDocument(
                new XElement(SOAP + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", SOAP),
                    new XElement(SOAP + "Body", response)));

            byte[] body = Encoding.UTF8.GetBytes(answer.ToString(SaveOptions.DisableFormatting));
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
        }
    }
}
