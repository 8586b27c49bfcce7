/*
 * Shape of the login_information reply that getAccountInformation deserializes.
 */
using System.Collections.Generic;

namespace EnvelopeCreatorProject.Models {
	public class DocusignAccountInformation {
		public List<DocusignAccounts> loginAccounts { get; set; }
	}
}
