/*
 * Exposes one POST endpoint that reads the raw request body as a string and passes it to
 * ISignHelperService in a fixed order. It gets a token, fetches the self-service envelope data
 * with that token, attaches account authentication, then creates the envelope and returns its
 * result. A failure in the data or envelope steps becomes a 500 response with a generic message.
 */
using EnvelopeCreatorProject.Models;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using galvetix.selfservice.Services;
using System;

namespace galvetix.selfservice.Controllers {

    [ApiController]
    public class SignController : ControllerBase {
        private ISignHelperService _helper { get; }

        public SignController(ISignHelperService helper) {
            this._helper = helper;
        }

        [HttpPost]
        [Route("sign/selfservice")]
        public async Task<EnvelopeResult> SelfService() {
                                    
            string jsonString = await this.RawJson(Request.Body);

            // The token is requested outside the try block, so a failure here does not get the
            // generic 500 wrapping.
            string token = this._helper.GenerateRenvifenToken();
                
            try
            {
                SelfServiceData envelopeData = this._helper.GetEnvelopeData(jsonString, token);
                // Replaces whatever authentication came back in the fetched data with the
                // configured one.
                envelopeData.AccountAuthentication = this._helper.GetDocusignAuthentication();
                EnvelopeResult envelopeCreatorResult = this._helper.GenerateDocusignEnvelope(envelopeData);
                return envelopeCreatorResult;
            }
            catch (Exception e)
            {                    
                // The exception text becomes the reason phrase, which must be a single line.
                // Carriage returns are removed and line feeds become spaces.
                throw new System.Web.Http.HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError) {
                    Content = new StringContent("An error occurred, please try again or contact the administrator."),
                    ReasonPhrase = e.Message.Replace("\r", "").Replace("\n", " ")
                });
            }

           
        }

        /// <summary>
        /// Disposing the reader also disposes the request body stream.
        /// </summary>
        private async Task<string> RawJson(Stream stream) 
        {
            using(StreamReader reader = new StreamReader(stream))
            {
                return await reader.ReadToEndAsync();
            }
        }

    }
}
