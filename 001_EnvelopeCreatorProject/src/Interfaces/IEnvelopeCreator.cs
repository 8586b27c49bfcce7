/*
 * Contract for creating an envelope from account authentication and envelope data.
 */
namespace EnvelopeCreatorProject.Interfaces
{
    using Models;
    public interface IEnvelopeCreator
    {
        EnvelopeResult CreateEnvelope(AccountAuthentication authentication, EnvelopeData EData);
    }
}
