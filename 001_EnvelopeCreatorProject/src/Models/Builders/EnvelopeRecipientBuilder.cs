/*
 * Writes the envelope's "recipients" JSON object into a shared StringBuilder. It splits the tabs
 * into sign-here and initial-here lists and creates one RecipientTypeBuilder per recipient type
 * code. It feeds each recipient to the builder for its code, then joins the sections of only the
 * types that occur. The builders are created inside BuildTo, so each call starts with empty
 * per-type lists.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EnvelopeCreatorProject.DocusignAPI;
using EnvelopeCreatorProject.Models.Recipients;
using EnvelopeCreatorProject.Models.Signers;
using EnvelopeCreatorProject.Models.Recipients.RecipientTypeBuilders;
using EnvelopeCreator.DocusignAPI;
using RecipientType = EnvelopeCreatorProject.DocusignAPI.RecipientType;

namespace EnvelopeCreatorProject.Models.Builders
{
    internal class EnvelopeRecipientBuilder : IEnvelopeBuilder
    {
        private readonly List<Recipient> _recipients;
        private readonly List<Tab> _tabs;
        private readonly List<Tab> _dateSignedFields;
        private readonly List<HtmlTab> _textTabs;
        private readonly List<HtmlTab> _checkboxTabs;
        private readonly List<RadioGroupTab> _radioGroupTabs;
        private readonly HostSigner _host;

        public EnvelopeRecipientBuilder(List<Recipient> recipients, List<Tab> tabs, List<Tab> dateSignedFields, List<HtmlTab> textTabs, List<HtmlTab> checkboxTabs, List<RadioGroupTab> radioGroupTabs, HostSigner host)
        {
            _recipients = recipients;
            _tabs = tabs;
            _dateSignedFields = dateSignedFields;
            _textTabs = textTabs;
            _checkboxTabs = checkboxTabs;
            _radioGroupTabs = radioGroupTabs;
            _host = host;
        }

        public void BuildTo(StringBuilder strBuilder)
        {
            // Only SignHere and InitialHere tabs reach the signer builders through these two
            // lists. Date-signed, text, checkbox and radio group tabs come from their own
            // constructor lists.
            var signTabs = _tabs.Where(t => t.Type == TabTypeCode.SignHere).ToList();
            var initialSignTabs = _tabs.Where(t => t.Type == TabTypeCode.InitialHere).ToList();

            var recipientTypeBuilders = new Dictionary<RecipientType.RecipientTypeCode, RecipientTypeBuilder>
            {
                { RecipientType.RecipientTypeCode.CarbonCopy, new CarbonCopiesBuilder()},
                { RecipientType.RecipientTypeCode.Signer, new SignHereSignerBuilder(signTabs, initialSignTabs, _dateSignedFields, _textTabs, _checkboxTabs, _radioGroupTabs)},
                { RecipientType.RecipientTypeCode.InPersonSigner, new InPersonSignersBuilder(signTabs, initialSignTabs, _dateSignedFields, _textTabs, _checkboxTabs, _radioGroupTabs, _host)},
                { RecipientType.RecipientTypeCode.Agent, new AgentsBuilder()},
                { RecipientType.RecipientTypeCode.CertifiedDelivery, new CertifiedDeliveriesBuilder()},
                { RecipientType.RecipientTypeCode.Editor, new EditorsBuilder()},
                { RecipientType.RecipientTypeCode.Intermediary, new IntermediariesBuilder()}
            };

            // Each recipient's GetType() code picks its builder, and a code missing from the
            // dictionary throws KeyNotFoundException. Recipients are added in list order, so that
            // order is kept inside each type's array.
            _recipients.ForEach(r => recipientTypeBuilders[r.GetType()].AddRecipientData(r));

            strBuilder.AppendLine("\"recipients\":{");
            // Distinct keeps first-occurrence order, so recipients [Signer, CarbonCopy, Signer]
            // give the signer section, then the carbon copy section, joined by one comma. With no
            // recipients the object is empty, and no comma is written after the closing brace.
            strBuilder.AppendLine(string.Join(",", _recipients.Select(r => r.GetType()).Distinct().Select(t => recipientTypeBuilders[t].GetRecipientsData())));
            strBuilder.AppendLine("}");
        }
    }
}
