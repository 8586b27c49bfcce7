/*
 * ID-check variant that emits only the shared fields, requireIdLookup and
 * idCheckConfigurationName.
 */
namespace EnvelopeCreatorProject.Models.Recipients.IdentityCheckBuilders
{
    using DocusignAPI;
    using IdentityCheck;


    public class IdCheckAuthTypeBuilder : AuthTypeBuilder, IIdentityCheckBuilder
    {
        public string Build(Recipient recipient)
        {
            base.Build(recipient);
            return this._identityCheckJson.ToString();
        }
    }
}
