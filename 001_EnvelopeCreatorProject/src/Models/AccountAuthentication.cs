/*
 * Holds the tokens and environment host for one request. A null AccountID makes getAuthBaseUrl use
 * the default login account.
 */
namespace EnvelopeCreatorProject.Models
{
    public class AccountAuthentication
    {
        public string SenderToken { get; set; }
        public string AuthToken { get; set; }
        public bool SOBOFlag { get; set; }

        public string EnvironmentURL;
        
        public int? AccountID { get; set; }
    }
}
