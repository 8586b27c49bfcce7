/*
 * Base for the recipient roles; GetType hides object.GetType and returns the role's code.
 */
namespace EnvelopeCreatorProject.DocusignAPI.RecipientType
{
    public abstract class BaseRecipientType
    {
        public abstract RecipientTypeCode GetType();        
    }
}
