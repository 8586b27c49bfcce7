/*
 * Talks to the DocuSign REST API over HTTPS to get and revoke OAuth2 access tokens and to read a
 * user's login account information. Each public method builds its endpoint from the environment
 * host, the API version and an action path through createDocusignURL. Token calls go through
 * makeRequest, which posts a form-encoded body. On a WebException it returns the literal string
 * "ERROR" and fills ErrorMessage, so callers test for that marker instead of catching the
 * exception. getAccountInformation sends its own GET with a bearer header and keeps any failure in
 * _error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using EnvelopeCreatorProject.Models;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace EnvelopeCreatorProject
{
	public class DocusignTokenHandler: IDocusignTokenHandler
	{
        /// <summary>
        /// Set only by getAccountInformation when its request throws; nothing in this class reads
        /// it.
        /// </summary>
        private string _error;
        /// <summary>
        /// Filled by makeRequest on a WebException. With no response it holds the inner (or outer)
        /// exception message; otherwise it holds the server's error and error_description joined by
        /// an underscore.
        /// </summary>
        public string ErrorMessage { get; set; }
        private ILogger<DocusignTokenHandler> logger;

        private readonly string _docusignAPIVersion;
        private readonly string _docusignIntegratorKey;


        public DocusignTokenHandler(string integratorKey, string APIVersion, ILogger<DocusignTokenHandler> logger)
        {
            _docusignAPIVersion = APIVersion;
            _docusignIntegratorKey = integratorKey;
            this.logger = logger;
        }

        /// <summary>
        /// Uses the OAuth2 password grant, with the integrator key as client_id. Each value is
        /// URL-encoded so an &amp; or = in a password cannot split the form body. Returns the
        /// access_token from the JSON reply, or an empty string when makeRequest reported "ERROR";
        /// the reason is then in ErrorMessage.
        /// </summary>
        public string getDocusignOauth2Token(string DocusignUsername, string DocusignPassword, string environmentURL)
        {
            string oauthToken = "";

            string docusignTokenURL = createDocusignURL("/oauth2/token", environmentURL);
            string tokenParams = $"grant_type=password&client_id={WebUtility.UrlEncode(_docusignIntegratorKey)}&username={WebUtility.UrlEncode(DocusignUsername)}&password={WebUtility.UrlEncode(DocusignPassword)}&scope=api";
            
            oauthToken = makeRequest(docusignTokenURL, "POST", "application/x-www-form-urlencoded", tokenParams);
            

            if (!oauthToken.Equals("ERROR"))
            {

                // The reply is read as a flat string map, and the indexer below throws
                // KeyNotFoundException if access_token is absent.
                var tokenKeyValuePair = JsonConvert.DeserializeObject<Dictionary<string, string>>(oauthToken);
                oauthToken = tokenKeyValuePair["access_token"];

            }
            else {

                oauthToken = "";
            }

            return oauthToken;
        }

        /// <summary>
        /// Returns 0 when the revoke call succeeds. Returns 1 when makeRequest reports "ERROR" or
        /// anything else throws; the latter is logged here.
        /// </summary>
        public int revokeDocusignOauth2Token(string DocusignToken, string environmentURL)
        {
            try
            {
                string docusignTokenRevokeURL = createDocusignURL("/oauth2/revoke", environmentURL);

                string tokenParams = "token=" + WebUtility.UrlEncode(DocusignToken);

                string oauthTokenRevokeResponse = makeRequest(docusignTokenRevokeURL, "POST", "application/x-www-form-urlencoded", tokenParams);

                return (oauthTokenRevokeResponse.Equals("ERROR")) ? 1 : 0;
            }
            catch (Exception ex)
            {
                logger.LogError("Error while trying to revoke Docusign OAuth token.  MESSAGE: " + ex.Message + ". STACK TRACE: " + ex.StackTrace);
                return 1;
            }
        }

        /// <summary>
        /// Sends data as a UTF-8 body and returns the response body as text. Only WebException is
        /// caught and turned into the "ERROR" marker; any other exception reaches the caller.
        /// </summary>
        private string makeRequest(string url, string type, string contentType, string data)
        {
            //Converting the string to be submitted to a byte array
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(data);

            string webResult = "";
            
            try
            {
                //Create webrequest and configure informations on connectivity
                var request = System.Net.WebRequest.Create(url);

                request.Method = type;
                request.ContentType = contentType;
                // The length is the UTF-8 byte count, not the character count, so "é" counts as
                // two bytes.
                request.ContentLength = bytes.Length;
                request.Credentials = CredentialCache.DefaultCredentials;

                if (!contentType.Equals("GET"))
                {
                    using (Stream requestStream = request.GetRequestStream())
                    {
                        requestStream.Write(bytes, 0, bytes.Length);
                    }
                }
                // Timeout is in milliseconds, so the call waits up to 60 seconds for a response.
                request.Timeout = 60000;
                //This web response object responds the webrequest based on the request method
                using (WebResponse webResponse = request.GetResponse())
                {


                    Stream webStream = webResponse.GetResponseStream();

                    //Converting the web response to UTF8 string format
                    webResult = new StreamReader(webStream, System.Text.Encoding.UTF8).ReadToEnd();

                }

            }
            catch (WebException webEx)
            {
                logger.LogError("Error on WebRequest to: URL " + url + "  MESSAGE: " + webEx.Message + ". STACK TRACE: " + webEx.StackTrace);

                webResult = "ERROR";

                // No response means no reply arrived, as with a connection failure, so the text
                // comes from the exception itself.
                if (webEx.Response == null)
                {
                    ErrorMessage = webEx.InnerException!=null ? webEx.InnerException.Message : webEx.Message;
                }
                else
                {

                    // The error body must be JSON holding both keys. For example,
                    // {"error":"invalid_grant","error_description":"x"} gives ErrorMessage
                    // "invalid_grant_x".
                    var stream = new StreamReader(webEx.Response.GetResponseStream()).ReadToEnd();
                    var obj = JsonConvert.DeserializeObject<Dictionary<string, string>>(stream);

                    ErrorMessage = obj["error"] + "_" + obj["error_description"];
                }

            }


            return webResult;
        }

        private string createDocusignURL(string actionPath, string environmentURL)
        {
            return "https://" + environmentURL + "/restapi/" + _docusignAPIVersion + actionPath;
        }

        /// <summary>
        /// Any exception is logged and kept in _error, and the still-empty string is then
        /// deserialized. Json.NET returns null for it, so callers get null on failure, which
        /// GetSigner checks for.
        /// </summary>
        public DocusignAccountInformation getAccountInformation(string token, string environmentURL)
        {
            string jsonAccountInfo = "";

            string url = createDocusignURL("/login_information", environmentURL);

            try
            {

                var request = (HttpWebRequest)HttpWebRequest.Create(url);
                request.Method = "GET";

                string authToken = "bearer " + token;

                request.Headers.Add("Authorization", authToken);
                request.Accept = "application/json";
                request.ContentType = "application/json";

                request.Timeout = 60000;
                using (WebResponse webResponse = request.GetResponse())
                {


                    Stream webStream = webResponse.GetResponseStream();

                    //Converting the web response to UTF8 string format
                    jsonAccountInfo = new StreamReader(webStream, System.Text.Encoding.UTF8).ReadToEnd();

                }


            }
            catch (Exception Ex)
            {
                logger.LogError("Error while trying to get Docusign Account Information.  MESSAGE: " + Ex.Message + ". STACK TRACE: " + Ex.StackTrace);
                _error = Ex.Message;
            }

            return JsonConvert.DeserializeObject<DocusignAccountInformation>(jsonAccountInfo);
        }
    }
}
