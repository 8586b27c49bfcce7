/*
 * Holds the signer-related tab lists and provides helpers that build a recipient's "tabs" JSON
 * object and "signatureInfo" property. Each tab list is filtered down to the tabs whose
 * RecipientID equals the recipient's ID. Each kind of tab is written as a named array only when
 * that filter leaves something, and GetSignTabs joins the non-empty sections. GetData itself
 * returns an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using EnvelopeCreator.DocusignAPI;
using EnvelopeCreatorProject.DocusignAPI;
using EnvelopeCreatorProject.Models.Recipients.IdentityCheckBuilders;

namespace EnvelopeCreatorProject.Models.Recipients
{
    internal class SignerRecipientsBuilder : RecipientTypeBuilder
    {
        /// <summary>
        /// The lists are stored as passed in, not copied, and are only read by this class.
        /// </summary>
        private readonly List<Tab> _signHereTabs;
        private readonly List<Tab> _initialsTabs;
        private readonly List<Tab> _dateSignedFields;
        private readonly List<HtmlTab> _textTabs;
        private readonly List<HtmlTab> _checkboxTabs;
        private readonly List<RadioGroupTab> _radioGroupTabs;

        internal SignerRecipientsBuilder(List<Tab> signHereTabs, List<Tab> initialsTabs, List<Tab> dateSignedFields,
            List<HtmlTab> textTabs, List<HtmlTab> checkboxTabs, List<RadioGroupTab> radioGroupTabs)
        {
            _signHereTabs = signHereTabs;
            _initialsTabs = initialsTabs;
            _dateSignedFields = dateSignedFields;
            _textTabs = textTabs;
            _checkboxTabs = checkboxTabs;
            _radioGroupTabs = radioGroupTabs;
        }

        protected override string GetData(Recipient objRecipient)
        {
            return String.Empty;
        }

        private string GetTabs(List<Tab> tabs, Recipient objRecipient, String name)
        {
            // Matching uses exact string equality between RecipientID and the recipient's ID. A
            // recipient with no tabs of this kind gets an empty string, which GetTabSection then
            // drops.
            var tabsToInclude = tabs.FindAll(tab => tab.RecipientID == objRecipient.ID);

            if (!tabsToInclude.Any()) return String.Empty;
            return $@"{'"'}{name}{'"'}:[{string.Join(",", tabsToInclude.Select(getTabMetaData))}]";
        }

        private List<T> GetHtmlTabsToInclude<T>(List<T> tabs, string recipientId) where T : Tab
        {
            // The method is generic, so RadioGroupTab and HtmlTab lists, both Tab subtypes, share
            // one filter.
            return tabs.FindAll(tab => tab.RecipientID == recipientId);
        }

        private string GetHtmlTabs(List<HtmlTab> tabs, Recipient objRecipient, string name)
        {
            var tabsToInclude = GetHtmlTabsToInclude(tabs, objRecipient.ID);

            if (!tabsToInclude.Any()) return String.Empty;
            return $@"{'"'}{name}{'"'}:[{string.Join(",", tabsToInclude.Select(getHtmlTabMetadata))}]";
        }

        private string GetHtmlRadioGroupTabs(List<RadioGroupTab> tabs, Recipient objRecipient, string name)
        {
            var tabsToInclude = GetHtmlTabsToInclude(tabs, objRecipient.ID);

            if (!tabsToInclude.Any()) return String.Empty;
            return $@"{'"'}{name}{'"'}:[{string.Join(",", tabsToInclude.Select(getRadioGroupTabMetaData))}]";
        }

        protected string getRadioGroupTabMetaData(RadioGroupTab tab)
        {
            // Required and shared are written as bare JSON booleans, while ids go through
            // JsonString as quoted strings. The group name comes from FieldName. Radios must not
            // be null, because Select is called on it directly.
            return $@"{{{'"'}documentId{'"'}:{JsonString(tab.DocumentID)},
                {'"'}recipientId{'"'}:{JsonString(tab.RecipientID)},
                {'"'}groupName{'"'}:{JsonString(tab.FieldName)},
                {'"'}required{'"'}:{tab.Required.ToString().ToLower()},
                {'"'}shared{'"'}:{tab.Shared.ToString().ToLower()},
                {'"'}radios{'"'}:[{string.Join(",", tab.Radios.Select(getRadioTabMetaData))}]}}";
        }

        /// <summary>
        /// Writes one radio button of a group.
        /// </summary>
        protected string getRadioTabMetaData(RadioTab tab)
        {
            // Unlike in the group, selected and required are written here as quoted strings such
            // as "true". The line breaks and indentation inside the verbatim string are only
            // whitespace between JSON tokens.
            return $@"{{{'"'}xPosition{'"'}:{JsonString(tab.XPosition)}, 
                {'"'}yPosition{'"'}:{JsonString(tab.YPosition)},
                {'"'}pageNumber{'"'}:{JsonString(tab.PageNumber)},
                {'"'}selected{'"'}:{'"'}{tab.Selected.ToString().ToLower()}{'"'},
                {'"'}value{'"'}:{JsonString(tab.Value)},
                {'"'}required{'"'}:{'"'}{tab.Required.ToString().ToLower()}{'"'}}}";
        }

        protected string getHtmlTabMetadata(HtmlTab tab)
        {
            // Used for both text and checkbox tabs. Locked, required, shared and selected are bare
            // JSON booleans; every other field is a quoted string.
            return $@"{{{'"'}xPosition{'"'}:{JsonString(tab.XPosition)},
                {'"'}yPosition{'"'}:{JsonString(tab.YPosition)}, 
                {'"'}documentId{'"'}:{JsonString(tab.DocumentID)},
                {'"'}pageNumber{'"'}:{JsonString(tab.PageNumber)},
                {'"'}recipientId{'"'}:{JsonString(tab.RecipientID)},
                {'"'}tabLabel{'"'}:{JsonString(tab.TabLabel)},
                {'"'}value{'"'}:{JsonString(tab.Value)},
                {'"'}locked{'"'}:{tab.Locked.ToString().ToLower()},
                {'"'}required{'"'}:{tab.Required.ToString().ToLower()},
                {'"'}shared{'"'}:{tab.Shared.ToString().ToLower()},
                {'"'}selected{'"'}:{tab.Selected.ToString().ToLower()},
                {'"'}fontColor{'"'}:{JsonString(tab.FontColor)},
                {'"'}width{'"'}:{JsonString(tab.Width)}}}";
        }

        protected string getTabMetaData(Tab tab)
        {
            // Used for sign-here, initial-here and date-signed tabs. Optional is the only bare
            // boolean, and positions and ids are quoted strings.
            return $@"{{{'"'}xPosition{'"'}:{JsonString(tab.XPosition)},
                {'"'}yPosition{'"'}:{JsonString(tab.YPosition)}, 
                {'"'}documentId{'"'}:{JsonString(tab.DocumentID)},
                {'"'}pageNumber{'"'}:{JsonString(tab.PageNumber)},
                {'"'}recipientId{'"'}:{JsonString(tab.RecipientID)},
                {'"'}optional{'"'}:{tab.Optional.ToString().ToLower()}}}";
        }

        /// <summary>
        /// Returns an empty string when there is no signature info, else text ending in a comma, so
        /// the caller must not add a separator after it.
        /// </summary>
        protected string GetSignatureInfoTo(Recipient objRecipient)
        {
            if (objRecipient.SignatureInfo == null) return String.Empty;
            // Each of the three fields passes through JsonString, so a null one becomes an empty
            // JSON string.
            return
                $@"{'"'}signatureInfo{'"'}:{{{'"'}fontStyle{'"'}:{JsonString(objRecipient.SignatureInfo.FontStyle)},{'"'}signatureName{'"'}:{JsonString(objRecipient.SignatureInfo.SignatureName)},{'"'}signatureInitials{'"'}:{JsonString(objRecipient.SignatureInfo.SignatureInitials)}}},";
        }

        /// <summary>
        /// Null becomes an empty string and any other value becomes its text; either way the result
        /// is escaped and quoted.
        /// </summary>
        private static string JsonString(object value)
        {
            return JsonConvert.ToString(Convert.ToString(value));
        }

        protected string GetSignTabs(Recipient objRecipient)
        {
            // The order of this array fixes the order of keys inside the tabs object.
            var sections = new[]
            {
                GetTabs(_signHereTabs, objRecipient, "signHereTabs"),
                GetTabs(_initialsTabs, objRecipient, "initialHereTabs"),
                GetTabs(_dateSignedFields, objRecipient, "dateSignedTabs"),
                GetHtmlTabs(_textTabs, objRecipient, "textTabs"),
                GetHtmlTabs(_checkboxTabs, objRecipient, "checkboxTabs"),
                GetHtmlRadioGroupTabs(_radioGroupTabs, objRecipient, "radioGroupTabs")
            };
            var tabs = GetTabSection(sections);
            // One sign-here tab and one text tab for the recipient give
            // "tabs":{"signHereTabs":[{...}],"textTabs":[{...}]}, and no matching tabs give
            // "tabs":{}.
            return $@"{'"'}tabs{'"'}:{{{tabs}}}";
        }

        private string GetTabSection(params string[] tabs)
        {
            // Empty sections are removed before joining, so no stray commas appear between keys.
            return string.Join(",", tabs.AsEnumerable().Where(t => !string.IsNullOrEmpty(t)));
        }
    }
}
