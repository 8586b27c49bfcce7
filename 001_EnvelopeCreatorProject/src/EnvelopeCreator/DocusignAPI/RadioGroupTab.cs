/*
 * Groups radio options under one field name; Radios starts as an empty list and FieldName as an
 * empty string.
 */
namespace EnvelopeCreator.DocusignAPI
{
    using System.Collections.Generic;
    using System.ComponentModel;
    public class RadioGroupTab : HtmlTab
    {
        public RadioGroupTab()
        {
            this.Radios = new List<RadioTab>();
            this.FieldName = string.Empty;
        }

        [DefaultValue("")]
        public string FieldName { get; set; }

        public IEnumerable<RadioTab> Radios { get; set; }        
    }
}
