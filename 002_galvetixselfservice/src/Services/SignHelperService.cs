/*
 * Carries out the signing steps using values passed in by Startup. Two steps post through
 * DoRequest: a password-grant form post that returns an access token, and a JSON post of the
 * caller's body with that token as a bearer header. The second reply wraps its payload in
 * ErrorCode and ResultData. ResultData is deserialized into SelfServiceData with
 * PrivateMemberContractResolver. The other steps build account authentication from configuration
 * and hand it, with the envelope data, to EnvelopeTransporterCreator.
 */
using EnvelopeCreatorProject.Models;
using EnvelopeCreatorProject.Models.Signers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace galvetix.selfservice.Services
{
    public class SignHelperService : ISignHelperService
    {
        private string _UserName { get; }
        private string _Password { get; }
        private string _RenvifenOAuthTokenEndpoint { get; }

        private string _RenvifenDocusignSelfServiceEndpoint { get; }

        private string _DocusignAuthtoken { get; }

        private string _DocusignEnvironmentUrl { get; }

        private string _DocusignIntegratorKey { get; }
        private string _DocusignAPIVersion { get; }

        /// <summary>
        /// Neither logger is used in this class; both are only passed on to
        /// EnvelopeTransporterCreator in GenerateDocusignEnvelope.
        /// </summary>
        private Microsoft.Extensions.Logging.ILogger<OAuthSigner> _logger { get; }
        private Microsoft.Extensions.Logging.ILogger<EnvelopeCreatorProject.DocusignTokenHandler> _dthLogger { get; }

        public SignHelperService(
            string userName, 
            string password, 
            string renvifenOAuthTokenEndpoint, 
            string renvifenDocusignSelfServiceEndpoint, 
            string docusignAuthToken,
            string docusignEnvironmentUrl,
            string docusignIntegratorKey,
            string docusignAPIVersion,
            Microsoft.Extensions.Logging.ILogger<OAuthSigner> logger,   
            Microsoft.Extensions.Logging.ILogger<EnvelopeCreatorProject.DocusignTokenHandler> dthLogger
        ) {
            _UserName = userName;
            _Password = password;
            _RenvifenOAuthTokenEndpoint = renvifenOAuthTokenEndpoint;
            _RenvifenDocusignSelfServiceEndpoint = renvifenDocusignSelfServiceEndpoint;
            _DocusignAuthtoken = docusignAuthToken;
            _DocusignEnvironmentUrl = docusignEnvironmentUrl;
            _DocusignIntegratorKey = docusignIntegratorKey;
            _DocusignAPIVersion = docusignAPIVersion;
            _logger = logger;
            _dthLogger = dthLogger;
        }

        public SelfServiceData GetEnvelopeData(string jsonString, string renvifenToken) 
        {
            // Sends the token from GenerateRenvifenToken as the Authorization header, so the token
            // must be fetched first.
            List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>() {
                new KeyValuePair<string, string>("Authorization", "BEARER " + renvifenToken)
            };

            // Forwards the caller's JSON body unchanged to the self-service endpoint.
            var response = this.DoRequest(this._RenvifenDocusignSelfServiceEndpoint, jsonString, headers);
            JObject json = JObject.Parse(response);
            JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings{
                ContractResolver = new selfservice.ContractResolvers.PrivateMemberContractResolver()
            };
            // A non-zero ErrorCode throws with the whole response body in the message. If
            // ErrorCode or ResultData is missing, the indexer yields null and the access throws
            // instead.
            if (json["ErrorCode"].ToObject<int>() != 0)
                throw new Exception("Error getting self service data from Esignature endpoint. See the details in the response: " + response);
            // ResultData is turned back into text and deserialized with the private-member
            // resolver, so non-public members of SelfServiceData are filled too.
            SelfServiceData selfServiceData = JsonConvert.DeserializeObject<SelfServiceData>(json["ResultData"].ToString(), jsonSerializerSettings);
            return selfServiceData;
        }

        public EnvelopeResult GenerateDocusignEnvelope(SelfServiceData selfServiceData) 
        {
           
            // A new creator is built on every call from the configured integrator key, API version
            // and loggers.
            EnvelopeCreatorProject.EnvelopeTransporterCreator envelopeTransporterCreator = new EnvelopeCreatorProject.EnvelopeTransporterCreator(this._DocusignIntegratorKey, this._DocusignAPIVersion, this._logger, this._dthLogger);
                   
            // Expects AccountAuthentication to be set beforehand; SignController does this with
            // GetDocusignAuthentication.
            var dsResult = envelopeTransporterCreator.CreateEnvelope(selfServiceData.AccountAuthentication, selfServiceData.EnvelopeData);
            return dsResult;
                    
           

        }

        public string GenerateRenvifenToken () 
        {
            // The credentials are URL-encoded, so characters such as '&' or '=' in them do not
            // split the form fields. No extra headers are sent.
            var resp = this.DoRequest(this._RenvifenOAuthTokenEndpoint, "grant_type=password&username=" + WebUtility.UrlEncode(this._UserName) + "&password=" + WebUtility.UrlEncode(this._Password), null, "application/x-www-form-urlencoded");
            var jsonObject = JObject.Parse(resp);
            // Returns only the access_token field. A reply without it throws here.
            return jsonObject["access_token"].ToString();
        }

        public AccountAuthentication GetDocusignAuthentication () 
        {
            // Built fresh on each call from configuration, with an empty sender token and SOBOFlag
            // off.
            AccountAuthentication accountAuthentication = new AccountAuthentication{
                AuthToken = this._DocusignAuthtoken,
                SenderToken = "",
                SOBOFlag = false,
                EnvironmentURL = this._DocusignEnvironmentUrl
            };

            return accountAuthentication;
        }

        /// <summary>
        /// Posts the body with the given content type, which defaults to JSON, adds any headers,
        /// and returns the full response body as a string.
        /// </summary>
        private string DoRequest(string url, string body, List<KeyValuePair<string, string>> headers, string contentType = "application/json") 
        {
            WebRequest request = WebRequest.Create(url);
            request.ContentType = contentType;
            request.Method = "POST";

            if (headers != null) {
                foreach(var item in headers)
                    request.Headers.Add(item.Key, item.Value);
            }

            byte[] byteArray = Encoding.UTF8.GetBytes(body);
            // The length is the UTF-8 byte count, not the character count. For example, "é" is one
            // character but two bytes.
            request.ContentLength = byteArray.Length;
            using (Stream dataStream = request.GetRequestStream())
            {
                // Write the data to the request stream.  
                dataStream.Write(byteArray, 0, byteArray.Length);
                
                // GetResponse throws a WebException on error status codes, so callers only ever
                // parse bodies from successful replies.
                using (WebResponse response = request.GetResponse()) 
                {
                    Stream data = response.GetResponseStream();
                    string resp = new StreamReader(data).ReadToEnd();                   
                    return resp;
                }
                
            }
            
        }

    }
}
