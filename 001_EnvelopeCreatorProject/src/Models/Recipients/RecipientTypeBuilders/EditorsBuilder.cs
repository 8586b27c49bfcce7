/*
 * Builds one editor recipient as an object with email, name and the common fields, and wraps all
 * collected ones in an "editors" array.
 */
using System;
using Newtonsoft.Json;
using EnvelopeCreatorProject.DocusignAPI;

namespace EnvelopeCreatorProject.Models.Recipients.RecipientTypeBuilders
{
    internal class EditorsBuilder : RecipientTypeBuilder
    {
        protected override string GetData(Recipient objRecipient)
        {
            // A null email or name becomes an empty JSON string through JsonString.
            return
                $@"{{{'"'}email{'"'}:{JsonString(objRecipient.Email)},{'"'}name{'"'}:{JsonString(objRecipient.UserName)},{GetRecipientCommonInfo(objRecipient)}}}";
        }

        private static string JsonString(object value)
        {
            return JsonConvert.ToString(Convert.ToString(value));
        }

        internal override string GetRecipientsData()
        {
            return $@"{'"'}editors{'"'}:[{base.GetRecipientsData()}]";
        }
    }
}
