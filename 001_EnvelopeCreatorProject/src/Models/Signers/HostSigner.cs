/*
 * In-person host details; SignerHostNullException's message requires both name and email.
 */
namespace EnvelopeCreatorProject.Models.Signers {
	public class HostSigner {
		public string HostName { get; set; }
		public string HostEmail { get; set; }
	}

}
