/*
 * Describes a field placed on a document page, together with the font-size, signature-font and
 * tab-kind enums used with it. Position, document, page and recipient ID are kept as strings that
 * start empty. When Type and FontSize are not set, they default to the first enum members,
 * InitialHere and Size7.
 */
namespace EnvelopeCreatorProject.DocusignAPI
{
    using System.ComponentModel;

    public class Tab
    {
        public Tab()
        {
            this.RecipientID = string.Empty;
            this.XPosition = string.Empty;
            this.YPosition = string.Empty;
            this.DocumentID = string.Empty;
            this.PageNumber = string.Empty;
        }

        [DefaultValue("")]
        public string RecipientID { get; set; }

        [DefaultValue("")]
        public string XPosition { get; set; }

        [DefaultValue("")]
        public string YPosition { get; set; }

        [DefaultValue("")]
        public string DocumentID { get; set; }

        [DefaultValue("")]
        public string PageNumber { get; set; }

        public TabTypeCode Type { get; set; }

        public FontSize FontSize { get; set; }

        public bool Optional { get; set; }
    }

    /// <summary>
    /// Each member's numeric value is its position, not the size in its name: Size7 is 0 and Size14
    /// is 6. Anything that stores these as numbers must use that position.
    /// </summary>
    public enum FontSize
    {
        Size7,
        Size8,
        Size9,
        Size10,
        Size11,
        Size12,
        Size14,
        Size16,
        Size18,
        Size20,
        Size22,
        Size24,
        Size26,
        Size28,
        Size36,
        Size48,
        Size72
    }

    /// <summary>
    /// Signature font used by RecipientSignatureInfo.FontStyle; its default is RageItalic, the
    /// first member.
    /// </summary>
    public enum FontStyleCode
    {
        RageItalic,
        Mistral,
        BradleyHandITC,
        KaufmannBT,
        Freehand575,
        LuciaBT,
        DocuSign1,
        DocuSign2,
        DocuSign3,
        DocuSign4,
        DocuSign5,
        DocuSign6,
        DocuSign7,
        DocuSign8
    }

    /// <summary>
    /// Kinds of tab, stored in Tab.Type. Optional sign and initial tabs have their own members,
    /// separate from the Tab.Optional flag.
    /// </summary>
    public enum TabTypeCode
    {
        InitialHere,
        SignHere,
        FullName,
        FirstName,
        LastName,
        EmailAddress,
        Company,
        Title,
        DateSigned,
        InitialHereOptional,
        EnvelopeID,
        Custom,
        SignerAttachment,
        SignHereOptional,
        Approve,
        Decline
    }
}
