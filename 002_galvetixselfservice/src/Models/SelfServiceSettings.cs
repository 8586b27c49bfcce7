/*
 * Holds the values that Startup binds from the SelfServiceSettings configuration section:
 * credentials and endpoints for the token and data requests, plus the envelope account token,
 * environment URL, integrator key and API version.
 */
namespace galvetix.selfservice.Models {
    public class SelfServiceSettings 
    {
        public string RENVIFEN_USERNAME { get; set; }
        public string RENVIFEN_PASSWORD { get; set; }
        public string RENVIFEN_OAUTHTOKEN_ENDPOINT { get; set; }
        public string RENVIFEN_DOCUSIGN_SELFSERVICE_ENDPOINT { get;set; }

        public string DOCUSIGN_ENVIRONMENT_URL { get;set; }

        public string DOCUSIGN_AUTHTOKEN { get;set; }

        public string DocusignAPIVersion { get; set; }

        public string DocusignIntegratorKey { get; set; }
    }
}
