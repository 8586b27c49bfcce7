/*
 * Extends Tab with editable-field settings such as label, value, locking, sharing and colour; the
 * radio tabs build on it. Label and value start empty, Width stays null, and FontColor defaults to
 * Black.
 */
namespace EnvelopeCreator.DocusignAPI
{
    using System.ComponentModel;
    using EnvelopeCreatorProject.DocusignAPI;

    public class HtmlTab : Tab
    {
        public HtmlTab()
        {
            this.TabLabel = string.Empty;
            this.Value = string.Empty;
        }

        public bool Locked { get; set; }

        public bool Required { get; set; }

        [DefaultValue("")]
        public string TabLabel { get; set; }

        [DefaultValue("")]
        public string Value { get; set; }

        public bool Shared { get; set; }

        public FontColor FontColor { get; set; }

        public bool Selected { get; set; }        

        public string Width { get; set; }
    }

    public enum FontColor
    {
        Black ,
        BrightBlue,
        BrightRed,
        DarkGreen,
        DarkRed,
        Gold,
        Green,
        NavyBlue ,
        Purple,
        White
    }
}
