/*
 * Posts a document, wrapped in XML by the session context, to the site and turns the outcome into
 * a message for the user. An empty string means success. Any other text is an error message, built
 * from a failed HTTP status, some other web failure, or a reply containing an error tag.
 */
using System;
using System.Net;

namespace PrintAttachNet.Core
{
	public class PrintAttachService
	{
		private const string ERROR_INDICATOR_WITHIN_MSG = "<error";

		public string Upload(BlackIce blackIce, SessionContext sessionContext, string description, string fileName, string base64FileData)
		{
			if (description == null)
			{
				description = "";
			}
			string returnMessage;
			using (var client = new CustomWebClient())
			{
				try
				{
					// Without a token the plain site URL is used; with one, the token, the user
					// org ID and the numeric attachment level go in the query string.
					var url = string.IsNullOrEmpty(sessionContext.Token) ? sessionContext.SiteUrl : GetUrlForNonIE(sessionContext);
					returnMessage = client.UploadString(url, sessionContext.ToXml(description, fileName, base64FileData));
				}
				catch (WebException e)
				{
					var httpWebResponse = e.Response as HttpWebResponse;
					if (httpWebResponse != null)
					{
						return string.Format("Invalid status: {0}: {1}, ", httpWebResponse.StatusCode, httpWebResponse.StatusDescription) +
						       "returned attempting to PrintAttach your document. Please contact EvviRio Technical Support.";
					}

					return "Unspecified error.  Please contact EvviRio Technical Support.";
				}
			}

			// The match ignores case, so a reply containing "<ERROR" also counts as a failure.
			if (returnMessage.IndexOf(ERROR_INDICATOR_WITHIN_MSG, StringComparison.OrdinalIgnoreCase) > -1)
			{
				return string.Format("An error occurred attempting to PrintAttach your document. Please contact EvviRio Technical Support.{0}{0}{1}", Environment.NewLine, returnMessage);
			}

			else
			{
				return string.Empty;
			}
		}

		private static string GetUrlForNonIE(SessionContext sessionContext)
		{
			return sessionContext.SiteUrl +
				   "?token=" + sessionContext.Token +
				   "&userOrgID=" + sessionContext.UserOrgID +
				   "&source=" + (int) sessionContext.AttachmentLevel;
		}
	}
}
