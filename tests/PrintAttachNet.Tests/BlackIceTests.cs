using System;
using System.IO;
using PrintAttachNet.Core;
using Xunit;

namespace PrintAttachNet.Tests
{
	/// <summary>
	/// Reading the group file needs the kernel32 stand-in preloaded, as the README's test command does.
	/// </summary>
	public class BlackIceTests : IDisposable
	{
		private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

		public void Dispose()
		{
			Directory.Delete(folder, true);
		}

		[Fact]
		public void MakeFromCommandLineInput_ReadsTheDriversArgumentsAndThePdfPath()
		{
			var pdf = Path.Combine(folder, "Letter.pdf");
			var groupFile = WriteGroupFile("[Page 1]\r\nFileName=" + pdf + "\r\n");

			var blackIce = BlackIce.MakeFromCommandLineInput(new[] { "PrintAttachNet.exe", "Letter", groupFile, "Black Ice PDF", "3", "17" });

			Assert.Equal("Letter", blackIce.DocumentPath);
			Assert.Equal(groupFile, blackIce.GroupFilePath);
			Assert.Equal("Black Ice PDF", blackIce.Printer);
			Assert.Equal("3", blackIce.NumOfPages);
			Assert.Equal(pdf, blackIce.PdfFile);
		}

		[Fact]
		public void MakeFromCommandLineInput_GivesNothingToUploadWhenInputIsMissing()
		{
			Assert.Null(BlackIce.MakeFromCommandLineInput(new[] { "PrintAttachNet.exe", "Letter", "group.ini", "Black Ice PDF", "3" }));

			var groupFile = WriteGroupFile("[Page 1]\r\nPrinted=1\r\n");
			var blackIce = BlackIce.MakeFromCommandLineInput(new[] { "PrintAttachNet.exe", "Letter", groupFile, "Black Ice PDF", "3", "17" });
			Assert.Equal("", blackIce.PdfFile);
			Assert.Equal("", blackIce.GetBase64FileData());
		}

		[Fact]
		public void GetBase64FileDataAndDeleteFiles_UseThePrintedPdf()
		{
			var pdf = Path.Combine(folder, "Letter.pdf");
			File.WriteAllBytes(pdf, new byte[] { 0x25, 0x50, 0x44, 0x46, 0xFF });
			var groupFile = WriteGroupFile("[Page 1]\r\nFileName=" + pdf + "\r\n");
			var blackIce = new BlackIce("Letter", groupFile, "Black Ice PDF", "1");

			Assert.Equal("JVBERv8=", blackIce.GetBase64FileData());
			blackIce.DeleteFiles();
			Assert.False(File.Exists(pdf));
			Assert.False(File.Exists(groupFile));
		}

		private string WriteGroupFile(string text)
		{
			var groupFile = Path.Combine(folder, "group.ini");
			File.WriteAllText(groupFile, text);
			return groupFile;
		}
	}
}
