/*
 * Signs as the authenticated user: each request's Authorization header is the bearer AuthToken,
 * and the rest comes from OAuthSigner.
 */
using EnvelopeCreatorProject.Interfaces;
using EnvelopeCreatorProject.Models.Builders;
using Microsoft.Extensions.Logging;
using System.Net;

namespace EnvelopeCreatorProject.Models.Signers {
	public class StandardSigner : OAuthSigner{
		public StandardSigner(ILogger<OAuthSigner> logger) : base(logger) {
		}

		internal override void SetHeaderCollection(HttpWebRequest request) {
			request.Headers.Add("Authorization", "bearer " + AuthToken);
		}
	}
}
