/*
 * Emits a fixed fragment that turns lookup off, whatever the recipient's authentication settings
 * are.
 */
namespace EnvelopeCreatorProject.Models.Recipients.IdentityCheckBuilders
{
    using DocusignAPI;
    public class NoAuthTypeBuilder : IIdentityCheckBuilder
    {
        public string Build(Recipient recipient)
        {
            return "\"requireIdLookup\":\"false\",";
        }
    }
}
