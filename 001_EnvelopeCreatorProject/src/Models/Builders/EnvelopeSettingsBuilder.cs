/*
 * Writes the envelope-level settings as JSON properties into a shared StringBuilder, one per line
 * and each ending with a comma, so more properties must follow them. Flags become quoted lowercase
 * strings, and the two optional ids and three optional nested objects are skipped when absent.
 * Notification and custom fields are serialized by Newtonsoft with camel-case names, while email
 * settings are assembled by hand.
 */
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace EnvelopeCreatorProject.Models.Builders
{
    internal class EnvelopeSettingsBuilder : IEnvelopeBuilder
    {
        private readonly EnvelopeSettings _settings;

        internal EnvelopeSettingsBuilder(EnvelopeSettings settings)
        {
            _settings = settings;
        }

        public void BuildTo(StringBuilder strBuilder)
        {
            // Each flag's ToString() text is lowercased and quoted, so a bool true is written as
            // "true", which is a JSON string rather than a JSON boolean.
            strBuilder.AppendLine($"\"allowMarkup\":\"{_settings.AllowMarkup.ToString().ToLower()}\",");
            strBuilder.AppendLine($"\"allowReassign\":\"{_settings.AllowReassign.ToString().ToLower()}\",");
            strBuilder.AppendLine($"\"allowRecipientRecursion\":\"{_settings.AllowRecipientRecursion.ToString().ToLower()}\",");
            strBuilder.AppendLine($"\"asynchronous\":\"{_settings.Asynchronous.ToString().ToLower()}\",");
            strBuilder.AppendLine($"\"authoritativeCopy\":\"{_settings.AuthoritativeCopy.ToString().ToLower()}\",");
            strBuilder.AppendLine($"\"autoNavigation\":\"{_settings.AutoNavigation.ToString().ToLower()}\",");
            // BrandId is left out entirely when null or empty; when present, JsonString escapes
            // and quotes it. TransactionId below follows the same rule.
            if (!string.IsNullOrEmpty(_settings.BrandId))
                strBuilder.AppendLine($"\"brandId\":{JsonString(_settings.BrandId)},");
            strBuilder.AppendLine($"\"brandLock\":\"{_settings.BrandLock.ToString().ToLower()}\",");
            strBuilder.AppendLine($"\"enableWetSign\":\"{_settings.EnableWetSign.ToString().ToLower()}\",");
            strBuilder.AppendLine($"\"messageLock\":\"{_settings.MessageLock.ToString().ToLower()}\",");
            strBuilder.AppendLine($"\"recipientsLock\":\"{_settings.RecipientsLock.ToString().ToLower()}\",");
            strBuilder.AppendLine($"\"signingLocation\":\"{GetSigningLocation(_settings.SigningLocation)}\",");
            if (!string.IsNullOrEmpty(_settings.TransactionId))
                strBuilder.AppendLine($"\"transactionId\":{JsonString(_settings.TransactionId)},");
            strBuilder.AppendLine($"\"useDisclosure\":\"{_settings.UseDisclosure.ToString().ToLower()}\",");
            strBuilder.AppendLine($"\"enforceSignerVisibility\":\"{_settings.EnforceSignerVisibility.ToString().ToLower()}\",");

            // Each nested object is written only when non-null and, like every line here, ends
            // with a comma.
            if (_settings.Notification != null)
                strBuilder.AppendLine("\"notification\":" + GetNotification(_settings.Notification) + ",");
            if (_settings.EmailSettings != null) strBuilder.AppendLine("\"emailSettings\":" + GetEmailSettings(_settings.EmailSettings) + ",");
            if (_settings.CustomFields != null)
                strBuilder.AppendLine("\"customFields\":" + GetCustomFields(_settings.CustomFields) + ",");
        }

        private string GetNotification(DocusignNotificationSettings docusignNotificationSettings)
        {
            // CamelCasePropertyNamesContractResolver turns a property such as UseAccountDefaults
            // into useAccountDefaults in the output.
            return JsonConvert.SerializeObject(docusignNotificationSettings, new JsonSerializerSettings()
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            });
        }

        private string GetEmailSettings(DocusignEmailSettings emailSettings)
        {
            // BccEmailAddresses is passed straight to Select, so it must not be null; an empty
            // list gives "bccEmailAddresses":[]. Two addresses a and b give
            // [{"email":"a"},{"email":"b"}]. The reply fields go through JsonString, so a null one
            // becomes "".
            return
                $"{{\"replyEmailAddressOverride\":{JsonString(emailSettings.ReplyEmailAddressOverride)},\"replyEmailNameOverride\":{JsonString(emailSettings.ReplyEmailNameOverride)},\"bccEmailAddresses\":[{string.Join(",", emailSettings.BccEmailAddresses.Select(x => $"{{\"email\":{JsonString(x)}}}"))}]}}";
        }

        private static string JsonString(object value)
        {
            // Convert.ToString turns null into an empty string and any other value into its text.
            // JsonConvert.ToString then escapes and quotes that text, so every value written this
            // way is a JSON string.
            return JsonConvert.ToString(Convert.ToString(value));
        }

        private string GetCustomFields(DocusignCustomFields customFields)
        {
            return JsonConvert.SerializeObject(customFields, new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            });
        }

        private string GetSigningLocation(SignLocation signLocation)
        {
            // Any value other than SignLocation.Online is written as InPerson.
            return signLocation == SignLocation.Online ? "Online" : "InPerson";
        }
    }
}
