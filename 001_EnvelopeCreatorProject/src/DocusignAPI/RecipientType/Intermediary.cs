/*
 * Intermediary role; IntermediariesBuilder writes its email and name edit flags as
 * canEditRecipientEmails and canEditRecipientNames.
 */
namespace EnvelopeCreatorProject.DocusignAPI.RecipientType
{
    public class Intermediary : BaseRecipientType
    {
        public bool CanEditEmail { get; set; }

        public bool CanEditName { get; set; }

        public override RecipientTypeCode GetType()
            => RecipientTypeCode.Intermediary;
    }
}
