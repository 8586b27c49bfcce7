/*
 * Social variant that emits only the shared lookup fields, the same text as
 * IdCheckAuthTypeBuilder.
 */
namespace EnvelopeCreatorProject.Models.Recipients.IdentityCheckBuilders
{
    using DocusignAPI;
    using IdentityCheck;
    public class SocialAuthTypeBuilder : AuthTypeBuilder, IIdentityCheckBuilder
    {
        public string Build(Recipient recipient)
        {
            base.Build(recipient);
            return this._identityCheckJson.ToString();
        }
    }
}
