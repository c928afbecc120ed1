/*
 * Prints a playlist as a framed A4 or Letter table on a background thread, with a header tab
 * holding the title and file name, a logo, rows of track data and a page counter. A caller sets
 * Title, FileName and Playlist, calls PreparePrinting to hook the print events, choose the paper
 * and load the logo, then calls StartPrinting, which runs Print on a new thread. Print raises
 * BeginPrint, then QueryPageSettings and PrintPage once per page, then EndPrint, and each handler
 * updates the shared State that the caller polls. The Cancel flag is set from outside and read
 * between drawing steps, and it ends the job at the next check.
 */
using System;

using System.ComponentModel;

using System.Drawing;

using System.Drawing.Printing;

using System.Runtime.InteropServices;

using System.Threading;

using System.Reflection;

using System.Resources;


public class PlaylistPrinter : System.Drawing.Printing.PrintDocument
{
    /// <summary>
    /// Worker that runs Print; kept so AbortThread can stop and join it on Dispose.
    /// </summary>
    private Thread _Thread = null;

    private String _fileName = null;

    /// <summary>
    /// Rows to print; StartPrinting refuses to start while this is null.
    /// </summary>
    private ContentList _playList = null;

    /// <summary>
    /// Page total, computed on the first PrintPage call; PrintThread resets it to zero so each run
    /// works out the layout again.
    /// </summary>
    private int _pagesCnt = 0;

    /// <summary>
    /// Zero-based index of the page being drawn; PrintPage advances it after each page, and
    /// DrawSongList and DrawPageCount read it.
    /// </summary>
    private int _curPage = 0;

    /// <summary>
    /// Data rows per page, not counting the heading row.
    /// </summary>
    private int _rowsPerPage = 0;

    /// <summary>
    /// Set through Cancel from the caller's thread and reset to false at the start of each run;
    /// QueryPageSettings passes it to e.Cancel, and PrintPage checks it between drawing steps.
    /// </summary>
    private bool _printCancel = false;

    /// <summary>
    /// Progress reported through State: Printing from PrintThread and BeginPrint, Rendering while a
    /// page draws, Completed in EndPrint, and Failed when Print throws.
    /// </summary>
    private PrintState _state = PrintState.Idle;

    /// <summary>
    /// Loaded by PreparePrinting; DrawHeader uses its pixel width and horizontal resolution to
    /// place it at the frame's right edge.
    /// </summary>
    private System.Drawing.Image _logoImage = null;

    /// <summary>
    /// Last error message, written by the catch blocks and cleared at the start of each run.
    /// </summary>
    private String _strMsg = "";

    public PlaylistPrinter() : base()
    {
        return;
    }
    /// <summary>
    /// When disposing, the thread is stopped inside a try, so the base class is still disposed even
    /// if stopping or joining the thread throws.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            try
            {
                AbortThread();
            }
            finally
            {
                base.Dispose(true);
            }
        }
        else
        {
            base.Dispose(false);
        }

        return;
    }
    /// <summary>
    /// Aborts a print thread that is still alive, also while it sleeps or waits, then waits on Join
    /// so the thread has ended before returning. A job already Completed is only being handed to
    /// the spooler, so it is not aborted, only waited for.
    /// </summary>
    private void AbortThread()
    {
        Thread thread = this._Thread;
        if ((thread != null) && thread.IsAlive)
        {
            if (this._state != PrintState.Completed)
            {
                this._Thread.Abort();
            }
            this._Thread.Join();
        }
        return;
    }
    /// <summary>
    /// Must succeed before StartPrinting, which will not start without the logo loaded here.
    /// Returns true only when the paper is A4 or Letter and the logo resource was found.
    /// </summary>
    public bool PreparePrinting()
    {
        int index;

        PageSettings pageSetting;
        pageSetting = null;

        try
        {

            // 開始時に実行するイベントを登録
            this.BeginPrint += new PrintEventHandler(OnBeginPrint);
            // ページの印刷設定を行う際に実行するイベントを登録
            this.QueryPageSettings += new QueryPageSettingsEventHandler(OnQueryPageSettings);
            // ページを印刷する際に実行するイベントを登録
            this.PrintPage += new PrintPageEventHandler(OnPrintPage);
            // 終了時に実行するイベントを登録
            this.EndPrint += new PrintEventHandler(OnEndPrint);
            // 既定の用紙が A4, Letter 以外の場合、
            // Letter (無ければ A4) の用紙に変更する
            if (!((this.DefaultPageSettings.PaperSize.Kind == PaperKind.A4) || (this.DefaultPageSettings.PaperSize.Kind == PaperKind.Letter)))
            {
                // Letter wins over A4. The first Letter entry ends the loop, while an A4 entry is
                // kept and the scan goes on in case a Letter follows. For sizes [B5, A4, Legal],
                // the loop runs to the end with A4 chosen; for [B5, Legal], it also runs to the
                // end but nothing matched.
                pageSetting = new PageSettings();
                pageSetting.Color = true;
                PrinterSettings.PaperSizeCollection paperSizes = base.PrinterSettings.PaperSizes;
                for (index = 0; index < paperSizes.Count; index ++)
                {
                    if (paperSizes[index].Kind == PaperKind.Letter)
                    {
                        pageSetting.PaperSize = paperSizes[index];
                        break;
                    }

                    if (paperSizes[index].Kind == PaperKind.A4)
                    {
                        if (pageSetting.PaperSize.Kind == PaperKind.Letter)
                        {
                            break;
                        }
                        pageSetting.PaperSize = paperSizes[index];
                    }
                }
                // index equals Count only when no break happened, so reaching it with a paper
                // other than A4 means neither size was found.
                if ((index == paperSizes.Count) && !(pageSetting.PaperSize.Kind == PaperKind.A4))
                {
                    MessageBoxHelper.ShowError(PrintErrorMessages.GetErrorMessage(PrintError.UnsupportedPaperSize));
                    return false;
                }
                this.DefaultPageSettings = pageSetting;
            }

            // プリンタへ印刷するので、印刷先をプリンタにする
            this.PrintController = new StandardPrintController();
            // With OriginAtMargins false, the drawing origin is the corner of the printable area,
            // which PrintPage offsets against the physical page using PrintableArea.
            this.OriginAtMargins = false;
            // The logo is read from the executing assembly's embedded resources; a missing entry
            // makes GetObject return null and the method return false.
            ResourceManager resourceManager = new ResourceManager("DDJPlayListPrinter.PrintImages", Assembly.GetExecutingAssembly());
            this._logoImage = (Image)resourceManager.GetObject("PrintLogo");
            if (object.ReferenceEquals(this._logoImage, null))
            {
                return false;
            }
            return true;
        }
        catch (Exception ex)
        {
            // Any exception is logged and kept in _strMsg, and the method falls through to return
            // false.
            Logger.GetMessageLog().WriteMessageLog(String.Format("{0} >> {1}", MethodBase.GetCurrentMethod().DeclaringType.Name + "::" + MethodBase.GetCurrentMethod().Name, ex.Message));
            this._strMsg = String.Copy(ex.Message);
            Logger.GetMessageLog().WriteMessageLog(ex.Message);
        }
        return false;
    }
    /// <summary>
    /// Returns true once the worker thread has started, not when printing ends; the caller follows
    /// the outcome through State.
    /// </summary>
    public bool StartPrinting()
    {
        try
        {
            // Both Playlist and a loaded logo are required, since PrintPage and DrawHeader
            // dereference them without checks.
            if (!object.ReferenceEquals(this._playList, null) && !object.ReferenceEquals(this._logoImage, null))
            {
                Thread thread = new Thread(new ThreadStart(this.PrintThread));
                this._Thread = thread;
                thread.Start();
                return true;
            }
            return false;
        }
        catch (Exception ex)
        {
            Logger.GetMessageLog().WriteMessageLog(String.Format("{0} >> {1}", MethodBase.GetCurrentMethod().DeclaringType.Name + "::" + MethodBase.GetCurrentMethod().Name, ex.Message));
            this._strMsg = String.Copy(ex.Message);
            Logger.GetMessageLog().WriteMessageLog(ex.Message);
        }
        return false;
    }
    /// <summary>
    /// Sets the document name, which DrawHeader prints as the title and the spooler shows as the
    /// job name.
    /// </summary>
    public string Title
    {
        set
        {
            base.DocumentName = value;
        }
    }
    /// <summary>
    /// Appended to the header title after a separator; ignored when Title is empty.
    /// </summary>
    public string FileName
    {
        set
        {
            this._fileName = value;
        }
        get
        {
            return this._fileName;
        }
    }
    public ContentList Playlist
    {
        set
        {
            this._playList = value;
        }
    }
    /// <summary>
    /// Write-only request to stop; it takes effect at the next check in QueryPageSettings or
    /// PrintPage.
    /// </summary>
    public bool Cancel
    {
        set
        {
            this._printCancel = value;
        }
    }
    public PrintState State
    {
        get
        {
            return this._state;
        }
    }
    /// <summary>
    /// Entry point of the worker thread. It resets the counters and the cancel flag so a second run
    /// recalculates the layout, then blocks in Print, which raises the event handlers on this same
    /// thread. Both catch blocks set Failed, keep the message and log it, so no exception escapes
    /// the thread.
    /// </summary>
    private void PrintThread()
    {
        try
        {
            this._state = PrintState.Printing;
            this._pagesCnt = 0;
            this._curPage = 0;
            this._rowsPerPage = 0;
            this._printCancel = false;
            this._strMsg = "";
            this.Print();
        }
        catch (Win32Exception ex)
        {
            this._state = PrintState.Failed;
            this._strMsg = String.Copy(ex.Message);
            Logger.GetMessageLog().WriteMessageLog(String.Format("{0} >> {1}", MethodBase.GetCurrentMethod().DeclaringType.Name + "::" + MethodBase.GetCurrentMethod().Name, ex.Message));
        }
        catch (Exception ex)
        {
            this._state = PrintState.Failed;
            this._strMsg = String.Copy(ex.Message);
            Logger.GetMessageLog().WriteMessageLog(String.Format("{0} >> {1}", MethodBase.GetCurrentMethod().DeclaringType.Name + "::" + MethodBase.GetCurrentMethod().Name, ex.Message));
        }
        return;
    }
    /// <summary>
    /// Runs first on the worker thread, so the wait below delays only the printing, not the caller
    /// of StartPrinting.
    /// </summary>
    private void BeginPrintHandle(object sender, PrintEventArgs e)
    {
        this._state = PrintState.Printing;
        // 印刷開始時、３秒間ウエイトを加える。
        Thread.Sleep(3000);
        return;
    }
    /// <summary>
    /// Raised before each page; setting e.Cancel stops the job before that page is drawn.
    /// </summary>
    private void QueryPageSettingsHandle(object sender, QueryPageSettingsEventArgs e)
    {
        e.Cancel = this._printCancel;
        return;
    }
    /// <summary>
    /// Draws one page in millimetres. The frame is placed 10 mm inside the physical page, but the
    /// Graphics origin sits at the printable area, so each printable-area margin is converted and
    /// subtracted. Those margins come in hundredths of an inch, with 3.937 of them per millimetre.
    /// </summary>
    private void PrintPageHandle(object sender, PrintPageEventArgs e)
    {
        Graphics graphics;
        Rectangle printArea;
        graphics = e.Graphics;
        printArea = default(Rectangle);
        using Font _smallFont = new Font("Arial", 6f);
        using Font _font = new Font("Arial", 7f);
        int rowCount;
        int nextPage;
        this._state = PrintState.Rendering;
        graphics.PageUnit = GraphicsUnit.Millimeter;
        // Example: a top margin of 16.5 hundredths is 4.19 mm, truncated to 4, so the frame starts
        // 6 mm below the origin and about 10 mm below the paper edge.
        printArea.Y = 10 - (int)(e.PageSettings.PrintableArea.Top / 3.937000036239624);
        // Both branches give the same height. In the second, bottom first becomes B - 269 and then
        // B - (B - 269) = 269, so the height is floor(269 - 10) = 259 mm. That matches 279 mm
        // minus two 10 mm margins, give or take float rounding in the floor.
        if (279 < (int)(e.PageSettings.PrintableArea.Bottom / 3.937000036239624))
        {
            printArea.Height = 259;
        }
        else
        {
            float bottom = (float)(10d - ((float)(279d - e.PageSettings.PrintableArea.Bottom / 3.937000036239624)));
            bottom = (float)(e.PageSettings.PrintableArea.Bottom / 3.937000036239624 - bottom);
            printArea.Height = (int) Math.Floor(bottom - 10d);
        }
        printArea.X = 10 - (int)(e.PageSettings.PrintableArea.Left / 3.937000036239624);
        // The same working applies across the page: 210 mm minus two 10 mm margins gives 190 mm in
        // either branch.
        if (210 < (int)(e.PageSettings.PrintableArea.Right / 3.937000036239624))
        {
            printArea.Width = 190;
        }
        else
        {
            float right = (float)(10d - ((float)(210d - e.PageSettings.PrintableArea.Right / 3.937000036239624)));
            right = (float)(e.PageSettings.PrintableArea.Right / 3.937000036239624 - right);
            printArea.Width = (int) Math.Floor(right - 10d);
        }
        // The layout is computed once, on the first page. A row is the small font's height plus
        // 2.16 mm, and 245 mm minus the page-count strip is divided by it; one row goes to the
        // column headings. Example: with 4.6 mm rows and a 2.8 mm page-count font, 238.2 / 4.6
        // gives 51 rows, 50 of them data, and 120 tracks need (120 + 49) / 50 = 3 pages.
        if (this._pagesCnt == 0)
        {
            float lineHeight = (float)(_smallFont.GetHeight(graphics) + 2.16f);
            this._rowsPerPage = (int)((double)(float)(245d - ((double)_font.GetHeight(graphics) + 4d)) / (double)lineHeight);
            rowCount = this._rowsPerPage - 1;
            // Ceiling division. Max keeps one page for an empty playlist, which then prints only
            // the frame, header and column headings.
            this._pagesCnt = Math.Max(1, (this._playList.Count + rowCount - 1) / rowCount);
            this._rowsPerPage = rowCount;
        }
        // The flag is checked again before each part, because Cancel can be set while a part is
        // being drawn.
        if (!(this._printCancel))
        {
            this.DrawHeader(graphics, printArea);
        }
        if (!(this._printCancel))
        {
            this.DrawSongList(graphics, _smallFont, printArea);
        }
        if (!(this._printCancel))
        {
            this.DrawPageCount(graphics, _font, printArea);
        }
        // A cancelled page ends the job without advancing _curPage.
        if (this._printCancel)
        {
            e.HasMorePages = false;
            return;
        }
        // _curPage moves on only after the page is drawn, because DrawSongList and DrawPageCount
        // read it for the page in progress.
        nextPage = this._curPage + 1;
        this._curPage = nextPage;
        bool hasMorePages;
        if (nextPage < this._pagesCnt)
        {
            hasMorePages = true;
        }
        else
        {
            hasMorePages = false;
        }
        e.HasMorePages = hasMorePages;
        return;
    }
    /// <summary>
    /// Marks the job finished; AbortThread then waits for the thread instead of aborting it.
    /// </summary>
    private void EndPrintHandle(object sender, PrintEventArgs e)
    {
        this._state = PrintState.Completed;
        return;
    }
    /// <summary>
    /// Draws the frame with a tab at the top left holding the title, and the logo at the top right.
    /// The top edge runs along printArea.Top for the title's width, then slopes down over 10 mm to
    /// a lower line set by the title font. That lower line carries on to the right edge, and the
    /// right, bottom and left sides close the frame.
    /// </summary>
    private void DrawHeader(Graphics g, Rectangle printArea)
    {
        int titleWidth;
        float lineY;
        int slopeEnd;
        string title;
        using Font _titleFont = new Font("Arial", 8f, FontStyle.Bold);
        float lineX;
        float logoX;
        using SolidBrush _brush = new SolidBrush(Color.Black );
        using Pen linePen = new Pen(_brush, 0.15f);
        Rectangle titleArea = printArea;
        titleWidth = 0;
        double right = (float)printArea.Right;
        // The logo's width in millimetres is its pixels times 25.4, divided by dots per inch, so
        // logoX puts its right edge on the frame's right edge. Example: 300 pixels at 300 dpi is
        // 25.4 mm.
        double logoWidth = (float)this._logoImage.Width * 25.399999618530273;
        logoX = (float)(right - logoWidth / this._logoImage.HorizontalResolution);
        // The title area's right edge ends 25 mm left of the logo, or 20 mm once X moves 5 mm in
        // for a title below.
        titleArea.Width = (int)(logoX - 15d) - printArea.Left - 10;
        if (!string.IsNullOrEmpty(base.DocumentName))
        {
            title = String.Copy(base.DocumentName);
            titleArea.X = titleArea.X + 5;
            titleArea.Height = (int)_titleFont.GetHeight(g) + 8;
            if (!string.IsNullOrEmpty(this._fileName))
            {
                title = title + " | " + this._fileName;
            }
            RectangleF titleRect = titleArea;
            this.DrawTextPage(title, g, _titleFont, _brush, null, titleRect, false, false);
            SizeF titleSize = g.MeasureString(title, _titleFont );
            // Measured in millimetres, since DrawTextPage restores the page unit. Six millimetres
            // of padding are added, and the width is capped so the top edge never runs past the
            // title area's right edge.
            titleWidth = (int)titleSize.Width + 6;
            if (titleWidth + printArea.Left > titleArea.Right)
            {
                titleWidth = titleArea.Right - printArea.Left;
            }
        }
        // A cancel during the title also skips the frame and the logo.
        if (this._printCancel)
        {
            return;
        }
        g.DrawLine(linePen, (float)printArea.Left, (float)printArea.Top, (float)printArea.Left, (float)printArea.Bottom);
        // With no title, titleWidth stays 0, so the top edge has no length and the slope starts at
        // the top-left corner.
        lineX = printArea.Left + titleWidth;
        g.DrawLine(linePen, (float)printArea.Left, (float)printArea.Top, lineX, (float)printArea.Top);
        slopeEnd = titleWidth + 10;
        // Limits the end of the slope to 10 mm past the title area's right edge.
        if (slopeEnd + printArea.Left > titleArea.Right + 10)
        {
            int offset = 10 - printArea.Left;
            slopeEnd = titleArea.Right + offset;
        }
        double lineHeight = _titleFont.GetHeight( g );
        // The lower line sits the title font's height plus 6 mm below the top, just under the
        // title box drawn above with 8 mm of padding.
        lineY = (float)(printArea.Top + lineHeight + 6d);
        g.DrawLine(linePen, lineX, (float)printArea.Top, (float)(printArea.Left + slopeEnd), lineY);
        g.DrawLine(linePen, (float)(printArea.Left + (float)slopeEnd), lineY, (float)printArea.Right, lineY);
        g.DrawLine(linePen, (float)printArea.Right, lineY, (float)printArea.Right, (float)printArea.Bottom);
        g.DrawLine(linePen, (float)printArea.Right, (float)printArea.Bottom, (float)printArea.Left, (float)printArea.Bottom);
        // Drawn at the frame's top right, sized by the image's own resolution.
        g.DrawImage(this._logoImage, logoX, (float)printArea.Top);
        return;
    }
    /// <summary>
    /// Draws the column headings, then this page's slice of the playlist. It stops at the page's
    /// last row, at the end of the list or on cancel.
    /// </summary>
    private void DrawSongList(Graphics g, Font font, Rectangle printArea)
    {
        int index;
        using SolidBrush _brush = new SolidBrush(Color.Black );
        string bpmText;
        int minutes;
        int endIndex;
        int offsetX;
        int length;
        int seconds;
        float fontHeight;
        RectangleF cellArea;
        using Pen _linePen = new Pen(_brush, 0.2f);
        using Pen _headingPen = new Pen(_brush, 0.25f);
        cellArea = default(RectangleF);
        // The columns total 8 + 50 + 50 + 15 + 50 + 10 = 183 mm, so this centres the table; with a
        // 190 mm frame, the offset is 3 mm.
        offsetX = (printArea.Width - 183) / 2;
        fontHeight = font.GetHeight(g);
        // This page covers playlist indexes from _rowsPerPage * _curPage up to endIndex, exclusive.
        endIndex = (this._curPage + 1) * this._rowsPerPage;
        cellArea.Height = fontHeight + 2.16f;
        string[] titles = new String[6];
        titles[0] = "#";
        titles[1] = "Title";
        titles[2] = "Artist";
        titles[3] = "Time";
        titles[4] = "Genre";
        titles[5] = "BPM";
        this.DrawTableBase(g, _brush, _headingPen, printArea, offsetX, cellArea.Height, titles);
        // First index of this page; with 50 rows, page 2 (curPage 1) covers indexes 50 to 99.
        index = this._rowsPerPage * this._curPage;
        if (index < this._playList.Count)
        {
            while ((index < endIndex) && !(this._printCancel))
            {
                ContentInfo track = this._playList[index];
                // Length divided by 75 is shown as minutes and seconds. A quotient of 245 gives 4
                // and 5, printed as 4:05, because ##0 drops leading zeros and 00 pads the seconds.
                length = (int)(track.Length / 75u);
                cellArea.X = (float)(printArea.Left + offsetX);
                // The row's slot within the page plus one, which leaves the first slot under
                // printArea.Top + 14 to the headings; index 53 with 50 rows lands in slot 4.
                double offsetY = (double)cellArea.Height * (double)(float)(index % this._rowsPerPage + 1);
                cellArea.Y = (float)((float)(printArea.Top + 14) + offsetY);
                string[] row = new String[6];
                int number;
                number = (index + 1);
                row[0] = number.ToString();
                row[1] = track.Title.ToText();
                row[2] = track.Artist.ToText();
                minutes = length / 60;
                seconds = length - minutes * 60;
                row[3] = String.Concat(String.Concat(minutes.ToString("##0"), ":"), seconds.ToString("00"));
                row[4] = track.Keyword.ToText();
                // -1 prints as a blank; other values are divided by 10 with truncation, so 1285
                // prints as 128.
                if (track.Bpm == -1)
                {
                    bpmText = "";
                }
                else
                {
                    int bpm = track.Bpm / 10;
                    bpmText = bpm.ToString();
                }
                row[5] = bpmText;
                this.DrawTableCell(g, font, _brush, _linePen, printArea, cellArea, row);
                index = index + 1;
                // Stops the last page at the end of the list instead of reading past it.
                if (index >= this._playList.Count)
                {
                    break;
                }
            }
        }
        return;
    }
    /// <summary>
    /// Centres "Page n / m" in a strip along the bottom of the frame, as tall as the font plus 4
    /// mm, where n is _curPage plus one.
    /// </summary>
    private void DrawPageCount(Graphics g, Font _pageFont, Rectangle printArea)
    {
        int offsetY;
        RectangleF textArea;
        int pageCount = this._pagesCnt;
        int pageNumber = this._curPage + 1;
        string pageText;
        pageText = String.Concat(String.Concat(String.Concat("Page ", pageNumber.ToString()), " / "), pageCount.ToString());
        using SolidBrush _brush = new SolidBrush(Color.Black );
        Rectangle pageArea = printArea;
        offsetY = -4 - (int)_pageFont.GetHeight(g);
        pageArea.Y = printArea.Bottom + offsetY;
        pageArea.Height = printArea.Bottom - pageArea.Y;
        textArea = pageArea;
        this.DrawTextPage(pageText, g, _pageFont, _brush, null, textArea, false, true);
        return;
    }
    /// <summary>
    /// Draws the bold heading row at printArea.Top + 14 with the same column widths as
    /// DrawTableCell, centred and underlined. Each further title fills the next column only if the
    /// array holds it, so a shorter array draws just the leading columns. A null graphics, brush,
    /// pen or array draws nothing.
    /// </summary>
    private void DrawTableBase(Graphics g, Brush brush, Pen pen, Rectangle printArea, int postionX, float titleHeihgt, params string[] titleStrList)
    {
        if ((!(g == null)) && (!(brush == null)) && (!(pen == null)))
        {
            if (titleStrList != null)
            {
                RectangleF titleArea;
                using Font _titleFont = new Font("Arial", 6.5f, FontStyle.Bold);
                titleArea = default(RectangleF);
                titleArea.Height = titleHeihgt;
                titleArea.Width = 8f;
                titleArea.X = (float)(printArea.Left + postionX);
                titleArea.Y = (float)(printArea.Top + 14);
                this.DrawTextPage(titleStrList[0], g, _titleFont, brush, pen, titleArea, true, true);
                if (titleStrList.Length >= 2)
                {
                    titleArea.X = titleArea.Right;
                    titleArea.Width = 50f;
                    this.DrawTextPage(titleStrList[1], g, _titleFont, brush, pen, titleArea, true, true);
                    if (titleStrList.Length >= 3)
                    {
                        titleArea.X = titleArea.Right;
                        titleArea.Width = 50f;
                        this.DrawTextPage(titleStrList[2], g, _titleFont, brush, pen, titleArea, true, true);
                        if (titleStrList.Length >= 4)
                        {
                            titleArea.X = titleArea.Right;
                            titleArea.Width = 15f;
                            this.DrawTextPage(titleStrList[3], g, _titleFont, brush, pen, titleArea, true, true);
                            if (titleStrList.Length >= 5)
                            {
                                titleArea.X = titleArea.Right;
                                titleArea.Width = 50f;
                                this.DrawTextPage(titleStrList[4], g, _titleFont, brush, pen, titleArea, true, true);
                                if (titleStrList.Length >= 6)
                                {
                                    titleArea.X = titleArea.Right;
                                    titleArea.Width = 10f;
                                    this.DrawTextPage(titleStrList[5], g, _titleFont, brush, pen, titleArea, true, true);
                                }
                            }
                        }
                    }
                }
            }
        }
        return;
    }
    /// <summary>
    /// Draws one data row with the same widths as the headings. rectArea is a struct passed by
    /// value, so moving it from column to column leaves the caller's cellArea unchanged. Title and
    /// Artist are left-aligned, the other columns are centred, and every cell is underlined.
    /// </summary>
    private void DrawTableCell(Graphics g, Font font, Brush brush, Pen pen, Rectangle printArea, RectangleF rectArea, params string[] rowDataStrList)
    {
        if ((!(g == null)) && (!(brush == null)) && (!(pen == null)))
        {
            if (rowDataStrList != null)
            {
                rectArea.Width = 8f;
                this.DrawTextPage(rowDataStrList[0], g, font, brush, pen, rectArea, true, true);
                if (rowDataStrList.Length >= 2)
                {
                    rectArea.X = rectArea.Right;
                    rectArea.Width = 50f;
                    this.DrawTextPage(rowDataStrList[1], g, font, brush, pen, rectArea, true, false);
                    if (rowDataStrList.Length >= 3)
                    {
                        rectArea.X = rectArea.Right;
                        rectArea.Width = 50f;
                        this.DrawTextPage(rowDataStrList[2], g, font, brush, pen, rectArea, true, false);
                        if (rowDataStrList.Length >= 4)
                        {
                            rectArea.X = rectArea.Right;
                            rectArea.Width = 15f;
                            this.DrawTextPage(rowDataStrList[3], g, font, brush, pen, rectArea, true, true);
                            if (rowDataStrList.Length >= 5)
                            {
                                rectArea.X = rectArea.Right;
                                rectArea.Width = 50f;
                                this.DrawTextPage(rowDataStrList[4], g, font, brush, pen, rectArea, true, true);
                                if (rowDataStrList.Length >= 6)
                                {
                                    rectArea.X = rectArea.Right;
                                    rectArea.Width = 10f;
                                    this.DrawTextPage(rowDataStrList[5], g, font, brush, pen, rectArea, true, true);
                                }
                            }
                        }
                    }
                }
            }
        }
        return;
    }
    /// <summary>
    /// Draws text inside a millimetre cell, either left-aligned with a 1.08 mm inset or centred,
    /// and vertically centred on the font height, then underlines the cell's bottom edge if asked.
    /// Nothing is drawn if the string, graphics, font or brush is null.
    /// </summary>
    private void DrawTextPage(string str, Graphics g, Font font, Brush brush, Pen pen, RectangleF rectArea, bool bUnderLine, bool alignCenter)
    {
        if ((!(str == null)) && (!(g == null)) && (!(font == null)) && (!(brush == null)))
        {
            SizeF textSize;
            RectangleF textArea = rectArea;
            if (alignCenter)
            {
                textSize = g.MeasureString(str, font);
                // Trims characters from the end until half the measured width is below the cell
                // width. Example: a 25 mm string in a 10 mm cell is cut until it measures under 20
                // mm. It can then still be wider than the cell, which makes the centring offset
                // negative.
                if (textSize.Width * 0.5 >= rectArea.Width)
                {
                    do
                    {
                        str = str.Substring(0, str.Length - 1);
                        textSize = g.MeasureString(str, font);
                    } while (textSize.Width * 0.5 >= rectArea.Width);
                }
                SizeF fitSize = g.MeasureString(str, font);
                double offsetX = ((double)rectArea.Width - fitSize.Width) * 0.5;
                textArea.X = (float)(textArea.X + offsetX);
            }
            else
            {
                textArea.X = textArea.X + 1.08f;
            }
            // Vertical centring: a 4.6 mm cell with a 2.4 mm font gives an offset of 1.1 mm.
            double offsetY = ((double)rectArea.Height - (double)font.GetHeight(g)) * 0.5;
            textArea.Y = (float)(textArea.Y + offsetY);
            // Width and height shrink by twice the inset, so the box stays symmetric inside the
            // cell.
            textArea.Width = (float)(textArea.Width - ((double)textArea.X - rectArea.X) * 2d);
            textArea.Height = (float)(textArea.Height - ((double)textArea.Y - rectArea.Y) * 2d);
            // Mono's libgdiplus clips away text drawn in a rectangle while the page unit is millimetres,
            // so the text alone is drawn in points (72 to 25.4 mm), as right on .NET.
            GraphicsUnit unit = g.PageUnit;
            g.PageUnit = GraphicsUnit.Point;
            float points = 72f / 25.4f;
            // Each coordinate is scaled by 72 / 25.4, about 2.835 points per millimetre; the font
            // keeps its size because it is already given in points.
            g.DrawString(str, font, brush, new RectangleF(textArea.X * points, textArea.Y * points, textArea.Width * points, textArea.Height * points));
            g.PageUnit = unit;
            // The underline is drawn after the unit is restored, so its coordinates are read as
            // millimetres.
            if ((bUnderLine) && !(pen == null))
            {
                g.DrawLine(pen, rectArea.Left, rectArea.Bottom, rectArea.Right, rectArea.Bottom);
            }
        }
        return;
    }
    /// <summary>
    /// Each On method is a handler registered by PreparePrinting and forwards to the matching
    /// Handle method.
    /// </summary>
    private void OnBeginPrint(object sender, PrintEventArgs e)
    {
        this.BeginPrintHandle(sender, e);
        return;
    }
    private void OnQueryPageSettings(object sender, QueryPageSettingsEventArgs e)
    {
        this.QueryPageSettingsHandle(sender, e);
        return;
    }
    private void OnPrintPage(object sender, PrintPageEventArgs e)
    {
        this.PrintPageHandle(sender, e);
        return;
    }
    private void OnEndPrint(object sender, PrintEventArgs e)
    {
        this.EndPrintHandle(sender, e);
        return;
    }

}
/// <summary>
/// Values read through PlaylistPrinter.State, each with a fixed number; EndPrint sets Completed,
/// and a throw from Print sets Failed.
/// </summary>
public enum PrintState
{
    Failed = 4,
    Completed = 3,
    Rendering = 2,
    Printing = 1,
    Idle = 0
}
