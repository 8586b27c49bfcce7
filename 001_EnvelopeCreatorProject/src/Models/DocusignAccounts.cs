/*
 * One login account from login_information. getAuthBaseUrl uses accountId and baseUrl, and parses
 * isDefault, which is kept as text.
 */
namespace EnvelopeCreatorProject.Models {
	public class DocusignAccounts {
		public string name { get; set; }
		public string accountId { get; set; }
		public string baseUrl { get; set; }
		public string isDefault { get; set; }
		public string userName { get; set; }
		public string userId { get; set; }
		public string email { get; set; }
		public string siteDescription { get; set; }
	}
}
