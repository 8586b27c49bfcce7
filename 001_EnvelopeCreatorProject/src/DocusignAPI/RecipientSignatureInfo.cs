/*
 * Carries the adopted signature's name, initials and font style; the text fields start empty, and
 * FontStyle defaults to RageItalic, the first enum member.
 */
namespace EnvelopeCreatorProject.DocusignAPI
{
    using System.ComponentModel;

    public class RecipientSignatureInfo
    {
        public RecipientSignatureInfo()
        {
            SignatureInitials = string.Empty;
            SignatureName = string.Empty;
        }

        [DefaultValue("")]
        public string SignatureInitials { get; set; }

        public FontStyleCode FontStyle { get; set; }

        [DefaultValue("")]
        public string SignatureName { get; set; }
    }
}
