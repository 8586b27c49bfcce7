namespace EnvelopeCreatorProject.Exceptions {
	public enum ErrorCode {
		Success = 1,
		Unknown,
		OAuthError,
		InvalidRecipientType,
		InvalidSignerHost
	}
}
