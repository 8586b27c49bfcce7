/*
 * Gathers everything one envelope needs: mail subject and body, documents, recipients, several tab
 * lists, a host signer and settings.
 */
using EnvelopeCreator.DocusignAPI;
using EnvelopeCreator.Models;
using EnvelopeCreatorProject.DocusignAPI;
using System.Collections.Generic;
using EnvelopeCreatorProject.Models.Signers;

namespace EnvelopeCreatorProject.Models {
	public class EnvelopeData {
		public EnvelopeStatus Status { get; set; }
		public string MailSubject { get; set; }
		public string MailBody { get; set; }
		public List<DocusignDocument> Documents { get; set; }
		public List<Recipient> Recipients { get; set; }
		public List<Tab> Tabs { get; set; }
		public List<Tab> DateSignedFields { get; set; }
		public List<HtmlTab> TextTabs { get; set; }
		public List<HtmlTab> CheckboxTabs { get; set; }
		public List<RadioGroupTab> RadioGroupTabs { get; set; }
		public HostSigner Host { get; set; }
		public EnvelopeSettings EnvelopeSettings { get; set; }

		/// <summary>
		/// Every collection and nested object starts non-null and empty, so it can be added to or
		/// iterated unless a setter later replaces it with null. Status defaults to Sent.
		/// </summary>
		public EnvelopeData() {
			Documents = new List<DocusignDocument>();
			Recipients = new List<Recipient>();
			Tabs = new List<Tab>();
			DateSignedFields = new List<Tab>();
			Host = new HostSigner();
			EnvelopeSettings = new EnvelopeSettings();
			TextTabs = new List<HtmlTab>();
			CheckboxTabs = new List<HtmlTab>();
			RadioGroupTabs = new List<RadioGroupTab>();
			Status = EnvelopeStatus.Sent;
		}

	}
}
