/*
 * Adds an smsAuthentication object holding the sender's numbers after the shared lookup fields.
 * The authentication must be an SmsRecipientAuthentication with a non-null number list, or the
 * cast or Select throws. Each number is quoted and escaped, and an empty list gives an empty
 * array.
 */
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
            this._identityCheckJson.AppendLine("\"smsAuthentication\":{");
            this._identityCheckJson.AppendLine("\"senderProvidedNumbers\":[");
            this._identityCheckJson.AppendLine(string.Join(",", ((SmsRecipientAuthentication)recipient.RecipientAuthentication).SenderProvidedNumbers.Select(n => JsonConvert.ToString(n))));
            this._identityCheckJson.AppendLine("]");
            this._identityCheckJson.Append("},");

            return this._identityCheckJson.ToString();
        }
    }
}
