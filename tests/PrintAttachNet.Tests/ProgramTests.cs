using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Xml.Linq;
using PrintAttachNet.Core;
using Xunit;

namespace PrintAttachNet.Tests
{
	public class ProgramTests
	{
		[Fact]
		public void Main_UploadsThePrintedPdfAndDeletesTheFiles()
		{
			var exe = typeof(BlackIce).Assembly.Location;
			var siteUrl = ConfigurationManager.OpenExeConfiguration(exe).AppSettings.Settings["SiteUrl"].Value;
			var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
			var pdf = Path.Combine(folder, "Letter.pdf");
			var bytes = new byte[] { 0x25, 0x50, 0x44, 0x46, 0x0A, 0xFF };
			File.WriteAllBytes(pdf, bytes);
			var groupFile = Path.Combine(folder, "group.ini");
			File.WriteAllText(groupFile, "[Page 1]\r\nFileName=" + pdf + "\r\n");

			using (var listener = new HttpListener())
			{
				listener.Prefixes.Add(siteUrl + "/");
				listener.Start();
				var program = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" Letter \"{1}\" \"Black Ice PDF\" 1 17", exe, groupFile)) { UseShellExecute = false });
				var posting = listener.GetContextAsync();
				Assert.True(posting.Wait(60000), "The program posted nothing.");
				var context = posting.Result;
				var posted = XElement.Load(context.Request.InputStream);
				context.Response.Close();
				program.WaitForExit();

				Assert.Equal(0, program.ExitCode);
				Assert.Equal(bytes, Convert.FromBase64String(posted.Element("FileData").Value));
				Assert.Equal("Letter.pdf", posted.Element("FileName").Value);
				Assert.False(File.Exists(pdf));
				Assert.False(File.Exists(groupFile));
			}
			Directory.Delete(folder);
		}
	}
}
