/*
 * Adds a phoneAuthentication object after the shared lookup fields. The recipient's authentication
 * must be a PhoneRecipientAuthentication, or each cast throws InvalidCastException. Flags are
 * written as quoted "True" or "False", matching the base fields.
 */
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
            this._identityCheckJson.AppendLine("\"phoneAuthentication\":{");
            this._identityCheckJson.AppendLine("\"senderProvidedNumbers\":[");
            // JsonConvert.ToString quotes and escapes each number, so a list of a and b becomes
            // "a","b". An empty list gives an empty array, and a null list throws in Select.
            this._identityCheckJson.AppendLine(string.Join(",", ((PhoneRecipientAuthentication) recipient.RecipientAuthentication).SenderProvidedNumbers.Select(n => JsonConvert.ToString(n))));
            this._identityCheckJson.AppendLine("],");
            this._identityCheckJson.AppendLine($"\"recipMayProvideNumber\":\"{((PhoneRecipientAuthentication) recipient.RecipientAuthentication).RecipMayProvideNumber.ToString()}\",");
            this._identityCheckJson.AppendLine($"\"validateRecipProvidedNumber\":\"{((PhoneRecipientAuthentication) recipient.RecipientAuthentication).ValidateRecipProvidedNumber.ToString()}\",");
            this._identityCheckJson.AppendLine($"\"recordVoicePrint\":\"{((PhoneRecipientAuthentication) recipient.RecipientAuthentication).RecordVoicePrint.ToString()}\"");
            // Closes the object with a trailing comma, like the shared fields before it.
            this._identityCheckJson.Append("},");
            return this._identityCheckJson.ToString();
        }
    }
}
