/*
 * Raised for a recipient with no recipient type. Its message names the recipient by UserName and
 * Email, and it maps to ErrorCode.InvalidRecipientType.
 */
using System;
using DocusignAPI = EnvelopeCreatorProject.DocusignAPI;

namespace EnvelopeCreatorProject.Exceptions {
	class RecipientTypeNullException:Exception {
		internal RecipientTypeNullException(DocusignAPI.Recipient r)
			: base(GetMessage(r)) {
		}

		private static string GetMessage(DocusignAPI.Recipient r) {
			return String.Format("Recipient with name:{0} and email:{1} does not have a Recipient Type specified",
				r.UserName,
				r.Email);
		}
	}
}
