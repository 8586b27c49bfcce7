namespace EnvelopeCreatorProject.Models.Recipients.IdentityCheckBuilders
{
    using DocusignAPI;
    using IdentityCheck;
    public class SmsAuthTypeBuilder : AuthTypeBuilder, IIdentityCheckBuilder
    {
        public string Build(Recipient recipient)
        {
            base.Build(recipient);
            this._objRecipient.AppendLine("\"smsAuthentication\":{");
            this._objRecipient.AppendLine("\"senderProvidedNumbers\":[");
            this._objRecipient.AppendLine(string.Join(",", ((SmsRecipientAuthentication)recipient.RecipientAuthentication).SenderProvidedNumbers));
            this._objRecipient.AppendLine("]");
            this._objRecipient.Append("},");

            return this._objRecipient.ToString();
        }
    }
}
