namespace EnvelopeCreatorProject.Models.Recipients.IdentityCheckBuilders
{
    using System.Linq;
    using DocusignAPI;
    using IdentityCheck;
    using Newtonsoft.Json;

    public class PhoneAuthTypeBuilder : AuthTypeBuilder, IIdentityCheckBuilder
    {
        public string Build(Recipient recipient)
        {
            base.Build(recipient);
            this._objRecipient.AppendLine("\"phoneAuthentication\":{");
            this._objRecipient.AppendLine("\"senderProvidedNumbers\":[");
            this._objRecipient.AppendLine(string.Join(",", ((PhoneRecipientAuthentication) recipient.RecipientAuthentication).SenderProvidedNumbers.Select(n => JsonConvert.ToString(n))));
            this._objRecipient.AppendLine("],");
            this._objRecipient.AppendLine($"\"recipMayProvideNumber\":\"{((PhoneRecipientAuthentication) recipient.RecipientAuthentication).RecipMayProvideNumber.ToString()}\",");
            this._objRecipient.AppendLine($"\"validateRecipProvidedNumber\":\"{((PhoneRecipientAuthentication) recipient.RecipientAuthentication).ValidateRecipProvidedNumber.ToString()}\",");
            this._objRecipient.AppendLine($"\"recordVoicePrint\":\"{((PhoneRecipientAuthentication) recipient.RecipientAuthentication).RecordVoicePrint.ToString()}\"");
            this._objRecipient.Append("},");
            return this._objRecipient.ToString();
        }
    }
}
