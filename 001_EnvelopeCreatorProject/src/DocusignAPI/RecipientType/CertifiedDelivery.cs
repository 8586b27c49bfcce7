/*
 * Certified-delivery role; it reports its code, so SendType gives "CertifiedDelivery".
 */
namespace EnvelopeCreatorProject.DocusignAPI.RecipientType
{
    public class CertifiedDelivery : BaseRecipientType
    {
        public override RecipientTypeCode GetType()
            => RecipientTypeCode.CertifiedDelivery;
    }
}
