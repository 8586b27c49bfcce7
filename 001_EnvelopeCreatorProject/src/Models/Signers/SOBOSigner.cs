/*
 * Sends requests on behalf of another user. Each request carries the sender's bearer token plus an
 * X-DocuSign-Act-As-User header with the sender's email.
 */
using EnvelopeCreatorProject.Exceptions;
using EnvelopeCreatorProject.Interfaces;
using EnvelopeCreatorProject.Models.Builders;
using Microsoft.Extensions.Logging;
using System.Net;

namespace EnvelopeCreatorProject.Models.Signers {
	public class SOBOSigner : OAuthSigner {
		public SOBOSigner(ILogger<OAuthSigner> logger) : base(logger) {
		}

		public string SenderToken { get; set; }
		public string SenderMail { get; set; }

		internal override void SetHeaderCollection(HttpWebRequest request) {
			request.Headers.Add("Authorization", "bearer " + SenderToken);
			request.Headers.Add("X-DocuSign-Act-As-User", SenderMail);
		}

		/// <summary>
		/// Valid only when SenderToken and SenderMail are non-empty and the base checks pass, so an
		/// empty mail from a failed lookup fails here.
		/// </summary>
		protected override bool ValidateAuthInfo() {
			return
				!string.IsNullOrEmpty(SenderToken) &&
				!string.IsNullOrEmpty(SenderMail) &&
				base.ValidateAuthInfo();
		}
	}
}
