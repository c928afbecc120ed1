/*
 * Builds a WinForms panel around one PlaybackEngine held in m_player. It has image-label buttons,
 * a time and BPM display, scrolling title fields, hand-drawn seek and volume bars, and break-point
 * controls over a waveform. Each label button tracks its own press: MouseDown shows the pressed
 * image, and MouseUp inside the label runs the action and then calls PerformClick on a public
 * Button so the host can react. Four timers move the display: timer_play polls the engine and
 * handles track end, timer_titleScroll moves long titles, timer_volume repaints the volume bar,
 * and timer_break follows the B point. Initialize creates the engine and resets the display,
 * Release clears track state and disposes the engine, and m_contentsIsPlayer, set when a track
 * opens, gates most buttons.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// プレイヤーパネル
/// </summary>
public partial class PlayerPanel : Panel
{
    //---------------------------
    // ImageIndex
    //---------------------------
    private const int UI_GRAY = 0;
    /// <summary>
    /// These are image indexes in each button image list: 0 gray (disabled), 1 normal, 2 hover, 3
    /// pressed. The mute list adds 4 to 6 as the normal, hover and pressed images of the muted
    /// state.
    /// </summary>
    private const int UI_DEFAULT = 1;
    private const int UI_OVER = 2;
    private const int UI_ON = 3;
    private const int UI_ON_DEFAULT = 4;
    private const int UI_ON_OVER = 5;
    private const int UI_ON_ON = 6;

    //---------------------------
    // ScrollMode
    //---------------------------
    private const int SCROLL_BOUNCE = 1;
    /// <summary>
    /// TitleScrollProcess switches on these values. Bounce swings one label back and forth, loop
    /// moves a label and its copy left without end, and any other value leaves the titles still.
    /// </summary>
    private const int SCROLL_LOOP = 2;

    //---------------------------
    // Controls
    //---------------------------
    public Button RewindButton;
    /// <summary>
    /// These buttons are not what the user clicks; the image labels call PerformClick on them so
    /// the host can subscribe to their Click events.
    /// </summary>
    public Button ForwardButton;
    public Button AddToPlayListButton;
    public Button StopButton;
    public Button LockButton;
    /// <summary>
    /// This container owns the timers and image lists, so disposing it in Cleanup stops and frees
    /// them together.
    /// </summary>
    private IContainer components;
    /// <summary>
    /// Each title panel clips its value labels, and UiTitle_Process compares the text width against
    /// the panel's width to decide whether the field scrolls.
    /// </summary>
    private Panel panel_title;
    private Label label_title_value;
    private Panel panel_artist;
    /// <summary>
    /// Each value label has a "2" copy that shows the same text one label width plus 10 px behind
    /// it in loop mode.
    /// </summary>
    private Label label_artist_value2;
    private Label label_artist_value;
    /// <summary>
    /// Ticks every 50 ms while titles are shown, and is switched off while the titles are reset.
    /// </summary>
    private Timer timer_titleScroll;
    /// <summary>
    /// This is the seek bar. UiTrack paints into it directly, and the mouse handlers turn clicks
    /// into positions.
    /// </summary>
    private Label label_track;
    private OpenFileDialog openFileDialog1;
    /// <summary>
    /// Playback time is split over the minute, second and frame labels, each showing two digits.
    /// </summary>
    private Label label_currentTime_min;
    private Panel panel_album;
    private Label label_album_value;
    private Panel panel_playList;
    private Label label_playList_value;
    /// <summary>
    /// At most one of the type labels is visible, chosen by stream format in UiContentInfoUpdate.
    /// </summary>
    private Label label_type_mp3;
    private Label label_ch_stereo;
    private Label label_sampleRate_value;
    private Label label_bitRate_value;
    private Panel panel_info;
    private Label label_type;
    private Label label_ch;
    private Label label_type_wav;
    private Label label_ch_mono;
    private Label label_sampleRate;
    private Label label_bitRate;
    private Label label_sampleRate_khz;
    private Label label_bitRate_kbps;
    private Panel panel_contentInfo;
    private Label label_album;
    private Label label_artist;
    private Label label_title;
    private Label label_playList;
    private Label label_speaker;
    private Panel panel_time;
    private Label label_separetor;
    private Label label_inputBpm;
    private Panel panel_bpm;
    private Label label_bpm;
    private Label label_volume;
    /// <summary>
    /// Shows the track number in two digits, and is hidden when LoadTrack gets an empty playlist
    /// name.
    /// </summary>
    private Label label_currentIndex_value;
    /// <summary>
    /// Shows image 0 while playing and image 1 while paused, and is hidden otherwise.
    /// </summary>
    private Label label_currentState;
    private Label label_TR;
    private Label label_M;
    private Label label_F;
    private Label label_S;
    /// <summary>
    /// The large integer BPM, set from the track's stored BPM on load and after a lock.
    /// </summary>
    private Label label_bpm_value_int;
    private Label label_bpm2;
    private Label label_title_value2;
    private Label label_album_value2;
    private Label label_playList_value2;
    /// <summary>
    /// Polls the engine every 40 ms while playing; MusicPlay starts it and MusicStop stops it.
    /// </summary>
    private Timer timer_play;
    private Panel panel_display;
    private Panel panel_display_inside;
    private Panel panel_buttons;
    private PictureBox pictureBox_logo;
    /// <summary>
    /// Each of these image lists holds the gray, normal, hover and pressed images in the order of
    /// the UI_ constants.
    /// </summary>
    private ImageList imageList_play;
    private ImageList imageList_stop;
    private ImageList imageList_lock;
    private ImageList imageList_tap;
    /// <summary>
    /// The mute list has seven images, so the muted state can show its own normal, hover and
    /// pressed faces.
    /// </summary>
    private ImageList imageList_mute;
    private ImageList imageList_rewind;
    private ImageList imageList_forward;
    private ImageList imageList_addToPlayList;
    /// <summary>
    /// The tap button for entering a BPM by hand; its mouse handlers are public.
    /// </summary>
    private Label label_tap;
    private Label label_addToPlayList;
    private Label label_mute;
    private Label label_forward;
    private Label label_rewind;
    private Label label_stop;
    private Label label_play;
    private ImageList imageList_currentState;
    /// <summary>
    /// It is enabled at construction with the default 100 ms interval, so the volume bar is redrawn
    /// ten times a second.
    /// </summary>
    private Timer timer_volume;
    /// <summary>
    /// The mask "999.9" allows up to three digits before the point and one after.
    /// </summary>
    private MaskedTextBox maskedTextBox_bpm_value;
    private Label label_currentTime_frame;
    private Label label_currentTime_sec;
    private Label label_currentTime_colon2;
    private Label label_lock_caption;
    private Label label_currentTime_colon1;
    private Label label_breakpoint;
    private Label label_break16;
    private Label label_break32;
    private Label label_break64;
    private Label label_breakAB;
    private Label label_breakClear;
    private ImageList imageList_break16;
    private ImageList imageList_break32;
    private ImageList imageList_break64;
    private ImageList imageList_breakAB;
    private ImageList imageList_breakClear;
    /// <summary>
    /// The strip is 475 px wide, and the waveform bitmap is stretched to fill it.
    /// </summary>
    private PictureBox picture_wavedata;
    /// <summary>
    /// Each of these is raised only after the matching break label has already set the points.
    /// </summary>
    public Button Break16Button;
    public Button Break32Button;
    public Button Break64Button;
    public Button BreakAbButton;
    public Button BreakClearButton;
    /// <summary>
    /// Runs only during A/B tracking, at the 40 ms interval set when tracking starts.
    /// </summary>
    private Timer timer_break;
    private Label label_lock;

    //---------------------------
    // Member
    //---------------------------
    private PlaybackEngine m_player;
    /// <summary>
    /// True only after the engine has opened the current track. While false, most buttons, the tap
    /// input and the seek-free handlers do nothing.
    /// </summary>
    private bool m_contentsIsPlayer;
    /// <summary>
    /// The directory passed to the last LoadTrack whose file existed.
    /// </summary>
    private string m_playListPath;
    /// <summary>
    /// The track shown now. The paint, break and lock handlers read and write its WaveData, Bpm and
    /// break points.
    /// </summary>
    private ContentInfo m_contentFileInfo;
    private ContentInfo m_subContentFileInfo;
    /// <summary>
    /// The track number in the display, set by LoadTrack when a playlist name is given and by
    /// SetTrackIndex.
    /// </summary>
    private int m_curentIndex;
    /// <summary>
    /// Chooses what happens at the end of a track: Off stops, and On hands over to ForwardButton.
    /// </summary>
    private Switch m_playMode;
    private Bitmap m_waveBitmap;
    private object m_lockObject;
    /// <summary>
    /// True while the A/B button is tracking B. A second press, a fixed break or a clear sets it
    /// back to false.
    /// </summary>
    private bool m_breakLoopEnable;
    /// <summary>
    /// Shown in the playlist field. An empty name hides the track number.
    /// </summary>
    private string m_playListName;
    /// <summary>
    /// The track's BPM in tenths, for example 1285 for 128.5.
    /// </summary>
    private int m_trackBpm;
    private int m_decordTime;
    /// <summary>
    /// Counts BPM confirmations since the last Release.
    /// </summary>
    private int m_bpmEditCount;
    /// <summary>
    /// Holds SCROLL_BOUNCE or SCROLL_LOOP. SetDisplayMode changes it, and Release resets it to
    /// loop.
    /// </summary>
    private int m_scrollMode;
    /// <summary>
    /// Set by UiTitle_Process when the text is wider than its panel; only then does either scroll
    /// mode move the label.
    /// </summary>
    private bool title_value_scroll_enable;
    private bool artist_value_scroll_enable;
    private bool album_value_scroll_enable;
    private bool playlist_value_scroll_enable;
    /// <summary>
    /// Direction flags for bounce mode: true moves the label left and false moves it right.
    /// </summary>
    private bool title_value_scrolling;
    private bool artist_value_scrolling;
    private bool album_value_scrolling;
    private bool playlist_value_scrolling;
    /// <summary>
    /// The widest the seek bar can be: the label width minus 4.
    /// </summary>
    private int m_trackUi_FormMaxWidth;
    /// <summary>
    /// The filled part of the seek bar; after TrackBar_InitDispay only its width changes.
    /// </summary>
    private Rectangle m_trackUi_UpdateRect;
    /// <summary>
    /// The widest the volume bar can be: the label width minus 4.
    /// </summary>
    private int volumeui_MaxWidth;
    /// <summary>
    /// The filled part of the volume bar, kept up to date by UiVolume.
    /// </summary>
    private Rectangle volume_rectangle;
    /// <summary>
    /// The last volume level. It is kept while muted so that unmuting can restore it.
    /// </summary>
    private int m_volumeValue;
    /// <summary>
    /// False until the first tap after a reset; that first tap only starts the timing.
    /// </summary>
    private bool m_tap_flag;
    /// <summary>
    /// Environment.TickCount at the previous tap.
    /// </summary>
    private int m_current_Ticks_Last;
    /// <summary>
    /// Up to four tap intervals in milliseconds, averaged for the tapped BPM.
    /// </summary>
    private double[] m_BPM_current_array;
    /// <summary>
    /// How many slots of the interval array hold data; at most 4.
    /// </summary>
    private int m_BPM_current_array_count;
    /// <summary>
    /// The smoothed mean interval in milliseconds from the previous tap.
    /// </summary>
    private double m_BPM_current_average;
    private bool m_isMuted;
    /// <summary>
    /// False while the user drags on the seek bar, so TimerProcess does not move the bar under the
    /// cursor.
    /// </summary>
    private bool m_trackUi_DragEnable;
    /// <summary>
    /// 0 playing, 1 paused, 3 stopped or cleared, as set by UiCurrentState_ChangeMode.
    /// </summary>
    private int m_currentState;

    /// <summary>
    /// PlayerPanel
    /// </summary>
    public PlayerPanel()
    {
        // Set before the try, so the field holds loop mode even while the controls are still being
        // built.
        m_scrollMode = SCROLL_LOOP;
        // Stays false unless every step below finishes.
        bool constructed = false;
        try
        {
            //---------------------------
            // Initialize
            //---------------------------
            InitializeComponent();

            //---------------------------
            // UiFontResize
            //---------------------------
            UiFontResize();
            // Called after the fonts are set and before Initialize creates the engine. Cleanup
            // pairs it with Module1.StopPlayer.
            Module1.StartPlayer(0);

            //---------------------------
            // Back Draw Control
            //---------------------------
            this.label_currentTime_colon1.BringToFront();
            // BringToFront puts a control on top of its siblings, so later calls win. The M, S and
            // F captions end up above the time digits and colons they overlap.
            this.label_currentTime_sec.BringToFront();
            this.label_currentTime_colon2.BringToFront();
            this.label_currentTime_frame.BringToFront();
            this.label_M.BringToFront();
            this.label_S.BringToFront();
            this.label_F.BringToFront();
            // label_track and label_volume go to the top of their parent, so no sibling covers the
            // hand-drawn bars.
            this.label_track.BringToFront();
            this.label_volume.BringToFront();

            //---------------------------
            // Initialize
            //---------------------------
            Initialize();

            //---------------------------
            // ボリュームバー初期化
            //---------------------------
            VolumeBar_InitDispay();
            // VolumeBar_InitDispay comes after Initialize because setting the level of 50 needs
            // the engine that Initialize creates.
            constructed = true;
        }
        finally
        {
            // If construction throws after controls were made, the base panel is disposed here so
            // its window handles are not left alive. This Dispose(true) skips Cleanup.
            if (!constructed)
            {
                // Calling base.Dispose directly skips this class's override, so Cleanup never runs
                // against a half-built panel.
                base.Dispose(true);
            }
        }
    }

    #region [IDisposable.Dispose]
    /// <summary>
    /// Releases the unmanaged resources used by the PlayerPanel and optionally releases the managed resources
    /// </summary>
    /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
    protected override void Dispose(bool disposing)
    {
        // disposing is true for an explicit Dispose and false from a finalizer. In the finalizer
        // case other managed objects must not be touched.
        if (disposing)
        {
            // Cleanup runs before the base dispose, while the child controls and engine still
            // exist.
            try
            {
                //---------------------------
                // Release
                //---------------------------
                Cleanup();
            }
            finally
            {
                // The base dispose runs even if Cleanup throws, so the control's handles are
                // always released.
                base.Dispose(true);
            }
        }
        else
        {
            // On the finalizer path only the base releases its own resources; the engine and
            // timers are left alone.
            base.Dispose(false);
        }
    }
    #endregion

    /// <summary>
    /// 終了処理
    /// </summary>
    private void Cleanup()
    {
        // Module1.StopPlayer runs first, the reverse of the constructor's StartPlayer.
        Module1.StopPlayer();
        // MusicStop calls into m_player, so it must come before Release sets m_player to null.
        MusicStop();
        // The order is stop, release the engine, then dispose the components. Playback must end
        // before the engine it uses is disposed.
        Release();
        // components is null if InitializeComponent never ran, hence the check.
        IContainer container = components;
        if (container != null)
        {
            container.Dispose();
        }
    }

    //---------------------------
    // PublicMethod
    //---------------------------
    /// <summary>
    /// トラック読み込み
    /// </summary>
    /// <param name="fileDirectory">string ファイルディレクトリ</param>
    /// <param name="fileInfo">ContentInfo 情報</param>
    /// <param name="trackIndex">int トラック番号</param>
    /// <param name="playListName">string 再生リスト名</param>
    public void LoadTrack(string fileDirectory, ContentInfo fileInfo, int trackIndex, string playListName)
    {
        // The folder is combined with the directory and the file name is appended after "/". For
        // example, "C:\music", "set1" and "a.mp3" give "C:\music\set1/a.mp3".
        string filePath;
        // If the file is missing, nothing is stored and the previous track stays loaded. Any
        // exception is only logged.
        try
        {
            //---------------------------
            // ファイルパス取得
            //---------------------------
            filePath = Path.Combine(fileDirectory, fileInfo.FolderPath) + "/" + fileInfo.FileName;

            //---------------------------
            // ファイル存在チェック
            //---------------------------
            if (File.Exists(filePath))
            {
                //---------------------------
                // PlaylistPath保存
                //---------------------------
                m_playListPath = fileDirectory;

                //---------------------------
                // ファイル情報保存
                //---------------------------
                m_contentFileInfo = fileInfo;

                //---------------------------
                // トラック番号表示
                //---------------------------
                if (playListName.CompareTo(string.Empty) == 0)
                {
                    // With no playlist name the number is hidden and m_curentIndex keeps its old
                    // value.
                    label_currentIndex_value.Visible = false;
                }
                else
                {
                    label_currentIndex_value.Visible = true;
                    // The index is stored here, but PlayListInfoSet is what draws it.
                    m_curentIndex = trackIndex;
                }

                //---------------------------
                // 再生リスト名保存
                //---------------------------
                m_playListName = playListName;

                //---------------------------
                // BPM取得
                //---------------------------
                m_trackBpm = fileInfo.Bpm;

                //---------------------------
                // PlayList情報
                //---------------------------
                PlayListInfoSet(filePath);
            }
        }
        catch (Exception e)
        {
            //---------------------------
            // Error
            //---------------------------
            Logger.GetMessageLog().WriteMessageLog(e.Message);
        }
    }

    /// <summary>
    /// タイトル表示を更新してスクロールモードを設定する
    /// </summary>
    public void SetDisplayMode(int mode)
    {
        //---------------------------
        // Title
        //---------------------------
        UiTitle_Process(label_title_value.Text, label_title_value, label_title_value2, panel_title, ref title_value_scroll_enable);

        //---------------------------
        // Artist
        //---------------------------
        UiTitle_Process(label_artist_value.Text, label_artist_value, label_artist_value2, panel_artist, ref artist_value_scroll_enable);

        //---------------------------
        // Album
        //---------------------------
        UiTitle_Process(label_album_value.Text, label_album_value, label_album_value2, panel_album, ref album_value_scroll_enable);

        //---------------------------
        // Playlist
        //---------------------------
        UiTitle_Process(label_playList_value.Text, label_playList_value, label_playList_value2, panel_playList, ref playlist_value_scroll_enable);

        //---------------------------
        // スクロールモード
        //---------------------------
        m_scrollMode = mode;
    }

    /// <summary>
    /// 再生エンジン状態確認
    /// </summary>
    /// <returns>bool</returns>
    public bool IsEngineReady()
    {
        // TimerProcess requires this before it reads the time or handles the end of a track.
        return m_player.IsReady();
    }

    /// <summary>
    /// ResetPlayer
    /// </summary>
    public void ResetPlayer()
    {
        //---------------------------
        // Stop
        //---------------------------
        MusicStop();

        //---------------------------
        // Release
        //---------------------------
        Release();

        //---------------------------
        // Initialize
        //---------------------------
        Initialize();
    }

    /// <summary>
    /// トラック番号設定
    /// </summary>
    /// <param name="index">トラック番号</param>
    public void SetTrackIndex(int index)
    {
        // Updates the stored number and the display together. The display shows the value modulo
        // 100.
        m_curentIndex = index;
        UiTrackIndex(index);
    }

    /// <summary>
    /// SetPlayMode
    /// </summary>
    /// <param name="mode">Switch</param>
    public void SetPlayMode(Switch mode)
    {
        //---------------------------
        // mode保存
        //---------------------------
        m_playMode = mode;
    }

    /// <summary>
    /// SetVolume
    /// </summary>
    /// <param name="volume">ボリューム</param>
    public int SetVolume(int volume)
    {
        // The level sent to the engine is always clamped to 0 to 100. Out-of-range input is
        // clamped, not rejected.
        if (volume < 0)
        {
            //---------------------------
            // 最小値
            //---------------------------
            m_volumeValue = 0;
        }
        else if (volume > 100)
        {
            //---------------------------
            // 最大値
            //---------------------------
            m_volumeValue = 100;
        }
        else
        {
            //---------------------------
            // 音量保存
            //---------------------------
            m_volumeValue = volume;
        }

        //---------------------------
        // SetVolume
        //---------------------------
        return m_player.SetVolume(m_volumeValue);
    }

    /// <summary>
    /// 音量取得
    /// </summary>
    /// <returns>int 音量</returns>
    public int GetVolume()
    {
        // Returns the stored level even while muted, not what the engine is playing at.
        return m_volumeValue;
    }

    /// <summary>
    /// 再生状態取得
    /// </summary>
    /// <returns>int 再生状態</returns>
    public int GetEngineStatus()
    {
        // TimerProcess treats status 3, with the position at or past the length, as the end of the
        // track.
        return m_player.GetStatus();
    }

    /// <summary>
    /// 表示中のBPM整数値取得
    /// </summary>
    /// <returns>int BPM数</returns>
    public int ReadBpmInt()
    {
        // Reads the integer display: for example, "128" gives 128.
        int ret;
        try
        {
            int value;
            // A failed parse leaves the out value at 0, so unreadable text returns 0 and does not
            // throw.
            int.TryParse(label_bpm_value_int.Text, out value);
            ret = value;
        }
        catch (System.Exception e)
        {
            Logger.GetMessageLog().WriteMessageLog(e.Message);
            ret = 0;
        }
        return ret;
    }

    /// <summary>
    /// 入力されたBPM数をdouble型で取得する
    /// </summary>
    /// <returns>double BPM数</returns>
    public double ReadBpmInput()
    {
        // Reads the masked BPM box: for example, "128.5" gives 128.5.
        double ret;
        try
        {
            double value;
            // A failed parse returns 0.0 here as well, so callers must treat 0 as "no input".
            double.TryParse(maskedTextBox_bpm_value.Text, out value);
            ret = value;
        }
        catch (System.Exception e)
        {
            Logger.GetMessageLog().WriteMessageLog(e.Message);
            ret = 0;
        }
        return ret;
    }

    //---------------------------
    // UiFont
    //---------------------------
    /// <summary>
    /// UI部分のフォントをモニターの解像度に合わせて大きさを変更する
    /// </summary>
    private void UiFontResize()
    {
        // Fonts are scaled by 72 / DpiX so text keeps its designed pixel size on any screen. For
        // example, at 96 DPI, 12 pt becomes 9 pt.
        const int optimizeMonitorDpi = 72;
        // CreateGraphics needs the window handle, which is why this runs after
        // InitializeComponent.
        Graphics graphics = CreateGraphics();
        float monitorDpiX = graphics.DpiX;
        // The Graphics is needed only for its DPI, so it is released at once.
        graphics.Dispose();

        //---------------------------
        // 11pt
        //---------------------------
        label_sampleRate_value.Font = new Font("Arial", 11f * optimizeMonitorDpi / monitorDpiX, FontStyle.Regular, GraphicsUnit.Point, 0);
        // Every font here is the designed size times 72 / DpiX. For example, 11 pt at 120 DPI
        // becomes 6.6 pt.
        label_bitRate_value.Font = new Font("Arial", 11f * optimizeMonitorDpi / monitorDpiX, FontStyle.Regular, GraphicsUnit.Point, 0);
        //---------------------------
        // 25pt
        //---------------------------
        label_currentIndex_value.Font = new Font("Arial", 25f * optimizeMonitorDpi / monitorDpiX, FontStyle.Regular, GraphicsUnit.Point, 0);
        //---------------------------
        // 9pt
        //---------------------------
        label_M.Font = new Font("Arial", 9f * optimizeMonitorDpi / monitorDpiX, FontStyle.Regular, GraphicsUnit.Point, 0);
        label_S.Font = new Font("Arial", 9f * optimizeMonitorDpi / monitorDpiX, FontStyle.Regular, GraphicsUnit.Point, 0);
        label_F.Font = new Font("Arial", 9f * optimizeMonitorDpi / monitorDpiX, FontStyle.Regular, GraphicsUnit.Point, 0);
        //---------------------------
        // 35pt
        //---------------------------
        label_currentTime_min.Font = new Font("Arial", 35f * optimizeMonitorDpi / monitorDpiX, FontStyle.Regular, GraphicsUnit.Point, 0);
        label_currentTime_colon1.Font = new Font("Arial", 35f * optimizeMonitorDpi / monitorDpiX, FontStyle.Regular, GraphicsUnit.Point, 0);
        label_currentTime_sec.Font = new Font("Arial", 35f * optimizeMonitorDpi / monitorDpiX, FontStyle.Regular, GraphicsUnit.Point, 0);
        label_currentTime_colon2.Font = new Font("Arial", 35f * optimizeMonitorDpi / monitorDpiX, FontStyle.Regular, GraphicsUnit.Point, 0);
        label_currentTime_frame.Font = new Font("Arial", 35f * optimizeMonitorDpi / monitorDpiX, FontStyle.Regular, GraphicsUnit.Point, 0);
        // The integer BPM uses the same 25 pt base as the track number.
        label_bpm_value_int.Font = new Font("Arial", 25f * optimizeMonitorDpi / monitorDpiX, FontStyle.Regular, GraphicsUnit.Point, 0);

        //---------------------------
        // 12pt
        //---------------------------
        label_bpm2.Font = new Font("Arial", 12f * optimizeMonitorDpi / monitorDpiX, FontStyle.Regular, GraphicsUnit.Point, 0);
        label_title.Font = new Font("Arial", 12f * optimizeMonitorDpi / monitorDpiX, FontStyle.Regular, GraphicsUnit.Point, 0);
        label_title_value.Font = new Font("Arial", 12f * optimizeMonitorDpi / monitorDpiX, FontStyle.Regular, GraphicsUnit.Point, 0);
        label_title_value2.Font = new Font("Arial", 12f * optimizeMonitorDpi / monitorDpiX, FontStyle.Regular, GraphicsUnit.Point, 0);
        label_artist.Font = new Font("Arial", 12f * optimizeMonitorDpi / monitorDpiX, FontStyle.Regular, GraphicsUnit.Point, 0);
        label_artist_value.Font = new Font("Arial", 12f * optimizeMonitorDpi / monitorDpiX, FontStyle.Regular, GraphicsUnit.Point, 0);
        label_artist_value2.Font = new Font("Arial", 12f * optimizeMonitorDpi / monitorDpiX, FontStyle.Regular, GraphicsUnit.Point, 0);
        label_album.Font = new Font("Arial", 12f * optimizeMonitorDpi / monitorDpiX, FontStyle.Regular, GraphicsUnit.Point, 0);
        label_album_value.Font = new Font("Arial", 12f * optimizeMonitorDpi / monitorDpiX, FontStyle.Regular, GraphicsUnit.Point, 0);
        label_album_value2.Font = new Font("Arial", 12f * optimizeMonitorDpi / monitorDpiX, FontStyle.Regular, GraphicsUnit.Point, 0);
        label_playList.Font = new Font("Arial", 12f * optimizeMonitorDpi / monitorDpiX, FontStyle.Regular, GraphicsUnit.Point, 0);
        label_playList_value.Font = new Font("Arial", 12f * optimizeMonitorDpi / monitorDpiX, FontStyle.Regular, GraphicsUnit.Point, 0);
        label_playList_value2.Font = new Font("Arial", 12f * optimizeMonitorDpi / monitorDpiX, FontStyle.Regular, GraphicsUnit.Point, 0);

        //---------------------------
        // BPM
        //---------------------------
        maskedTextBox_bpm_value.Font = new Font("Arial", 12f * optimizeMonitorDpi / monitorDpiX, FontStyle.Regular, GraphicsUnit.Point, 0);
        // This gives the masked box an initial value before Panel_Bpm formats it as "000.0".
        maskedTextBox_bpm_value.Text = "0000";
        label_bpm.Font = new Font("Arial", 12f * optimizeMonitorDpi / monitorDpiX, FontStyle.Regular, GraphicsUnit.Point, 0);
    }

    //---------------------------
    // Helper
    //---------------------------
    /// <summary>
    /// タップ時間を保存する配列の位置
    /// </summary>
    private int BpmSlotIndex()
    {
        // This selects the tap history slot, cycling 0 to 3 from the count of stored intervals.
        return m_BPM_current_array_count % 4;
    }

    /// <summary>
    /// バーの残り部分の矩形を求める
    /// </summary>
    private Rectangle UiTrack_Rectangle(Rectangle rect, int maxWidth)
    {
        // For example, a filled part at X 2 with width 100, on a 474 px maximum, gives a rectangle
        // from X 102 that is 374 px wide and ends at X 476.
        Rectangle ret;
        try
        {
            // This is the unfilled part to the right of the bar: it starts where the bar ends and
            // covers the rest of maxWidth. UiTrack paints it in the background colour so a
            // shrinking bar leaves no old fill behind.
            ret = new Rectangle(rect.X + rect.Width, rect.Y, maxWidth - rect.Width, rect.Height);
        }
        catch (Exception e)
        {
            Logger.GetMessageLog().WriteMessageLog(e.Message);
            ret = Rectangle.Empty;
        }
        return ret;
    }

    /// <summary>
    /// 文字列からBPM値を取得する
    /// </summary>
    /// <param name="text">文字列</param>
    /// <param name="clamp">範囲内に収めるか</param>
    private double ParseBpm(string text, bool clamp)
    {
        // The lock handler calls this twice on the box text: first with clamp for the display,
        // then without clamp for the stored value.
        double ret;
        try
        {
            double value;
            // If TryParse fails, value stays 0. With clamp set, that 0 becomes 60.0, the lowest
            // BPM allowed.
            double.TryParse(text, out value);
            // For example, "045.0" gives 60 with clamp and 45 without.
            if (clamp)
            {
                ret = ClampBpm(value);
            }
            else
            {
                ret = value;
            }
        }
        catch (Exception e)
        {
            Logger.GetMessageLog().WriteMessageLog(e.Message);
            ret = 0d;
        }
        return ret;
    }

    /// <summary>
    /// BPM値を60.0〜599.9に収める
    /// </summary>
    private double ClampBpm(double value)
    {
        // Both the tapped BPM and the locked BPM go through this, so they share the 60.0 to 599.9
        // range.
        double ret;
        try
        {
            // The upper limit is checked first and then the lower, so every finite input ends up
            // between 60.0 and 599.9.
            if (value > 599.9)
            {
                // For example, 650 becomes 599.9.
                value = 599.9;
            }
            if (value < 60d)
            {
                // For example, 45 becomes 60.
                value = 60d;
            }
            ret = value;
        }
        catch (Exception e)
        {
            Logger.GetMessageLog().WriteMessageLog(e.Message);
            ret = 0d;
        }
        return ret;
    }

    /// <summary>
    /// ラベルボタンの有効状態に合わせて画像を切り替える
    /// </summary>
    private void Label_EnabledChanged(object sender, EventArgs e)
    {
        // Every image button except mute uses this handler; mute has its own, because of its muted
        // faces.
        Label label = (Label)sender;
        if (!label.Enabled)
        {
            // A disabled label always shows the gray image. On enable it returns to the normal
            // image, whatever state it showed before.
            label.ImageIndex = UI_GRAY;
        }
        else
        {
            // Enabling resets the label to its normal face even if the pointer is over it; the
            // next MouseEnter brings the hover face back.
            label.ImageIndex = UI_DEFAULT;
        }
        label.Invalidate(label.Region);
    }

    /// <summary>
    /// ラベルボタンの画像をラベルの大きさで描画する
    /// </summary>
    private void Label_Paint(object sender, PaintEventArgs e)
    {
        // label.Image is the image from the label's ImageList at its ImageIndex. Changing
        // ImageIndex elsewhere is what changes the face drawn here.
        Label label = (Label)sender;
        Size size = label.Size;
        // The image is stretched to the label's size on every paint, so one image list can serve
        // labels of different sizes.
        e.Graphics.DrawImage(label.Image, 0, 0, size.Width, size.Height);
    }

    /// <summary>
    /// タイトルの移動（ループ）
    /// </summary>
    private void TitleScroll(ref bool scroll_enable, Label title, Label title2)
    {
        // Runs once per 50 ms tick for each field, so each step is 1 px.
        try
        {
            if (scroll_enable)
            {
                // When the second copy reaches the left edge, both copies jump back: the first to
                // 0 and the second one width plus 10 px later. The text looks like it scrolls
                // without end.
                if (title2.Left <= 0)
                {
                    // For example, a 300 px label starts at 3 with its copy at 313. After the
                    // first reset a lap takes 310 ticks, which is 15.5 s.
                    title.Left = 0;
                    title2.Left = title.Width + 10;
                }
                // Both labels move together, so the 10 px gap between them stays fixed.
                title.Left--;
                title2.Left--;
            }
        }
        catch (Exception e)
        {
            Logger.GetMessageLog().WriteMessageLog(e.Message);
        }
    }

    /// <summary>
    /// タイトルの移動（往復）
    /// </summary>
    private void UiTitle(ref bool scroll_enable, Label title, Panel title_panel, ref bool forwardOrAfter)
    {
        // For example, a 300 px label in a 244 px panel swings between Left -56, where its right
        // edge meets the panel's, and Left 0.
        try
        {
            if (scroll_enable)
            {
                // This handles bounce mode. Once the right edge is inside the panel, the direction
                // turns to the right; once the left edge reaches 0, it turns back to the left.
                // Otherwise the label keeps moving one pixel per tick in the current direction.
                if (title.Right <= title_panel.Width && forwardOrAfter == true)
                {
                    forwardOrAfter = false;
                    // The label turns and steps right on the same tick, so it does not pause at
                    // the edge.
                    title.Left++;
                }
                else if (title.Left >= 0)
                {
                    forwardOrAfter = true;
                    // This also covers the start: UiTitle_Process places labels at 3, so a new
                    // text first moves left.
                    title.Left--;
                }
                else if (forwardOrAfter == false)
                {
                    title.Left++;
                }
                else
                {
                    title.Left--;
                }
            }
        }
        catch (Exception e)
        {
            Logger.GetMessageLog().WriteMessageLog(e.Message);
        }
    }

    //---------------------------
    // TrackBar
    //---------------------------
    /// <summary>
    /// UIの進行状況を表示する
    /// TrackBar
    /// </summary>
    private void UiTrack()
    {
        // Draws straight onto the label outside a Paint event, so anything that covers the label
        // erases the drawing; OnPanelPaint calls this again.
        try
        {
            Graphics graphics;
            graphics = label_track.CreateGraphics();
            if (graphics != null)
            {
                System.Drawing.Brush brush;

                // 背景色のブラシ作成
                brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(30, 28, 22));
                if (brush != null)
                {
                    // The background is painted before the fill so that, after a backward seek,
                    // the part beyond the new width is cleared first.
                    System.Drawing.Rectangle rect = UiTrack_Rectangle(m_trackUi_UpdateRect, m_trackUi_FormMaxWidth);

                    // The unfilled rest is painted first and the fill goes over it afterwards.
                    graphics.FillRectangle(brush, rect);

                    // ブラシを解放
                    brush.Dispose();
                }
                // The fill uses the same colour as the display's text.
                brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(255, 159, 63));

                if (brush != null)
                {
                    graphics.FillRectangle(brush, m_trackUi_UpdateRect);

                    // ブラシを解放
                    brush.Dispose();
                    brush = null;
                }
                // Graphicsを解放
                graphics.Dispose();
                graphics = null;
            }
        }
        catch (System.Exception e)
        {
            //--------------------------
            // Error
            //--------------------------
            Logger.GetMessageLog().WriteMessageLog(e.Message);
        }
    }

    /// <summary>
    /// VolumeBar
    /// </summary>
    private void UiVolume(int x_pos)
    {
        // x_pos is a pixel offset inside the label. It is limited to 0 through volumeui_MaxWidth
        // before drawing.
        try
        {
            Graphics graphics;
            graphics = label_volume.CreateGraphics();
            if (graphics != null)
            {
                System.Drawing.Brush brush;

                // 背景色のブラシ作成
                brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(30, 28, 22));

                // バーの幅
                if (x_pos < 0)
                {
                    // For example, x -5 gives 0, and x 200 on a 112 px bar gives 112.
                    volume_rectangle.Width = 0;
                }
                else if (x_pos < volumeui_MaxWidth)
                {
                    volume_rectangle.Width = x_pos;
                }
                else
                {
                    volume_rectangle.Width = volumeui_MaxWidth;
                }
                if (brush != null)
                {
                    System.Drawing.Rectangle rect = UiTrack_Rectangle(volume_rectangle, volumeui_MaxWidth);
                    // Clears the part to the right of the bar, so lowering the volume leaves no
                    // old fill behind.
                    graphics.FillRectangle(brush, rect);

                    // ブラシを解放
                    brush.Dispose();
                    brush = null;
                }

                // バーの色のブラシ作成
                if (m_isMuted == false)
                {
                    brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(255, 159, 63));
                }
                else
                {
                    brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(255, 159, 63));
                }
                if (brush != null)
                {
                    graphics.FillRectangle(brush, volume_rectangle);

                    // ブラシを解放
                    brush.Dispose();
                    brush = null;
                }

                // Graphicsを解放
                graphics.Dispose();
                graphics = null;
            }
        }
        catch (Exception e)
        {
            Logger.GetMessageLog().WriteMessageLog(e.Message);
        }
    }

    /// <summary>
    /// 現在の音量で音量バーを再描画する
    /// </summary>
    private void UiVolume_Redraw()
    {
        // The stored 0 to 100 level is converted back to pixels. For example, 50 on a 112 px bar
        // is 56 px. This runs from the volume timer and on paint, so the bar is redrawn after
        // anything covers it.
        UiVolume(m_volumeValue * volumeui_MaxWidth / 100);
    }

    /// <summary>
    /// コンテンツ情報に応じたUIの情報を表示する
    /// </summary>
    private void UiInit()
    {
        // Initialize uses this to reset the format labels through the same UiContentInfoUpdate
        // that PlayListInfoSet calls.
        UiContentInfoUpdate();
    }

    /// <summary>
    /// 再生状態の表示を消す
    /// </summary>
    private void UiCurrentState_Clear()
    {
        // Mode 3 also blocks the seek handlers until playback starts.
        UiCurrentState_ChangeMode(3);
    }

    /// <summary>
    /// トラック番号の表示を消す
    /// </summary>
    private void UiTrackIndex_Clear()
    {
        label_currentIndex_value.Text = string.Empty;
    }

    /// <summary>
    /// 再生時間の表示を初期化する
    /// </summary>
    private void UiTime_Clear()
    {
        // Shows 00:00:00.
        SetCurrentTime(0);
    }

    /// <summary>
    /// BPMの表示を初期化する
    /// </summary>
    private void UiBpm_Clear()
    {
        // Shows "000".
        SetCurrentBpmValue(0d);
    }

    /// <summary>
    /// 表示部を初期化する
    /// </summary>
    private void Ui_InitializeDisplay()
    {
        // Initialize calls this; the scrolling fields are reset separately by
        // UiTitle_ClearProcess.
        UiCurrentState_Clear();
        UiTrackIndex_Clear();
        UiTime_Clear();
        UiBpm_Clear();
    }

    /// <summary>
    /// タイトル情報を初期化する
    /// </summary>
    private void UiTitle_ClearProcess()
    {
        try
        {
            // The scroll timer is stopped first, so no tick moves a label while its text is being
            // replaced.
            timer_titleScroll.Enabled = false;
            UiTitle_Process("None", label_title_value, label_title_value2, panel_title, ref title_value_scroll_enable);
            UiTitle_Process("None", label_artist_value, label_artist_value2, panel_artist, ref artist_value_scroll_enable);
            UiTitle_Process("None", label_album_value, label_album_value2, panel_album, ref album_value_scroll_enable);
            // The playlist field is blanked instead of being set to "None".
            UiTitle_Process(string.Empty, label_playList_value, label_playList_value2, panel_playList, ref playlist_value_scroll_enable);
        }
        catch (Exception e)
        {
            Logger.GetMessageLog().WriteMessageLog(e.Message);
        }
    }

    /// <summary>
    /// シークバーの初期化
    /// </summary>
    private void TrackBar_InitDispay()
    {
        try
        {
            // The track bar is inset 2 px on every side. For example, a 478 px label gives a 474
            // px maximum, and the bar starts empty.
            m_trackUi_FormMaxWidth = label_track.Width - 4;
            // With the 8 px label, the bar is 4 px tall.
            m_trackUi_UpdateRect = new Rectangle(2, 2, 0, label_track.Height - 4);
        }
        catch (Exception e)
        {
            Logger.GetMessageLog().WriteMessageLog(e.Message);
        }
    }

    /// <summary>
    /// ボリュームバー初期化
    /// </summary>
    private void VolumeBar_InitDispay()
    {
        try
        {
            // The 116 px label gives a 112 px bar.
            volumeui_MaxWidth = label_volume.Width - 4;
            // The bar starts with a 2 px inset on each side and at half width, matching the level
            // of 50 set just below.
            volume_rectangle = new Rectangle(2, 2, volumeui_MaxWidth * 50 / 100, label_volume.Height - 4);
            // The panel always starts unmuted at level 50, whatever the mute state was before.
            m_isMuted = false;
            // SetVolume stores 50 and sends it to the engine, so Initialize must already have
            // created m_player.
            SetVolume(50);
        }
        catch (Exception e)
        {
            Logger.GetMessageLog().WriteMessageLog(e.Message);
        }
    }

    /// <summary>
    /// タップ入力を初期化する
    /// </summary>
    private void TapBpm_Clear()
    {
        // The next tap starts a new measurement, because the first tap rebuilds the interval
        // array.
        m_tap_flag = false;
        // Tap entry is reset and the BPM box shows "000.0" until the next two taps.
        Panel_Bpm(0d);
    }

    /// <summary>
    /// サンプリング数表示
    /// </summary>
    private void Panel_Info_SamplingRate()
    {
        try
        {
            // A positive info.SampleRate always shows the fixed 44.1 value. Any other value blanks the
            // field and hides the kHz unit.
            if (GetContentInfo().SampleRate <= 0)
            {
                label_sampleRate_value.Text = string.Empty;
                label_sampleRate_khz.Visible = false;
            }
            else
            {
                double sampleRate = 44.1;
                label_sampleRate_value.Text = sampleRate.ToString();
                label_sampleRate_khz.Visible = true;
            }
        }
        catch (Exception e)
        {
            Logger.GetMessageLog().WriteMessageLog(e.Message);
        }
    }

    /// <summary>
    /// ビットレート表示
    /// </summary>
    private void Panel_Info_Bitrate()
    {
        try
        {
            // Format and VBR both come from this one StreamInfo.
            StreamInfo info = GetContentInfo();
            int mode = info.Format;
            // Mode 2 is MP3, mode 1 is WAVE, and anything else is treated as unknown. A kbps value
            // is shown only for constant-rate MP3.
            if (mode == 2)
            {
                //---------------------------
                // MP3(可変か？)
                //---------------------------
                if (info.IsVbr)
                {
                    label_bitRate_value.Text = "VBR";
                    label_bitRate_kbps.Visible = false;
                }
                else
                {
                    int bitRate = info.Bitrate;
                    // The bitrate is padded to three digits. For example, 96 is shown as "096".
                    label_bitRate_value.Text = bitRate.ToString("000");
                    label_bitRate_kbps.Visible = true;
                }
            }
            else if (mode == 1)
            {
                //---------------------------
                // WAVE
                //---------------------------
                label_bitRate_value.Text = string.Empty;
                // WAVE shows no bitrate, the same as an unknown format.
                label_bitRate_kbps.Visible = false;
            }
            else
            {
                //---------------------------
                // UNKNOWN
                //---------------------------
                label_bitRate_value.Text = string.Empty;
                label_bitRate_kbps.Visible = false;
            }
        }
        catch (Exception e)
        {
            Logger.GetMessageLog().WriteMessageLog(e.Message);
        }
    }

    /// <summary>
    /// コンテンツ情報に応じたUIの情報を表示する
    /// </summary>
    private void UiContentInfoUpdate()
    {
        try
        {
            int mode;
            StreamInfo info;
            // Read once here for format and channels; the two helpers below read it again for
            // themselves.
            info = GetContentInfo();
            mode = info.Format;

            #region [CheckContentInfo]
            if (mode == 2)
            {
                //---------------------------
                // MP3
                //---------------------------
                label_type_mp3.Visible = true;
                label_type_wav.Visible = false;
            }
            else if (mode == 1)
            {
                //---------------------------
                // WAVE
                //---------------------------
                label_type_mp3.Visible = false;
                label_type_wav.Visible = true;
            }
            else
            {
                //---------------------------
                // UNKNOWN
                //---------------------------
                label_type_mp3.Visible = false;
                label_type_wav.Visible = false;
            }
            #endregion

            #region [モノラルorステレオ]
            // The channel labels are only shown when m_contentsIsPlayer is set. When it is not,
            // both are hidden.
            if (m_contentsIsPlayer)
            {
                // IsMono is read only for an open track.
                if (info.IsMono)
                {
                    label_ch_stereo.Visible = false;
                    label_ch_mono.Visible = true;
                }
                else
                {
                    label_ch_stereo.Visible = true;
                    label_ch_mono.Visible = false;
                }
            }
            else
            {
                label_ch_stereo.Visible = false;
                label_ch_mono.Visible = false;
            }
            #endregion

            //---------------------------
            // サンプリング数
            //---------------------------
            Panel_Info_SamplingRate();
            //---------------------------
            // ビットレート
            //---------------------------
            Panel_Info_Bitrate();
        }
        catch (System.Exception e)
        {
            Logger.GetMessageLog().WriteMessageLog(e.Message);
        }
    }

    /// <summary>
    /// 再生状態のラベル変更
    /// </summary>
    /// <param name="mode">0:再生 1:一時停止 それ以外:非表示</param>
    private void UiCurrentState_ChangeMode(int mode)
    {
        try
        {
            // The mode is kept in m_currentState. The seek handlers refuse input while it is 3.
            m_currentState = mode;
            switch (mode)
            {
                // Image 0 in imageList_currentState is the play mark and image 1 is the pause
                // mark.
                case 0:
                    label_currentState.ImageIndex = 0;
                    label_currentState.Visible = true;
                    break;
                case 1:
                    label_currentState.ImageIndex = 1;
                    label_currentState.Visible = true;
                    break;
                // Mode 3, the cleared state, and any other value hide the mark.
                default:
                    label_currentState.Visible = false;
                    break;
            }
        }
        catch (Exception e)
        {
            Logger.GetMessageLog().WriteMessageLog(e.Message);
        }
    }

    /// <summary>
    /// トラック番号表示
    /// </summary>
    private void UiTrackIndex(int index)
    {
        // The track number is shown modulo 100 to fit two digits. For example, 123 is shown as
        // "23".
        int value = index - ((index / 100) * 100);
        // "00" pads a single digit: for example, 7 shows as "07".
        label_currentIndex_value.Text = value.ToString("00");
    }

    //---------------------------
    // Play
    //---------------------------
    /// <summary>
    /// ＵＩを再生時間に応じてコントロールする
    /// </summary>
    /// <param name="decodeMs">実行時間[ms]</param>
    private void SetCurrentTime(int decodeMs)
    {
        try
        {
            // Playback time is shown as minutes:seconds:frames at 75 frames per second. For
            // example, 61500 ms gives 4612 frame ticks, 61 s, minute 01, second 01, and frame 4612
            // % 75 = 37.
            int frames = decodeMs * 75 / 1000;

            int second;
            // Whole seconds: for example, 61500 ms gives 61. The decodeMs * 75 above stays within
            // int only up to 28,633,115 ms, about 7.9 hours.
            second = decodeMs / 1000;

            int minutes;
            int shownFrame;
            int shownMinute;
            // For example, 61 s gives minute 1.
            minutes = second / 60;
            // Minutes wrap at 100 so the value always fits the two-digit "00" field. For example,
            // minute 123 is shown as 23.
            shownMinute = minutes - ((minutes / 100) * 100);
            label_currentTime_min.Text = shownMinute.ToString("00");

            int shownSecond;
            // Seconds within the minute: for example, 61 - 60 = 1.
            shownSecond = second - minutes * 60;
            label_currentTime_sec.Text = shownSecond.ToString("00");
            // This keeps only the frame part within the current second, always 0 to 74.
            shownFrame = frames - ((frames / 75) * 75);
            label_currentTime_frame.Text = shownFrame.ToString("00");
        }
        catch (Exception e)
        {
            Logger.GetMessageLog().WriteMessageLog(e.Message);
        }
    }

    /// <summary>
    /// CurrentBpmUiControl 
    /// </summary>
    /// <param name="decodeBPM_Value">double bpmValue</param>
    private void SetCurrentBpmValue(double decodeBPM_Value)
    {
        int bpm;
        // The cast drops the fraction toward zero.
        bpm = (int)decodeBPM_Value;
        // The value is truncated, not rounded, to a three-digit integer. For example, 128.9 is
        // shown as "128".
        label_bpm_value_int.Text = bpm.ToString("000");
    }

    /// <summary>
    /// UI情報を保存しているテキストボックス
    /// </summary>
    /// <param name="setValue">設定する文字列</param>
    /// <param name="label">レイアウトを合わせるラベル</param>
    /// <param name="label2">スクロール二周目のラベル</param>
    /// <param name="panel">親panel</param>
    /// <param name="enable">スクロールの状態の変更</param>
    private void UiTitle_Process(string setValue, Label label, Label label2, Panel panel, ref bool enable)
    {
        // Runs for every field on load, on clear and from SetDisplayMode. It resets the layout and
        // decides whether the field scrolls.
        try
        {
            //---------------------------
            // レイアウトを再設定
            //---------------------------
            label.Left = 3;

            //---------------------------
            // 表示されている文字を更新
            //---------------------------
            label.Text = "";
            // Blanking and invalidating first forces a repaint before the new text goes in.
            label.Invalidate(); // 再描画
            // AutoSize is on for these labels, so setting the text resizes the label and the Width
            // check below sees the new text.
            label.Text = setValue;

            //---------------------------
            // 文字列が親のUI以上に長いとき
            //---------------------------
            if (label.Width > panel.Width)
            {
                //---------------------------
                // ダブルしてスクロールさせる
                //---------------------------
                label2.Text = label.Text;
                // For example, a 300 px label at 3 ends at 303, so the copy goes to 313. The 10 px
                // gap matches the one TitleScroll restores.
                label2.Left = label.Right + 10;
                enable = true;
            }
            else
            {
                //---------------------------
                // パネル内に収まるとき
                //---------------------------
                label2.Text = string.Empty;
                // The copy is emptied but still placed, so a later scroll starts from a known
                // position.
                label2.Left = label.Right + 10;
                enable = false;
            }
        }
        catch (Exception e)
        {
            Logger.GetMessageLog().WriteMessageLog(e.Message);
        }
    }

    /// <summary>
    /// シークバー制御
    /// </summary>
    /// <param name="x_pos"></param>
    private void TrackBar_UpdateVar(int x_pos)
    {
        try
        {
            //---------------------------
            // バーの幅を変更
            //---------------------------
            if (x_pos < 0)
            {
                // A negative x, from a drag to the left of the label, empties the bar.
                m_trackUi_UpdateRect.Width = 0;
            }
            else
            {
                // The width is limited to 0 to maxWidth, so clicks or drags outside the label
                // cannot draw past the track.
                int width = m_trackUi_FormMaxWidth;
                // For example, x 600 on a 474 px bar gives 474.
                if (x_pos < width)
                {
                    m_trackUi_UpdateRect.Width = x_pos;
                }
                else
                {
                    m_trackUi_UpdateRect.Width = width;
                }
            }
            // Redraws at once instead of waiting for a Paint event.
            UiTrack();
        }
        catch (Exception e)
        {
            Logger.GetMessageLog().WriteMessageLog(e.Message);
        }
    }

    /// <summary>
    /// VolumeBar
    /// </summary>
    private void VolumeBar_UpdateVar(int x_pos)
    {
        try
        {
            // The bar is drawn from the raw pointer position, and UiVolume limits it.
            UiVolume(x_pos);

            //-----------------------
            // 0〜100に換算
            //-----------------------
            int volume;
            // The pixel offset is converted to 0 to 100. For example, a 116 px label gives a 112
            // px bar, and x = 56 gives 50.
            volume = x_pos * 100 / volumeui_MaxWidth;

            //-----------------------
            // ボリューム保存＆ボリュームを設定
            //-----------------------
            m_volumeValue = volume;
            // While muted, only the stored level changes and the engine is not told.
            // SetMute(false) sends the level once mute is lifted.
            if (m_isMuted == false)
            {
                // SetVolume clamps the level to 0 through 100 and stores it again. For example, x
                // 150 on a 112 px bar gives 133, which becomes 100.
                SetVolume(volume);
            }
        }
        catch (Exception e)
        {
            Logger.GetMessageLog().WriteMessageLog(e.Message);
        }
    }

    /// <summary>
    /// 入力BPMの表示
    /// </summary>
    private void Panel_Bpm(double bpmValue)
    {
        // The "000.0" format fills the "999.9" mask exactly. For example, 0 is shown as "000.0"
        // and 128.5 as "128.5".
        maskedTextBox_bpm_value.Text = bpmValue.ToString("000.0");
    }

    //---------------------------
    // InitDeInit
    //---------------------------
    /// <summary>
    /// 初期化処理
    /// </summary>
    private void Initialize()
    {
        // The engine is created before the UI resets below, because UiInit and SetMute call into
        // it.
        try
        {
            //---------------------------
            // 開放処理
            //---------------------------
            IDisposable disposable;
            // Any earlier engine is disposed before a new one is made, so ResetPlayer never holds
            // two engines at the same time.
            if (m_player != null)
            {
                // The as-cast lets this step work whether or not the engine type implements
                // IDisposable.
                disposable = m_player as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
                m_player = null;
            }

            //---------------------------
            // 新規作成
            //---------------------------
            m_player = new PlaybackEngine();

            //---------------------------
            // 波形画像
            //---------------------------
            m_waveBitmap = null;

            //---------------------------
            // 排他用オブジェクト
            //---------------------------
            m_lockObject = new object();

            //---------------------------
            // ブレイクループ
            //---------------------------
            m_breakLoopEnable = false;
            // Stopping the break timer here keeps a tick from running against a track that has
            // just been cleared.
            timer_break.Stop();

            //---------------------------
            // BPM
            //---------------------------
            m_trackBpm = 0;

            //---------------------------
            // デコードタイム
            //---------------------------
            m_decordTime = 0;

            //---------------------------
            // UI情報初期化
            //---------------------------
            UiInit();

            //---------------------------
            // 表示部の初期化
            //---------------------------
            Ui_InitializeDisplay();

            //---------------------------
            // タイトル情報を初期化
            //---------------------------
            UiTitle_ClearProcess();

            //---------------------------
            // シークバーの初期化
            //---------------------------
            TrackBar_InitDispay();

            //---------------------------
            // ミュート状態を反映
            //---------------------------
            SetMute(m_isMuted);

            //---------------------------
            // タップ入力を初期化
            //---------------------------
            TapBpm_Clear();
        }
        catch (Exception e)
        {
            //---------------------------
            // Error
            //---------------------------
            Logger.GetMessageLog().WriteMessageLog(e.Message);
        }
    }

    /// <summary>
    /// 開放処理
    /// </summary>
    private void Release()
    {
        // Clears track and tap state and disposes the engine. Afterwards m_player is null, so
        // Initialize must run before anything calls into the engine again, as ResetPlayer does.
        try
        {
            //---------------------------
            // BPM平均値
            //---------------------------
            m_BPM_current_average = 0.0;
            // Clearing the tap history here means the next tap starts a new measurement.
            m_BPM_current_array_count = 0;
            if (m_BPM_current_array != null)
            {
                m_BPM_current_array = null;
            }

            //---------------------------
            // ScrollModeリセット
            //---------------------------
            m_scrollMode = SCROLL_LOOP;

            //---------------------------
            // BPM変更回数
            //---------------------------
            m_bpmEditCount = 0;

            //---------------------------
            // 演奏ファイル情報
            //---------------------------
            m_subContentFileInfo = null;
            // The break handlers test m_contentsIsPlayer before they read m_contentFileInfo, so
            // the null set here is reached only after that flag is false.
            m_contentFileInfo = null;
            // m_contentsIsPlayer is false after release, so the transport and BPM labels ignore
            // input until it is set again.
            m_contentsIsPlayer = false;

            //---------------------------
            // デコード時間
            //---------------------------
            m_decordTime = 0;

            //---------------------------
            // BPM
            //---------------------------
            m_trackBpm = 0;

            //---------------------------
            // m_playerを開放
            //---------------------------
            IDisposable disposable;
            // Uses the same release pattern as Initialize, so a later Initialize finds m_player
            // null and only creates a new engine.
            if (m_player != null)
            {
                disposable = m_player as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
                m_player = null;
            }
        }
        catch (System.Exception e)
        {
            //---------------------------
            // Error
            //---------------------------
            Logger.GetMessageLog().WriteMessageLog(e.Message);
        }
    }

    /// <summary>
    /// ミュート状態を設定する
    /// </summary>
    /// <param name="mute">bool ミュート</param>
    private void SetMute(bool mute)
    {
        // Called from Initialize, from the mute label and from the volume bar handlers.
        try
        {
            m_isMuted = mute;
            // The engine is told first, and the level is sent again only when unmuting.
            m_player.SetMute(mute);

            // Unmuting sends m_volumeValue again, so a level changed while muted takes effect.
            if (!m_isMuted)
            {
                //---------------------------
                // ボリュームを更新
                //---------------------------
                SetVolume(m_volumeValue);
            }
        }
        catch (System.Exception e)
        {
            //---------------------------
            // Error
            //---------------------------
            Logger.GetMessageLog().WriteMessageLog(e.Message);
        }
    }

    //---------------------------
    // Engine
    //---------------------------
    private StreamInfo GetContentInfo()
    {
        // Each of these calls asks the engine again; nothing is cached.
        return m_player.GetStreamInfo();
    }

    private int GetDecodeTime()
    {
        // The position in milliseconds, which the timer and seek code compare with
        // GetDecodeMaximumTime.
        return m_player.GetPosition();
    }

    private bool SetDecodeTime(int decodeMs)
    {
        // Takes a millisecond position, as label_track_MouseUp computes it from the bar.
        return m_player.Seek(decodeMs);
    }

    /// <summary>
    /// Returns 0 when the engine throws, and the callers treat 0 as having no length.
    /// </summary>
    private int GetDecodeMaximumTime()
    {
        int ret;
        try
        {
            ret = m_player.GetLength();
        }
        catch (System.Exception e)
        {
            Logger.GetMessageLog().WriteMessageLog(e.Message);
            ret = 0;
        }
        return ret;
    }

    //---------------------------
    // 描画
    //---------------------------
    private void OnPanelPaint(object sender, PaintEventArgs e)
    {
        // Repaints the two hand-drawn bars whenever the panel itself is repainted.
        UiTrack();
        UiVolume_Redraw();
    }

    #region [ScrollProcess]
    /// <summary>
    /// タイトルをスクロールさせる
    /// </summary>
    private void TitleScrollProcess(object sender, EventArgs e)
    {
        // Runs every 50 ms from timer_titleScroll.
        switch (m_scrollMode)
        {
            case SCROLL_BOUNCE:
                // Both scroll modes move text by 1 px per 50 ms tick of timer_titleScroll. Labels
                // whose text fits are not moved, because their enable flag is false.
                UiTitle(ref title_value_scroll_enable, label_title_value, panel_title, ref title_value_scrolling);
                UiTitle(ref artist_value_scroll_enable, label_artist_value, panel_artist, ref artist_value_scrolling);
                UiTitle(ref album_value_scroll_enable, label_album_value, panel_album, ref album_value_scrolling);
                UiTitle(ref playlist_value_scroll_enable, label_playList_value, panel_playList, ref playlist_value_scrolling);
                break;
            // Loop mode moves both labels of each field.
            case SCROLL_LOOP:
                TitleScroll(ref title_value_scroll_enable, label_title_value, label_title_value2);
                TitleScroll(ref artist_value_scroll_enable, label_artist_value, label_artist_value2);
                TitleScroll(ref album_value_scroll_enable, label_album_value, label_album_value2);
                TitleScroll(ref playlist_value_scroll_enable, label_playList_value, label_playList_value2);
                break;
            // Any other mode leaves the labels where they are.
            default:
                break;
        }
    }
    #endregion

    /// <summary>
    /// 再生中の表示更新と再生終了時の処理
    /// </summary>
    private void TimerProcess(object sender, EventArgs e)
    {
        // This branch covers normal progress: the engine is ready, the bar is not yet full, and
        // time is before the end.
        if (IsEngineReady() && m_trackUi_UpdateRect.Width < m_trackUi_FormMaxWidth && GetDecodeTime() < GetDecodeMaximumTime())
        {
            // The bar and time are only advanced from the engine when no drag is in progress. A
            // drag sets this flag to false, so the user's preview is not overwritten every 40 ms.
            if (m_trackUi_DragEnable)
            {
                // The time label follows the engine only while no drag is in progress.
                SetCurrentTime(GetDecodeTime());

                int position;
                if (GetDecodeMaximumTime() != 0)
                {
                    // The bar position is proportional to playback time. For example, at 120000 of
                    // 240000 ms on a 474 px bar the position is 237 px. The check on the maximum
                    // above avoids a division by zero before a track is loaded.
                    position = (int)((double)GetDecodeTime() / GetDecodeMaximumTime() * m_trackUi_FormMaxWidth);
                }
                else
                {
                    position = 0;
                }
                // TrackBar_UpdateVar limits the width and redraws.
                this.TrackBar_UpdateVar(position);
            }
        }
        else if (IsEngineReady() && GetDecodeTime() >= GetDecodeMaximumTime() && GetEngineStatus() == 3)
        {
            // Reached once the position is at or past the length and the engine reports status 3.
            // A full bar alone does not trigger it.
            switch (m_playMode)
            {
                case Switch.Off:
                    // With Off, the panel stops itself, then the host hears StopButton.
                    MusicStop();
                    StopButton.PerformClick();
                    break;
                case Switch.On:
                    // With On, control passes to ForwardButton's Click handlers. A track loaded
                    // from there while m_currentState is 0 starts playing.
                    ForwardButton.PerformClick();
                    break;
                // Other modes do nothing, and the same check runs again on the next tick.
                default:
                    break;
            }
        }
    }

    //---------------------------
    // シークバー操作
    //---------------------------
    private void label_track_MouseDown(object sender, MouseEventArgs e)
    {
        // Seeking is ignored while the state display is cleared (mode 3), which is the state
        // Ui_InitializeDisplay leaves before playback.
        if (m_currentState != 3 && e.Button == System.Windows.Forms.MouseButtons.Left)
        {
            if (IsEngineReady())
            {
                // Stops the timer from moving the bar while the user holds it.
                m_trackUi_DragEnable = false;
            }
            // The bar jumps to the click position, limited to the track.
            TrackBar_UpdateVar(e.Location.X);
            // The width is read back after the limit, so the time shown matches the drawn bar.
            double width = m_trackUi_UpdateRect.Width;
            // While dragging, only the bar and the time label show the target: ms = max / barWidth
            // × px. For example, 240000 / 474 × 237 = 120000 ms. The engine is not moved until the
            // button is released.
            SetCurrentTime((int)((double)GetDecodeMaximumTime() / m_trackUi_FormMaxWidth * width));
        }
    }

    /// <summary>
    /// Same as MouseDown but for drags, and repeated on every move.
    /// </summary>
    private void label_track_MouseMove(object sender, MouseEventArgs e)
    {
        // Control.MouseButtons reads the buttons held right now, so moves without the left button
        // held are ignored.
        if (m_currentState != 3 && System.Windows.Forms.Control.MouseButtons == System.Windows.Forms.MouseButtons.Left)
        {
            if (IsEngineReady())
            {
                m_trackUi_DragEnable = false;
            }
            TrackBar_UpdateVar(e.Location.X);
            double width = m_trackUi_UpdateRect.Width;
            SetCurrentTime((int)((double)GetDecodeMaximumTime() / m_trackUi_FormMaxWidth * width));
        }
    }

    private void label_track_MouseUp(object sender, MouseEventArgs e)
    {
        // A release outside the label still seeks, to the limited position.
        if (m_currentState != 3 && e.Button == System.Windows.Forms.MouseButtons.Left)
        {
            int x_pos = e.Location.X;
            // For example, -20 becomes 0.
            if (x_pos < 0)
            {
                x_pos = 0;
            }
            // For example, 600 becomes 474.
            x_pos = Math.Min(x_pos, m_trackUi_FormMaxWidth);
            // Only here is the engine actually sought. x is kept within 0 to the bar's width so
            // the position stays within the track.
            SetDecodeTime((int)((double)GetDecodeMaximumTime() / m_trackUi_FormMaxWidth * x_pos));
            // If the engine is not ready the flag stays false until MusicPlay sets it again.
            if (IsEngineReady())
            {
                // Engine-driven bar updates in TimerProcess resume only after the seek has been
                // sent.
                m_trackUi_DragEnable = true;
            }
        }
    }

    //---------------------------
    // 音量バー操作
    //---------------------------
    private void label_volume_MouseDown(object sender, MouseEventArgs e)
    {
        // A click sets the level at once, with no drag needed.
        if (e.Button == System.Windows.Forms.MouseButtons.Left)
        {
            VolumeBar_UpdateVar(e.Location.X);
            // Moving the volume bar also lifts mute, so the change is heard immediately.
            if (m_isMuted)
            {
                // The mute button's face goes back to normal before unmuting.
                label_mute.ImageIndex = UI_DEFAULT;
                SetMute(false);
            }
        }
    }

    private void label_volume_MouseMove(object sender, MouseEventArgs e)
    {
        // Same as MouseDown, for drags.
        if (System.Windows.Forms.Control.MouseButtons == System.Windows.Forms.MouseButtons.Left)
        {
            VolumeBar_UpdateVar(e.Location.X);
            if (m_isMuted)
            {
                label_mute.ImageIndex = UI_DEFAULT;
                SetMute(false);
            }
        }
    }

    /// <summary>
    /// Redraws the bar when the label is enabled or disabled.
    /// </summary>
    private void label_volume_EnabledChanged(object sender, EventArgs e)
    {
        UiVolume_Redraw();
    }

    private void OnStopRequest(object sender, EventArgs e)
    {
        // A stop request is ignored while no track is open.
        if (m_contentsIsPlayer)
        {
            MusicStop();
        }
    }

    /// <summary>
    /// タップしたときに実行する「TAP」ボタン
    /// </summary>
    public void OnTapMouseDown(object sender, MouseEventArgs e)
    {
        // Taps count only while a track is open.
        if (e.Button == System.Windows.Forms.MouseButtons.Left && m_contentsIsPlayer)
        {
            // Shows the pressed face; OnTapMouseUp chooses the face after that.
            this.label_tap.ImageIndex = UI_ON;

            // The first tap only records the start time and resets the history. A BPM can only be
            // produced from the second tap on, once there is an interval to measure.
            if (!m_tap_flag)
            {
                // Environment.TickCount is a millisecond counter. Only differences between two
                // readings are used here.
                m_current_Ticks_Last = System.Environment.TickCount;

                // A fresh four-slot array is made each time tapping restarts, so old intervals
                // never mix in.
                m_BPM_current_array = new double[4];
                m_BPM_current_array_count = 0;
                m_BPM_current_average = 0.0;
                // Stays true until TapBpm_Clear, so every later tap measures from the previous
                // one, however long ago it was.
                m_tap_flag = true;
            }
            else
            {
                // For example, taps at 0, 500 and 1000 ms: the second tap stores 500 and shows
                // 120.0; the third gives a mean of 500, within 5 ms of the last, so 120.0 stays.
                int current_Ticks_Now;

                // The int subtraction wraps the same way TickCount does, so an interval that spans
                // the counter's wrap still comes out right.
                current_Ticks_Now = System.Environment.TickCount;
                // Each tap interval is stored in milliseconds. The slot index is taken before the
                // count grows, so the first four intervals fill slots 0 to 3 in order. Once the
                // count is capped at 4, every later interval lands in slot 0.
                m_BPM_current_array[BpmSlotIndex()] = (current_Ticks_Now - m_current_Ticks_Last);

                // The count stops at 4, the array length.
                if (m_BPM_current_array_count < m_BPM_current_array.Length)
                {
                    // 有効な要素を増やす
                    m_BPM_current_array_count++;
                }

                double currentTotal;
                int currentInitI;
                double currentValue;
                double currentAbsValue;

                currentTotal = 0.0;

                // Sums only the filled slots. For example, 500 and 520 give 1020, and a mean of
                // 510.
                for (currentInitI = 0; currentInitI < m_BPM_current_array_count; currentInitI++)
                {
                    currentTotal += m_BPM_current_array[currentInitI];
                }

                // This is the mean of the stored intervals in milliseconds. It is not yet a BPM;
                // the conversion happens at the Panel_Bpm call below.
                currentValue = currentTotal / m_BPM_current_array_count;

                // Smoothing only starts from the second interval, because the first has no earlier
                // average to compare against.
                if (m_BPM_current_array_count > 1)
                {
                    // 1つ前の平均間隔との差
                    currentAbsValue = Math.Abs(currentValue - m_BPM_current_average);
                    // If the new mean is within 5 ms of the previous average, the previous value
                    // is kept so the display does not jitter. For example, a previous 500 ms and a
                    // new 503 ms still give 500.
                    if (currentAbsValue <= 5.0)
                    {
                        currentValue = m_BPM_current_average;
                    }
                    else if (currentAbsValue <= 15.0)
                    {
                        // Between 5 and 15 ms the two values are averaged: for example, a previous
                        // 500 and a new 510 give 505. Beyond 15 ms the new mean is used as it is.
                        currentValue = (m_BPM_current_average + currentValue) * 0.5;
                    }
                }

                // 平均間隔を保存しておく
                m_BPM_current_average = currentValue;

                // This is true whenever the count is 4, since 4 % 4 is 0. At that point all four
                // slots are overwritten with the smoothed interval, so the next mean starts from a
                // settled value.
                if (BpmSlotIndex() == 0)
                {
                    // After this all four slots hold the same value, so the next tap's mean leans
                    // on that settled value.
                    for (currentInitI = 0; currentInitI < m_BPM_current_array.Length; currentInitI++)
                    {
                        m_BPM_current_array[currentInitI] = currentValue;
                    }
                }

                // The interval is converted to BPM by 60000 / ms. For example, 500 ms gives 120.0
                // BPM. The result is clamped to 60.0 to 599.9, so a very short or very long gap
                // cannot show an out-of-range value.
                Panel_Bpm(ClampBpm(60000d / currentValue));

                // 最後のタップ時間を保存しておく
                m_current_Ticks_Last = current_Ticks_Now;
            }
        }
    }

    /// <summary>
    /// 「TAP」ボタンを離したとき
    /// </summary>
    public void OnTapMouseUp(object sender, MouseEventArgs e)
    {
        if (e.Button == System.Windows.Forms.MouseButtons.Left)
        {
            Point pointScreen = System.Windows.Forms.Cursor.Position;
            Point pointClient = label_tap.PointToClient(pointScreen);

            // Cursor.Position is used because the label's own coordinates are in client space. The
            // hover image is kept only if the cursor is still over the button.
            if (pointClient.X >= 0 && pointClient.Y >= 0 && pointClient.X <= label_tap.Width && pointClient.Y <= label_tap.Height)
            {
                // The hover face is set only while a track is open.
                if (m_contentsIsPlayer)
                {
                    this.label_tap.ImageIndex = UI_OVER;
                }
            }
            else
            {
                // Outside the label the face returns to normal, also when no track is open.
                this.label_tap.ImageIndex = UI_DEFAULT;
            }
        }
    }

    /// <summary>
    /// Hover faces use the same m_contentsIsPlayer gate as the press.
    /// </summary>
    private void Label_Tap_MouseEnter(object sender, EventArgs e)
    {
        if (m_contentsIsPlayer)
        {
            this.label_tap.ImageIndex = UI_OVER;
        }
    }

    private void Label_Tap_MouseLeave(object sender, EventArgs e)
    {
        if (m_contentsIsPlayer)
        {
            this.label_tap.ImageIndex = UI_DEFAULT;
        }
    }

    //---------------------------
    // Play
    //---------------------------
    private void Label_Play_MouseEnter(object sender, EventArgs e)
    {
        if (m_contentsIsPlayer)
        {
            this.label_play.ImageIndex = UI_OVER;
        }
    }

    private void Label_Play_MouseLeave(object sender, EventArgs e)
    {
        if (m_contentsIsPlayer)
        {
            this.label_play.ImageIndex = UI_DEFAULT;
        }
    }

    private void Label_Play_MouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == System.Windows.Forms.MouseButtons.Left && m_contentsIsPlayer)
        {
            // UI_ON marks a press that began on this label; MouseUp acts only on that.
            this.label_play.ImageIndex = UI_ON;
        }
    }

    private void Label_Play_MouseUp(object sender, MouseEventArgs e)
    {
        Label label;
        label = (Label)sender;

        // The action fires only if the press started on this label (UI_ON) and the release happens
        // inside its bounds. Releasing outside cancels the click, as with a normal button.
        if (label.ImageIndex == UI_ON && e.Button == System.Windows.Forms.MouseButtons.Left)
        {
            Point loc = e.Location;
            if (loc.X >= 0 && loc.Y >= 0 && loc.X <= label.Width && loc.Y <= label.Height && m_contentsIsPlayer)
            {
                // The hover face is restored because the pointer is still over the label.
                label.ImageIndex = UI_OVER;
                // MusicPlay toggles between play and pause.
                MusicPlay();
            }
        }
    }

    //---------------------------
    // Stop
    //---------------------------
    private void Label_Stop_MouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == System.Windows.Forms.MouseButtons.Left && m_contentsIsPlayer)
        {
            this.label_stop.ImageIndex = UI_ON;
        }
    }

    private void Label_Stop_MouseEnter(object sender, EventArgs e)
    {
        if (m_contentsIsPlayer)
        {
            this.label_stop.ImageIndex = UI_OVER;
        }
    }

    private void Label_Stop_MouseLeave(object sender, EventArgs e)
    {
        if (m_contentsIsPlayer)
        {
            this.label_stop.ImageIndex = UI_DEFAULT;
        }
    }

    private void Label_Stop_MouseUp(object sender, MouseEventArgs e)
    {
        Label label;
        label = (Label)sender;

        // Same press-and-release pattern as the play label.
        if (label.ImageIndex == UI_ON && e.Button == System.Windows.Forms.MouseButtons.Left)
        {
            Point loc = e.Location;
            if (loc.X >= 0 && loc.Y >= 0 && loc.X <= label.Width && loc.Y <= label.Height && m_contentsIsPlayer)
            {
                label.ImageIndex = UI_OVER;
                // The panel stops its own engine first, then lets the host react through
                // StopButton.
                MusicStop();
                StopButton.PerformClick();
            }
        }
    }

    //---------------------------
    // Rewind
    //---------------------------
    private void Label_Rewind_MouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == System.Windows.Forms.MouseButtons.Left && m_contentsIsPlayer)
        {
            label_rewind.ImageIndex = UI_ON;
        }
    }

    private void Label_Rewind_MouseEnter(object sender, EventArgs e)
    {
        if (m_contentsIsPlayer)
        {
            label_rewind.ImageIndex = UI_OVER;
        }
    }

    private void Label_Rewind_MouseLeave(object sender, EventArgs e)
    {
        if (m_contentsIsPlayer)
        {
            label_rewind.ImageIndex = UI_DEFAULT;
        }
    }

    private void Label_Rewind_MouseUp(object sender, MouseEventArgs e)
    {
        Label label;
        label = (Label)sender;

        if (label.ImageIndex == UI_ON && e.Button == System.Windows.Forms.MouseButtons.Left)
        {
            Point loc = e.Location;
            if (loc.X >= 0 && loc.Y >= 0 && loc.X <= label.Width && loc.Y <= label.Height && m_contentsIsPlayer)
            {
                label.ImageIndex = UI_OVER;
                // Rewinding is left to RewindButton's Click handlers; the panel itself does
                // nothing more.
                RewindButton.PerformClick();
            }
        }
    }

    //---------------------------
    // Forward
    //---------------------------
    private void Label_Forward_MouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == System.Windows.Forms.MouseButtons.Left && m_contentsIsPlayer)
        {
            label_forward.ImageIndex = UI_ON;
        }
    }

    private void Label_Forward_MouseEnter(object sender, EventArgs e)
    {
        if (m_contentsIsPlayer)
        {
            label_forward.ImageIndex = UI_OVER;
        }
    }

    private void Label_Forward_MouseLeave(object sender, EventArgs e)
    {
        if (m_contentsIsPlayer)
        {
            label_forward.ImageIndex = UI_DEFAULT;
        }
    }

    private void Label_Forward_MouseUp(object sender, MouseEventArgs e)
    {
        Label label;
        label = (Label)sender;

        if (label.ImageIndex == UI_ON && e.Button == System.Windows.Forms.MouseButtons.Left)
        {
            Point loc = e.Location;
            if (loc.X >= 0 && loc.Y >= 0 && loc.X <= label.Width && loc.Y <= label.Height && m_contentsIsPlayer)
            {
                label.ImageIndex = UI_OVER;
                // The same goes for forward. A track loaded from there while playing goes on
                // playing.
                ForwardButton.PerformClick();
            }
        }
    }

    //---------------------------
    // Mute
    //---------------------------
    private void Label_Mute_MouseDown(object sender, MouseEventArgs e)
    {
        // Mute presses are accepted without a track, unlike the other buttons.
        if (e.Button == System.Windows.Forms.MouseButtons.Left)
        {
            if (m_isMuted == false)
            {
                this.label_mute.ImageIndex = UI_ON;
            }
            else
            {
                // UI_ON_ON is the pressed face while muted.
                this.label_mute.ImageIndex = UI_ON_ON;
            }
        }
    }

    /// <summary>
    /// Hover shows the face for the current mute state.
    /// </summary>
    private void Label_Mute_MouseEnter(object sender, EventArgs e)
    {
        if (m_isMuted == false)
        {
            this.label_mute.ImageIndex = UI_OVER;
        }
        else
        {
            this.label_mute.ImageIndex = UI_ON_OVER;
        }
    }

    /// <summary>
    /// On leave, the label shows the normal face, or the muted idle face.
    /// </summary>
    private void Label_Mute_MouseLeave(object sender, EventArgs e)
    {
        if (m_isMuted == false)
        {
            this.label_mute.ImageIndex = UI_DEFAULT;
        }
        else
        {
            this.label_mute.ImageIndex = UI_ON_DEFAULT;
        }
    }

    /// <summary>
    /// Toggling also works with no track open, as the press does.
    /// </summary>
    private void Label_Mute_MouseUp(object sender, MouseEventArgs e)
    {
        Label label;
        label = (Label)sender;

        // The mute label has two pressed images, one for each mute state. The image chosen here on
        // release already shows the state after the toggle.
        if (label.ImageIndex == UI_ON || label.ImageIndex == UI_ON_ON)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                Point loc = e.Location;
                if (loc.X >= 0 && loc.Y >= 0 && loc.X <= label.Width && loc.Y <= label.Height)
                {
                    if (m_isMuted == false)
                    {
                        // Not muted yet: the face shows muted-hover, the state SetMute is about to
                        // set.
                        label.ImageIndex = UI_ON_OVER;
                    }
                    else
                    {
                        label.ImageIndex = UI_OVER;
                    }
                    // This toggles mute. Unmuting sends the stored volume to the engine again.
                    SetMute(m_isMuted == false);
                }
            }
        }
    }

    private void Label_Mute_EnabledChanged(object sender, EventArgs e)
    {
        // label and label_mute refer to the same control here.
        Label label = (Label)sender;
        // The disabled, normal and muted idle images are chosen from the enabled flag first, then
        // from the mute state.
        if (!label_mute.Enabled)
        {
            label_mute.ImageIndex = UI_GRAY;
        }
        else if (m_isMuted == false)
        {
            label_mute.ImageIndex = UI_DEFAULT;
        }
        else
        {
            label_mute.ImageIndex = UI_ON_DEFAULT;
        }
        label.Invalidate(label.Region);
    }

    //---------------------------
    // AddToPlayList
    //---------------------------
    private void Label_AddToPlayList_MouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == System.Windows.Forms.MouseButtons.Left && m_contentsIsPlayer)
        {
            this.label_addToPlayList.ImageIndex = UI_ON;
        }
    }

    private void Label_AddToPlayList_MouseEnter(object sender, EventArgs e)
    {
        if (m_contentsIsPlayer)
        {
            this.label_addToPlayList.ImageIndex = UI_OVER;
        }
    }

    private void Label_AddToPlayList_MouseLeave(object sender, EventArgs e)
    {
        if (m_contentsIsPlayer)
        {
            this.label_addToPlayList.ImageIndex = UI_DEFAULT;
        }
    }

    private void Label_AddToPlayList_MouseUp(object sender, MouseEventArgs e)
    {
        Label label;
        label = (Label)sender;

        if (label.ImageIndex == UI_ON && e.Button == System.Windows.Forms.MouseButtons.Left)
        {
            Point loc = e.Location;
            if (loc.X >= 0 && loc.Y >= 0 && loc.X <= label.Width && loc.Y <= label.Height && m_contentsIsPlayer)
            {
                label.ImageIndex = UI_OVER;
                // The panel itself does nothing more for this button.
                AddToPlayListButton.PerformClick();
            }
        }
    }

    //---------------------------
    // Lock
    //---------------------------
    private void Label_Lock_MouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == System.Windows.Forms.MouseButtons.Left && m_contentsIsPlayer)
        {
            this.label_lock.ImageIndex = UI_ON;
        }
    }

    private void Label_Lock_MouseEnter(object sender, EventArgs e)
    {
        if (m_contentsIsPlayer)
        {
            this.label_lock.ImageIndex = UI_OVER;
        }
    }

    private void Label_Lock_MouseLeave(object sender, EventArgs e)
    {
        if (m_contentsIsPlayer)
        {
            this.label_lock.ImageIndex = UI_DEFAULT;
        }
    }

    private void Label_Lock_MouseUp(object sender, MouseEventArgs e)
    {
        Label label;
        label = (Label)sender;

        if (label.ImageIndex == UI_ON && e.Button == System.Windows.Forms.MouseButtons.Left)
        {
            Point loc = e.Location;
            if (loc.X >= 0 && loc.Y >= 0 && loc.X <= label.Width && loc.Y <= label.Height && m_contentsIsPlayer)
            {
                label.ImageIndex = UI_OVER;
                // Panel_Bpm writes the clamped text back into the box before the second ParseBpm,
                // so the stored value comes from that clamped text. For example, "045.0" is shown
                // as "060.0" and stored as 600.
                if (m_contentFileInfo != null)
                {
                    //---------------------------
                    // 入力BPMを確定してトラックに保存
                    //---------------------------
                    Panel_Bpm(ParseBpm(maskedTextBox_bpm_value.Text, true));
                    // The saved BPM is the unclamped input in tenths. For example, "128.5" is
                    // stored as 1285. The short cast limits it to the short range, and the mask
                    // "999.9" keeps the text at most 999.9, which is 9999 in tenths.
                    m_contentFileInfo.Bpm = (short)(ParseBpm(maskedTextBox_bpm_value.Text, false) * 10d);
                    // This counts how many times the BPM was confirmed for the current track.
                    // Release resets it to zero.
                    m_bpmEditCount++;
                    // The large display is rebuilt from the stored tenths and clamped again, so it
                    // shows what the track now holds.
                    SetCurrentBpmValue(ClampBpm(m_contentFileInfo.Bpm / 10d));
                }
                // LockButton is raised even when m_contentFileInfo is null and nothing was stored.
                LockButton.PerformClick();
            }
        }
    }

    //---------------------------
    // Break16
    //---------------------------
    private void Label_Break16_MouseEnter(object sender, EventArgs e)
    {
        // The fixed-length break buttons react only when the stored BPM in tenths is 600 to 5999,
        // which is 60.0 to 599.9 BPM, the same range as ClampBpm. This keeps the beat length
        // finite and positive.
        if (m_contentsIsPlayer && m_contentFileInfo.WaveData != null && m_contentFileInfo.Bpm >= 600 && m_contentFileInfo.Bpm <= 5999)
        {
            // The hover face is shown only when a fixed-length break can be set.
            label_break16.ImageIndex = UI_OVER;
        }
    }

    /// <summary>
    /// Leave resets the face whether or not hover was shown.
    /// </summary>
    private void Label_Break16_MouseLeave(object sender, EventArgs e)
    {
        if (m_contentsIsPlayer)
        {
            label_break16.ImageIndex = UI_DEFAULT;
        }
    }

    private void Label_Break16_MouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == System.Windows.Forms.MouseButtons.Left && m_contentsIsPlayer && m_contentFileInfo.WaveData != null && m_contentFileInfo.Bpm >= 600 && m_contentFileInfo.Bpm <= 5999)
        {
            label_break16.ImageIndex = UI_ON;
        }
    }

    private void Label_Break16_MouseUp(object sender, MouseEventArgs e)
    {
        Label label;
        label = (Label)sender;

        if (label.ImageIndex == UI_ON && e.Button == System.Windows.Forms.MouseButtons.Left)
        {
            Point loc = e.Location;
            // Every condition checked on MouseDown is checked again here. State can change while
            // the button is held, and SetBreakLoop divides by the stored BPM.
            if (loc.X >= 0 && loc.Y >= 0 && loc.X <= label.Width && loc.Y <= label.Height && m_contentsIsPlayer && m_contentFileInfo.WaveData != null && m_contentFileInfo.Bpm >= 600 && m_contentFileInfo.Bpm <= 5999)
            {
                label.ImageIndex = UI_OVER;
                // Any A/B tracking in progress is stopped first. Otherwise the timer would keep
                // moving the B point away from the fixed-length range just set.
                m_breakLoopEnable = false;
                timer_break.Stop();
                // Sets 16 beats from the current position: for example, 8000 ms at 120.0 BPM.
                SetBreakLoop(16);
                // Repaints the waveform so the new range shows at once.
                picture_wavedata.Refresh();
                // Raised only after the points are stored.
                Break16Button.PerformClick();
            }
        }
    }

    //---------------------------
    // Break32
    //---------------------------
    private void Label_Break32_MouseEnter(object sender, EventArgs e)
    {
        if (m_contentsIsPlayer && m_contentFileInfo.WaveData != null && m_contentFileInfo.Bpm >= 600 && m_contentFileInfo.Bpm <= 5999)
        {
            label_break32.ImageIndex = UI_OVER;
        }
    }

    private void Label_Break32_MouseLeave(object sender, EventArgs e)
    {
        if (m_contentsIsPlayer)
        {
            label_break32.ImageIndex = UI_DEFAULT;
        }
    }

    private void Label_Break32_MouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == System.Windows.Forms.MouseButtons.Left && m_contentsIsPlayer && m_contentFileInfo.WaveData != null && m_contentFileInfo.Bpm >= 600 && m_contentFileInfo.Bpm <= 5999)
        {
            label_break32.ImageIndex = UI_ON;
        }
    }

    private void Label_Break32_MouseUp(object sender, MouseEventArgs e)
    {
        Label label;
        label = (Label)sender;

        if (label.ImageIndex == UI_ON && e.Button == System.Windows.Forms.MouseButtons.Left)
        {
            Point loc = e.Location;
            if (loc.X >= 0 && loc.Y >= 0 && loc.X <= label.Width && loc.Y <= label.Height && m_contentsIsPlayer && m_contentFileInfo.WaveData != null && m_contentFileInfo.Bpm >= 600 && m_contentFileInfo.Bpm <= 5999)
            {
                label.ImageIndex = UI_OVER;
                m_breakLoopEnable = false;
                timer_break.Stop();
                // Sets 32 beats: for example, 16000 ms at 120.0 BPM.
                SetBreakLoop(32);
                picture_wavedata.Refresh();
                Break32Button.PerformClick();
            }
        }
    }

    //---------------------------
    // Break64
    //---------------------------
    private void Label_Break64_MouseEnter(object sender, EventArgs e)
    {
        if (m_contentsIsPlayer && m_contentFileInfo.WaveData != null && m_contentFileInfo.Bpm >= 600 && m_contentFileInfo.Bpm <= 5999)
        {
            label_break64.ImageIndex = UI_OVER;
        }
    }

    private void Label_Break64_MouseLeave(object sender, EventArgs e)
    {
        if (m_contentsIsPlayer)
        {
            label_break64.ImageIndex = UI_DEFAULT;
        }
    }

    private void Label_Break64_MouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == System.Windows.Forms.MouseButtons.Left && m_contentsIsPlayer && m_contentFileInfo.WaveData != null && m_contentFileInfo.Bpm >= 600 && m_contentFileInfo.Bpm <= 5999)
        {
            label_break64.ImageIndex = UI_ON;
        }
    }

    private void Label_Break64_MouseUp(object sender, MouseEventArgs e)
    {
        Label label;
        label = (Label)sender;

        if (label.ImageIndex == UI_ON && e.Button == System.Windows.Forms.MouseButtons.Left)
        {
            Point loc = e.Location;
            if (loc.X >= 0 && loc.Y >= 0 && loc.X <= label.Width && loc.Y <= label.Height && m_contentsIsPlayer && m_contentFileInfo.WaveData != null && m_contentFileInfo.Bpm >= 600 && m_contentFileInfo.Bpm <= 5999)
            {
                label.ImageIndex = UI_OVER;
                m_breakLoopEnable = false;
                timer_break.Stop();
                // Sets 64 beats: for example, 32000 ms at 120.0 BPM.
                SetBreakLoop(64);
                picture_wavedata.Refresh();
                Break64Button.PerformClick();
            }
        }
    }

    //---------------------------
    // BreakAB
    //---------------------------
    private void Label_BreakAB_MouseEnter(object sender, EventArgs e)
    {
        // A/B needs a waveform but no BPM, since it uses only the play position.
        if (m_contentsIsPlayer && m_contentFileInfo.WaveData != null)
        {
            label_breakAB.ImageIndex = UI_OVER;
        }
    }

    private void Label_BreakAB_MouseLeave(object sender, EventArgs e)
    {
        if (m_contentsIsPlayer)
        {
            label_breakAB.ImageIndex = UI_DEFAULT;
        }
    }

    private void Label_BreakAB_MouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == System.Windows.Forms.MouseButtons.Left && m_contentsIsPlayer && m_contentFileInfo.WaveData != null)
        {
            label_breakAB.ImageIndex = UI_ON;
        }
    }

    private void Label_BreakAB_MouseUp(object sender, MouseEventArgs e)
    {
        Label label;
        label = (Label)sender;

        if (label.ImageIndex == UI_ON && e.Button == System.Windows.Forms.MouseButtons.Left)
        {
            Point loc = e.Location;
            if (loc.X >= 0 && loc.Y >= 0 && loc.X <= label.Width && loc.Y <= label.Height && m_contentsIsPlayer && m_contentFileInfo.WaveData != null)
            {
                label.ImageIndex = UI_OVER;
                // The first press sets A and B to the current position and starts a 40 ms timer
                // that keeps moving B along with playback. The second press stops the timer and
                // fixes B where it is.
                if (!m_breakLoopEnable)
                {
                    //---------------------------
                    // A点設定＆B点の追従開始
                    //---------------------------
                    m_breakLoopEnable = true;
                    // A and B get the same position, so the range starts empty and grows as B
                    // follows playback.
                    SetBreakPoint(0);
                    SetBreakPoint(1);
                    // B follows the playback position every 40 ms, the same period as timer_play.
                    timer_break.Interval = 40;
                    timer_break.Start();
                }
                else
                {
                    //---------------------------
                    // B点確定
                    //---------------------------
                    m_breakLoopEnable = false;
                    timer_break.Stop();
                    // B is read once more at the press, so it matches the position at that moment.
                    SetBreakPoint(1);
                }
                picture_wavedata.Refresh();
                BreakAbButton.PerformClick();
            }
        }
    }

    //---------------------------
    // BreakClear
    //---------------------------
    private void Label_BreakClear_MouseEnter(object sender, EventArgs e)
    {
        // Clear needs only a waveform, as A/B does.
        if (m_contentsIsPlayer && m_contentFileInfo.WaveData != null)
        {
            label_breakClear.ImageIndex = UI_OVER;
        }
    }

    private void Label_BreakClear_MouseLeave(object sender, EventArgs e)
    {
        if (m_contentsIsPlayer)
        {
            label_breakClear.ImageIndex = UI_DEFAULT;
        }
    }

    private void Label_BreakClear_MouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == System.Windows.Forms.MouseButtons.Left && m_contentsIsPlayer && m_contentFileInfo.WaveData != null)
        {
            label_breakClear.ImageIndex = UI_ON;
        }
    }

    private void Label_BreakClear_MouseUp(object sender, MouseEventArgs e)
    {
        Label label;
        label = (Label)sender;

        if (label.ImageIndex == UI_ON && e.Button == System.Windows.Forms.MouseButtons.Left)
        {
            Point loc = e.Location;
            if (loc.X >= 0 && loc.Y >= 0 && loc.X <= label.Width && loc.Y <= label.Height && m_contentsIsPlayer && m_contentFileInfo.WaveData != null)
            {
                label.ImageIndex = UI_OVER;
                // Tracking is stopped first, so the timer cannot write B again after the clear.
                m_breakLoopEnable = false;
                timer_break.Stop();
                // Both break points are set to -1 to mark them as unset.
                m_contentFileInfo.SetBreakPoint(0, -1L);
                m_contentFileInfo.SetBreakPoint(1, -1L);
                picture_wavedata.Refresh();
                BreakClearButton.PerformClick();
            }
        }
    }

    //---------------------------
    // Timer
    //---------------------------
    private void timer_volume_Tick(object sender, EventArgs e)
    {
        // Redraws every 100 ms whatever else happens, restoring the bar after something covers it.
        UiVolume_Redraw();
    }

    /// <summary>
    /// A/B指定中にB点を再生位置に追従させる
    /// </summary>
    private void timer_break_Tick(object sender, EventArgs e)
    {
        // On each 40 ms tick, B is read from the current position.
        SetBreakPoint(1);
        // A must never lie after B. If seeking moved the position before A, A is pulled back onto
        // B.
        if (m_contentFileInfo.GetBreakPoint(0) > m_contentFileInfo.GetBreakPoint(1))
        {
            m_contentFileInfo.SetBreakPoint(0, m_contentFileInfo.GetBreakPoint(1));
        }
        picture_wavedata.Refresh();
    }

    //---------------------------
    // Break
    //---------------------------
    /// <summary>
    /// 再生位置から指定拍数分のブレイク範囲を設定する
    /// </summary>
    /// <param name="beats">拍数</param>
    private void SetBreakLoop(int beats)
    {
        // For example, Bpm 1285 with 32 beats gives 60 / 128.5 × 32 × 1000 = 14941 ms past the
        // position, cut to whole milliseconds by the cast.
        SampleCounter counter;
        StreamInfo info = GetContentInfo();
        // decodeTime is in milliseconds and is read before the format checks.
        int decodeTime = GetDecodeTime();
        // Break points are only written when info.SampleRate is positive and the mode is MP3 (2) or WAVE
        // (1). For any other stream, the points stay as they were.
        if (info.SampleRate > 0)
        {
            // The paint code and SetBreakPoint use the same 44100 counter, so all break points
            // share one scale.
            counter = new SampleCounter(44100u);
            // The track BPM is stored as tenths, so Bpm / 10 is the BPM. One beat lasts 60 / BPM
            // seconds. For example, Bpm = 1200 means 120.0 BPM and 500 ms per beat, so a 16-beat
            // loop ends 8000 ms after the current position.
            int endTime = decodeTime + (int)(60d / (m_contentFileInfo.Bpm / 10d) * beats * 1000d);
            int mode = info.Format;
            if (mode == 2 || mode == 1)
            {
                m_contentFileInfo.SetBreakPoint(0, counter.ToSamples(decodeTime));
                // The end point is capped at info.Length so the loop cannot run past that limit. Both
                // points go through the same 44100 counter as the start.
                m_contentFileInfo.SetBreakPoint(1, counter.ToSamples(Math.Min(endTime, info.Length)));
            }
        }
    }

    /// <summary>
    /// 再生位置をブレイクポイントに設定する
    /// </summary>
    /// <param name="index">0:開始 1:終了</param>
    private void SetBreakPoint(int index)
    {
        // Writes index 0 (A) or 1 (B) from the current play position.
        SampleCounter counter;
        StreamInfo info = GetContentInfo();
        int decodeTime = GetDecodeTime();
        // Nothing is written for a stream without a positive sample rate or in another format, so
        // the point keeps its old value.
        if (info.SampleRate > 0)
        {
            counter = new SampleCounter(44100u);
            int mode = info.Format;
            if (mode == 2 || mode == 1)
            {
                m_contentFileInfo.SetBreakPoint(index, counter.ToSamples(decodeTime));
            }
        }
    }

    //---------------------------
    // Designer
    //---------------------------
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.Resources.ResourceManager resources = new System.Resources.ResourceManager("DDJPlayer.DDJPlayer", this.GetType().Assembly);
        this.AddToPlayListButton = new Button();
        this.panel_title = new Panel();
        this.label_title_value2 = new Label();
        this.label_title_value = new Label();
        this.panel_artist = new Panel();
        this.label_artist_value2 = new Label();
        this.label_artist_value = new Label();
        this.timer_titleScroll = new Timer(this.components);
        this.label_track = new Label();
        this.openFileDialog1 = new OpenFileDialog();
        this.imageList_play = new ImageList(this.components);
        this.imageList_stop = new ImageList(this.components);
        this.label_currentTime_min = new Label();
        this.panel_album = new Panel();
        this.label_album_value2 = new Label();
        this.label_album_value = new Label();
        this.panel_playList = new Panel();
        this.label_playList_value2 = new Label();
        this.label_playList_value = new Label();
        this.label_type_mp3 = new Label();
        this.label_ch_stereo = new Label();
        this.label_sampleRate_value = new Label();
        this.label_bitRate_value = new Label();
        this.label_volume = new Label();
        this.imageList_mute = new ImageList(this.components);
        this.panel_info = new Panel();
        this.label_sampleRate_khz = new Label();
        this.label_bitRate_kbps = new Label();
        this.label_bitRate = new Label();
        this.label_sampleRate = new Label();
        this.label_ch_mono = new Label();
        this.label_ch = new Label();
        this.label_type_wav = new Label();
        this.label_type = new Label();
        this.panel_contentInfo = new Panel();
        this.label_playList = new Label();
        this.label_album = new Label();
        this.label_artist = new Label();
        this.label_title = new Label();
        this.label_speaker = new Label();
        this.panel_time = new Panel();
        this.label_currentTime_colon2 = new Label();
        this.label_bpm2 = new Label();
        this.label_bpm_value_int = new Label();
        this.label_currentTime_colon1 = new Label();
        this.label_M = new Label();
        this.label_TR = new Label();
        this.label_S = new Label();
        this.label_currentState = new Label();
        this.imageList_currentState = new ImageList(this.components);
        this.label_F = new Label();
        this.label_currentTime_frame = new Label();
        this.label_currentTime_sec = new Label();
        this.label_currentIndex_value = new Label();
        this.RewindButton = new Button();
        this.imageList_rewind = new ImageList(this.components);
        this.ForwardButton = new Button();
        this.imageList_forward = new ImageList(this.components);
        this.imageList_addToPlayList = new ImageList(this.components);
        this.label_separetor = new Label();
        this.label_inputBpm = new Label();
        this.imageList_tap = new ImageList(this.components);
        this.imageList_lock = new ImageList(this.components);
        this.panel_bpm = new Panel();
        this.maskedTextBox_bpm_value = new MaskedTextBox();
        this.label_bpm = new Label();
        this.timer_play = new Timer(this.components);
        this.panel_display = new Panel();
        this.panel_display_inside = new Panel();
        this.label_breakpoint = new Label();
        this.panel_buttons = new Panel();
        this.label_lock_caption = new Label();
        this.label_play = new Label();
        this.label_stop = new Label();
        this.label_rewind = new Label();
        this.label_forward = new Label();
        this.label_mute = new Label();
        this.label_addToPlayList = new Label();
        this.label_lock = new Label();
        this.label_tap = new Label();
        this.pictureBox_logo = new PictureBox();
        this.timer_volume = new Timer(this.components);
        this.StopButton = new Button();
        this.LockButton = new Button();
        this.picture_wavedata = new PictureBox();
        this.label_break16 = new Label();
        this.label_break32 = new Label();
        this.label_break64 = new Label();
        this.label_breakAB = new Label();
        this.label_breakClear = new Label();
        this.imageList_break16 = new ImageList(this.components);
        this.imageList_break32 = new ImageList(this.components);
        this.imageList_break64 = new ImageList(this.components);
        this.imageList_breakAB = new ImageList(this.components);
        this.imageList_breakClear = new ImageList(this.components);
        this.Break16Button = new Button();
        this.Break32Button = new Button();
        this.Break64Button = new Button();
        this.BreakAbButton = new Button();
        this.BreakClearButton = new Button();
        this.timer_break = new Timer(this.components);
        this.panel_title.SuspendLayout();
        this.panel_artist.SuspendLayout();
        this.panel_album.SuspendLayout();
        this.panel_playList.SuspendLayout();
        this.panel_info.SuspendLayout();
        this.panel_contentInfo.SuspendLayout();
        this.panel_time.SuspendLayout();
        this.panel_bpm.SuspendLayout();
        this.panel_display.SuspendLayout();
        this.panel_display_inside.SuspendLayout();
        ((ISupportInitialize)this.picture_wavedata).BeginInit();
        this.panel_buttons.SuspendLayout();
        ((ISupportInitialize)this.pictureBox_logo).BeginInit();
        this.SuspendLayout();
        //
        // button_addToPlayList
        //
        this.AddToPlayListButton.FlatAppearance.BorderSize = 0;
        this.AddToPlayListButton.FlatStyle = FlatStyle.Flat;
        this.AddToPlayListButton.Image = (Image)resources.GetObject("button_addToPlayList.Image");
        this.AddToPlayListButton.Location = new Point(485, 297);
        this.AddToPlayListButton.Name = "button_addToPlayList";
        this.AddToPlayListButton.Size = new Size(96, 36);
        this.AddToPlayListButton.TabIndex = 25;
        this.AddToPlayListButton.TabStop = false;
        this.AddToPlayListButton.UseVisualStyleBackColor = true;
        //
        // panel_title
        //
        this.panel_title.Controls.Add(this.label_title_value2);
        this.panel_title.Controls.Add(this.label_title_value);
        this.panel_title.Location = new Point(40, 0);
        this.panel_title.Name = "panel_title";
        this.panel_title.Size = new Size(244, 19);
        this.panel_title.TabIndex = 0;
        //
        // label_title_value2
        //
        this.label_title_value2.AutoSize = true;
        this.label_title_value2.Location = new Point(46, 3);
        this.label_title_value2.Name = "label_title_value2";
        this.label_title_value2.Size = new Size(33, 15);
        this.label_title_value2.TabIndex = 1;
        this.label_title_value2.Text = "title2";
        //
        // label_title_value
        //
        this.label_title_value.AutoSize = true;
        this.label_title_value.Location = new Point(3, 3);
        this.label_title_value.Name = "label_title_value";
        this.label_title_value.Size = new Size(26, 15);
        this.label_title_value.TabIndex = 0;
        this.label_title_value.Text = "title";
        //
        // panel_artist
        //
        this.panel_artist.Controls.Add(this.label_artist_value2);
        this.panel_artist.Controls.Add(this.label_artist_value);
        this.panel_artist.Location = new Point(40, 19);
        this.panel_artist.Name = "panel_artist";
        this.panel_artist.Size = new Size(244, 19);
        this.panel_artist.TabIndex = 1;
        //
        // label_artist_value2
        //
        this.label_artist_value2.AutoSize = true;
        this.label_artist_value2.Location = new Point(47, 3);
        this.label_artist_value2.Name = "label_artist_value2";
        this.label_artist_value2.Size = new Size(41, 15);
        this.label_artist_value2.TabIndex = 2;
        this.label_artist_value2.Text = "artist2";
        //
        // label_artist_value
        //
        this.label_artist_value.AutoSize = true;
        this.label_artist_value.Location = new Point(3, 3);
        this.label_artist_value.Name = "label_artist_value";
        this.label_artist_value.Size = new Size(34, 15);
        this.label_artist_value.TabIndex = 1;
        this.label_artist_value.Text = "artist";
        //
        // timer_titleScroll
        //
        this.timer_titleScroll.Interval = 50;
        this.timer_titleScroll.Tick += new EventHandler(this.TitleScrollProcess);
        //
        // label_track
        //
        this.label_track.BackColor = Color.FromArgb(28, 30, 22);
        this.label_track.Location = new Point(9, 112);
        this.label_track.Name = "label_track";
        this.label_track.Size = new Size(478, 8);
        this.label_track.TabIndex = 3;
        this.label_track.MouseDown += new MouseEventHandler(this.label_track_MouseDown);
        this.label_track.MouseMove += new MouseEventHandler(this.label_track_MouseMove);
        this.label_track.MouseUp += new MouseEventHandler(this.label_track_MouseUp);
        //
        // openFileDialog1
        //
        this.openFileDialog1.FileName = "openFileDialog1";
        //
        // imageList_play
        //
        this.imageList_play.ImageStream = (ImageListStreamer)resources.GetObject("imageList_play.ImageStream");
        this.imageList_play.TransparentColor = Color.Transparent;
        this.imageList_play.Images.SetKeyName(0, "PlayBtn_gray.bmp");
        this.imageList_play.Images.SetKeyName(1, "PlayBtn_normal.bmp");
        this.imageList_play.Images.SetKeyName(2, "PlayBtn_over.bmp");
        this.imageList_play.Images.SetKeyName(3, "PlayBtn_down.bmp");
        //
        // imageList_stop
        //
        this.imageList_stop.ImageStream = (ImageListStreamer)resources.GetObject("imageList_stop.ImageStream");
        this.imageList_stop.TransparentColor = Color.Transparent;
        this.imageList_stop.Images.SetKeyName(0, "StopBtn_gray.bmp");
        this.imageList_stop.Images.SetKeyName(1, "StopBtn_normal.bmp");
        this.imageList_stop.Images.SetKeyName(2, "StopBtn_over.bmp");
        this.imageList_stop.Images.SetKeyName(3, "StopBtn_down.bmp");
        //
        // label_currentTime_min
        //
        this.label_currentTime_min.BackColor = Color.Transparent;
        this.label_currentTime_min.ForeColor = Color.FromArgb(255, 159, 63);
        this.label_currentTime_min.Location = new Point(67, 3);
        this.label_currentTime_min.Name = "label_currentTime_min";
        this.label_currentTime_min.Size = new Size(55, 38);
        this.label_currentTime_min.TabIndex = 30;
        this.label_currentTime_min.Text = "00";
        //
        // panel_album
        //
        this.panel_album.Controls.Add(this.label_album_value2);
        this.panel_album.Controls.Add(this.label_album_value);
        this.panel_album.Location = new Point(40, 38);
        this.panel_album.Name = "panel_album";
        this.panel_album.Size = new Size(96, 19);
        this.panel_album.TabIndex = 11;
        //
        // label_album_value2
        //
        this.label_album_value2.AutoSize = true;
        this.label_album_value2.Location = new Point(46, 3);
        this.label_album_value2.Name = "label_album_value2";
        this.label_album_value2.Size = new Size(49, 15);
        this.label_album_value2.TabIndex = 1;
        this.label_album_value2.Text = "album2";
        //
        // label_album_value
        //
        this.label_album_value.AutoSize = true;
        this.label_album_value.Location = new Point(3, 3);
        this.label_album_value.Name = "label_album_value";
        this.label_album_value.Size = new Size(42, 15);
        this.label_album_value.TabIndex = 0;
        this.label_album_value.Text = "album";
        //
        // panel_playList
        //
        this.panel_playList.Controls.Add(this.label_playList_value2);
        this.panel_playList.Controls.Add(this.label_playList_value);
        this.panel_playList.Location = new Point(188, 38);
        this.panel_playList.Name = "panel_playList";
        this.panel_playList.Size = new Size(96, 19);
        this.panel_playList.TabIndex = 12;
        //
        // label_playList_value2
        //
        this.label_playList_value2.AutoSize = true;
        this.label_playList_value2.Location = new Point(49, 3);
        this.label_playList_value2.Name = "label_playList_value2";
        this.label_playList_value2.Size = new Size(56, 15);
        this.label_playList_value2.TabIndex = 1;
        this.label_playList_value2.Text = "playList2";
        //
        // label_playList_value
        //
        this.label_playList_value.AutoSize = true;
        this.label_playList_value.Location = new Point(3, 3);
        this.label_playList_value.Name = "label_playList_value";
        this.label_playList_value.Size = new Size(49, 15);
        this.label_playList_value.TabIndex = 0;
        this.label_playList_value.Text = "playList";
        //
        // label_type_mp3
        //
        this.label_type_mp3.Font = new Font("Arial", 7f, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
        this.label_type_mp3.Image = (Image)resources.GetObject("label_type_mp3.Image");
        this.label_type_mp3.Location = new Point(25, 2);
        this.label_type_mp3.Name = "label_type_mp3";
        this.label_type_mp3.Size = new Size(23, 10);
        this.label_type_mp3.TabIndex = 13;
        this.label_type_mp3.TextAlign = ContentAlignment.MiddleCenter;
        //
        // label_ch_stereo
        //
        this.label_ch_stereo.Font = new Font("Arial", 7f, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
        this.label_ch_stereo.Image = (Image)resources.GetObject("label_ch_stereo.Image");
        this.label_ch_stereo.Location = new Point(88, 2);
        this.label_ch_stereo.Name = "label_ch_stereo";
        this.label_ch_stereo.Size = new Size(36, 10);
        this.label_ch_stereo.TabIndex = 14;
        this.label_ch_stereo.TextAlign = ContentAlignment.MiddleCenter;
        //
        // label_sampleRate_value
        //
        this.label_sampleRate_value.AutoSize = true;
        this.label_sampleRate_value.Location = new Point(210, 1);
        this.label_sampleRate_value.Name = "label_sampleRate_value";
        this.label_sampleRate_value.Size = new Size(31, 15);
        this.label_sampleRate_value.TabIndex = 15;
        this.label_sampleRate_value.Text = "44.1";
        this.label_sampleRate_value.TextAlign = ContentAlignment.MiddleRight;
        //
        // label_bitRate_value
        //
        this.label_bitRate_value.AutoSize = true;
        this.label_bitRate_value.Location = new Point(280, 1);
        this.label_bitRate_value.Name = "label_bitRate_value";
        this.label_bitRate_value.Size = new Size(28, 15);
        this.label_bitRate_value.TabIndex = 16;
        this.label_bitRate_value.Text = "000";
        this.label_bitRate_value.TextAlign = ContentAlignment.MiddleRight;
        //
        // label_volume
        //
        this.label_volume.Location = new Point(505, 112);
        this.label_volume.Name = "label_volume";
        this.label_volume.Size = new Size(116, 8);
        this.label_volume.TabIndex = 17;
        this.label_volume.MouseDown += new MouseEventHandler(this.label_volume_MouseDown);
        this.label_volume.MouseMove += new MouseEventHandler(this.label_volume_MouseMove);
        this.label_volume.EnabledChanged += new EventHandler(this.label_volume_EnabledChanged);
        //
        // imageList_mute
        //
        this.imageList_mute.ImageStream = (ImageListStreamer)resources.GetObject("imageList_mute.ImageStream");
        this.imageList_mute.TransparentColor = Color.Transparent;
        this.imageList_mute.Images.SetKeyName(0, "MuteBtn_gray.bmp");
        this.imageList_mute.Images.SetKeyName(1, "MuteBtn_normal.bmp");
        this.imageList_mute.Images.SetKeyName(2, "MuteBtn_over.bmp");
        this.imageList_mute.Images.SetKeyName(3, "MuteBtn_down.bmp");
        this.imageList_mute.Images.SetKeyName(4, "MuteBtn_on_normal.bmp");
        this.imageList_mute.Images.SetKeyName(5, "MuteBtn_on_over.bmp");
        this.imageList_mute.Images.SetKeyName(6, "MuteBtn_on_down.bmp");
        //
        // panel_info
        //
        this.panel_info.BackColor = Color.Transparent;
        this.panel_info.Controls.Add(this.label_sampleRate_khz);
        this.panel_info.Controls.Add(this.label_bitRate_kbps);
        this.panel_info.Controls.Add(this.label_bitRate);
        this.panel_info.Controls.Add(this.label_sampleRate);
        this.panel_info.Controls.Add(this.label_ch_mono);
        this.panel_info.Controls.Add(this.label_ch);
        this.panel_info.Controls.Add(this.label_type_wav);
        this.panel_info.Controls.Add(this.label_type);
        this.panel_info.Controls.Add(this.label_type_mp3);
        this.panel_info.Controls.Add(this.label_bitRate_value);
        this.panel_info.Controls.Add(this.label_ch_stereo);
        this.panel_info.Controls.Add(this.label_sampleRate_value);
        this.panel_info.ForeColor = Color.FromArgb(255, 159, 63);
        this.panel_info.Location = new Point(7, 6);
        this.panel_info.Name = "panel_info";
        this.panel_info.Size = new Size(324, 16);
        this.panel_info.TabIndex = 19;
        //
        // label_sampleRate_khz
        //
        this.label_sampleRate_khz.Font = new Font("Arial", 6f, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
        this.label_sampleRate_khz.Image = (Image)resources.GetObject("label_sampleRate_khz.Image");
        this.label_sampleRate_khz.Location = new Point(236, 2);
        this.label_sampleRate_khz.Name = "label_sampleRate_khz";
        this.label_sampleRate_khz.Size = new Size(11, 10);
        this.label_sampleRate_khz.TabIndex = 20;
        //
        // label_bitRate_kbps
        //
        this.label_bitRate_kbps.Font = new Font("Arial", 6f, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
        this.label_bitRate_kbps.Image = (Image)resources.GetObject("label_bitRate_kbps.Image");
        this.label_bitRate_kbps.Location = new Point(304, 2);
        this.label_bitRate_kbps.Name = "label_bitRate_kbps";
        this.label_bitRate_kbps.Size = new Size(16, 12);
        this.label_bitRate_kbps.TabIndex = 21;
        //
        // label_bitRate
        //
        this.label_bitRate.Font = new Font("Arial", 6f, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
        this.label_bitRate.Image = (Image)resources.GetObject("label_bitRate.Image");
        this.label_bitRate.Location = new Point(251, 2);
        this.label_bitRate.Name = "label_bitRate";
        this.label_bitRate.Size = new Size(28, 10);
        this.label_bitRate.TabIndex = 21;
        //
        // label_sampleRate
        //
        this.label_sampleRate.Font = new Font("Arial", 6f, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
        this.label_sampleRate.Image = (Image)resources.GetObject("label_sampleRate.Image");
        this.label_sampleRate.Location = new Point(166, 2);
        this.label_sampleRate.Name = "label_sampleRate";
        this.label_sampleRate.Size = new Size(44, 10);
        this.label_sampleRate.TabIndex = 20;
        //
        // label_ch_mono
        //
        this.label_ch_mono.Font = new Font("Arial", 7f, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
        this.label_ch_mono.Image = (Image)resources.GetObject("label_ch_mono.Image");
        this.label_ch_mono.Location = new Point(126, 2);
        this.label_ch_mono.Name = "label_ch_mono";
        this.label_ch_mono.Size = new Size(36, 10);
        this.label_ch_mono.TabIndex = 22;
        this.label_ch_mono.TextAlign = ContentAlignment.MiddleCenter;
        //
        // label_ch
        //
        this.label_ch.Font = new Font("Arial", 7f, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
        this.label_ch.Image = (Image)resources.GetObject("label_ch.Image");
        this.label_ch.Location = new Point(77, 4);
        this.label_ch.Name = "label_ch";
        this.label_ch.Size = new Size(8, 10);
        this.label_ch.TabIndex = 20;
        //
        // label_type_wav
        //
        this.label_type_wav.Font = new Font("Arial", 7f, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
        this.label_type_wav.ForeColor = Color.Orange;
        this.label_type_wav.Image = (Image)resources.GetObject("label_type_wav.Image");
        this.label_type_wav.Location = new Point(50, 2);
        this.label_type_wav.Name = "label_type_wav";
        this.label_type_wav.Size = new Size(23, 10);
        this.label_type_wav.TabIndex = 21;
        this.label_type_wav.TextAlign = ContentAlignment.MiddleCenter;
        //
        // label_type
        //
        this.label_type.Font = new Font("Arial", 7f, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
        this.label_type.Image = (Image)resources.GetObject("label_type.Image");
        this.label_type.Location = new Point(6, 4);
        this.label_type.Name = "label_type";
        this.label_type.Size = new Size(15, 10);
        this.label_type.TabIndex = 20;
        //
        // panel_contentInfo
        //
        this.panel_contentInfo.Controls.Add(this.label_playList);
        this.panel_contentInfo.Controls.Add(this.label_album);
        this.panel_contentInfo.Controls.Add(this.label_artist);
        this.panel_contentInfo.Controls.Add(this.label_title);
        this.panel_contentInfo.Controls.Add(this.panel_title);
        this.panel_contentInfo.Controls.Add(this.panel_artist);
        this.panel_contentInfo.Controls.Add(this.panel_album);
        this.panel_contentInfo.Controls.Add(this.panel_playList);
        this.panel_contentInfo.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.panel_contentInfo.ForeColor = Color.FromArgb(255, 159, 63);
        this.panel_contentInfo.Location = new Point(333, 6);
        this.panel_contentInfo.Name = "panel_contentInfo";
        this.panel_contentInfo.Size = new Size(288, 58);
        this.panel_contentInfo.TabIndex = 20;
        //
        // label_playList
        //
        this.label_playList.AutoSize = true;
        this.label_playList.Location = new Point(139, 41);
        this.label_playList.Name = "label_playList";
        this.label_playList.Size = new Size(49, 15);
        this.label_playList.TabIndex = 21;
        this.label_playList.Text = "Playlist:";
        //
        // label_album
        //
        this.label_album.Location = new Point(0, 41);
        this.label_album.Name = "label_album";
        this.label_album.Size = new Size(45, 15);
        this.label_album.TabIndex = 21;
        this.label_album.Text = "Album:";
        //
        // label_artist
        //
        this.label_artist.Location = new Point(0, 22);
        this.label_artist.Name = "label_artist";
        this.label_artist.Size = new Size(45, 15);
        this.label_artist.TabIndex = 21;
        this.label_artist.Text = "Artist:";
        //
        // label_title
        //
        this.label_title.Location = new Point(0, 3);
        this.label_title.Name = "label_title";
        this.label_title.Size = new Size(45, 15);
        this.label_title.TabIndex = 21;
        this.label_title.Text = "Title:";
        //
        // label_speaker
        //
        this.label_speaker.ForeColor = Color.FromArgb(255, 159, 63);
        this.label_speaker.Image = (Image)resources.GetObject("label_speaker.Image");
        this.label_speaker.Location = new Point(492, 111);
        this.label_speaker.Name = "label_speaker";
        this.label_speaker.Size = new Size(8, 10);
        this.label_speaker.TabIndex = 21;
        //
        // panel_time
        //
        this.panel_time.Controls.Add(this.label_currentTime_colon2);
        this.panel_time.Controls.Add(this.label_bpm2);
        this.panel_time.Controls.Add(this.label_bpm_value_int);
        this.panel_time.Controls.Add(this.label_currentTime_colon1);
        this.panel_time.Controls.Add(this.label_M);
        this.panel_time.Controls.Add(this.label_TR);
        this.panel_time.Controls.Add(this.label_S);
        this.panel_time.Controls.Add(this.label_currentState);
        this.panel_time.Controls.Add(this.label_F);
        this.panel_time.Controls.Add(this.label_currentTime_frame);
        this.panel_time.Controls.Add(this.label_currentTime_sec);
        this.panel_time.Controls.Add(this.label_currentIndex_value);
        this.panel_time.Controls.Add(this.label_currentTime_min);
        this.panel_time.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
        this.panel_time.Location = new Point(7, 23);
        this.panel_time.Name = "panel_time";
        this.panel_time.Size = new Size(324, 40);
        this.panel_time.TabIndex = 22;
        //
        // label_currentTime_colon2
        //
        this.label_currentTime_colon2.BackColor = Color.Transparent;
        this.label_currentTime_colon2.ForeColor = Color.FromArgb(255, 159, 63);
        this.label_currentTime_colon2.Location = new Point(174, 0);
        this.label_currentTime_colon2.Name = "label_currentTime_colon2";
        this.label_currentTime_colon2.Size = new Size(18, 35);
        this.label_currentTime_colon2.TabIndex = 26;
        this.label_currentTime_colon2.Text = ":";
        this.label_currentTime_colon2.TextAlign = ContentAlignment.TopCenter;
        //
        // label_bpm2
        //
        this.label_bpm2.AutoSize = true;
        this.label_bpm2.ForeColor = Color.FromArgb(255, 159, 63);
        this.label_bpm2.Location = new Point(288, 23);
        this.label_bpm2.Name = "label_bpm2";
        this.label_bpm2.Size = new Size(29, 12);
        this.label_bpm2.TabIndex = 34;
        this.label_bpm2.Text = "BPM";
        //
        // label_bpm_value_int
        //
        this.label_bpm_value_int.AutoSize = true;
        this.label_bpm_value_int.BackColor = Color.Transparent;
        this.label_bpm_value_int.ForeColor = Color.FromArgb(255, 159, 63);
        this.label_bpm_value_int.Location = new Point(240, 12);
        this.label_bpm_value_int.Margin = new Padding(0);
        this.label_bpm_value_int.Name = "label_bpm_value_int";
        this.label_bpm_value_int.Size = new Size(23, 12);
        this.label_bpm_value_int.TabIndex = 33;
        this.label_bpm_value_int.Text = "000";
        //
        // label_currentTime_colon1
        //
        this.label_currentTime_colon1.BackColor = Color.Transparent;
        this.label_currentTime_colon1.ForeColor = Color.FromArgb(255, 159, 63);
        this.label_currentTime_colon1.Location = new Point(116, 0);
        this.label_currentTime_colon1.Name = "label_currentTime_colon1";
        this.label_currentTime_colon1.Size = new Size(18, 35);
        this.label_currentTime_colon1.TabIndex = 25;
        this.label_currentTime_colon1.Text = ":";
        this.label_currentTime_colon1.TextAlign = ContentAlignment.TopCenter;
        //
        // label_M
        //
        this.label_M.AutoSize = true;
        this.label_M.ForeColor = Color.FromArgb(255, 159, 63);
        this.label_M.Location = new Point(116, 1);
        this.label_M.Name = "label_M";
        this.label_M.Size = new Size(14, 12);
        this.label_M.TabIndex = 40;
        this.label_M.Text = "M";
        //
        // label_TR
        //
        this.label_TR.Font = new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
        this.label_TR.ForeColor = Color.FromArgb(255, 159, 63);
        this.label_TR.Image = (Image)resources.GetObject("label_TR.Image");
        this.label_TR.Location = new Point(6, 25);
        this.label_TR.Name = "label_TR";
        this.label_TR.Size = new Size(16, 12);
        this.label_TR.TabIndex = 13;
        //
        // label_S
        //
        this.label_S.AutoSize = true;
        this.label_S.ForeColor = Color.FromArgb(255, 159, 63);
        this.label_S.Location = new Point(175, 1);
        this.label_S.Name = "label_S";
        this.label_S.Size = new Size(12, 12);
        this.label_S.TabIndex = 15;
        this.label_S.Text = "S";
        //
        // label_currentState
        //
        this.label_currentState.Font = new Font("Arial", 14f, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
        this.label_currentState.ForeColor = Color.FromArgb(255, 159, 63);
        this.label_currentState.ImageIndex = 0;
        this.label_currentState.ImageList = this.imageList_currentState;
        this.label_currentState.Location = new Point(5, 6);
        this.label_currentState.Name = "label_currentState";
        this.label_currentState.Size = new Size(16, 16);
        this.label_currentState.TabIndex = 12;
        //
        // imageList_currentState
        //
        this.imageList_currentState.ImageStream = (ImageListStreamer)resources.GetObject("imageList_currentState.ImageStream");
        this.imageList_currentState.TransparentColor = Color.Transparent;
        this.imageList_currentState.Images.SetKeyName(0, "PlayMark_alpha.png");
        this.imageList_currentState.Images.SetKeyName(1, "PauseMark_alpha.png");
        //
        // label_F
        //
        this.label_F.AutoSize = true;
        this.label_F.ForeColor = Color.FromArgb(255, 159, 63);
        this.label_F.Location = new Point(232, 1);
        this.label_F.Name = "label_F";
        this.label_F.Size = new Size(12, 12);
        this.label_F.TabIndex = 16;
        this.label_F.Text = "F";
        //
        // label_currentTime_frame
        //
        this.label_currentTime_frame.BackColor = Color.Transparent;
        this.label_currentTime_frame.ForeColor = Color.FromArgb(255, 159, 63);
        this.label_currentTime_frame.Location = new Point(183, 3);
        this.label_currentTime_frame.Name = "label_currentTime_frame";
        this.label_currentTime_frame.Size = new Size(55, 38);
        this.label_currentTime_frame.TabIndex = 32;
        this.label_currentTime_frame.Text = "00";
        //
        // label_currentTime_sec
        //
        this.label_currentTime_sec.BackColor = Color.Transparent;
        this.label_currentTime_sec.ForeColor = Color.FromArgb(255, 159, 63);
        this.label_currentTime_sec.Location = new Point(125, 3);
        this.label_currentTime_sec.Name = "label_currentTime_sec";
        this.label_currentTime_sec.Size = new Size(55, 38);
        this.label_currentTime_sec.TabIndex = 31;
        this.label_currentTime_sec.Text = "00";
        //
        // label_currentIndex_value
        //
        this.label_currentIndex_value.ForeColor = Color.FromArgb(255, 159, 63);
        this.label_currentIndex_value.Location = new Point(24, 12);
        this.label_currentIndex_value.Name = "label_currentIndex_value";
        this.label_currentIndex_value.Size = new Size(43, 30);
        this.label_currentIndex_value.TabIndex = 11;
        //
        // button_rewind
        //
        this.RewindButton.FlatAppearance.BorderSize = 0;
        this.RewindButton.FlatStyle = FlatStyle.Flat;
        this.RewindButton.Image = (Image)resources.GetObject("button_rewind.Image");
        this.RewindButton.Location = new Point(401, 297);
        this.RewindButton.Name = "button_rewind";
        this.RewindButton.Size = new Size(36, 36);
        this.RewindButton.TabIndex = 23;
        this.RewindButton.TabStop = false;
        this.RewindButton.UseVisualStyleBackColor = true;
        //
        // imageList_rewind
        //
        this.imageList_rewind.ImageStream = (ImageListStreamer)resources.GetObject("imageList_rewind.ImageStream");
        this.imageList_rewind.TransparentColor = Color.Transparent;
        this.imageList_rewind.Images.SetKeyName(0, "BackBtn_gray.bmp");
        this.imageList_rewind.Images.SetKeyName(1, "BackBtn_normal.bmp");
        this.imageList_rewind.Images.SetKeyName(2, "BackBtn_over.bmp");
        this.imageList_rewind.Images.SetKeyName(3, "BackBtn_down.bmp");
        //
        // button_forward
        //
        this.ForwardButton.FlatAppearance.BorderSize = 0;
        this.ForwardButton.FlatStyle = FlatStyle.Flat;
        this.ForwardButton.Image = (Image)resources.GetObject("button_forward.Image");
        this.ForwardButton.Location = new Point(443, 297);
        this.ForwardButton.Name = "button_forward";
        this.ForwardButton.Size = new Size(36, 36);
        this.ForwardButton.TabIndex = 24;
        this.ForwardButton.TabStop = false;
        this.ForwardButton.UseVisualStyleBackColor = true;
        //
        // imageList_forward
        //
        this.imageList_forward.ImageStream = (ImageListStreamer)resources.GetObject("imageList_forward.ImageStream");
        this.imageList_forward.TransparentColor = Color.Transparent;
        this.imageList_forward.Images.SetKeyName(0, "NextBtn_gray.bmp");
        this.imageList_forward.Images.SetKeyName(1, "NextBtn_normal.bmp");
        this.imageList_forward.Images.SetKeyName(2, "NextBtn_over.bmp");
        this.imageList_forward.Images.SetKeyName(3, "NextBtn_down.bmp");
        //
        // imageList_addToPlayList
        //
        this.imageList_addToPlayList.ImageStream = (ImageListStreamer)resources.GetObject("imageList_addToPlayList.ImageStream");
        this.imageList_addToPlayList.TransparentColor = Color.Transparent;
        this.imageList_addToPlayList.Images.SetKeyName(0, "AddPlayList_gray.bmp");
        this.imageList_addToPlayList.Images.SetKeyName(1, "AddPlayList_normal.bmp");
        this.imageList_addToPlayList.Images.SetKeyName(2, "AddPlayList_over.bmp");
        this.imageList_addToPlayList.Images.SetKeyName(3, "AddPlayList_down.bmp");
        //
        // label_separetor
        //
        this.label_separetor.BackColor = Color.Black;
        this.label_separetor.Image = (Image)resources.GetObject("label_separetor.Image");
        this.label_separetor.Location = new Point(349, 5);
        this.label_separetor.Name = "label_separetor";
        this.label_separetor.Size = new Size(2, 36);
        this.label_separetor.TabIndex = 26;
        //
        // label_inputBpm
        //
        this.label_inputBpm.Font = new Font("Arial", 6f, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
        this.label_inputBpm.ForeColor = Color.FromArgb(255, 159, 63);
        this.label_inputBpm.Image = (Image)resources.GetObject("label_inputBpm.Image");
        this.label_inputBpm.Location = new Point(359, 20);
        this.label_inputBpm.Name = "label_inputBpm";
        this.label_inputBpm.Size = new Size(36, 8);
        this.label_inputBpm.TabIndex = 27;
        //
        // imageList_tap
        //
        this.imageList_tap.ImageStream = (ImageListStreamer)resources.GetObject("imageList_tap.ImageStream");
        this.imageList_tap.TransparentColor = Color.Transparent;
        this.imageList_tap.Images.SetKeyName(0, "TabBtn_gray.bmp");
        this.imageList_tap.Images.SetKeyName(1, "TabBtn_normal.bmp");
        this.imageList_tap.Images.SetKeyName(2, "TabBtn_over.bmp");
        this.imageList_tap.Images.SetKeyName(3, "TabBtn_down.bmp");
        //
        // imageList_lock
        //
        this.imageList_lock.ImageStream = (ImageListStreamer)resources.GetObject("imageList_lock.ImageStream");
        this.imageList_lock.TransparentColor = Color.Transparent;
        this.imageList_lock.Images.SetKeyName(0, "LockBtn_gray.bmp");
        this.imageList_lock.Images.SetKeyName(1, "LockBtn_normal.bmp");
        this.imageList_lock.Images.SetKeyName(2, "LockBtn_over.bmp");
        this.imageList_lock.Images.SetKeyName(3, "LockBtn_down.bmp");
        //
        // panel_bpm
        //
        this.panel_bpm.BackgroundImage = (Image)resources.GetObject("panel_bpm.BackgroundImage");
        this.panel_bpm.Controls.Add(this.maskedTextBox_bpm_value);
        this.panel_bpm.Controls.Add(this.label_bpm);
        this.panel_bpm.Font = new Font("Arial", 9f);
        this.panel_bpm.Location = new Point(534, 11);
        this.panel_bpm.Name = "panel_bpm";
        this.panel_bpm.Size = new Size(106, 28);
        this.panel_bpm.TabIndex = 32;
        //
        // maskedTextBox_bpm_value
        //
        this.maskedTextBox_bpm_value.BackColor = Color.FromArgb(13, 13, 13);
        this.maskedTextBox_bpm_value.BorderStyle = BorderStyle.None;
        this.maskedTextBox_bpm_value.ForeColor = Color.FromArgb(255, 159, 63);
        this.maskedTextBox_bpm_value.ImeMode = ImeMode.Disable;
        this.maskedTextBox_bpm_value.Location = new Point(20, 6);
        this.maskedTextBox_bpm_value.Mask = "999.9";
        this.maskedTextBox_bpm_value.Name = "maskedTextBox_bpm_value";
        this.maskedTextBox_bpm_value.Size = new Size(35, 14);
        this.maskedTextBox_bpm_value.TabIndex = 38;
        this.maskedTextBox_bpm_value.TextAlign = HorizontalAlignment.Right;
        //
        // label_bpm
        //
        this.label_bpm.AutoSize = true;
        this.label_bpm.BackColor = Color.Transparent;
        this.label_bpm.ForeColor = Color.FromArgb(255, 159, 63);
        this.label_bpm.Location = new Point(54, 6);
        this.label_bpm.Name = "label_bpm";
        this.label_bpm.Size = new Size(32, 15);
        this.label_bpm.TabIndex = 33;
        this.label_bpm.Text = "BPM";
        //
        // timer_play
        //
        this.timer_play.Interval = 40;
        this.timer_play.Tick += new EventHandler(this.TimerProcess);
        //
        // panel_display
        //
        this.panel_display.BackColor = Color.Transparent;
        this.panel_display.BackgroundImage = (Image)resources.GetObject("panel_display.BackgroundImage");
        this.panel_display.Controls.Add(this.panel_display_inside);
        this.panel_display.Font = new Font("Arial", 9f);
        this.panel_display.Location = new Point(0, 40);
        this.panel_display.Name = "panel_display";
        this.panel_display.Size = new Size(640, 138);
        this.panel_display.TabIndex = 35;
        //
        // panel_display_inside
        //
        this.panel_display_inside.Controls.Add(this.picture_wavedata);
        this.panel_display_inside.Controls.Add(this.label_breakClear);
        this.panel_display_inside.Controls.Add(this.label_breakAB);
        this.panel_display_inside.Controls.Add(this.label_break64);
        this.panel_display_inside.Controls.Add(this.label_break32);
        this.panel_display_inside.Controls.Add(this.label_break16);
        this.panel_display_inside.Controls.Add(this.label_breakpoint);
        this.panel_display_inside.Controls.Add(this.panel_contentInfo);
        this.panel_display_inside.Controls.Add(this.label_track);
        this.panel_display_inside.Controls.Add(this.label_volume);
        this.panel_display_inside.Controls.Add(this.panel_info);
        this.panel_display_inside.Controls.Add(this.label_speaker);
        this.panel_display_inside.Controls.Add(this.panel_time);
        this.panel_display_inside.ForeColor = Color.FromArgb(255, 159, 63);
        this.panel_display_inside.Location = new Point(5, 5);
        this.panel_display_inside.Name = "panel_display_inside";
        this.panel_display_inside.Size = new Size(630, 128);
        this.panel_display_inside.TabIndex = 0;
        //
        // picture_wavedata
        //
        this.picture_wavedata.Location = new Point(11, 67);
        this.picture_wavedata.Name = "picture_wavedata";
        this.picture_wavedata.Size = new Size(475, 42);
        this.picture_wavedata.TabIndex = 29;
        this.picture_wavedata.TabStop = false;
        this.picture_wavedata.Paint += new PaintEventHandler(this.picture_wavedata_Paint);
        //
        // label_breakClear
        //
        this.label_breakClear.BackColor = Color.FromArgb(33, 33, 33);
        this.label_breakClear.Font = new Font("MS UI Gothic", 9f);
        this.label_breakClear.ForeColor = SystemColors.ControlText;
        this.label_breakClear.ImageIndex = 1;
        this.label_breakClear.ImageList = this.imageList_breakClear;
        this.label_breakClear.Location = new Point(585, 88);
        this.label_breakClear.Name = "label_breakClear";
        this.label_breakClear.Size = new Size(33, 16);
        this.label_breakClear.TabIndex = 28;
        this.label_breakClear.MouseLeave += new EventHandler(this.Label_BreakClear_MouseLeave);
        this.label_breakClear.MouseDown += new MouseEventHandler(this.Label_BreakClear_MouseDown);
        this.label_breakClear.MouseEnter += new EventHandler(this.Label_BreakClear_MouseEnter);
        this.label_breakClear.Paint += new PaintEventHandler(this.Label_Paint);
        this.label_breakClear.MouseUp += new MouseEventHandler(this.Label_BreakClear_MouseUp);
        this.label_breakClear.EnabledChanged += new EventHandler(this.Label_EnabledChanged);
        //
        // imageList_breakClear
        //
        this.imageList_breakClear.ImageStream = (ImageListStreamer)resources.GetObject("imageList_breakClear.ImageStream");
        this.imageList_breakClear.TransparentColor = Color.Transparent;
        this.imageList_breakClear.Images.SetKeyName(0, "ClearBtn_gray.bmp");
        this.imageList_breakClear.Images.SetKeyName(1, "ClearBtn_normal.bmp");
        this.imageList_breakClear.Images.SetKeyName(2, "ClearBtn_over.bmp");
        this.imageList_breakClear.Images.SetKeyName(3, "ClearBtn_down.bmp");
        //
        // label_breakAB
        //
        this.label_breakAB.BackColor = Color.FromArgb(33, 33, 33);
        this.label_breakAB.Font = new Font("MS UI Gothic", 9f);
        this.label_breakAB.ForeColor = SystemColors.ControlText;
        this.label_breakAB.ImageIndex = 1;
        this.label_breakAB.ImageList = this.imageList_breakAB;
        this.label_breakAB.Location = new Point(515, 88);
        this.label_breakAB.Name = "label_breakAB";
        this.label_breakAB.Size = new Size(68, 16);
        this.label_breakAB.TabIndex = 27;
        this.label_breakAB.MouseLeave += new EventHandler(this.Label_BreakAB_MouseLeave);
        this.label_breakAB.MouseDown += new MouseEventHandler(this.Label_BreakAB_MouseDown);
        this.label_breakAB.MouseEnter += new EventHandler(this.Label_BreakAB_MouseEnter);
        this.label_breakAB.Paint += new PaintEventHandler(this.Label_Paint);
        this.label_breakAB.MouseUp += new MouseEventHandler(this.Label_BreakAB_MouseUp);
        this.label_breakAB.EnabledChanged += new EventHandler(this.Label_EnabledChanged);
        //
        // imageList_breakAB
        //
        this.imageList_breakAB.ImageStream = (ImageListStreamer)resources.GetObject("imageList_breakAB.ImageStream");
        this.imageList_breakAB.TransparentColor = Color.Transparent;
        this.imageList_breakAB.Images.SetKeyName(0, "ABBtn_gray.bmp");
        this.imageList_breakAB.Images.SetKeyName(1, "ABBtn_normal.bmp");
        this.imageList_breakAB.Images.SetKeyName(2, "ABBtn_over.bmp");
        this.imageList_breakAB.Images.SetKeyName(3, "ABBtn_down.bmp");
        //
        // label_break64
        //
        this.label_break64.BackColor = Color.FromArgb(33, 33, 33);
        this.label_break64.Font = new Font("MS UI Gothic", 9f);
        this.label_break64.ForeColor = SystemColors.ControlText;
        this.label_break64.ImageIndex = 1;
        this.label_break64.ImageList = this.imageList_break64;
        this.label_break64.Location = new Point(585, 70);
        this.label_break64.Name = "label_break64";
        this.label_break64.Size = new Size(33, 16);
        this.label_break64.TabIndex = 26;
        this.label_break64.MouseLeave += new EventHandler(this.Label_Break64_MouseLeave);
        this.label_break64.MouseDown += new MouseEventHandler(this.Label_Break64_MouseDown);
        this.label_break64.MouseEnter += new EventHandler(this.Label_Break64_MouseEnter);
        this.label_break64.Paint += new PaintEventHandler(this.Label_Paint);
        this.label_break64.MouseUp += new MouseEventHandler(this.Label_Break64_MouseUp);
        this.label_break64.EnabledChanged += new EventHandler(this.Label_EnabledChanged);
        //
        // imageList_break64
        //
        this.imageList_break64.ImageStream = (ImageListStreamer)resources.GetObject("imageList_break64.ImageStream");
        this.imageList_break64.TransparentColor = Color.Transparent;
        this.imageList_break64.Images.SetKeyName(0, "64Btn_gray.bmp");
        this.imageList_break64.Images.SetKeyName(1, "64Btn_normal.bmp");
        this.imageList_break64.Images.SetKeyName(2, "64Btn_over.bmp");
        this.imageList_break64.Images.SetKeyName(3, "64Btn_down.bmp");
        //
        // label_break32
        //
        this.label_break32.BackColor = Color.FromArgb(33, 33, 33);
        this.label_break32.Font = new Font("MS UI Gothic", 9f);
        this.label_break32.ForeColor = SystemColors.ControlText;
        this.label_break32.ImageIndex = 1;
        this.label_break32.ImageList = this.imageList_break32;
        this.label_break32.Location = new Point(550, 70);
        this.label_break32.Name = "label_break32";
        this.label_break32.Size = new Size(33, 16);
        this.label_break32.TabIndex = 25;
        this.label_break32.MouseLeave += new EventHandler(this.Label_Break32_MouseLeave);
        this.label_break32.MouseDown += new MouseEventHandler(this.Label_Break32_MouseDown);
        this.label_break32.MouseEnter += new EventHandler(this.Label_Break32_MouseEnter);
        this.label_break32.Paint += new PaintEventHandler(this.Label_Paint);
        this.label_break32.MouseUp += new MouseEventHandler(this.Label_Break32_MouseUp);
        this.label_break32.EnabledChanged += new EventHandler(this.Label_EnabledChanged);
        //
        // imageList_break32
        //
        this.imageList_break32.ImageStream = (ImageListStreamer)resources.GetObject("imageList_break32.ImageStream");
        this.imageList_break32.TransparentColor = Color.Transparent;
        this.imageList_break32.Images.SetKeyName(0, "32Btn_gray.bmp");
        this.imageList_break32.Images.SetKeyName(1, "32Btn_normal.bmp");
        this.imageList_break32.Images.SetKeyName(2, "32Btn_over.bmp");
        this.imageList_break32.Images.SetKeyName(3, "32Btn_down.bmp");
        //
        // label_break16
        //
        this.label_break16.BackColor = Color.FromArgb(33, 33, 33);
        this.label_break16.Font = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.label_break16.ForeColor = SystemColors.ControlText;
        this.label_break16.ImageIndex = 1;
        this.label_break16.ImageList = this.imageList_break16;
        this.label_break16.Location = new Point(515, 70);
        this.label_break16.Name = "label_break16";
        this.label_break16.Size = new Size(33, 16);
        this.label_break16.TabIndex = 24;
        this.label_break16.MouseLeave += new EventHandler(this.Label_Break16_MouseLeave);
        this.label_break16.MouseDown += new MouseEventHandler(this.Label_Break16_MouseDown);
        this.label_break16.MouseEnter += new EventHandler(this.Label_Break16_MouseEnter);
        this.label_break16.Paint += new PaintEventHandler(this.Label_Paint);
        this.label_break16.MouseUp += new MouseEventHandler(this.Label_Break16_MouseUp);
        this.label_break16.EnabledChanged += new EventHandler(this.Label_EnabledChanged);
        //
        // imageList_break16
        //
        this.imageList_break16.ImageStream = (ImageListStreamer)resources.GetObject("imageList_break16.ImageStream");
        this.imageList_break16.TransparentColor = Color.Transparent;
        this.imageList_break16.Images.SetKeyName(0, "16Btn_gray.bmp");
        this.imageList_break16.Images.SetKeyName(1, "16Btn_normal.bmp");
        this.imageList_break16.Images.SetKeyName(2, "16Btn_over.bmp");
        this.imageList_break16.Images.SetKeyName(3, "16Btn_down.bmp");
        //
        // label_breakpoint
        //
        this.label_breakpoint.Image = (Image)resources.GetObject("label_breakpoint.Image");
        this.label_breakpoint.Location = new Point(493, 81);
        this.label_breakpoint.Name = "label_breakpoint";
        this.label_breakpoint.Size = new Size(19, 12);
        this.label_breakpoint.TabIndex = 23;
        //
        // panel_buttons
        //
        this.panel_buttons.Controls.Add(this.label_lock_caption);
        this.panel_buttons.Controls.Add(this.label_play);
        this.panel_buttons.Controls.Add(this.label_stop);
        this.panel_buttons.Controls.Add(this.label_rewind);
        this.panel_buttons.Controls.Add(this.label_forward);
        this.panel_buttons.Controls.Add(this.label_mute);
        this.panel_buttons.Controls.Add(this.label_addToPlayList);
        this.panel_buttons.Controls.Add(this.label_lock);
        this.panel_buttons.Controls.Add(this.label_tap);
        this.panel_buttons.Controls.Add(this.label_inputBpm);
        this.panel_buttons.Controls.Add(this.panel_bpm);
        this.panel_buttons.Controls.Add(this.label_separetor);
        this.panel_buttons.Location = new Point(0, 178);
        this.panel_buttons.Name = "panel_buttons";
        this.panel_buttons.Size = new Size(640, 48);
        this.panel_buttons.TabIndex = 36;
        //
        // label_lock_caption
        //
        this.label_lock_caption.Image = (Image)resources.GetObject("label_lock_caption.Image");
        this.label_lock_caption.Location = new Point(498, 38);
        this.label_lock_caption.Name = "label_lock_caption";
        this.label_lock_caption.Size = new Size(32, 6);
        this.label_lock_caption.TabIndex = 38;
        //
        // label_play
        //
        this.label_play.ImageIndex = 1;
        this.label_play.ImageList = this.imageList_play;
        this.label_play.Location = new Point(11, 5);
        this.label_play.Name = "label_play";
        this.label_play.Size = new Size(64, 36);
        this.label_play.TabIndex = 0;
        this.label_play.MouseLeave += new EventHandler(this.Label_Play_MouseLeave);
        this.label_play.MouseDown += new MouseEventHandler(this.Label_Play_MouseDown);
        this.label_play.MouseEnter += new EventHandler(this.Label_Play_MouseEnter);
        this.label_play.Paint += new PaintEventHandler(this.Label_Paint);
        this.label_play.MouseUp += new MouseEventHandler(this.Label_Play_MouseUp);
        this.label_play.EnabledChanged += new EventHandler(this.Label_EnabledChanged);
        //
        // label_stop
        //
        this.label_stop.ImageIndex = 1;
        this.label_stop.ImageList = this.imageList_stop;
        this.label_stop.Location = new Point(78, 5);
        this.label_stop.Name = "label_stop";
        this.label_stop.Size = new Size(36, 36);
        this.label_stop.TabIndex = 1;
        this.label_stop.MouseLeave += new EventHandler(this.Label_Stop_MouseLeave);
        this.label_stop.MouseDown += new MouseEventHandler(this.Label_Stop_MouseDown);
        this.label_stop.MouseEnter += new EventHandler(this.Label_Stop_MouseEnter);
        this.label_stop.Paint += new PaintEventHandler(this.Label_Paint);
        this.label_stop.MouseUp += new MouseEventHandler(this.Label_Stop_MouseUp);
        this.label_stop.EnabledChanged += new EventHandler(this.Label_EnabledChanged);
        //
        // label_rewind
        //
        this.label_rewind.ImageIndex = 1;
        this.label_rewind.ImageList = this.imageList_rewind;
        this.label_rewind.Location = new Point(117, 5);
        this.label_rewind.Name = "label_rewind";
        this.label_rewind.Size = new Size(36, 36);
        this.label_rewind.TabIndex = 2;
        this.label_rewind.MouseLeave += new EventHandler(this.Label_Rewind_MouseLeave);
        this.label_rewind.MouseDown += new MouseEventHandler(this.Label_Rewind_MouseDown);
        this.label_rewind.MouseEnter += new EventHandler(this.Label_Rewind_MouseEnter);
        this.label_rewind.Paint += new PaintEventHandler(this.Label_Paint);
        this.label_rewind.MouseUp += new MouseEventHandler(this.Label_Rewind_MouseUp);
        this.label_rewind.EnabledChanged += new EventHandler(this.Label_EnabledChanged);
        //
        // label_forward
        //
        this.label_forward.ImageIndex = 1;
        this.label_forward.ImageList = this.imageList_forward;
        this.label_forward.Location = new Point(156, 5);
        this.label_forward.Name = "label_forward";
        this.label_forward.Size = new Size(36, 36);
        this.label_forward.TabIndex = 3;
        this.label_forward.MouseLeave += new EventHandler(this.Label_Forward_MouseLeave);
        this.label_forward.MouseDown += new MouseEventHandler(this.Label_Forward_MouseDown);
        this.label_forward.MouseEnter += new EventHandler(this.Label_Forward_MouseEnter);
        this.label_forward.Paint += new PaintEventHandler(this.Label_Paint);
        this.label_forward.MouseUp += new MouseEventHandler(this.Label_Forward_MouseUp);
        this.label_forward.EnabledChanged += new EventHandler(this.Label_EnabledChanged);
        //
        // label_mute
        //
        this.label_mute.ImageIndex = 1;
        this.label_mute.ImageList = this.imageList_mute;
        this.label_mute.Location = new Point(206, 5);
        this.label_mute.Name = "label_mute";
        this.label_mute.Size = new Size(36, 36);
        this.label_mute.TabIndex = 4;
        this.label_mute.MouseLeave += new EventHandler(this.Label_Mute_MouseLeave);
        this.label_mute.MouseDown += new MouseEventHandler(this.Label_Mute_MouseDown);
        this.label_mute.MouseEnter += new EventHandler(this.Label_Mute_MouseEnter);
        this.label_mute.Paint += new PaintEventHandler(this.Label_Paint);
        this.label_mute.MouseUp += new MouseEventHandler(this.Label_Mute_MouseUp);
        this.label_mute.EnabledChanged += new EventHandler(this.Label_Mute_EnabledChanged);
        //
        // label_addToPlayList
        //
        this.label_addToPlayList.ImageIndex = 1;
        this.label_addToPlayList.ImageList = this.imageList_addToPlayList;
        this.label_addToPlayList.Location = new Point(245, 5);
        this.label_addToPlayList.Name = "label_addToPlayList";
        this.label_addToPlayList.Size = new Size(94, 36);
        this.label_addToPlayList.TabIndex = 5;
        this.label_addToPlayList.MouseLeave += new EventHandler(this.Label_AddToPlayList_MouseLeave);
        this.label_addToPlayList.MouseDown += new MouseEventHandler(this.Label_AddToPlayList_MouseDown);
        this.label_addToPlayList.MouseEnter += new EventHandler(this.Label_AddToPlayList_MouseEnter);
        this.label_addToPlayList.Paint += new PaintEventHandler(this.Label_Paint);
        this.label_addToPlayList.MouseUp += new MouseEventHandler(this.Label_AddToPlayList_MouseUp);
        this.label_addToPlayList.EnabledChanged += new EventHandler(this.Label_EnabledChanged);
        //
        // label_lock
        //
        this.label_lock.ImageIndex = 1;
        this.label_lock.ImageList = this.imageList_lock;
        this.label_lock.Location = new Point(498, 4);
        this.label_lock.Name = "label_lock";
        this.label_lock.Size = new Size(32, 34);
        this.label_lock.TabIndex = 7;
        this.label_lock.MouseLeave += new EventHandler(this.Label_Lock_MouseLeave);
        this.label_lock.MouseDown += new MouseEventHandler(this.Label_Lock_MouseDown);
        this.label_lock.MouseEnter += new EventHandler(this.Label_Lock_MouseEnter);
        this.label_lock.Paint += new PaintEventHandler(this.Label_Paint);
        this.label_lock.MouseUp += new MouseEventHandler(this.Label_Lock_MouseUp);
        this.label_lock.EnabledChanged += new EventHandler(this.Label_EnabledChanged);
        //
        // label_tap
        //
        this.label_tap.ImageIndex = 1;
        this.label_tap.ImageList = this.imageList_tap;
        this.label_tap.Location = new Point(399, 4);
        this.label_tap.Name = "label_tap";
        this.label_tap.Size = new Size(94, 40);
        this.label_tap.TabIndex = 6;
        this.label_tap.MouseLeave += new EventHandler(this.Label_Tap_MouseLeave);
        this.label_tap.MouseDown += new MouseEventHandler(this.OnTapMouseDown);
        this.label_tap.MouseEnter += new EventHandler(this.Label_Tap_MouseEnter);
        this.label_tap.Paint += new PaintEventHandler(this.Label_Paint);
        this.label_tap.MouseUp += new MouseEventHandler(this.OnTapMouseUp);
        this.label_tap.EnabledChanged += new EventHandler(this.Label_EnabledChanged);
        //
        // pictureBox_logo
        //
        this.pictureBox_logo.BackgroundImage = (Image)resources.GetObject("pictureBox_logo.BackgroundImage");
        this.pictureBox_logo.Location = new Point(0, 0);
        this.pictureBox_logo.Name = "pictureBox_logo";
        this.pictureBox_logo.Size = new Size(640, 40);
        this.pictureBox_logo.TabIndex = 37;
        this.pictureBox_logo.TabStop = false;
        //
        // timer_volume
        //
        this.timer_volume.Enabled = true;
        this.timer_volume.Tick += new EventHandler(this.timer_volume_Tick);
        //
        // button_stop
        //
        this.StopButton.FlatAppearance.BorderSize = 0;
        this.StopButton.FlatStyle = FlatStyle.Flat;
        this.StopButton.Image = (Image)resources.GetObject("button_stop.Image");
        this.StopButton.Location = new Point(359, 297);
        this.StopButton.Name = "button_stop";
        this.StopButton.Size = new Size(36, 36);
        this.StopButton.TabIndex = 38;
        this.StopButton.TabStop = false;
        this.StopButton.UseVisualStyleBackColor = true;
        //
        // button_lock
        //
        this.LockButton.FlatAppearance.BorderSize = 0;
        this.LockButton.FlatStyle = FlatStyle.Flat;
        this.LockButton.Image = (Image)resources.GetObject("button_lock.Image");
        this.LockButton.Location = new Point(587, 297);
        this.LockButton.Name = "button_lock";
        this.LockButton.Size = new Size(36, 36);
        this.LockButton.TabIndex = 39;
        this.LockButton.TabStop = false;
        this.LockButton.UseVisualStyleBackColor = true;
        //
        // button_break16
        //
        this.Break16Button.Location = new Point(318, 353);
        this.Break16Button.Name = "button_break16";
        this.Break16Button.Size = new Size(47, 23);
        this.Break16Button.TabIndex = 40;
        this.Break16Button.Text = "16";
        this.Break16Button.UseVisualStyleBackColor = true;
        //
        // button_break32
        //
        this.Break32Button.Location = new Point(371, 353);
        this.Break32Button.Name = "button_break32";
        this.Break32Button.Size = new Size(44, 23);
        this.Break32Button.TabIndex = 41;
        this.Break32Button.Text = "32";
        this.Break32Button.UseVisualStyleBackColor = true;
        //
        // button_break64
        //
        this.Break64Button.Location = new Point(421, 353);
        this.Break64Button.Name = "button_break64";
        this.Break64Button.Size = new Size(49, 23);
        this.Break64Button.TabIndex = 42;
        this.Break64Button.Text = "64";
        this.Break64Button.UseVisualStyleBackColor = true;
        //
        // button_breakAB
        //
        this.BreakAbButton.Location = new Point(476, 353);
        this.BreakAbButton.Name = "button_breakAB";
        this.BreakAbButton.Size = new Size(52, 23);
        this.BreakAbButton.TabIndex = 43;
        this.BreakAbButton.Text = "A/B";
        this.BreakAbButton.UseVisualStyleBackColor = true;
        //
        // button_breakClear
        //
        this.BreakClearButton.Location = new Point(534, 353);
        this.BreakClearButton.Name = "button_breakClear";
        this.BreakClearButton.Size = new Size(75, 23);
        this.BreakClearButton.TabIndex = 44;
        this.BreakClearButton.Text = "Clear";
        this.BreakClearButton.UseVisualStyleBackColor = true;
        //
        // timer_break
        //
        this.timer_break.Tick += new EventHandler(this.timer_break_Tick);
        //
        // PlayerPanel
        //
        this.Controls.Add(this.BreakClearButton);
        this.Controls.Add(this.BreakAbButton);
        this.Controls.Add(this.Break64Button);
        this.Controls.Add(this.Break32Button);
        this.Controls.Add(this.Break16Button);
        this.Controls.Add(this.LockButton);
        this.Controls.Add(this.StopButton);
        this.Controls.Add(this.pictureBox_logo);
        this.Controls.Add(this.panel_buttons);
        this.Controls.Add(this.panel_display);
        this.Controls.Add(this.AddToPlayListButton);
        this.Controls.Add(this.RewindButton);
        this.Controls.Add(this.ForwardButton);
        this.Paint += new PaintEventHandler(this.OnPanelPaint);
        this.panel_title.ResumeLayout(false);
        this.panel_title.PerformLayout();
        this.panel_artist.ResumeLayout(false);
        this.panel_artist.PerformLayout();
        this.panel_album.ResumeLayout(false);
        this.panel_album.PerformLayout();
        this.panel_playList.ResumeLayout(false);
        this.panel_playList.PerformLayout();
        this.panel_info.ResumeLayout(false);
        this.panel_info.PerformLayout();
        this.panel_contentInfo.ResumeLayout(false);
        this.panel_contentInfo.PerformLayout();
        this.panel_time.ResumeLayout(false);
        this.panel_time.PerformLayout();
        this.panel_bpm.ResumeLayout(false);
        this.panel_bpm.PerformLayout();
        this.panel_display.ResumeLayout(false);
        this.panel_display_inside.ResumeLayout(false);
        ((ISupportInitialize)this.picture_wavedata).EndInit();
        this.panel_buttons.ResumeLayout(false);
        ((ISupportInitialize)this.pictureBox_logo).EndInit();
        this.ResumeLayout(false);
    }
}
