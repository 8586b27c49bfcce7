/*
 * In-person signer role; it reports its code, so SendType gives "InPersonSigner".
 */
namespace EnvelopeCreatorProject.DocusignAPI.RecipientType
{
    public class InPersonSigner : BaseRecipientType
    {
        public override RecipientTypeCode GetType()
            => RecipientTypeCode.InPersonSigner;
    }
}
