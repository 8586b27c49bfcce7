/*
 * One radio option; its Value property hides the inherited HtmlTab.Value.
 */
namespace EnvelopeCreator.DocusignAPI
{
    using System.ComponentModel;
    public class RadioTab : HtmlTab
    {
        public RadioTab()
        {
            this.Value = string.Empty;
        }

        [DefaultValue("")]        
        public string Value { get; set; }
    }
}
