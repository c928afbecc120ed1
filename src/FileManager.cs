/*
 * Keeps a list of file paths (the class is itself a List<String>) and runs file operations over
 * it. It fills the list by walking a directory tree recursively, with '|'-separated wildcard
 * patterns and a depth limit, skipping system, dot-named and over-long entries. Other operations
 * count matching files without storing them, copy each listed file under a destination that
 * mirrors its path minus the root, delete listed files, and restore in stages: files are copied
 * into a fresh temporary folder under the target, then moved to paths relative to a base
 * directory. Enumeration, copying and counting each have a thread-started form that stores its
 * arguments in fields, runs on a new thread and raises a completion event. Plain boolean fields
 * serve as running and cancel flags, polled by the workers at each step. The constructor attaches
 * internal handlers to the completion events and Dispose detaches them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

public partial class FileManager : List<String>, IDisposable
{

    #region プロパティ
    //最大ディレクトリ深度
    public uint MaxDepth = 0;

    /// <summary>
    /// EnumFiles終了イベント
    /// </summary>
    public EventHandler EnumerationCompleted;

    /// <summary>
    /// コピー終了イベント
    /// </summary>
    public EventHandler CopyCompleted;

    /// <summary>
    /// リストア終了イベント
    /// </summary>
    public EventHandler RestoreCompleted;

    /// <summary>
    /// ファイル数カウント終了イベント
    /// </summary>
    public EventHandler CountCompleted;

    /// <summary>
    /// 処理状況の出力
    /// </summary>
    public StatusReporter Status;

    //Enumcの開始準備終了後のフラグ
    private Boolean bEnumStart = false;

    //Enumの中断フラグ
    private Boolean bEnumStop = false;

    //ルートディレクトリ
    private String RootPath;

    //フィルター
    private String filter;

    //Copyの開始準備終了後のフラグ
    private Boolean bCopyStart = false;

    //Copyの中断フラグ
    private Boolean bCopyStop = false;

    //コピー先のディレクトリ
    private String strCopyDest;

    //リストアの開始準備終了後のフラグ
    private Boolean bLastStart = false;

    //リストアの中断フラグ
    private Boolean bLastStop = false;

    //リストアの移動処理を行っているかのフラグ
    private Boolean bLastRun = false;

    //リストア元のベースディレクトリ
    private String strBasePath;

    //リストア前のソースディレクトリをエラーログファイル名とかぶらないように名前を変えた物
    private String strTmpPath;

    //リストア先のディレクトリ
    private String RestPath;

    //Fileの開始準備終了後のフラグ
    private Boolean bFileStart = false;

    //ファイル数カウントの中断フラグ
    private Boolean bFileStop = false;

    //探す対象のディレクトリ
    private String sFileTarget;

    //取得対象のタイプ
    private String sFileType;

    //ファイルの総数
    private uint nTotalFiles = 0;

    //走査したディレクトリ数
    private uint nDirectorys = 0;

    //ファイルが見つかったディレクトリ数
    private uint nDirectoriesWithFiles = 0;

    /// <summary>
    /// コピー時に上書きするか
    /// </summary>
    public Boolean Overwrite = false;

    //ファイル数カウント時の最大ディレクトリ深度
    public uint CountMaxDepth = 0;
    #endregion

    #region コンストラクタ
    /// <summary>
    /// Attaches the internal completion handlers once per instance; Dispose(true) reaches Cleanup,
    /// which detaches them again, so each instance pairs one EventAdd with one EventRemove.
    /// </summary>
    public FileManager()
    {
        //イベントを追加
        this.EventAdd();
    }
    #endregion

    #region デストラクタ
    /// <summary>
    /// Called only from Dispose(true); it removes exactly the handlers EventAdd attached, and
    /// handlers that callers added stay attached.
    /// </summary>
    private void Cleanup()
    {
        //イベントを除去
        this.EventRemove();
    }
    #endregion

    #region EnumPath
    /// <summary>
    /// 指定ディレクトリ配下のファイル・ディレクトリを走査し、
    /// ツリーを構築する
    /// </summary>
    /// <param name="baseDir">既にあるディレクトリパス</param>
    /// <param name="filter">ファイルの拡張子</param>
    private void EnumFilesFunc(String baseDir, String[] filter)
    {
        //1ミリ秒　待機
        Thread.Sleep(1);

        //キャンセルでリターン
        if (bEnumStop) return;

        // For each directory this appends matching files to the list and updates both directory
        // counters, then recurses into eligible subdirectories. The 1 ms sleep above yields the
        // thread at every directory visit, and bEnumStop, set by CancelEnumerate, makes every
        // pending call return at its next entry. Only UnauthorizedAccessException is caught, and
        // each recursive call has its own try, so one unreadable subfolder is logged and skipped
        // while its siblings continue; other exception types propagate to the caller.
        try
        {
            // A missing directory is skipped silently and is not counted as visited.
            if (Directory.Exists(baseDir))
            {

                DirectoryInfo di = new DirectoryInfo(baseDir);

                // Holds one trimmed pattern at a time, despite the name.
                String fileNames;
                // Ends as 0 or 1, recording whether this directory produced at least one accepted
                // file.
                uint nFileCount = 0;

                //最下位ディレクトリのファイルをフィルタリング
                foreach (String temp in filter)
                {
                    // Patterns come from splitting on '|', so 'a.txt| *.log' gives ' *.log', which
                    // Trim turns into '*.log'; blank pieces from '||' or a trailing '|' are
                    // skipped below.
                    fileNames = temp.Trim();
                    if (fileNames == null) continue;
                    if (fileNames == "") continue;
                    // GetFiles applies the .NET wildcard rules (* and ?). A file that matches two
                    // patterns, such as '*.txt' and 'a*', is added twice, because the list is not
                    // checked for duplicates.
                    foreach (FileInfo fi in di.GetFiles(fileNames))
                    {
                        //ファイルがOKだったら
                        if (IsPathLengthValid(fi.FullName) && !fi.Name.Substring(0, 1).Equals("."))
                        {
                            // Stores FullName, so every entry this walk adds is an absolute path.
                            this.Add(fi.FullName);
                            // This is set to 1 rather than incremented, so nDirectoriesWithFiles
                            // counts folders with at least one match.
                            nFileCount = 1;
                        }
                    }
                }//End of Filter

                // Example: a directory with matches under three patterns still adds only 1 here,
                // while the visit count below adds 1 for each directory reached.
                nDirectoriesWithFiles += nFileCount;
                // Includes the start directory and directories with no matches. The counter is
                // reset by EnumerateFiles and EnumerateFilesAsync, not here, so it grows over the
                // whole recursion.
                nDirectorys += 1;


                //最大ディレクトリ深度が設定されていて、最大ディレクトリを超えていたら終了
                if (MaxDepth != 0 && GetDirectoryDepth(baseDir) >= MaxDepth) return;


                // The depth check above compares the absolute depth from the drive root
                // (GetDirectoryDepth), not the depth below the start. With MaxDepth 3 and a start
                // of C:\a\b, which has depth 3, no subdirectory is entered at all.
                foreach (DirectoryInfo di2 in di.GetDirectories())
                {

                    // システムディレクトリかどうかによる条件分岐
                    if (IsSystemDirectory(di2))
                    {
                        // Folders with the System attribute are skipped with their whole subtree;
                        // a drive root is never classed as one (see IsSystemDirectory).
                        continue;
                    }

                    // 隠しフォルダだったら
                    if (di2.Name.Substring(0, 1).Equals("."))
                    {
                        // Dot-named folders are treated as hidden and skipped together with
                        // everything below them.
                        continue;
                    }

                    if (!IsDirectoryPathLengthValid(di2.FullName))
                    {
                        // IsDirectoryPathLengthValid reads the parent of di2, which is the current
                        // directory, so all children of one directory pass or fail this test
                        // together.
                        continue;
                    }
                    //サブディレクトリを処理
                    EnumFilesFunc(di2.FullName, filter);

                }
            }
        }
        catch (UnauthorizedAccessException err)
        {
            // The method tag comes first and the exception message is appended after it; the walk
            // then continues with the caller's next sibling.
            string strMember = "EnumFilesFunc\n 1";
            strMember += err.Message;
            Logger.GetMessageLog().WriteMessageLog(strMember);
        }
    }

    /// <summary>
    /// 指定ディレクトリ配下のファイル・ディレクトリを走査し、
    /// ツリーを構築する
    /// </summary>
    /// <param name="baseDir">既にあるディレクトリパス</param>
    private void EnumFilesFunc(String baseDir)
    {
        // Same walk as the pattern overload, but it takes every file through GetFiles() and leaves
        // nDirectorys and nDirectoriesWithFiles untouched. After an unfiltered enumeration both
        // getters therefore report 0.
        Thread.Sleep(1);


        //キャンセルでリターン
        if (bEnumStop) return;

        try
        {
            // A missing start path leaves the list unchanged.
            if (!Directory.Exists(baseDir)) return;
            DirectoryInfo di = new DirectoryInfo(baseDir);

            //最下位ディレクトリのファイルをフィルタリング
            foreach (FileInfo fi in di.GetFiles())
            {
                //監視対象のファイルだったら
                if (IsPathLengthValid(fi.FullName) && !fi.Name.Substring(0, 1).Equals("."))
                {
                    // A file is kept under the same two conditions as in the pattern overload: an
                    // accepted path length and a name not starting with '.'.
                    this.Add(fi.FullName);
                }

            }

            //最大ディレクトリ深度が設定されていて、最大ディレクトリを超えていたら終了
            if (MaxDepth != 0 && GetDirectoryDepth(baseDir) >= MaxDepth) return;

            // Children are visited depth-first in the order GetDirectories returns them, and the
            // list order follows that traversal.
            foreach (DirectoryInfo di2 in di.GetDirectories())
            {

                // システムディレクトリかどうかによる条件分岐
                if (IsSystemDirectory(di2))
                {
                    continue;
                }

                // 隠しフォルダだったら
                if (di2.Name.Substring(0, 1).Equals("."))
                {
                    continue;
                }

                // Same parent-length rule as the pattern overload; a false result skips only this
                // child.
                if (!IsDirectoryPathLengthValid(di2.FullName))
                {
                    continue;
                }

                //サブディレクトリを処理
                EnumFilesFunc(di2.FullName);
            }
        }
        catch (UnauthorizedAccessException err)
        {
            // The tag differs from the pattern overload's, so log lines show which walk failed.
            string strMember = "EnumFilesFunc 2\n";
            strMember += err.Message;
            Logger.GetMessageLog().WriteMessageLog(strMember);
        }
    }

    /// <summary>
    /// 指定ディレクトリ配下のファイル・ディレクトリを走査し、
    /// ツリーを構築する
    /// </summary>
    /// <param name="baseDir">既にあるディレクトリパス</param>
    /// <param name="filter">ファイルの拡張子</param>
    /// <param name="Depth">最大ディレクトリ深度</param>
    public static String[] GetFilesByPatterns(String baseDir, String[] filter, ushort Depth)
    {
        // Static variant that returns a new array instead of filling the list, and takes the depth
        // limit as a parameter rather than reading MaxDepth. An empty filter array means all
        // files. The output order is this folder's matches in pattern order, followed by each
        // subfolder's block in GetDirectories order.
        String[] strFiles = null;
        Thread.Sleep(1);
        // Starts as an empty array rather than null. If access is denied partway, the paths
        // collected so far are still returned.
        strFiles = new String[0];

        try
        {
            // filter must not be null, because its Length is read here; GetFilesByFilter passes an
            // empty array for "all files".
            if (filter.Length == 0)
            {
                // Directory.GetFiles throws DirectoryNotFoundException for a missing baseDir. Only
                // UnauthorizedAccessException is caught below, so that exception reaches the
                // caller.
                String[] fileNames = Directory.GetFiles(baseDir);
                if (fileNames != null)
                {
                    for (int j = 0; j < fileNames.Length; j++)
                    {

                        if (IsPathLengthValid(fileNames[j]) && !Path.GetFileName(fileNames[j]).Substring(0, 1).Equals("."))
                        {
                            // Each accepted path grows the array by one slot and copies the single
                            // element into the new last position, so n matches mean n
                            // reallocations.
                            Array.Resize(ref strFiles, strFiles.Length + 1);
                            Array.Copy(fileNames, j, strFiles, strFiles.Length - 1, 1);
                        }
                    }
                }
            }
            else
            {
                // Blank pieces are skipped as in EnumFilesFunc, and a file matching two patterns
                // appears twice in the result.
                foreach (String temp in filter)
                {
                    //最下位ディレクトリのファイルをフィルタリング
                    String buffer = temp.Trim();
                    if (buffer == null) continue;
                    if (buffer == "") continue;
                    String[] fileNames = Directory.GetFiles(baseDir, buffer);
                    if (fileNames != null)
                    {
                        for (int i = 0; i < fileNames.Length; i++)
                        {
                            //ファイルがOKだったら
                            if (IsPathLengthValid(fileNames[i]) && !Path.GetFileName(fileNames[i]).Substring(0, 1).Equals("."))
                            {
                                Array.Resize(ref strFiles, strFiles.Length + 1);
                                Array.Copy(fileNames, i, strFiles, strFiles.Length - 1, 1);
                            }
                        }
                    }
                }//End of Filter
            }

            //最大ディレクトリ深度が設定されていて、最大ディレクトリを超えていたら終了
            if (Depth != 0 && GetDirectoryDepth(baseDir) >= Depth) return strFiles;

            // The depth check just above uses the same absolute-depth rule as EnumFilesFunc,
            // compared with Depth instead of MaxDepth.
            String[] dirNames = Directory.GetDirectories(baseDir);
            for (int j = 0; j < dirNames.Length; j++)
            {
                // システムディレクトリかどうかによる条件分岐
                if (IsSystemDirectory(dirNames[j]))
                {
                    // The string overload of IsSystemDirectory builds its own DirectoryInfo for
                    // the child path.
                    continue;
                }

                // 隠しフォルダだったら
                if (Path.GetFileName(dirNames[j]).Substring(0, 1).Equals("."))
                {
                    continue;
                }


                // This uses the parent-length rule, so it tests the length of baseDir for every
                // child.
                if (!IsDirectoryPathLengthValid(dirNames[j]))
                {
                    continue;
                }

                //サブディレクトリを処理
                String[] files = GetFilesByPatterns(dirNames[j], filter, Depth);
                if (files != null)
                {
                    // Example: with 2 files already at this level and a child returning 3, nPos is
                    // 2, the array grows to 5 and the child's paths land in slots 2 to 4.
                    int nPos = strFiles.Length;
                    Array.Resize(ref strFiles, files.Length + nPos);
                    Array.Copy(files, 0, strFiles, nPos, files.Length);
                }
            }
        }
        catch (UnauthorizedAccessException err)
        {
            // Logged under the EnumFilesFunc label, and the partial array collected so far is
            // still returned below.
            String strErr = "FileManager::EnumFilesFunc";
            strErr += err.Message;
            Logger.GetMessageLog().WriteMessageLog(strErr);
        }
        return strFiles;
    }

    #region EnumFiles
    /// <summary>
    /// 指定ディレクトリ配下のパスを走査し、ツリーを構築します
    /// 呼ばれる前に必要な情報をすべて書き込む
    /// </summary>
    /// <param name="Path">Pathの検索起源</param>
    /// <param name="filter">ファイルの拡張子の文字列</param>
    public void EnumerateFiles(String Path, String filter)
    {
        // Synchronous enumeration that appends to the list without clearing it, so earlier entries
        // stay after a second call. bEnumStart is true for the duration and is reset in finally;
        // bEnumStop is cleared so that an earlier cancellation does not end this run.
        try
        {
            bEnumStart = true;
            bEnumStop = false;

            // 集計値のクリア
            nDirectorys = 0;
            // Both counters start from 0 for this run; only the pattern overload advances them.
            nDirectoriesWithFiles = 0;

            // フィルター処理
            if (filter == null)
            {
                // A null or empty filter means every file.
                EnumFilesFunc(Path);
                return;
            }

            if (filter == "")
            {
                EnumFilesFunc(Path);
                return;
            }

            String[] strTmp;
            // For 'a.txt|*.log' the pattern overload receives two patterns. A filter of just '|'
            // gives two empty pieces, both skipped, so nothing is added.
            strTmp = filter.Split('|');
            if (0 != strTmp.Length)
            {
                EnumFilesFunc(Path, strTmp);
            }
            else
            {
                EnumFilesFunc(Path);
            }



        }
        catch (Exception err)
        {
            // Any exception that escapes the walk is passed to Module1.ShowExceptionMsg with a
            // location tag, and the list keeps what was added before it.
            Module1.ShowExceptionMsg(err, "GarriZo.dll" + " [FileManager::EnumFiles]");
        }
        finally
        {
            // Cleared on every exit, including after an exception, so IsEnumerating reads false
            // once this method returns.
            bEnumStart = false;
        }
    }

    //static関数オーバーロード
    public static String[] GetFilesByFilter(String Path, String filter, ushort Depth)
    {
        // Turns the '|' filter string into the pattern array GetFilesByPatterns expects; null and
        // empty both become an empty array, which means all files.
        try
        {
            if (filter == null)
            {
                return GetFilesByPatterns(Path, new String[0], Depth);
            }

            if (filter == "")
            {
                return GetFilesByPatterns(Path, new String[0], Depth);
            }

            return GetFilesByPatterns(Path, filter.Split('|'), Depth);
        }
        catch (Exception err)
        {
            // Exceptions from the walk land here, such as a missing Path reported by
            // Directory.GetFiles. The method then returns null, whereas an unreadable directory
            // yields a partial array instead.
            Module1.ShowExceptionMsg(err, "GarriZo.dll" + " [FileManager::EnumFiles]");
        }
        return null;
    }
    #endregion

    #region EnumFilesAsync
    /// <summary>
    /// 指定ディレクトリ配下のパスを走査し、ツリーを構築します
    /// 別スレッドで実行します
    /// </summary>
    /// <param name="Path">Pathの検索起源</param>
    /// <param name="filter">ファイルの拡張子の文字列</param>
    public void EnumerateFilesAsync(String Path, String filter)
    {
        // Stores the start path and filter in RootPath and filter, sets the flags and clears the
        // counters on the caller's thread before the worker starts, so IsEnumerating is already
        // true when this method returns.
        try
        {
            //スレッドを生成
            Thread t = new Thread(new ParameterizedThreadStart(EnumFilesAsyncFunc));

            this.bEnumStart = true;
            this.bEnumStop = false;
            this.RootPath = Path;
            this.filter = filter;

            //集計値のクリア
            nDirectorys = 0;
            nDirectoriesWithFiles = 0;

            // No argument is passed to Start, so the worker receives null as Obj and uses it as
            // the sender of EnumerationCompleted. No reference to the thread is kept, and
            // completion is signalled only through that event. The list is filled from the worker
            // thread, so reading it before the event sees a partly filled list.
            t.Start();
        }
        catch (Exception err)
        {
            Module1.ShowExceptionMsg(err, "GarriZo.dll" + " [FileManager::EnumFiles]");
        }
    }

    /// <summary>
    /// EnumFilesを実行します
    /// </summary>
    /// <param name="Obj">スレッド引数</param>
    private void EnumFilesAsyncFunc(Object Obj)
    {
        // Flags are set again on the worker thread; clearing bEnumStop here means cancellation
        // only counts once the walk has begun.
        this.bEnumStart = true;
        this.bEnumStop = false;

        // フィルター処理
        if (this.RootPath != "")
        {
            // A RootPath of "" skips the walk but still raises the completion event below. A null
            // RootPath reaches EnumFilesFunc, where Directory.Exists returns false and nothing is
            // added.
            if (filter == null)
            {
                this.EnumFilesFunc(this.RootPath);
            }
            else if (filter == "")
            {
                this.EnumFilesFunc(this.RootPath);
            }
            else
            {
                String[] strTmp;
                // Same splitting as in EnumerateFiles: each non-blank piece becomes one wildcard
                // pattern.
                strTmp = filter.Split('|');
                if (0 != strTmp.Length)
                {
                    EnumFilesFunc(this.RootPath, strTmp);
                }
                else
                {
                    EnumFilesFunc(this.RootPath);
                }
            }
        }

        // After a cancelled walk, Clear empties the whole list, including entries that were added
        // before this enumeration began. EnumerationCompleted is then raised on this worker
        // thread.
        if (this.bEnumStop)
        {
            this.Clear();
        }

        //変数を初期化
        this.bEnumStart = false;

        //走査が終わったイベントを発生させる
        if (null != this.EnumerationCompleted) this.EnumerationCompleted(Obj, new EventArgs());
    }

    /// <summary>
    /// EnumFilesAsyncFuncイベント終了
    /// </summary>
    /// <param name="Sender">Senderにわたるオブジェクト</param>
    /// <param name="Event">EventArgsにわたる変数</param>
    private void CheckEnumEndEvent(Object Sender, EventArgs Event)
    {
        // Runs as the first subscriber of EnumerationCompleted, attached by the constructor. It
        // repeats the clear-on-cancel and the flag reset that EnumFilesAsyncFunc has already done,
        // so handlers attached later by callers see the same state.
        if (IsEnumerationCancelled()) this.Clear();
        this.bEnumStart = false;
    }
    #endregion
    #endregion

    /// <summary>
    /// ドライブの残容量を返す
    /// </summary>
    /// <param name="Dir">ドライブを知りたいpath</param>
    /// <returns>ドライブの残容量</returns>
    public static long GetDirectoryFreeSpace(String Dir)
    {
        // Reads free space from the drive that holds Dir, via its root. TotalFreeSpace counts all
        // free bytes on the volume, not the quota-limited AvailableFreeSpace. A Dir that does not
        // exist as a directory gives 0, and so does denied access.
        try
        {
            long lLength;
            if (Directory.Exists(Dir))
            {
                lLength = (new DriveInfo(Directory.GetDirectoryRoot(Dir))).TotalFreeSpace;
            }
            else
            {
                lLength = 0;
            }
            return lLength;
        }
        catch (UnauthorizedAccessException err)
        {
            string strMember = "GetDirFreeSpace\n";
            strMember += Dir + "\n";
            strMember += err.Message;
            Logger.GetMessageLog().WriteMessageLog(strMember);
        }
        return 0;
    }

    /// <summary>
    /// ディレクトリ以下の読み取り専用属性を削除する
    /// </summary>
    /// <param name="dir">対象のディレクトリ</param>
    public static void RemoveReadonlyAttributes(DirectoryInfo dir)
    {
        // Clears the read-only bit on the directory, on each file in it and, recursively, on every
        // subdirectory, so that Event_LastEnd's recursive Directory.Delete can remove them.
        // Assigning FileAttributes.Normal replaces all attributes, so hidden or archive bits on
        // those items are dropped as well.
        try
        {
            //ディレクトリの属性を削除します
            if (0 != (dir.Attributes & FileAttributes.ReadOnly))
            {
                dir.Attributes = FileAttributes.Normal;
            }

            //ディレクトリ内にあるすべてのファイルを走査します。
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo fi in files)
            {

                //ファイルに読み取り専用属性がついていれば、その属性を削除します
                if (0 != (fi.Attributes & FileAttributes.ReadOnly))
                {
                    fi.Attributes = FileAttributes.Normal;
                }
            }

            //ディレクトリ内に入っているすべてのディレクトリに対し、再帰処理を行います。
            DirectoryInfo[] subdirs = dir.GetDirectories();
            // Each recursive call has its own try, so an access failure in one subtree is logged
            // there and the remaining siblings are still processed.
            foreach (DirectoryInfo subdir in subdirs)
            {
                RemoveReadonlyAttributes(subdir);
            }
        }
        catch (UnauthorizedAccessException err)
        {
            string strMember = "RemoveReadonlyAttribute\n";
            strMember += dir.FullName + "\n";
            strMember += err.Message;
            Logger.GetMessageLog().WriteMessageLog(strMember);
        }
    }

    #region リスト操作
    /// <summary>
    /// 登録されているパスを配列で返す
    /// </summary>
    /// <returns>パスの配列 登録がなければnull</returns>
    public String[] GetPaths()
    {
        // Returns null rather than an empty array for an empty list; otherwise a new array holding
        // the entries in list order.
        if (Count == 0) return null;

        String[] strPaths = new String[Count];
        for (int i = 0; i < strPaths.Length; i++)
        {
            strPaths[i] = this[i];
        }
        return strPaths;
    }

    /// <summary>
    /// 登録されているファイル名を配列で返す
    /// </summary>
    /// <returns>ファイル名の配列 登録がなければnull</returns>
    public String[] GetFileNames()
    {
        if (Count == 0) return null;

        String[] strNames = new String[Count];
        for (int i = 0; i < strNames.Length; i++)
        {
            // Path.GetFileName keeps the extension and drops the folder, so C:\d\a.txt gives
            // a.txt; entries in different folders can yield equal names.
            strNames[i] = System.IO.Path.GetFileName(this[i]);
        }
        return strNames;
    }

    /// <summary>
    /// ファイルを追加する
    /// </summary>
    /// <param name="Files">追加するファイルのリスト</param>
    public void AppendFiles(List<String> Files)
    {
        // A null argument is ignored. Entries are added as given, with no path checks and no
        // duplicate removal.
        if (Files == null) return;
        for (int i = 0; i < Files.Count; i++)
        {
            this.Add(Files[i]);
        }
    }

    /// <summary>
    /// ファイルを追加する
    /// </summary>
    /// <param name="Files">追加するファイルの配列</param>
    public void AppendFiles(String[] Files)
    {
        // Same as the list overload, taking the entries from an array.
        if (Files == null) return;
        for (int i = 0; i < Files.Length; i++)
        {
            this.Add(Files[i]);
        }
    }
    #endregion

    #region DeleteFile
    /// <summary>
    /// 指定したFileを消す
    /// </summary>
    /// <param name="nIndex">削除するファイルの配列のインデックス</param>
    public void DeleteFileAt(int nIndex)
    {
        // Callers pass a non-negative index; an index at or past Count returns without doing
        // anything.
        if (nIndex >= this.Count) return;
        try
        {
            // ファイルの存在チェック
            if (!File.Exists(this[nIndex]))
            {
                // ファイルが存在しなかったらここで終了
                Remove(this[nIndex]);
                // A path that no longer exists is dropped from the list. Remove deletes the first
                // entry equal to that string, which is this index unless the same path appears
                // earlier in the list.
                return;
            }

            // ファイルの削除
            System.IO.File.Delete(this[nIndex]);

            // Fileの消去をチェック
            if (!File.Exists(this[nIndex]))
            {
                // The entry is removed only after the file is confirmed gone, so if the delete
                // does not take effect the path stays listed.
                this.Remove(this[nIndex]);
            }
        }

        catch (UnauthorizedAccessException err)
        {
            // Only access-denied is caught and logged; File.Delete on a file in use throws
            // IOException, which reaches the caller.
            string strMember = "DeleteFile\n";
            strMember += this[nIndex] + "\n";
            strMember += err.Message;
            Logger.GetMessageLog().WriteMessageLog(strMember);
        }
    }


    /// <summary>
    /// 登録されているFileをすべて消す
    /// </summary>
    /// <returns>一個のファイルでも削除できずに残ったらFalse</returns>
    public Boolean DeleteAllFiles()
    {
        //消せなかったファイルリスト
        List<String> Exstent = new List<String>();
        // Tries to delete every listed file, then rebuilds the list from Exstent: the paths that
        // still exist after a delete or were refused access. Paths already missing and paths
        // deleted are both dropped. Example: three paths, one missing, one deletable and one
        // read-only, leave a single entry and the method returns false.
        int i = 0;

        for (i = 0; i < Count; i++)
        {
            // Only UnauthorizedAccessException is caught per file. Any other exception leaves the
            // loop before Clear, so the list keeps every original path, including files already
            // deleted.
            try
            {
                //ファイルの存在チェック
                if (!System.IO.File.Exists(this[i])) continue;

                //ファイルの削除
                System.IO.File.Delete(this[i]);

                //Fileの消去をチェック
                if (File.Exists(this[i]))
                {
                    Exstent.Add(this[i]);
                }
            }
            catch (UnauthorizedAccessException err)
            {
                Exstent.Add(this[i]);
                string strMember = "DeleteFileAll\n";
                strMember += this[i] + "\n";
                strMember += err.Message;
                Logger.GetMessageLog().WriteMessageLog(strMember);
            }
        }

        //消せなかったファイルだけを残す
        this.Clear();
        // The list is replaced only after the loop ends; removing entries while indexing by i
        // would skip items.
        for (i = 0; i < Exstent.Count; i++)
        {
            this.Add(Exstent[i]);
        }

        // True means nothing is left to delete.
        return (Count <= 0);
    }
    #endregion

    #region CopyFileAll
    /// <summary>
    /// Filesに登録されているファイルをすべてコピーする
    /// </summary>
    /// <param name="Dir">登録ディレクトリ</param>
    /// <returns>正常で終われたらtrue 異常ならfalse</returns>
    public Boolean CopyAllFiles(String Dir)
    {
        // Synchronous copy of every listed file into Dir; each file is placed at Dir combined with
        // its path minus the drive root. Every call replaces Status with a new StatusReporter, and
        // reports go to that new instance.
        try
        {
            Status = new StatusReporter();
            // Only the empty string is rejected here. A null Dir makes Path.Combine in CopyFile
            // throw ArgumentNullException, which is reported there as CopyFailed for each file.
            if (Dir == "")
            {
                Status.Report("copy", Priority.TargetEmpty);
                return false;
            }

            if (Directory.Exists(Dir))
            {
                Status.Report("copy", Priority.TargetUnavailable);
                return false;
            }

            // bCopyStop is cleared so that a StopCopy from an earlier run does not end this one. A
            // StopCopy during the loop makes each remaining CopyFile return at once, and the
            // method still returns true.
            this.bCopyStart = true;
            this.bCopyStop = false;

            // Count is read on every pass, so entries added while the copy runs are included.
            for (int i = 0; i < Count; i++)
            {
                this.CopyFile(Dir, i);

            }

            return true;

        }
        catch (UnauthorizedAccessException err)
        {
            Status.Report("copy", Priority.AccessDenied);
            String ErrMember = "CopyAll\n";
            ErrMember += err.Message;
            Module1.ShowExceptionMsg(err, ErrMember);
            return false;

        }
        finally
        {
            // Reset in finally, so IsCopying reads false after every exit, including the early
            // returns.
            bCopyStart = false;
        }
    }

    /// <summary>
    /// Filesに登録されているファイルを別スレッドですべてコピーする
    /// </summary>
    /// <param name="Dir">登録ディレクトリ</param>
    /// <returns>常にfalse</returns>
    public Boolean CopyAllFilesAsync(String Dir)
    {
        // Runs the same checks as CopyAllFiles, then stores Dir in strCopyDest and copies on a new
        // thread. Callers learn of completion only through CopyCompleted and of per-file failures
        // only through Status.
        try
        {
            Status = new StatusReporter();

            if (Dir == "")
            {
                Status.Report("copy", Priority.TargetEmpty);
                return false;
            }


            if (Directory.Exists(Dir))
            {
                Status.Report("copy", Priority.TargetUnavailable);
                return false;
            }

            //スレッドを生成
            Thread t = new Thread(new ParameterizedThreadStart(CopyAllAsyncFunc));

            // Flags are set before Start, so IsCopying is true as soon as this method returns.
            this.bCopyStop = false;
            this.bCopyStart = true;
            this.strCopyDest = Dir;

            // Started with no argument, so CopyAllAsyncFunc receives null and passes it as the
            // sender of CopyCompleted.
            t.Start();
        }
        catch (UnauthorizedAccessException err)
        {
            Status.Report("copy", Priority.AccessDenied);
            string strMember;
            strMember = "CopyAllAsync\n";
            strMember += err.Message;
            Logger.GetMessageLog().WriteMessageLog(strMember);
        }
        return false;
    }

    /// <summary>
    /// Fileの中身をすべてCopyする
    /// </summary>
    /// <param name="Obj">型指定なし</param>
    private void CopyAllAsyncFunc(Object Obj)
    {
        // The destination was checked by CopyAllFilesAsync before this thread started; the flags
        // are set again here on the worker.
        this.bCopyStart = true;
        this.bCopyStop = false;

        if (this.strCopyDest != "")
        {
            // A StopCopy or StopRestore does not break this loop: each remaining CopyFile returns
            // at its bCopyStop check, and CopyCompleted is still raised afterwards.
            for (int i = 0; i < Count; i++)
            {
                this.CopyFile(strCopyDest, i);
            }

            this.bCopyStart = false;
            // The handlers include Event_CopyEnd, attached in the constructor, which runs first
            // among them.
            if (null != this.CopyCompleted)
            {
                this.CopyCompleted(Obj, new EventArgs());
            }
        }
    }


    /// <summary>
    /// 指定された位置のファイルをコピーする
    /// </summary>
    /// <param name="Dir">コピー先のディレクトリ</param>
    /// <param name="i">コピーするファイルの位置</param>
    private void CopyFile(String Dir, int i)
    {
        // Copies one entry to Dir plus the entry's path without its root: C:\data\a.txt copied
        // into E:\out becomes E:\out\data\a.txt. The 1 ms sleep and the bCopyStop check run before
        // each file, so a stop takes effect between files, not during a copy.
        Thread.Sleep(1);

        if (bCopyStop == true) return;

        // An index at or past Count is ignored.
        if (i >= Count) return;

        try
        {

            // An entry that names an existing directory is skipped. Files, and paths that do not
            // exist at all, go on to File.Copy; a missing source then throws
            // FileNotFoundException, which is reported as CopyFailed.
            if (!(new DirectoryInfo(this[i]).Exists))
            {
                // コピー先ファイル （ディレクトリ部）
                List<string> aList;
                string strCopyDstDir;
                int j;
                // GetFileWithoutRoot turns C:\data\a.txt into data\a.txt, which Path.Combine
                // appends to Dir.
                string strCopyDst = Path.Combine(Dir, GetFileWithoutRoot(this[i]));

                // コピー先ファイル （ディレクトリ部）
                strCopyDstDir = Path.GetDirectoryName(strCopyDst);

                // コピー先ファイル （ディレクトリ部）
                if (!Directory.Exists(strCopyDstDir))
                {
                    // A destination with no root, such as one built from a relative Dir, returns
                    // here without a status report.
                    string strRoot = Path.GetPathRoot(strCopyDst);
                    if (strRoot == "") return;

                    // コピー先ファイルが入るディレクトリが存在しないので順次作成していく
                    aList = new List<string>();
                    // Collects each missing ancestor from the deepest upward until the root. For
                    // E:\out\data with root E:\, the list becomes E:\out\data, then E:\out.
                    while ((strCopyDstDir != strRoot) && (strCopyDstDir != ""))
                    {
                        aList.Add(strCopyDstDir);
                        strCopyDstDir = System.IO.Path.GetDirectoryName(strCopyDstDir);
                    }
                    // Walks the collected list backwards, so each parent is created before its
                    // child.
                    for (j = aList.Count; j > 0; j--)
                    {
                        int k = j - 1;
                        if (!Directory.Exists(aList[k]))
                        {
                            Directory.CreateDirectory(aList[k]);
                        }
                    }
                }
                // With Overwrite false, File.Copy throws IOException when the target already
                // exists; that is caught below and reported as CopyFailed for this entry.
                System.IO.File.Copy(this[i], strCopyDst, Overwrite);
            }


        }
        catch (UnauthorizedAccessException ex)
        {
            // Every handled exception is logged with its full ToString text and reported against
            // the source path. The derived types (ArgumentNullException, PathTooLongException,
            // DirectoryNotFoundException, FileNotFoundException) are caught before their bases
            // ArgumentException and IOException, as C# requires.
            this.WriteErrorLog(ex.ToString(), "GarriZo.dll" + "::Copy");
            this.Status.Report(this[i], Priority.CopyFailed);
        }
        catch (ArgumentNullException ex)
        {
            this.WriteErrorLog(ex.ToString(), "GarriZo.dll" + "::Copy");
            this.Status.Report(this[i], Priority.CopyFailed);
        }
        catch (ArgumentException ex)
        {
            this.WriteErrorLog(ex.ToString(), "GarriZo.dll" + "::Copy");
            this.Status.Report(this[i], Priority.CopyFailed);
        }
        catch (PathTooLongException ex)
        {
            this.WriteErrorLog(ex.ToString(), "GarriZo.dll" + "::Copy");
            this.Status.Report(this[i], Priority.CopyFailed);
        }
        catch (DirectoryNotFoundException ex)
        {
            this.WriteErrorLog(ex.ToString(), "GarriZo.dll" + "::Copy");
            this.Status.Report(this[i], Priority.CopyFailed);
        }
        catch (FileNotFoundException ex)
        {
            this.WriteErrorLog(ex.ToString(), "GarriZo.dll" + "::Copy");
            this.Status.Report(this[i], Priority.CopyFailed);
        }
        catch (IOException ex)
        {
            this.WriteErrorLog(ex.ToString(), "GarriZo.dll" + "::Copy");
            this.Status.Report(this[i], Priority.CopyFailed);
        }
        catch (NotSupportedException ex)
        {
            this.WriteErrorLog(ex.ToString(), "GarriZo.dll" + "::Copy");
            this.Status.Report(this[i], Priority.CopyFailed);
        }
    }

    /// <summary>
    /// トータルサイズを返す
    /// </summary>
    /// <returns>Totalsizeの位置</returns>
    public Int64 GetTotalFileSize()
    {
        // Sums the lengths of listed paths that exist as files, using an unsigned 64-bit total
        // that is cast to Int64 on return. Missing paths add 0, and access-denied paths are logged
        // by name and skipped.
        UInt64 TotalSize = 0;
        for (int i = 0; i < Count; i++)
        {
            try
            {
                if (File.Exists(this[i]))
                {
                    FileInfo pFile = new FileInfo(this[i]);
                    TotalSize += (ulong)pFile.Length;
                }
            }
            catch (UnauthorizedAccessException)
            {
                string strMember = "FileName : " + this[i] + "\n";
                Logger.GetMessageLog().WriteMessageLog(strMember);
            }
        }
        return (Int64)TotalSize;
    }

    /// <summary>
    /// 登録されているファイルの合計サイズを返す
    /// </summary>
    /// <returns>合計サイズ</returns>
    public long GetTotalSize()
    {
        // Same sum as GetTotalFileSize, accumulated as long and logging a fixed location tag
        // instead of the file name. FileInfo.Exists is false for directories, so listed
        // directories add nothing. StartRestore compares this total against the target's free
        // space.
        long TotalSize = 0;
        for (int i = 0; i < Count; i++)
        {
            try
            {
                FileInfo pFile = new FileInfo(this[i]);
                if (pFile.Exists)
                {
                    TotalSize += pFile.Length;
                }
            }
            catch (UnauthorizedAccessException)
            {
                string strMember = "GarriZo.dll" + " [FileManager::GetTotalSize]";
                Logger.GetMessageLog().WriteMessageLog(strMember);
            }
        }
        return TotalSize;
    }
    #endregion

    #region リストア
    /// <summary>
    /// Fileにあるファイルをディレクトリを再現するようにRestDir以下にコピーする
    /// </summary>
    /// <param name="BasePath">コピー元のベースディレクトリ</param>
    /// <param name="RestDir">リストア先のディレクトリ</param>
    /// <returns>常にfalse</returns>
    public bool StartRestore(String BasePath, String RestDir)
    {
        // First stage of a restore: it checks RestDir, compares free space, picks a temporary
        // folder name under RestDir that does not exist yet, stores RestDir and BasePath for
        // RestoreFile, and starts an asynchronous copy of every listed file into that folder.
        // RestoreAsyncFunc moves the copies into place, and Event_LastEnd removes the folder
        // afterwards.
        try
        {
            Status = new StatusReporter();
            if (RestDir == null)// nullの時
            {
                Status.Report("restore", Priority.TargetEmpty);
                return false;
            }

            if (RestDir == "")// ""
            {
                Status.Report("restore", Priority.TargetEmpty);
                return false;
            }

            // Free space must be at least the total listed size. A RestDir that does not exist
            // gives 0 free space, so any non-empty list is reported here as InsufficientSpace.
            if ((GetDirectoryFreeSpace(RestDir)) < GetTotalSize())
            {
                Status.Report("restore", Priority.InsufficientSpace);
                return false;
            }
            int num = 0;

            // Names are tried in order: dr, then dr0, dr1 and so on; the first one not present is
            // used.
            strTmpPath = Path.Combine(RestDir, "dr");

            //ディレクトリ名を変更する

            while (Directory.Exists(strTmpPath))
            {
                // Trace: when dr and dr0 through dr999 all exist (1001 names), num reaches 1000
                // and the restore stops with TargetUnavailable.
                if (num > 999)//出来らんかった場合はエラー処理
                {
                    Status.Report("restore", Priority.TargetUnavailable);
                    return false;
                }

                strTmpPath = Path.Combine(RestDir, "dr" + num);
                num += 1;
            }

            // bLastRun stays false until RestoreAsyncFunc starts moving files; bLastStop is
            // cleared for this run.
            this.bLastStop = false;
            this.bLastStart = true;
            this.bLastRun = false;

            this.RestPath = RestDir;
            this.strBasePath = BasePath;

            // The temporary folder does not exist yet, which passes CopyAllFilesAsync's existence
            // check. That call also replaces Status with a new StatusReporter and clears
            // bCopyStop, and its return value is ignored.
            CopyAllFilesAsync(strTmpPath);
        }
        catch (UnauthorizedAccessException err)
        {
            Status.Report("restore", Priority.AccessDenied);
            string strMember;
            strMember = "RestoreAsync\n";
            strMember += err.Message;
            Logger.GetMessageLog().WriteMessageLog(strMember);
        }
        return false;
    }

    /// <summary>
    /// 一時ディレクトリにコピーしたファイルをリストア先に移動する
    /// </summary>
    /// <param name="Obj">型指定なし</param>
    private void RestoreAsyncFunc(Object Obj)
    {
        // Second stage of a restore: moves every copied file from strTmpPath into RestPath, then
        // raises RestoreCompleted, whose constructor-attached handler Event_LastEnd deletes the
        // temporary folder.
        this.bLastStart = true;

        // Only StopRestore sets bLastStop, and it stops the copy as well. A
        // cancelled restore therefore never moves the files and never raises RestoreCompleted.
        if (!IsRestoreCancelled())
        {
            // IsRestoreRunning reads true from this point.
            this.bLastRun = true;

            for (int i = 0; i < Count; i++)
            {
                // Count is read at run time. RestoreFile does not check bLastStop, so a
                // StopRestore during this loop does not interrupt it.
                this.RestoreFile(strTmpPath, RestPath, i);
            }

            this.bLastStart = false;
            if (null != this.RestoreCompleted)
            {
                this.RestoreCompleted(Obj, new EventArgs());
            }
        }
    }

    /// <summary>
    /// 指定された位置のファイルを一時ディレクトリからリストア先に移動する
    /// </summary>
    /// <param name="TmpDir">一時ディレクトリ</param>
    /// <param name="RestDir">リストア先のディレクトリ</param>
    /// <param name="i">移動するファイルの位置</param>
    private void RestoreFile(String TmpDir, String RestDir, int i)
    {
        // Moves one file from its copy location into RestDir, with strBasePath cut from the front.
        // For BasePath C:\data and entry C:\data\sub\a.txt, the source is TmpDir\data\sub\a.txt
        // and the destination is RestDir\sub\a.txt. Entries are expected to lie under strBasePath;
        // the code removes that many leading characters without comparing them.
        string strMoveSrc = null;
        Thread.Sleep(1);

        if (i >= Count) return;

        try
        {
            // 移動元ファイル
            strMoveSrc = Path.Combine(TmpDir, GetFileWithoutRoot(this[i]));

            // 移動先ファイル
            string strMoveDst = Path.Combine(RestDir, this[i].Substring(strBasePath.Length).TrimStart('\\', '/'));

            // For a listed directory, GetFileWithoutRoot gives "", so strMoveSrc is TmpDir itself,
            // which exists, and the entry is skipped.
            if (new DirectoryInfo(strMoveSrc).Exists) return;

            // 移動先ファイル （ディレクトリ部）
            string strMoveDstDir = Path.GetDirectoryName(strMoveDst);

            // Missing destination folders are created outermost first, as in CopyFile.
            if (!Directory.Exists(strMoveDstDir))
            {
                string strRoot = Path.GetPathRoot(strMoveDst);
                if (strRoot == "") return;

                // 移動先ファイルが入るディレクトリが存在しないので順次作成していく
                List<string> aList = new List<string>();
                while ((strMoveDstDir != strRoot) && (strMoveDstDir != ""))
                {
                    aList.Add(strMoveDstDir);
                    strMoveDstDir = System.IO.Path.GetDirectoryName(strMoveDstDir);
                }
                for (int j = aList.Count; j > 0; j--)
                {
                    int k = j - 1;
                    if (!Directory.Exists(aList[k]))
                    {
                        Directory.CreateDirectory(aList[k]);
                    }
                }
            }

            // 既にあるファイルは置き換える
            if (File.Exists(strMoveDst))
            {
                // Deleting first lets File.Move succeed when a file already sits at the target. A
                // read-only target makes File.Delete throw UnauthorizedAccessException, which is
                // reported as MoveFailed.
                File.Delete(strMoveDst);
            }
            // A source missing from the temporary folder, for example because its copy failed,
            // throws FileNotFoundException and is reported as MoveFailed.
            File.Move(strMoveSrc, strMoveDst);
        }
        catch (UnauthorizedAccessException ex)
        {
            // If building the paths failed, strMoveSrc is still null and the report carries null.
            this.WriteErrorLog(ex.ToString(), "GarriZo.dll" + "::Move");
            this.Status.Report(strMoveSrc, Priority.MoveFailed);
        }
        catch (ArgumentNullException ex)
        {
            this.WriteErrorLog(ex.ToString(), "GarriZo.dll" + "::Move");
            this.Status.Report(strMoveSrc, Priority.MoveFailed);
        }
        catch (ArgumentException ex)
        {
            this.WriteErrorLog(ex.ToString(), "GarriZo.dll" + "::Move");
            this.Status.Report(strMoveSrc, Priority.MoveFailed);
        }
        catch (PathTooLongException ex)
        {
            this.WriteErrorLog(ex.ToString(), "GarriZo.dll" + "::Move");
            this.Status.Report(strMoveSrc, Priority.MoveFailed);
        }
        catch (DirectoryNotFoundException ex)
        {
            this.WriteErrorLog(ex.ToString(), "GarriZo.dll" + "::Move");
            this.Status.Report(strMoveSrc, Priority.MoveFailed);
        }
        catch (FileNotFoundException ex)
        {
            this.WriteErrorLog(ex.ToString(), "GarriZo.dll" + "::Move");
            this.Status.Report(strMoveSrc, Priority.MoveFailed);
        }
        catch (IOException ex)
        {
            this.WriteErrorLog(ex.ToString(), "GarriZo.dll" + "::Move");
            this.Status.Report(strMoveSrc, Priority.MoveFailed);
        }
        catch (NotSupportedException ex)
        {
            this.WriteErrorLog(ex.ToString(), "GarriZo.dll" + "::Move");
            this.Status.Report(strMoveSrc, Priority.MoveFailed);
        }
    }
    #endregion

    #region Threadbool系統列
    public Boolean IsEnumerating()
    {
        return this.bEnumStart;
    }

    public void CancelEnumerate()
    {
        // Only raises the flag: EnumFilesFunc returns at its next entry, and EnumFilesAsyncFunc
        // then clears the list.
        this.bEnumStop = true;
    }


    public Boolean IsEnumerationCancelled()
    {
        return this.bEnumStop;
    }

    public Boolean IsCopying()
    {
        return this.bCopyStart;
    }

    public void StopCopy()
    {
        // Takes effect at the next CopyFile call; a file already being copied finishes.
        this.bCopyStop = true;
    }

    public Boolean IsCopyCancelled()
    {
        return this.bCopyStop;
    }

    public Boolean IsRestoring()
    {
        // True from StartRestore until RestoreAsyncFunc finishes its loop or Event_LastEnd runs.
        return this.bLastStart;
    }

    public Boolean IsRestoreRunning()
    {
        return this.bLastRun;
    }

    public Boolean IsRestoreCancelled()
    {
        return this.bLastStop;
    }

    public void StopRestore()
    {
        // Also stops the staging copy between files.
        this.bLastStop = true;
        this.bCopyStop = true;
    }

    public Boolean IsCounting()
    {
        return this.bFileStart;
    }


    public Boolean IsCountCancelled()
    {
        return this.bFileStop;
    }

    public void StopCount()
    {
        // Checked only on entry to each GetFilesCountFunc call, so the total then covers only
        // directories reached before the stop.
        this.bFileStop = true;
    }

    public uint GetFileCount()
    {
        // Holds the last count result; it is reset to 0 when a count starts.
        return this.nTotalFiles;
    }

    public uint GetDirectoriesVisited()
    {
        // Advanced only by the pattern overload of EnumFilesFunc.
        return this.nDirectorys;
    }

    public uint GetDirectoriesWithFiles()
    {
        // Counts directories with at least one accepted file, again only from the pattern
        // overload.
        return this.nDirectoriesWithFiles;
    }

    #endregion

    #region GetFilesCount
    /// <summary>
    /// 登録数を数える
    /// </summary>
    /// <param name="Path">ターゲットPath</param>
    /// <param name="filter">ファイルの拡張子</param>
    public uint CountFiles(string Path, string filter)
    {
        // Synchronous count. It stores the target and filter in the same fields the async worker
        // reads, then walks the tree without adding to the list. A start directory with the System
        // attribute or a dot-prefixed name gives 0. Depth is limited by CountMaxDepth, not
        // MaxDepth.
        bFileStart = true;
        nTotalFiles = 0;
        bFileStop = false;
        this.sFileTarget = Path;
        this.sFileType = filter;
        try
        {
            if (!IsSystemDirectory(this.sFileTarget))
            {
                if (!new DirectoryInfo(this.sFileTarget).Name.Substring(0, 1).Equals("."))
                {
                    // フィルター処理
                    if (this.sFileType == null)
                    {
                        nTotalFiles = GetFilesCountFunc(this.sFileTarget);
                    }
                    else if (this.sFileType == "")
                    {
                        nTotalFiles = GetFilesCountFunc(this.sFileTarget);
                    }
                    else
                    {
                        String[] strTmp;
                        // Same '|' splitting as enumeration, so a filter of only '|' counts 0.
                        strTmp = this.sFileType.Split('|');
                        if (0 != strTmp.Length)
                        {
                            nTotalFiles = GetFilesCountFunc(this.sFileTarget, strTmp);
                        }
                        else
                        {
                            nTotalFiles = GetFilesCountFunc(this.sFileTarget);
                        }
                    }
                }
            }
        }
        catch (Exception err)
        {
            // Any exception escaping the walk is shown through Module1, and the count falls back
            // to its earlier value.
            Module1.ShowExceptionMsg(err, "GarriZo.dll" + " [FileManager::GetFilesCount]");
        }
        finally
        {
            bFileStart = false;
        }
        // The result also stays readable through GetFileCount; it is 0 if an exception came before
        // the assignment.
        return nTotalFiles;
    }

    /// <summary>
    /// 登録数を数える
    /// </summary>
    /// <param name="Path">ターゲットPath</param>
    /// <param name="filter">ファイルの拡張子</param>
    public void CountFilesAsync(String Path, String filter)
    {
        // Prepares the fields on the caller's thread and starts GetFilesCountDoWork; the result is
        // read through GetFileCount once CountCompleted fires.
        try
        {
            //スレッドを生成
            Thread t = new Thread(new ParameterizedThreadStart(GetFilesCountDoWork));
            nTotalFiles = 0;
            bFileStart = true;
            bFileStop = false;
            this.sFileTarget = Path;
            this.sFileType = filter;
            // Started with no argument, so the worker receives null and passes it as the sender of
            // CountCompleted.
            t.Start();
        }
        catch (Exception err)
        {
            Module1.ShowExceptionMsg(err, "GarriZo.dll" + " [FileManager::GetFilesCountAsync]");
        }
    }

    private void GetFilesCountDoWork(Object Obj)
    {
        // Resets the state again on the worker; the counting logic mirrors CountFiles.
        nTotalFiles = 0;
        bFileStart = true;
        bFileStop = false;
        try
        {
            if (!IsSystemDirectory(this.sFileTarget))
            {
                if (!new DirectoryInfo(this.sFileTarget).Name.Substring(0, 1).Equals("."))
                {
                    // フィルター処理
                    if (this.sFileType == null)
                    {
                        nTotalFiles = GetFilesCountFunc(this.sFileTarget);
                    }
                    else if (this.sFileType == "")
                    {
                        nTotalFiles = GetFilesCountFunc(this.sFileTarget);
                    }
                    else
                    {
                        String[] strTmp;
                        strTmp = this.sFileType.Split('|');
                        if (0 != strTmp.Length)
                        {
                            nTotalFiles = GetFilesCountFunc(this.sFileTarget, strTmp);
                        }
                        else
                        {
                            nTotalFiles = GetFilesCountFunc(this.sFileTarget);
                        }
                    }
                }
            }
        }
        catch (Exception err)
        {
            Module1.ShowExceptionMsg(err, "GarriZo.dll" + " [FileManager::GetFilesCountDoWork]");
        }
        finally
        {
            // The finally block raises CountCompleted on every exit, including after an exception
            // or a StopCount.
            bFileStart = false;

            //カウント終了後にイベントを発生
            if (null != CountCompleted)
            {
                CountCompleted(Obj, new EventArgs());
            }
        }
    }

    /// <summary>
    /// 登録数を数える本体
    /// </summary>
    /// <param name="strBasePath">数えるディレクトリ</param>
    /// <param name="filter">数えるファイルの種類</param>
    /// <returns>登録数</returns>
    private uint GetFilesCountFunc(String strBasePath, String[] filter)
    {
        // Counts matching files without storing them, using the same hidden-name and path-length
        // rules as enumeration and CountMaxDepth as the absolute-depth limit. A file matching two
        // patterns is counted twice.
        uint nCount = 0;

        if (this.bFileStop) return 0;

        try
        {
            if (Directory.Exists(strBasePath))
            {
                Thread.Sleep(1);

                DirectoryInfo di = new DirectoryInfo(strBasePath);

                //最下位ディレクトリのファイルをフィルタリング
                String fileNames;
                foreach (String temp in filter)
                {
                    fileNames = temp.Trim();
                    if (fileNames == null) continue;
                    if (fileNames == "") continue;
                    foreach (FileInfo fi in di.GetFiles(fileNames))
                    {
                        // 隠しファイルだったら
                        if (fi.Name.Substring(0, 1).Equals("."))
                        {
                            continue;
                        }

                        // Files that fail IsPathLengthValid are not counted, which matches what
                        // enumeration would add.
                        if (IsPathLengthValid(fi.FullName)) nCount++;
                    }
                }//End of Filter

                //最大ディレクトリ深度が設定されていて、最大ディレクトリを超えていたら終了
                if (CountMaxDepth != 0 && GetDirectoryDepth(strBasePath) >= CountMaxDepth) return nCount;


                foreach (DirectoryInfo di2 in di.GetDirectories())
                {

                    // システムディレクトリかどうかによる条件分岐
                    if (IsSystemDirectory(di2))
                    {
                        continue;
                    }

                    // 隠しフォルダだったら
                    if (di2.Name.Substring(0, 1).Equals("."))
                    {
                        continue;
                    }

                    if (!IsDirectoryPathLengthValid(di2.FullName))
                    {
                        break;
                    }

                    // Subtree totals are summed as uint; after a StopCount every later call
                    // returns 0.
                    nCount += (GetFilesCountFunc(di2.FullName, filter));

                }
            }
        }
        catch (UnauthorizedAccessException err)
        {
            string strMember = "GetFilesCountFunc 2\n";
            strMember += err.Message;
            Logger.GetMessageLog().WriteMessageLog(strMember);
        }
        return nCount;
    }

    /// <summary>
    /// 登録数を数える本体
    /// </summary>
    /// <param name="strBasePath">数えるディレクトリ</param>
    /// <returns>登録数</returns>
    private uint GetFilesCountFunc(String strBasePath)
    {
        // Unfiltered variant. Unlike the pattern overload it does not check Directory.Exists, so a
        // missing path makes GetFiles throw DirectoryNotFoundException, which reaches the general
        // handler in CountFiles or GetFilesCountDoWork.
        uint nCount = 0;

        if (this.bFileStop) return 0;

        try
        {
            Thread.Sleep(1);
            DirectoryInfo di = new DirectoryInfo(strBasePath);

            //最下位ディレクトリのファイルをフィルタリング
            foreach (FileInfo fi in di.GetFiles())
            {
                // 隠しファイルだったら
                if (fi.Name.Substring(0, 1).Equals("."))
                {
                    continue;
                }

                if (IsPathLengthValid(fi.FullName)) nCount++;
            }

            //最大ディレクトリ深度が設定されていて、最大ディレクトリを超えていたら終了
            if (CountMaxDepth != 0 && GetDirectoryDepth(strBasePath) >= CountMaxDepth) return nCount;

            foreach (DirectoryInfo di2 in di.GetDirectories())
            {

                // システムディレクトリかどうかによる条件分岐
                if (IsSystemDirectory(di2.FullName))
                {
                    // Uses the string overload of IsSystemDirectory, which builds its own
                    // DirectoryInfo from the path.
                    continue;
                }

                // 隠しフォルダだったら
                if (di2.Name.Substring(0, 1).Equals("."))
                {
                    continue;
                }

                if (!IsDirectoryPathLengthValid(di2.FullName))
                {
                    break;
                }

                nCount += (GetFilesCountFunc(di2.FullName));
            }
        }
        catch (UnauthorizedAccessException err)
        {
            String strErr;
            strErr = "GetFilesCountFunc 1\n";
            strErr += err.Message;
            Logger.GetMessageLog().WriteMessageLog(strErr);
        }
        return nCount;
    }
    #endregion

    #region パス関連の関数群
    /// <summary>
    /// ディレクトリパスの深さを返します
    /// </summary>
    /// <param name="strPath">ディレクトリパス</param>
    /// <returns>ディレクトリパスの深さ</returns>
    public static ushort GetDirectoryDepth(String strPath)
    {
        // Counts path levels with the root at 1: C:\ is 1, C:\a is 2, C:\a\b is 3. A path that is
        // not an existing directory is measured from its parent, so a file C:\a\f.txt also gives
        // 2.
        try
        {
            ushort nDepth = 1;
            DirectoryInfo di = new DirectoryInfo(strPath);

            String strPathBuffer;
            if (di.Exists)
                strPathBuffer = di.FullName;
            else
                strPathBuffer = System.IO.Path.GetDirectoryName(di.FullName);

            while (strPathBuffer != di.Root.ToString())
            {
                strPathBuffer = System.IO.Path.GetDirectoryName(strPathBuffer);
                nDepth++;
            }

            return nDepth;
        }
        catch (UnauthorizedAccessException err)
        {
            string strMember = "GetDirDepth\n";
            strMember += strPath;
            strMember += "\n";
            strMember += err.Message;
            Logger.GetMessageLog().WriteMessageLog(strMember);
        }
        // On access failure the result is UInt16.MaxValue, which makes every 'depth >= limit'
        // check true, so the walkers stop descending at that directory.
        return UInt16.MaxValue;
    }

    /// <summary>
    /// このディレクトリがシステムディレクトリかどうかを調べる
    /// </summary>
    /// <param name="info">ディレクトリ情報</param>
    /// <returns>システムディレクトリ:true</returns>
    public static Boolean IsSystemDirectory(DirectoryInfo info)
    {
        try
        {
            // A drive root is never reported as a system directory, so a walk started at a root is
            // not cut off by the root's own attributes.
            if (info.FullName == info.Root.FullName)
                return false;
            // Only the System bit counts; a folder that is merely hidden passes this test and is
            // filtered elsewhere only if its name starts with '.'.
            return ((info.Attributes & FileAttributes.System) == FileAttributes.System);
        }
        catch (UnauthorizedAccessException err)
        {
            string strMember = "IsSystemDir 2\n";
            strMember += info.FullName;
            strMember += "\n";
            strMember += err.Message;
            Logger.GetMessageLog().WriteMessageLog(strMember);
        }
        return false;
    }
    /// <summary>
    /// このディレクトリがシステムディレクトリかどうかを調べる
    /// </summary>
    /// <param name="strTarget">ターゲットパス</param>
    /// <returns>システムディレクトリ:true</returns>
    public static Boolean IsSystemDirectory(String strTarget)
    {
        try
        {
            // Same test starting from a path string.
            DirectoryInfo info = new DirectoryInfo(strTarget);
            if (info.FullName == info.Root.FullName)
                return false;
            return ((info.Attributes & FileAttributes.System) == FileAttributes.System);
        }
        catch (UnauthorizedAccessException err)
        {
            string strMember = "IsSystemDir 1\n";
            strMember += strTarget;
            strMember += "\n";
            strMember += err.Message;
            Logger.GetMessageLog().WriteMessageLog(strMember);
        }
        return false;
    }

    /// <summary>
    /// ルートを除いたディレクトリパスを返す
    /// </summary>
    /// <param name="strDir">ディレクトリパス</param>
    /// <returns>ディレクトリパス</returns>
    public static String GetDirectoryWithoutRoot(String strDir)
    {
        try
        {
            // Cuts the root from the front: C:\data\sub gives data\sub. If the path is not an
            // existing directory, its parent is used instead, so C:\data\x.txt gives data.
            DirectoryInfo info = new DirectoryInfo(strDir);

            String str;
            if (info.Exists)
                str = strDir;
            else
                str = System.IO.Path.GetDirectoryName(strDir);

            String strRoot = info.Root.ToString();
            // An empty root, as for a relative path, returns the string unchanged; otherwise the
            // root's length is cut from the front of str.
            return (strRoot == "") ? str : str.Substring(strRoot.Length, str.Length - strRoot.Length);

        }
        catch (UnauthorizedAccessException err)
        {
            string strMember = "GetDirectoryWithOutPathRoot\n";
            strMember += strDir;
            strMember += "\n";
            strMember += err.Message;
            Logger.GetMessageLog().WriteMessageLog(strMember);
        }
        return "";
    }
    /// <summary>
    /// ルートを除いたファイルパスを返す
    /// </summary>
    /// <param name="strFile">ファイルパス</param>
    /// <returns>ファイルパス</returns>
    public static String GetFileWithoutRoot(String strFile)
    {

        try
        {
            // Returns "" for a path that is an existing directory, which RestoreFile turns into
            // TmpDir itself. For other paths the root is cut: C:\data\a.txt gives data\a.txt.
            DirectoryInfo info = new DirectoryInfo(strFile);
            if (info.Exists) return "";

            String strRoot = info.Root.ToString();
            return (strRoot == "") ? strFile : strFile.Substring(strRoot.Length, strFile.Length - strRoot.Length);
        }
        catch (UnauthorizedAccessException err)
        {
            string strMember = "GetFileWithOutPathRoot\n";
            strMember += strFile;
            strMember += "\n";
            strMember += err.Message;
            Logger.GetMessageLog().WriteMessageLog(strMember);
        }
        return "";
    }

    /// <summary>
    /// ファイル名、拡張子、フルルート名がIFに登録できるサイズであるか
    /// </summary>
    /// <param name="strFile">フルパス</param>
    /// <returns>登録できるなら：true 登録できないなら：false</returns>
    public static Boolean IsPathLengthValid(String strFile)
    {
        // All three limits must hold: the folder part without its root at most 238 characters, the
        // file name at most 255, and the whole path at most 249. Example: C:\d\ plus a
        // 250-character name passes the name and folder tests, but its 255-character full path
        // fails the 249 limit.
        const int DIR_MAX_NAME = 238;//1ディレクトリ名入りパス名の限界
        const int FILE_MAX_NAME = 255;//ファイルネーム限界
        const int MAX_PATH = 249;//フルパス名の限界

        try
        {
            // GetDirectoryName gives the file's folder, and GetDirectoryWithoutRoot then drops the
            // root; for a folder that does not exist it goes up one more level first.
            int nDirLength = GetDirectoryWithoutRoot(System.IO.Path.GetDirectoryName(strFile)).Length;

            int nNameLength = System.IO.Path.GetFileName(strFile).Length;
            int nPathLength = strFile.Length;
            if (nDirLength > DIR_MAX_NAME || nNameLength > FILE_MAX_NAME || nPathLength > MAX_PATH)
            {
                return false;
            }
            return true;
        }
        catch (UnauthorizedAccessException err)
        {
            string strMember = "IsBELVELIOPathLength\n";
            strMember += strFile;
            strMember += "\n";
            strMember += err.Message;
            Logger.GetMessageLog().WriteMessageLog(strMember);
        }
        return false;
    }

    /// <summary>
    /// ディレクトリパスの要素（\で区切られた文字長など）の検査
    /// </summary>
    /// <param name="strDir">ディレクトパス</param>
    /// <returns>要素OK:true</returns>
    public static Boolean IsDirectoryPathLengthValid(String strDir)
    {
        try
        {
            // Measures the parent of strDir, not strDir itself: for C:\a\b it is C:\a, 4
            // characters, that must be shorter than 238.
            return System.IO.Path.GetDirectoryName(strDir).Length < 238;
        }
        catch (UnauthorizedAccessException err)
        {
            string strMember = "IsBELVELIODirPathLength\n";
            strMember += strDir;
            strMember += "\n";
            strMember += err.Message;
            Logger.GetMessageLog().WriteMessageLog(strMember);
        }
        return false;
    }
    #endregion

    #region Dispose
    /// <summary>
    /// ハンドルのクリア
    /// </summary>
    /// <param name="disposing">ハンドルが破棄される</param>
    protected virtual void Dispose(Boolean disposing)
    {
        // Only the managed path does work here, detaching the constructor's handlers through
        // Cleanup.
        if (disposing)
        {
            //イベントを除去
            this.Cleanup();
        }
    }

    /// <summary>
    /// ハンドルのクリア
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        // Tells the garbage collector not to run a finalizer for this object.
        GC.SuppressFinalize(this);
    }
    #endregion

    #region イベントハンドラ
    /// <summary>
    /// イベントの追加
    /// </summary>
    private void EventAdd()
    {
        // The internal handlers are attached first, and multicast delegates run in subscription
        // order, so they run before any handler a caller adds later.
        this.EnumerationCompleted += new EventHandler(this.CheckEnumEndEvent);
        this.CopyCompleted += new EventHandler(this.Event_CopyEnd);
        this.RestoreCompleted += new EventHandler(this.Event_LastEnd);
    }

    /// <summary>
    /// イベントの削除
    /// </summary>
    private void EventRemove()
    {
        // Removing with a new delegate instance works because delegate equality compares target
        // and method; a second call removes nothing.
        this.EnumerationCompleted -= new EventHandler(this.CheckEnumEndEvent);
        this.CopyCompleted -= new EventHandler(this.Event_CopyEnd);
        this.RestoreCompleted -= new EventHandler(this.Event_LastEnd);
    }

    #region lastEnd 関連イベント
    /// <summary>
    /// lastEndイベント終了
    /// </summary>
    /// <param name="Sender">Senderにわたるオブジェクト</param>
    /// <param name="Event">EventArgsにわたる変数</param>
    private void Event_LastEnd(Object Sender, EventArgs Event)
    {
        // Runs when RestoreCompleted is raised. It clears read-only flags under strTmpPath,
        // because a recursive Directory.Delete refuses read-only files, then deletes the temporary
        // folder with everything still in it, including files that failed to move, and marks the
        // restore as finished.
        String strErr;
        try
        {
            //後始末
            if (System.IO.Directory.Exists(this.strTmpPath))
            {
                //読み取り専用属性をけす
                RemoveReadonlyAttributes(new DirectoryInfo(this.strTmpPath));

                // Recursive delete: removes the folder and everything below it.
                Directory.Delete(this.strTmpPath, true);
            }
        }
        catch (UnauthorizedAccessException err)
        {
            // Only access-denied failures are logged here, and bLastStart is reset afterwards in
            // that case too.
            strErr = "CheckRestoreEndEvent\n";
            strErr += err.Message;
            Logger.GetMessageLog().WriteMessageLog(strErr);
        }

        //リストア終了
        this.bLastStart = false;
    }
    #endregion
    #endregion

    /// <summary>
    /// エラー情報をログファイルに保存する。
    /// </summary>
    /// <param name="ex">例外情報</param>
    /// <param name="errType">発生個所</param>
    private void WriteErrorLog(String ex, String errType)
    {
        // Puts the location tag on its own line before the message; CopyFile and RestoreFile pass
        // exception ToString() text, which includes the stack trace.
        String strError = errType + "\n";
        strError += ex;
        Logger.GetMessageLog().WriteMessageLog(strError);
    }
}
