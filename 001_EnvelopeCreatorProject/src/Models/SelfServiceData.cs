/*
 * Pairs envelope data with the authentication for it, the two arguments CreateEnvelope takes.
 */
namespace EnvelopeCreatorProject.Models {
	public class SelfServiceData {
		public EnvelopeData EnvelopeData { get; set; }
		public AccountAuthentication AccountAuthentication { get; set; }
	}
}
