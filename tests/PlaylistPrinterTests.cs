using System;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

// Prints to the default CUPS queue, the cups-pdf queue .ci/run sets up, and reads back the PDF it writes.
public class PlaylistPrinterTests
{
    // cups-pdf writes each job into the Out folder of its configuration ("${HOME}/PDF" on Debian).
    private static readonly string pdfFolder = File.ReadLines("/etc/cups/cups-pdf.conf")
        .First(line => line.StartsWith("Out ")).Substring(4).Trim()
        .Replace("${HOME}", Environment.GetEnvironmentVariable("HOME"));

    private static ContentList Tracks(int count)
    {
        var list = new ContentList();
        for (int i = 0; i < count; i++)
        {
            var track = new ContentInfo("MUSIC", "TRACK" + i + ".MP3") { Length = 75u * 245, Bpm = i % 2 == 0 ? 1285 : -1 };
            track.Title.AssignText("Title " + (i + 1));
            track.Artist.AssignText("Artist");
            track.Keyword.AssignText("House");
            list.Add(track);
        }
        return list;
    }

    private static string[] Pdfs()
    {
        return Directory.Exists(pdfFolder) ? Directory.GetFiles(pdfFolder, "*.pdf") : new string[0];
    }

    // Runs the job as a caller does and returns pdfinfo's report of the PDF the queue wrote, and its text.
    private static string Print(PlaylistPrinter printer, int tracks, out string text)
    {
        string[] before = Pdfs();
        printer.Title = "Saturday";
        printer.FileName = "saturday.dpf";
        printer.Playlist = Tracks(tracks);
        Assert.True(printer.StartPrinting());
        for (int i = 0; i < 600 && printer.State != PrintState.Completed && printer.State != PrintState.Failed; i++)
            Thread.Sleep(100);
        Assert.Equal(PrintState.Completed, printer.State);
        for (int i = 0; i < 600; i++)
        {
            string pdf = Pdfs().Except(before).FirstOrDefault();
            string report;
            if (pdf != null && Run("pdfinfo", "\"" + pdf + "\"", out report))
            {
                Assert.True(Run("pdftotext", "\"" + pdf + "\" -", out text));
                File.Delete(pdf);
                return report;
            }
            Thread.Sleep(100);
        }
        throw new TimeoutException("no PDF in " + pdfFolder);
    }

    private static bool Run(string tool, string arguments, out string output)
    {
        var run = Process.Start(new ProcessStartInfo(tool, arguments) { RedirectStandardOutput = true, UseShellExecute = false });
        output = run.StandardOutput.ReadToEnd();
        run.WaitForExit();
        return run.ExitCode == 0;
    }

    private static int Pages(string report)
    {
        return int.Parse(Regex.Match(report, @"Pages:\s+(\d+)").Groups[1].Value);
    }

    // Mono lists the queue's sizes with Kind Custom except Letter, so the kind is set here as a driver
    // would give it.
    private static void UsePaper(PlaylistPrinter printer, PaperKind paper)
    {
        PaperSize size = printer.PrinterSettings.PaperSizes.Cast<PaperSize>().First(s => s.PaperName == paper.ToString());
        printer.DefaultPageSettings.PaperSize = new PaperSize(size.PaperName, size.Width, size.Height) { RawKind = (int)paper };
    }

    // 60 rows fill two A4 pages, with the title, the rows and the page numbers in the text.
    [Fact]
    public void PrintsAPlaylistToThePdfQueue()
    {
        using (var printer = new PlaylistPrinter())
        {
            UsePaper(printer, PaperKind.A4);
            Assert.True(printer.PreparePrinting());
            string text;
            string report = Print(printer, 60, out text);
            Assert.Contains("(A4)", report);
            Assert.Equal(2, Pages(report));
            Assert.Contains("Saturday", text);
            Assert.Contains("Title 60", text);
            Assert.Contains("Page 1 / 2", text);
        }
    }

    // Paper other than A4 or Letter turns into Letter, which the queue has; an empty playlist still
    // prints one page.
    [Fact]
    public void OtherPaperTurnsIntoLetterAndAnEmptyPlaylistPrintsOnePage()
    {
        using (var printer = new PlaylistPrinter())
        {
            UsePaper(printer, PaperKind.A5);
            Assert.True(printer.PreparePrinting());
            string text;
            string report = Print(printer, 0, out text);
            Assert.Contains("(letter)", report);
            Assert.Equal(1, Pages(report));
        }
    }
}
