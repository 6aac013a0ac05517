/*
 * Gives each request a timeout read in minutes from the Timeout app setting, or 10 when it is
 * absent.
 */
using System;
using System.Configuration;
using System.Net;

namespace PrintAttachNet.Core
{
	class CustomWebClient : WebClient
	{
		protected override WebRequest GetWebRequest(Uri uri)
		{
			int timeout = 10;
			var timeoutString = ConfigurationManager.AppSettings["Timeout"];
			if (timeoutString != null)
			{
				timeout = Convert.ToInt32(timeoutString);
			}

			var webRequest = base.GetWebRequest(uri);
			// Minutes become milliseconds, so the default 10 gives 600000.
			webRequest.Timeout = timeout * 60 * 1000;

			return webRequest;
		}
	}
}
