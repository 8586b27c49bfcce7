/*
 * One envelope document; its ID, FileName and Order go into the documents JSON.
 */
namespace EnvelopeCreatorProject.Models
{
    public class DocusignDocument
    {
        public int ID { get; set; }
        public string FileName { get; set; }
        public byte[] PDF { get; set; }
        public int Order { get; set; }
    }
}
