/*
 * Raised when in-person signing lacks host details; maps to ErrorCode.InvalidSignerHost.
 */
using System;

namespace EnvelopeCreatorProject.Exceptions {
	class SignerHostNullException:Exception {
	public SignerHostNullException() : base("HostSigner not supplied for In-Person signing. Both host name an email must be provided."){}
	}

}
