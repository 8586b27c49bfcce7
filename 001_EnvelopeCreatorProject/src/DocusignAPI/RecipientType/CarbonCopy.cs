/*
 * Carbon-copy role; it reports its code, so SendType gives "CarbonCopy".
 */
namespace EnvelopeCreatorProject.DocusignAPI.RecipientType
{
    public class CarbonCopy : BaseRecipientType
    {
        public override RecipientTypeCode GetType()
            => RecipientTypeCode.CarbonCopy;
    }
}
