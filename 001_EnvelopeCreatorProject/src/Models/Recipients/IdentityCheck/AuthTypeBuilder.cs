/*
 * Base for the identity-check builders. It owns a StringBuilder that Build fills with the shared
 * lookup fields, and subclasses then extend and return that text.
 */
namespace EnvelopeCreatorProject.Models.Recipients.IdentityCheck
{
    using System.Text;
    using DocusignAPI;
    using Newtonsoft.Json;

    public abstract class AuthTypeBuilder
    {
        protected StringBuilder _identityCheckJson;

        protected AuthTypeBuilder()
        {
            this._identityCheckJson = new StringBuilder();
        }

        public void Build(Recipient recipient)
        {
            // Appends without clearing the buffer, so a second call on the same instance repeats
            // the fields. The boolean is written quoted as "True" or "False", and the name is
            // escaped by JsonConvert.ToString.
            this._identityCheckJson.AppendLine($"{"\""}requireIdLookup{"\""}:{"\""}{recipient.RecipientAuthentication.RequireIDLookup}{"\""},{"\""}idCheckConfigurationName{"\""}:{JsonConvert.ToString(recipient.RecipientAuthentication.IDCheckConfigurationName)},");
        }
    }
}
