/*
 * Builds the inPersonSigners array, adding host details to each recipient. Each recipient becomes
 * one object made of host and signer fields, the common recipient info, the signature info and the
 * tabs from the lists given to the constructor. GetRecipientsData wraps the result under the
 * inPersonSigners key.
 */
namespace EnvelopeCreatorProject.Models.Recipients.RecipientTypeBuilders
{
    using System.Collections.Generic;
    using Exceptions;
    using DocusignAPI;
    using EnvelopeCreator.DocusignAPI;
    using Signers;
    using Newtonsoft.Json;
    internal class InPersonSignersBuilder : SignerRecipientsBuilder
    {
        private readonly HostSigner _host;
        internal InPersonSignersBuilder(
             List<Tab> signTabs,
             List<Tab> initialsTabs,
             List<Tab> dateSignedFields,
             List<HtmlTab> textTabs,
             List<HtmlTab> checkboxTabs,
             List<RadioGroupTab> radioGroupTabs,
             HostSigner host)
            : base(signTabs, initialsTabs, dateSignedFields, textTabs, checkboxTabs, radioGroupTabs)
        {
            this._host = host;
        }

        protected override string GetData(Recipient objRecipient)
        {
            // An in-person signer needs a host with both an email and a name; a missing host, or
            // an empty value for either, throws before any text is built.
            if (this._host == null || string.IsNullOrEmpty(_host.HostEmail) || string.IsNullOrEmpty(_host.HostName))
            {
                throw new SignerHostNullException();
            }

            return $"{{{GetRecipientInPersonInfo(objRecipient)},{GetSignatureInfoTo(objRecipient)}{GetSignTabs(objRecipient)}}}";
        }

        private string GetRecipientInPersonInfo(Recipient recipient)
        {
            // {0} is a literal quote, so the output reads "hostEmail":value,"hostName":value and
            // so on. JsonConvert.ToString quotes and escapes each value, and the common info
            // follows the last comma.
            return string.Format(
                "{0}hostEmail{0}:{1},{0}hostName{0}:{2},{0}signerName{0}:{3},{0}signerEmail{0}:{4},{0}roleName{0}:{5},{6}",
                "\"",
                JsonConvert.ToString(_host.HostEmail),
                JsonConvert.ToString(_host.HostName),
                JsonConvert.ToString(recipient.UserName),
                JsonConvert.ToString(recipient.Email),
                JsonConvert.ToString(recipient.RoleName),
                this.GetRecipientCommonInfo(recipient));
        }

        internal override string GetRecipientsData()
            => @"""inPersonSigners"":[" + base.GetRecipientsData() + "]";
    }
}
