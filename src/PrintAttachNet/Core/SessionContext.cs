using System.Xml.Linq;
using PrintAttachNet.Core.Enums;

namespace PrintAttachNet.Core
{
	/// <summary>
	/// The signed-in user's session, which the site needs to attach a document.
	/// </summary>
	public class SessionContext
	{
		public string SiteUrl { get; set; }
		public string Token { get; set; }
		public string UserOrgID { get; set; }
		public AttachmentLevel AttachmentLevel { get; set; }

		/// <summary>
		/// The body that Upload posts; the attachment level is its number, as in the query's source.
		/// </summary>
		public string ToXml(string description, string fileName, string base64FileData)
		{
			return new XElement("PrintAttach",
				new XElement("UserOrgID", UserOrgID),
				new XElement("AttachmentLevel", (int) AttachmentLevel),
				new XElement("Description", description),
				new XElement("FileName", fileName),
				new XElement("FileData", base64FileData)).ToString();
		}
	}
}
