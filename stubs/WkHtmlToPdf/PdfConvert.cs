// Stand-in for the Codaxy.WkHtmlToPdf package, which is not served: the members eRevealer calls,
// handing the work on to the wkhtmltopdf program (Debian's package).
using System;
using System.Diagnostics;

namespace Codaxy.WkHtmlToPdf
{
    public class PdfDocument
    {
        public string Url { get; set; }
    }

    public class PdfOutput
    {
        public string OutputFilePath { get; set; }
    }

    public static class PdfConvert
    {
        public static void ConvertHtmlToPdf(PdfDocument document, PdfOutput output)
        {
            ProcessStartInfo start = new ProcessStartInfo("wkhtmltopdf")
            {
                Arguments = "--quiet --enable-local-file-access \"" + document.Url + "\" \"" + output.OutputFilePath + "\"",
                UseShellExecute = false,
                RedirectStandardError = true,
            };
            using (Process process = Process.Start(start))
            {
                string errors = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new Exception("wkhtmltopdf failed (" + process.ExitCode + "): " + errors);
            }
        }
    }
}
