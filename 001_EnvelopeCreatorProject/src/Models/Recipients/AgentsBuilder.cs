/*
 * Builds the JSON object for one agent recipient and wraps all collected agents in an "agents"
 * array.
 */
using System;
using Newtonsoft.Json;
using EnvelopeCreatorProject.DocusignAPI;
using RecipientType = EnvelopeCreatorProject.DocusignAPI.RecipientType;

namespace EnvelopeCreatorProject.Models.Recipients
{
    internal class AgentsBuilder : RecipientTypeBuilder
    {
        protected override string GetData(Recipient recipient)
        {
            // RecipientType is cast to RecipientType.Agent, so any other runtime type throws
            // InvalidCastException. The two edit flags pass through JsonString and are written as
            // quoted strings of their Convert.ToString text.
            return
                $@"{{{'"'}email{'"'}:{JsonString(recipient.Email)},{'"'}name{'"'}:{JsonString(recipient.UserName)},{'"'}canEditRecipientEmails{'"'}:{JsonString(((RecipientType.Agent) recipient.RecipientType).CanEditEmail)},{'"'}canEditRecipientNames{'"'}:{JsonString(((RecipientType.Agent) recipient.RecipientType).CanEditName)},{GetRecipientCommonInfo(recipient)}}}";
        }

        private static string JsonString(object value)
        {
            return JsonConvert.ToString(Convert.ToString(value));
        }

        internal override string GetRecipientsData()
        {
            return $@"{'"'}agents{'"'}:[{base.GetRecipientsData()}]";
        }
    }
}
