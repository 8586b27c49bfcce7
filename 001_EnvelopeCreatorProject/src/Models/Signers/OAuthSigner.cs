/*
 * Abstract base for signers that create an envelope on the e-signature REST API. GenerateEnvelope
 * first checks AuthToken and BaseURL. It then has a fixed chain of builders write the envelope
 * JSON, and posts that JSON plus each document's PDF as one multipart/form-data request to BaseURL
 * + "/envelopes". Subclasses supply only the request headers, through SetHeaderCollection. A
 * success response and an HTTP error that carries a response body both come back as an
 * EnvelopeResult; any other failure is thrown to the caller.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using EnvelopeCreatorProject.Exceptions;
using EnvelopeCreatorProject.Interfaces;
using EnvelopeCreatorProject.Models.Builders;
using Microsoft.Extensions.Logging;

namespace EnvelopeCreatorProject.Models.Signers {
	public abstract class OAuthSigner : ISigner {
		private readonly ILogger<OAuthSigner> logger;

		protected OAuthSigner(ILogger<OAuthSigner> logger) {
			this.logger = logger;
		}

		public string AuthToken { get; set; }
		public string BaseURL { get; set; }

		internal abstract void SetHeaderCollection(HttpWebRequest request);

		/// <summary>
		/// Virtual so a subclass can demand more fields; the base check fails when either value is
		/// null or empty.
		/// </summary>
		protected virtual bool ValidateAuthInfo() {
			return
				!string.IsNullOrEmpty(AuthToken) &&
				!string.IsNullOrEmpty(BaseURL);
		}

		public EnvelopeResult GenerateEnvelope(EnvelopeData envelopeData) {
			if (!ValidateAuthInfo())
				throw new OAuthTokenAuthorizationException();

			var envelopeJson = new StringBuilder("{");
			// Each builder appends into the same StringBuilder between the braces, in this order.
			// Nothing here adds commas between them, so each builder must write its own
			// separators.
			var builders = new IEnvelopeBuilder[] {
				new EnvelopeMailBuilder(envelopeData.MailBody, envelopeData.MailSubject),
				new EnvelopeStatusBuilder(envelopeData.Status),
				new EnvelopeSettingsBuilder(envelopeData.EnvelopeSettings),
				new EnvelopeDocumentBuilder(envelopeData.Documents),
				new EnvelopeRecipientBuilder(envelopeData.Recipients, envelopeData.Tabs, envelopeData.DateSignedFields, envelopeData.TextTabs, envelopeData.CheckboxTabs, envelopeData.RadioGroupTabs, envelopeData.Host)
			};
			foreach (var builder in builders)
				builder.BuildTo(envelopeJson);
			envelopeJson.Append("}");

			// Guid.NewGuid().ToString("N") gives 32 hex digits, which makes it unlikely that the
			// boundary also occurs inside a PDF.
			string boundary = "BOUNDARY" + Guid.NewGuid().ToString("N");
			var request = (HttpWebRequest)WebRequest.Create(BaseURL + "/envelopes");
			request.Method = "POST";
			request.Accept = "application/json";
			request.ContentType = "multipart/form-data; boundary=" + boundary;
			// Called before GetRequestStream, because HttpWebRequest refuses header changes once
			// the request stream has been opened.
			SetHeaderCollection(request);

			// The whole body is buffered first so that ContentLength can be set to its exact byte
			// count before anything is sent.
			using (var body = new MemoryStream()) {
				WriteText(body, "--" + boundary + "\r\nContent-Type: application/json\r\nContent-Disposition: form-data\r\n\r\n" + envelopeJson + "\r\n");
				foreach (var document in envelopeData.Documents) {
					// Backslashes are escaped before quotes, so the backslash added for a quote is
					// not doubled again: the name a"b becomes a\"b. The documentid parameter ties
					// this part to the document's ID in the JSON.
					WriteText(body, "--" + boundary + "\r\nContent-Type: application/pdf\r\nContent-Disposition: file; filename=\"" + document.FileName.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"; documentid=" + document.ID + "\r\n\r\n");
					body.Write(document.PDF, 0, document.PDF.Length);
					WriteText(body, "\r\n");
				}
				// The closing delimiter is the boundary followed by "--".
				WriteText(body, "--" + boundary + "--\r\n");

				request.ContentLength = body.Length;
				using (Stream requestStream = request.GetRequestStream())
					body.WriteTo(requestStream);
			}

			// GetResponse throws WebException for an error status. Only exceptions that carry a
			// response are caught, so timeouts and connection failures propagate.
			try {
				using (WebResponse response = request.GetResponse())
					return new EnvelopeResult {
						EnvelopeResponse = ReadBody(response),
						ErrorCode = ErrorCode.Success,
						Message = "Envelope created successfully"
					};
			}
			catch (WebException webEx) when (webEx.Response != null) {
				// The error body is kept as EnvelopeResponse so callers can read the service's own
				// error code from it.
				string errorBody = ReadBody(webEx.Response);
				logger.LogError("Error while trying to create Docusign envelope.  MESSAGE: " + webEx.Message + ". RESPONSE: " + errorBody);
				return new EnvelopeResult {
					EnvelopeResponse = errorBody,
					ErrorCode = ErrorCode.DocusignError,
					Message = "Docusign refused the envelope: " + webEx.Message
				};
			}
		}

		private static void WriteText(Stream stream, string text) {
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			stream.Write(bytes, 0, bytes.Length);
		}

		/// <summary>
		/// Disposing the reader also closes the response stream.
		/// </summary>
		private static string ReadBody(WebResponse response) {
			using (var reader = new StreamReader(response.GetResponseStream()))
				return reader.ReadToEnd();
		}
	}
}
