using System;
using System.Configuration;
using System.IO;
using PrintAttachNet.Core;
using PrintAttachNet.Core.Enums;

namespace PrintAttachNet
{
	/// <summary>
	/// Started by the Black Ice driver once it has printed a document to PDF; the PDF and the
	/// group file stay for another try unless the upload succeeded.
	/// </summary>
	static class Program
	{
		static int Main()
		{
			var blackIce = BlackIce.MakeFromCommandLineInput();
			if (blackIce == null)
			{
				Console.WriteLine("Usage: PrintAttachNet.exe <document> <group file> <printer> <number of pages> <job id>");
				return 1;
			}
			Console.WriteLine(blackIce);

			var settings = ConfigurationManager.AppSettings;
			var sessionContext = new SessionContext
			{
				SiteUrl = settings["SiteUrl"],
				Token = settings["Token"],
				UserOrgID = settings["UserOrgID"],
				AttachmentLevel = (AttachmentLevel) Enum.Parse(typeof(AttachmentLevel), settings["AttachmentLevel"])
			};
			var message = new PrintAttachService().Upload(blackIce, sessionContext, blackIce.DocumentPath, Path.GetFileName(blackIce.PdfFile), blackIce.GetBase64FileData());
			if (message.Length > 0)
			{
				Console.WriteLine(message);
				return 1;
			}

			blackIce.DeleteFiles();
			Console.WriteLine("The document was attached.");
			return 0;
		}
	}
}
