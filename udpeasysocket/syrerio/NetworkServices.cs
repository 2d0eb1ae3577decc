/*
 * Wraps DNS lookups and a simple HTTP GET for the rest of the program. GetIPFromDNS and
 * GetAllIPFromDNS resolve a host name through Dns.GetHostByName; one returns the first address as
 * text and the other returns all addresses. GetHostName returns the local machine name. GetWebPage
 * downloads a page with optional credentials and a 10-second timeout, joining its lines into one
 * string. It reports failures through its return value rather than by throwing: an HTTP status
 * code as text, a stack trace, or an empty string.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.IO;

namespace syrerio
{
         
    public class NetworkServices
    {

        /// <summary>
        /// Returns the first resolved address as a string, or null when the lookup succeeds but
        /// yields no addresses. Lookup exceptions are not caught here, so they reach the caller.
        /// </summary>
        public static string GetIPFromDNS(string FQDN)
        {
            // get the IPHostEntry for this FQDN
            IPHostEntry entry = Dns.GetHostByName(FQDN);
            IPAddress[] addresses = entry.AddressList;

            if (addresses.Length > 0)
            {
                return addresses[0].ToString();
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// The list holds IPAddress objects rather than strings, unlike GetIPFromDNS. It is empty
        /// when no address resolves.
        /// </summary>
        public static System.Collections.ArrayList GetAllIPFromDNS(string FQDN)
        {
            // get the IPHostEntry for this FQDN
            IPHostEntry entry = Dns.GetHostByName(FQDN);
            IPAddress[] addresses = entry.AddressList;
            System.Collections.ArrayList returnList = 
                new System.Collections.ArrayList(addresses);
           
            return returnList;

        }

        public static string GetWebPage(string URL, string username,string password)
        {
            string HTML = "";
            HttpWebRequest HTTPRequest = null;
            HttpWebResponse HttpResponse = null;
            try
            {
                HTTPRequest = (HttpWebRequest)WebRequest.Create(URL);
                HTTPRequest.Timeout = 10000;
                HTTPRequest.AllowAutoRedirect = true;
                // Credentials are attached only when a username is given. The password is passed
                // along as is, even when it is null.
                if (username != null)
                {
                    NetworkCredential cred = new NetworkCredential(username, 
                        password, null);
                    HTTPRequest.Credentials = cred;
                }
                HTTPRequest.UserAgent = "SyreRioWin.NET";
                HttpResponse = (HttpWebResponse)HTTPRequest.GetResponse();
                StreamReader SR = new StreamReader(
                HttpResponse.GetResponseStream());
                // Lines are joined without their line breaks, so a body of "a", newline, "b" comes
                // back as "ab".
                string oneLine = SR.ReadLine();
                while (oneLine != null)
                {
                    HTML += oneLine;
                    oneLine = SR.ReadLine();
                }
                HttpResponse.Close();

                return HTML;
            }
            catch (WebException ex)
            {
                string retVal = null;
                Console.WriteLine(ex.Status.ToString());
                if (ex.Response != null)
                {
                    // When the server answered with an error status, the numeric code is returned
                    // as text; for example, 404 returns "404". Callers must tell such a code apart
                    // from page content.
                    retVal = ((int)((HttpWebResponse)ex.Response).StatusCode).ToString();
                    // Closed like a success response, so its connection is free for later requests.
                    ex.Response.Close();
                }
                else
                {
                    Utils.WriteLog("Network error accessing: " + URL);
                    Utils.WriteLog("---error message: " + ex.Message);
                    // With no response, such as after a timeout or a connection failure, the URL
                    // and message are logged and the stack trace is returned.
                    retVal = ex.StackTrace;
                }
                Console.WriteLine(retVal);
                return retVal;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                // Any other exception yields an empty string, which is the same value an empty
                // page would return.
                return "";
            }
        }

        public static string GetHostName()
        {
            return System.Net.Dns.GetHostName();
        }
    }
}
