namespace EnvelopeCreatorProject.Models.Recipients.IdentityCheck
{
    using System.Text;
    using DocusignAPI;
    using Newtonsoft.Json;

    public abstract class AuthTypeBuilder
    {
        protected StringBuilder _objRecipient;

        protected AuthTypeBuilder()
        {
            this._objRecipient = new StringBuilder();
        }

        public void Build(Recipient recipient)
        {
            this._objRecipient.AppendLine($"{"\""}requireIdLookup{"\""}:{"\""}{recipient.RecipientAuthentication.RequireIDLookup}{"\""},{"\""}idCheckConfigurationName{"\""}:{JsonConvert.ToString(recipient.RecipientAuthentication.IDCheckConfigurationName)},");
        }
    }
}
