/*
 * Creates envelopes by picking a signer from the request's authentication data and passing the
 * envelope data to it. GetSigner looks up login information for both the sender token and the auth
 * token and picks the account base URL. It then builds a StandardSigner, or a SOBOSigner acting as
 * the sender's email when SOBOFlag is set. CreateEnvelope catches every exception, so failures
 * come back as an EnvelopeResult with an error code rather than being thrown.
 */
using System;
using System.Linq;
using EnvelopeCreatorProject.DocusignAPI;
using Tab = EnvelopeCreatorProject.DocusignAPI.Tab;
using EnvelopeCreatorProject.Exceptions;
using EnvelopeCreatorProject.Interfaces;
using EnvelopeCreatorProject.Models;
using EnvelopeCreatorProject.Models.Signers;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
namespace EnvelopeCreatorProject {
	public class EnvelopeTransporterCreator : IEnvelopeCreator {
		/// <summary>
		/// Shared with every signer built here; it also records unexpected errors from
		/// CreateEnvelope.
		/// </summary>
		private readonly ILogger<OAuthSigner> logger;
		private readonly ILogger<DocusignTokenHandler> dthLogger;
		private readonly string _integratorKey;
        private readonly string _APIVersion;

        public EnvelopeTransporterCreator(string integratorKey, string APIVersion, ILogger<OAuthSigner> logger, ILogger<DocusignTokenHandler> dthLogger) {
			_integratorKey = integratorKey;
            _APIVersion = APIVersion;
			this.logger = logger;
			this.dthLogger = dthLogger;
		}

		/// <summary>
		/// The three known exceptions map straight to their ErrorCode and message. Only other
		/// exceptions are logged, and they map to ErrorCode.Unknown.
		/// </summary>
		public EnvelopeResult CreateEnvelope(AccountAuthentication authentication, EnvelopeData EData) {
			try {
				ISigner signer = GetSigner(authentication);
				return signer.GenerateEnvelope(EData);
			}
			catch (OAuthTokenAuthorizationException exOAuth) {
				return new EnvelopeResult {
					ErrorCode = ErrorCode.OAuthError,
					Message = exOAuth.Message
				};
			}
			catch (RecipientTypeNullException ex) {
				return new EnvelopeResult {
					ErrorCode = ErrorCode.InvalidRecipientType,
					Message = ex.Message
				};
			}
			catch (SignerHostNullException ex) {
				return new EnvelopeResult {
					ErrorCode = ErrorCode.InvalidSignerHost,
					Message = ex.Message
				};
			}
			catch (Exception ex) {
				logger.LogError(" -- CreateEnvelope error -- " +
					"MESSAGE: " + ex.Message +
					". STACK TRACE: " + ex.StackTrace);

				return new EnvelopeResult {
					ErrorCode = ErrorCode.Unknown,
					Message = "Unexpected error occurred. Message: "+ex.Message
				};
			}
		}

		/// <summary>
		/// Builds a new token handler on each call. The sender lookup supplies only the first login
		/// account's email. A failed lookup leaves that email empty, which
		/// SOBOSigner.ValidateAuthInfo treats as invalid.
		/// </summary>
		private ISigner GetSigner(AccountAuthentication authentication) {
			DocusignTokenHandler dtHandler = new DocusignTokenHandler(_integratorKey, _APIVersion, dthLogger);
            var senderAccInfo = dtHandler.getAccountInformation(authentication.SenderToken, authentication.EnvironmentURL);
			var authAccInfo = dtHandler.getAccountInformation(authentication.AuthToken, authentication.EnvironmentURL);
			// The base URL comes from the auth token's accounts, not the sender's.
			var basePath = getAuthBaseUrl(authAccInfo, authentication);
			var senderMail = senderAccInfo == null ? "" : senderAccInfo.loginAccounts.First().email;

			OAuthSigner signer;
			if (!authentication.SOBOFlag) {
                signer = new StandardSigner(logger){
					 AuthToken = authentication.AuthToken,
					 BaseURL = basePath
				};
			} else {
                signer = new SOBOSigner(logger) {
					AuthToken = authentication.AuthToken,
					BaseURL = basePath,
					SenderMail = senderMail,
					SenderToken = authentication.SenderToken
				};
			}
			return signer;
		}

		/// <summary>
		/// Returns empty when the lookup failed. A given AccountID must match an accountId by its
		/// string form; for example, 12345 matches "12345". If nothing matches,
		/// OAuthTokenAuthorizationException is thrown. Without an AccountID, it uses the first
		/// account whose isDefault parses as true, or returns null if none does.
		/// </summary>
		private string getAuthBaseUrl(DocusignAccountInformation authAccountInfo,
			AccountAuthentication authentication) {
			if (authAccountInfo == null)
				return string.Empty;
			DocusignAccounts defaultAccount =
												authAccountInfo.loginAccounts.
												FirstOrDefault(a => {
													bool bDefault;
													// isDefault is text; anything other than "true" or
													// "false" (any case) fails TryParse and counts as
													// not default.
													bool.TryParse(a.isDefault, out bDefault);
													return bDefault;
												});
			if (authentication.AccountID != null) {
				DocusignAccounts reqAccount =
										authAccountInfo.loginAccounts.
										FirstOrDefault(a => a.accountId == authentication.AccountID.ToString());
				if (reqAccount == null)
					throw new OAuthTokenAuthorizationException(
						"The DocuSign AccountID provided in this request cannot be validated for your account. Either correct it or remove it from the request so the default DocuSign account can be used.");
				return reqAccount.baseUrl;
			}
			return defaultAccount == null ? null : defaultAccount.baseUrl;

		}
	}


}
