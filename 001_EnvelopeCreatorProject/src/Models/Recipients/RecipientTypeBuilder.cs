/*
 * Base for the per-type recipient builders. AddRecipientData stores one JSON object text per
 * recipient, taken from the subclass's GetData, and GetRecipientsData joins those texts with
 * commas for subclasses to wrap in a named array. Subclasses call GetRecipientCommonInfo for the
 * id, access code, identity check and routing order fields.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using EnvelopeCreatorProject.DocusignAPI;
using EnvelopeCreatorProject.Models.Recipients.IdentityCheckBuilders;
using EnvelopeCreator.DocusignAPI;
using System.Linq;

namespace EnvelopeCreatorProject.Models.Recipients
{
    internal abstract class RecipientTypeBuilder
    {
        protected List<string> _recipients;

        protected abstract string GetData(Recipient objRecipient);

        internal RecipientTypeBuilder()
        {
            _recipients = new List<string>();
        }

        internal void AddRecipientData(Recipient objRecipient)
        {
            _recipients.Add(GetData(objRecipient));
        }

        protected string GetRecipientCommonInfo(Recipient objRecipient)
        {
            // The identity check text is spliced in with no separator, so for valid JSON it must
            // be empty or end with a comma. RoutingOrder is converted to text and quoted, so 2
            // becomes "routingOrder":"2". RecipientAuthentication must not be null.
            return $@"{'"'}recipientId{'"'}:{JsonConvert.ToString(objRecipient.ID)},{'"'}accessCode{'"'}:{JsonConvert.ToString(objRecipient.AccessCode)},{GetIdentityCheckBuilder(objRecipient.RecipientAuthentication.IDCheckConfigurationName).Build(objRecipient)}{'"'}routingOrder{'"'}:{JsonConvert.ToString(Convert.ToString(objRecipient.RoutingOrder))}";
        }

        private IIdentityCheckBuilder GetIdentityCheckBuilder(string key)
        {
            var builders = new Dictionary<string, IIdentityCheckBuilder>
            {
                {"",  new NoAuthTypeBuilder()},
                {"ID Check $",  new IdCheckAuthTypeBuilder()},
                {"SMS Auth $",  new SmsAuthTypeBuilder()},
                {"Phone Auth $",  new PhoneAuthTypeBuilder()},
                {"Live ID",  new SocialAuthTypeBuilder()},
                {"Facebook",  new SocialAuthTypeBuilder()},
                {"Linkedin",  new SocialAuthTypeBuilder()},
                {"Google",  new SocialAuthTypeBuilder()},
                {"Salesforce",  new SocialAuthTypeBuilder()},
                {"Twitter",  new SocialAuthTypeBuilder()},
                {"Yahoo",  new SocialAuthTypeBuilder()},
                {"OpenID",  new SocialAuthTypeBuilder()}
            };
            // A null, empty or unlisted key falls back to NoAuthTypeBuilder. The dictionary uses
            // the default case-sensitive comparer, so keys must match exactly.
            return string.IsNullOrEmpty(key) ? new NoAuthTypeBuilder() : builders.ContainsKey(key) ? builders[key] : new NoAuthTypeBuilder();
        }

        internal virtual string GetRecipientsData()
        {
            // With no recipients added this returns an empty string.
            return string.Join(",", _recipients);
        }
    }
}
