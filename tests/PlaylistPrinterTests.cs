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

    // Runs the job as a caller does and returns pdfinfo's report of the PDF the queue wrote.
    private static string Print(PlaylistPrinter printer, int tracks)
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
            if (pdf != null)
            {
                var info = Process.Start(new ProcessStartInfo("pdfinfo", "\"" + pdf + "\"") { RedirectStandardOutput = true, UseShellExecute = false });
                string report = info.StandardOutput.ReadToEnd();
                info.WaitForExit();
                if (info.ExitCode == 0)
                {
                    File.Delete(pdf);
                    return report;
                }
            }
            Thread.Sleep(100);
        }
        throw new TimeoutException("no PDF in " + pdfFolder);
    }

    private static int Pages(string report)
    {
        return int.Parse(Regex.Match(report, @"Pages:\s+(\d+)").Groups[1].Value);
    }

    [Fact]
    public void PrintsAPlaylistToThePdfQueue()
    {
        using (var printer = new PlaylistPrinter())
        {
            Assert.True(printer.PreparePrinting());
            Assert.Equal(1, Pages(Print(printer, 3)));
        }
    }

    // A4 (or Letter) is kept; other paper turns into Letter, which the queue has. The rows fill as many
    // pages as needed, and an empty playlist still prints one. (Mono lists the queue's sizes with Kind
    // Custom except Letter, so the kind is set here as a driver would give it.)
    [Theory]
    [InlineData(PaperKind.A4, 0, "(A4)", 1)]
    [InlineData(PaperKind.A5, 60, "(letter)", 2)]
    public void PicksPaperAndPagesTheRows(PaperKind paper, int tracks, string printedPaper, int pages)
    {
        using (var printer = new PlaylistPrinter())
        {
            PaperSize size = printer.PrinterSettings.PaperSizes.Cast<PaperSize>().First(s => s.PaperName == paper.ToString());
            printer.DefaultPageSettings.PaperSize = new PaperSize(size.PaperName, size.Width, size.Height) { RawKind = (int)paper };
            Assert.True(printer.PreparePrinting());
            string report = Print(printer, tracks);
            Assert.Contains(printedPaper, report);
            Assert.Equal(pages, Pages(report));
        }
    }
}
