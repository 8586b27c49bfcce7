/*
 * Editor role; it reports its code, so SendType gives "Editor".
 */
namespace EnvelopeCreatorProject.DocusignAPI.RecipientType
{
    public class Editor : BaseRecipientType
    {
        public override RecipientTypeCode GetType()
            => RecipientTypeCode.Editor;
    }
}
