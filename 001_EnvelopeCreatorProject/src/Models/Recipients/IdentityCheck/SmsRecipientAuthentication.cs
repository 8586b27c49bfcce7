/*
 * SMS check settings; unlike the phone variant, the number list is not initialised and starts as
 * null.
 */
namespace EnvelopeCreatorProject.Models.Recipients.IdentityCheck
{
    using System.Collections.Generic;
    using DocusignAPI.Authentication;
    public class SmsRecipientAuthentication : RecipientAuthentication
    {
        public List<string> SenderProvidedNumbers { get; set; }
    }
}
