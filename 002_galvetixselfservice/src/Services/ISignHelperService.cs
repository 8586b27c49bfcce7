/*
 * Declares the four steps SignController calls in order: get a token, fetch envelope data with it,
 * build account authentication, then create the envelope.
 */
using EnvelopeCreatorProject.Models;

namespace galvetix.selfservice.Services
{
    public interface ISignHelperService
    {
        SelfServiceData GetEnvelopeData(string jsonString, string renvifenToken);

        string GenerateRenvifenToken();

        AccountAuthentication GetDocusignAuthentication();

        EnvelopeResult GenerateDocusignEnvelope(SelfServiceData selfServiceData);
    }
}
