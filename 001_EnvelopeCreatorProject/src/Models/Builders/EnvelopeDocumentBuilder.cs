/*
 * Writes the "documents" array of the envelope JSON into a shared StringBuilder, one object per
 * document. It ends with a trailing comma so later parts can append further properties.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;

namespace EnvelopeCreatorProject.Models.Builders
{
	internal class EnvelopeDocumentBuilder : IEnvelopeBuilder {
		private readonly List<DocusignDocument> _documents;

		public EnvelopeDocumentBuilder(List<DocusignDocument> documents) {
			_documents = documents;
		}

		public void BuildTo(StringBuilder strBuilder) {
			strBuilder.AppendLine("\"documents\":[");
			strBuilder.AppendLine(string.Join(",", _documents.Select(getDocumentMetaData)));
			strBuilder.AppendLine("],");
		}

		/// <summary>
		/// Only the file name is JSON-escaped. The int ID and Order are written as quoted strings,
		/// e.g. {"name":"a.pdf","documentId":"1","order":"2"}.
		/// </summary>
		private string getDocumentMetaData(DocusignDocument doc)
		{
            return
				"{\"name\":" + JsonConvert.ToString(doc.FileName) +
				",\"documentId\":\"" + doc.ID +
				"\",\"order\":\"" + doc.Order + "\"}";
		}
	}
}
