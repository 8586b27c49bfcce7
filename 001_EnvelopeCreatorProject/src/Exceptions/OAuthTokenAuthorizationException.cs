/*
 * Raised when the auth data cannot authorize the request, such as an unknown AccountID; maps to
 * ErrorCode.OAuthError.
 */
using System;

namespace EnvelopeCreatorProject.Exceptions {
	class OAuthTokenAuthorizationException : Exception {
		internal OAuthTokenAuthorizationException(string message) : base(message) {

		}

		internal OAuthTokenAuthorizationException()
			: base("Invalid Docusign Auth Info. Please, make sure you have all OAuthTokens required for this transaction.") {

		}
	}

}
