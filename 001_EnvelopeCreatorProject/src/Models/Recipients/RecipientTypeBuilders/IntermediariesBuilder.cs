/*
 * Builds the intermediaries array. Each recipient becomes an object with email, name, notification
 * inheritance, the role's edit permissions and the common recipient info.
 */
namespace EnvelopeCreatorProject.Models.Recipients.RecipientTypeBuilders
{
    using DocusignAPI;
    using EnvelopeCreatorProject.DocusignAPI.RecipientType;
    using Newtonsoft.Json;

    internal class IntermediariesBuilder : RecipientTypeBuilder
    {
        protected override string GetData(Recipient recipient)
        {
            // The booleans are written quoted as "True" or "False". The casts require
            // RecipientType to be an Intermediary and throw InvalidCastException for any other
            // role.
            return
                $"{{" +
                $"{"\""}email{"\""}:{JsonConvert.ToString(recipient.Email)}," +
                $"{"\""}name{"\""}:{JsonConvert.ToString(recipient.UserName)}," +
                $"{"\""}inheritEmailNotificationConfiguration{"\""}:{"\""}{recipient.InheritEmailNotificationConfiguration}{"\""}," +
                $"{"\""}canEditRecipientEmails{"\""}:{"\""}{((Intermediary)recipient.RecipientType).CanEditEmail}{"\""}," +
                $"{"\""}canEditRecipientNames{"\""}:{"\""}{((Intermediary)recipient.RecipientType).CanEditName}{"\""}," +
                $"{GetRecipientCommonInfo(recipient)}}}";
        }

        internal override string GetRecipientsData()
            => @"""intermediaries"":[" + base.GetRecipientsData() + "]";
    }
}
