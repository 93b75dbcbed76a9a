// Stand-in for the Dorleria licence server, which this machine cannot reach. It listens on the
// address of the SOPACLIENT_URL_DORLERIA setting and answers every SOAP call of the licence service
// with a refusal: errorCode NOT_AUTH, or the answer "NOT_AUTH" where the call returns a string. It
// never grants anything.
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
            Uri service = new Uri(ConfigurationManager.AppSettings["SOPACLIENT_URL_DORLERIA"]);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(service.GetLeftPart(UriPartial.Authority) + "/");
            listener.Start();
            Console.WriteLine("licenseserver: refusing every call at " + service);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context, service.AbsolutePath);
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

        private static void Answer(HttpListenerContext context, string servicePath)
        {
            if (context.Request.HttpMethod != "POST" || context.Request.Url.AbsolutePath.TrimEnd('/') != servicePath.TrimEnd('/'))
            {
                context.Response.StatusCode = 404;
                return;
            }

            XElement call = XDocument.Load(context.Request.InputStream).Root.Element(SOAP + "Body").Elements().First();
            XNamespace ns = call.Name.Namespace;
            string method = call.Name.LocalName;
            Console.WriteLine("licenseserver: " + method + " refused");

            // setStatusReport answers with a string; every other call with a user or session.
            object refusal = method == "setStatusReport"
                ? (object)"NOT_AUTH"
                : new object[] { new XElement(ns + "errorCode", "NOT_AUTH"), new XElement(ns + "errorMessage", "Not authorized.") };
            XDocument answer = new XDocument(
                new XElement(SOAP + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", SOAP),
                    new XElement(SOAP + "Body",
                        new XElement(ns + (method + "Response"),
                            new XElement(ns + "return", refusal)))));

            byte[] body = Encoding.UTF8.GetBytes(answer.ToString(SaveOptions.DisableFormatting));
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
        }
    }
}
