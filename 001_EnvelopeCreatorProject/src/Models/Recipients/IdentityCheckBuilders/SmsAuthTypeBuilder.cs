namespace EnvelopeCreatorProject.Models.Recipients.IdentityCheckBuilders
{
    using System.Linq;
    using DocusignAPI;
    using IdentityCheck;
    using Newtonsoft.Json;
    public class SmsAuthTypeBuilder : AuthTypeBuilder, IIdentityCheckBuilder
    {
        public string Build(Recipient recipient)
        {
            base.Build(recipient);
            this._objRecipient.AppendLine("\"smsAuthentication\":{");
            this._objRecipient.AppendLine("\"senderProvidedNumbers\":[");
            this._objRecipient.AppendLine(string.Join(",", ((SmsRecipientAuthentication)recipient.RecipientAuthentication).SenderProvidedNumbers.Select(n => JsonConvert.ToString(n))));
            this._objRecipient.AppendLine("]");
            this._objRecipient.Append("},");

            return this._objRecipient.ToString();
        }
    }
}
