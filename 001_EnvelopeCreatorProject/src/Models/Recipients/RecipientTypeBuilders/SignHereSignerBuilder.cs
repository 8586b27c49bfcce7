/*
 * Builds the signers array. Each recipient becomes an object with email, name, the common
 * recipient info, signature info and the tabs from the lists passed to the base constructor.
 */
namespace EnvelopeCreatorProject.Models.Recipients.RecipientTypeBuilders
{
    using System.Collections.Generic;
    using DocusignAPI;
    using EnvelopeCreator.DocusignAPI;
    using Signers;
    using Newtonsoft.Json;
    internal class SignHereSignerBuilder : SignerRecipientsBuilder
    {
        internal SignHereSignerBuilder(
            List<Tab> signHereTabs,
            List<Tab> initialsTabs,
            List<Tab> dateSignedFields,
            List<HtmlTab> textTabs,
            List<HtmlTab> checkboxTabs,
            List<RadioGroupTab> radioGroupTabs)
            : base(signHereTabs, initialsTabs, dateSignedFields, textTabs, checkboxTabs, radioGroupTabs)
        {
        }

        protected override string GetData(Recipient recipient)
        {
            // The comma after the common info is added here, while the signature-info text runs
            // straight into the tab text, so any separator between those two must come from the
            // methods themselves.
            return $"{{{"\""}email{"\""}:{JsonConvert.ToString(recipient.Email)}," +
                    $"{"\""}name{"\""}:{JsonConvert.ToString(recipient.UserName)}," +
                    $"{GetRecipientCommonInfo(recipient)}," +
                    $"{GetSignatureInfoTo(recipient)}" +
                    $"{GetSignTabs(recipient)}}}";
        }

        internal override string GetRecipientsData()
            => @"""signers"":[" + base.GetRecipientsData() + "]";
    }
}
