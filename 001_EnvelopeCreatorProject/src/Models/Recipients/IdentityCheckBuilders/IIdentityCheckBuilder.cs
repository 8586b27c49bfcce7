/*
 * Contract that returns a recipient's identity-check fields as a JSON fragment.
 */
namespace EnvelopeCreatorProject.Models.Recipients.IdentityCheckBuilders
{
    using DocusignAPI;
    public interface IIdentityCheckBuilder
    {
        string Build(Recipient recipient);
    }
}
