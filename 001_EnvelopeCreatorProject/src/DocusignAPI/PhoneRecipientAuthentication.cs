/*
 * Extends the shared lookup settings with phone-check options. The number list starts as an empty
 * list, so a new instance gives the phone builder no null list to join.
 */
namespace EnvelopeCreatorProject.DocusignAPI
{
    using System.Collections.Generic;
    using EnvelopeCreatorProject.DocusignAPI.Authentication;
    public class PhoneRecipientAuthentication : RecipientAuthentication
    {
        public PhoneRecipientAuthentication()
        {
            SenderProvidedNumbers = new List<string>();
        }

        public IEnumerable<string> SenderProvidedNumbers { get; set; }

        public bool RecipMayProvideNumber { get; set; }

        public bool ValidateRecipProvidedNumber { get; set; }

        public bool RecordVoicePrint { get; set; }
    }
}
