/*
 * Signer role; it reports its code, so SendType gives "Signer".
 */
namespace EnvelopeCreatorProject.DocusignAPI.RecipientType
{
    public class Signer : BaseRecipientType
    {
        public override RecipientTypeCode GetType()
            => RecipientTypeCode.Signer;
    }
}
