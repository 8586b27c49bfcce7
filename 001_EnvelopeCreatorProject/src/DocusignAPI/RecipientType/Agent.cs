/*
 * Defines the agent role with its email and name edit flags, and the RecipientTypeCode names that
 * Recipient parses from SendType.
 */
namespace EnvelopeCreatorProject.DocusignAPI.RecipientType
{
    public class Agent : BaseRecipientType
    {
        public bool CanEditEmail { get; set; }

        public bool CanEditName { get; set; }

        public override RecipientTypeCode GetType()
            => RecipientTypeCode.Agent;
    }

    public enum RecipientTypeCode
    {
        CarbonCopy,
        Signer,
        InPersonSigner,
        Agent,
        CertifiedDelivery,
        Editor,
        Intermediary
    }
}
