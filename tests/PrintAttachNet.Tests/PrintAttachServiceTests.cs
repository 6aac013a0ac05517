using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using PrintAttachNet.Core;
using PrintAttachNet.Core.Enums;
using Xunit;

namespace PrintAttachNet.Tests
{
	public class PrintAttachServiceTests
	{
		private Uri requestUrl;
		private string requestBody;

		[Fact]
		public void Upload_PostsTheDocumentToTheSiteUrlAndSucceedsOnAPlainReply()
		{
			var message = Upload(null, 200, "<result />", out var siteUrl);

			Assert.Equal("", message);
			Assert.Equal(siteUrl, requestUrl.ToString());
			Assert.Contains("<UserOrgID>42</UserOrgID>", requestBody);
			Assert.Contains("<AttachmentLevel>3</AttachmentLevel>", requestBody);
			Assert.Contains("<Description>Lab &amp; report</Description>", requestBody);
			Assert.Contains("<FileName>report.pdf</FileName>", requestBody);
			Assert.Contains("<FileData>JVBERg==</FileData>", requestBody);
		}

		[Fact]
		public void Upload_WithATokenPutsTheSessionInTheQuery()
		{
			Assert.Equal("", Upload("abc", 200, "<result />", out var siteUrl));
			Assert.Equal(siteUrl + "?token=abc&userOrgID=42&source=3", requestUrl.ToString());
		}

		[Fact]
		public void Upload_ReportsAnErrorReplyAFailedStatusAndNoServer()
		{
			var message = Upload(null, 200, "<ERROR>No such patient</ERROR>", out _);
			Assert.StartsWith("An error occurred attempting to PrintAttach", message);
			Assert.EndsWith("<ERROR>No such patient</ERROR>", message);

			Assert.StartsWith("Invalid status: InternalServerError", Upload(null, 500, "", out _));

			var session = new SessionContext { SiteUrl = "http://127.0.0.1:" + FreePort() + "/PrintAttach" };
			Assert.StartsWith("Unspecified error.", new PrintAttachService().Upload(new BlackIce(), session, "", "a.pdf", ""));
		}

		/// <summary>
		/// Uploads through a loopback listener that answers the one request with status and reply.
		/// </summary>
		private string Upload(string token, int status, string reply, out string siteUrl)
		{
			siteUrl = "http://127.0.0.1:" + FreePort() + "/PrintAttach/";
			using (var listener = new HttpListener())
			{
				listener.Prefixes.Add(siteUrl);
				listener.Start();
				var served = listener.GetContextAsync().ContinueWith(task =>
				{
					var context = task.Result;
					requestUrl = context.Request.Url;
					requestBody = new StreamReader(context.Request.InputStream).ReadToEnd();
					context.Response.StatusCode = status;
					var bytes = Encoding.UTF8.GetBytes(reply);
					context.Response.OutputStream.Write(bytes, 0, bytes.Length);
					context.Response.Close();
				});
				var session = new SessionContext { SiteUrl = siteUrl, Token = token, UserOrgID = "42", AttachmentLevel = AttachmentLevel.Inquiry };
				var message = new PrintAttachService().Upload(new BlackIce(), session, "Lab & report", "report.pdf", "JVBERg==");
				served.Wait();
				return message;
			}
		}

		private static int FreePort()
		{
			var socket = new TcpListener(IPAddress.Loopback, 0);
			socket.Start();
			var port = ((IPEndPoint) socket.LocalEndpoint).Port;
			socket.Stop();
			return port;
		}
	}
}
