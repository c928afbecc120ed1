/*
 * Drives playback for the panel. Play and pause toggle on m_currentState, and stop resets the time
 * and the seek bar. Loading a track fills the title, artist, album and BPM display and starts a
 * waveform build. An ApiWorker makes the waveform bytes on a background thread; they are handed
 * back through BeginInvoke into the track's WaveData, which the paint handler and the break
 * buttons read. PlayListInfoSet stops playback and clears the display first, and it reads tags and
 * builds the waveform only after the open succeeds.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// プレイヤーパネル（再生制御・曲情報・波形表示）
/// </summary>
public partial class PlayerPanel
{
    //---------------------------
    // Play
    //---------------------------
    /// <summary>
    /// 再生（再生中は一時停止）
    /// </summary>
    private void MusicPlay()
    {
        // State 0 means playing, so a press pauses. States 1 (paused) and 3 (stopped or cleared)
        // both start playback.
        if (m_currentState == 0)
        {
            //---------------------------
            // 一時停止
            //---------------------------
            m_player.Pause();
            // timer_play keeps running while paused; MusicStop is what stops it.
            UiCurrentState_ChangeMode(1);
        }
        else
        {
            //---------------------------
            // 再生開始（シークバーが再生位置に追従する）
            //---------------------------
            m_player.Play();
            UiCurrentState_ChangeMode(0);
            // This turns engine-driven bar updates back on, in case a seek drag left them off.
            m_trackUi_DragEnable = true;
            timer_play.Start();
        }
    }

    /// <summary>
    /// 停止（再生時間とシークバーを先頭に戻す）
    /// </summary>
    private void MusicStop()
    {
        // The timer is stopped before the engine so that no tick redraws the bar after it is reset
        // to 0.
        timer_play.Stop();
        m_player.Stop();
        UiCurrentState_Clear();
        UiTime_Clear();
        TrackBar_UpdateVar(0);
    }

    /// <summary>
    /// ファイルを開いて曲情報を表示する
    /// </summary>
    /// <param name="filePath">string ファイルパス</param>
    private void PlayListInfoSet(string filePath)
    {
        // A track loaded while one plays (the next track at the end, with play mode On) plays on.
        bool playing = m_currentState == 0;
        // MusicStop sets m_currentState to 3, which is why playing is read before this call.
        MusicStop();
        UiTitle_ClearProcess();
        TapBpm_Clear();

        //---------------------------
        // ファイルを開く
        //---------------------------
        m_contentsIsPlayer = m_player.Open(filePath);
        // The format labels are updated even when the open fails, so they show the failed state.
        UiContentInfoUpdate();
        picture_wavedata.Refresh();
        if (!m_contentsIsPlayer)
        {
            // On failure the tag labels keep the "None" set by UiTitle_ClearProcess, and no
            // waveform is built.
            return;
        }

        //---------------------------
        // タグ情報（タイトル・アーティスト・アルバム）
        //---------------------------
        using (ID3Tag tag = new ID3Tag(filePath))
        {
            UiTitle_Process(TagText(tag, FrameId.Title), label_title_value, label_title_value2, panel_title, ref title_value_scroll_enable);
            UiTitle_Process(TagText(tag, FrameId.Artist), label_artist_value, label_artist_value2, panel_artist, ref artist_value_scroll_enable);
            UiTitle_Process(TagText(tag, FrameId.Album), label_album_value, label_album_value2, panel_album, ref album_value_scroll_enable);
        }

        //---------------------------
        // 再生リスト名・トラック番号・BPM
        //---------------------------
        UiTitle_Process(m_playListName, label_playList_value, label_playList_value2, panel_playList, ref playlist_value_scroll_enable);
        UiTrackIndex(m_curentIndex);
        // m_trackBpm holds tenths, so 1285 becomes 128.5 and is shown as "128".
        SetCurrentBpmValue(m_trackBpm / 10d);
        // This restarts the scroll timer that UiTitle_ClearProcess turned off.
        timer_titleScroll.Enabled = true;

        //---------------------------
        // 波形データ作成
        //---------------------------
        WaveDataSet(filePath);

        if (playing)
        {
            MusicPlay();
        }
    }

    /// <summary>
    /// タグのテキストをそのフレームの文字コードで取得する（フレームがなければ "None"）
    /// </summary>
    private static string TagText(ID3Tag tag, FrameId id)
    {
        // A missing frame gives "None", the same placeholder used when the display is cleared.
        TagFrame frame = tag.FindFrame(id);
        if (frame == null)
        {
            return "None";
        }
        return tag.GetFrameText(id, TagFrame.GetEncoding(frame)).ToText();
    }

    //---------------------------
    // 波形
    //---------------------------
    /// <summary>
    /// 波形データがまだないトラックの波形を別スレッドで作成する
    /// </summary>
    private void WaveDataSet(string filePath)
    {
        // The track is held in a local, so the thread fills the track loaded now even if
        // m_contentFileInfo changes before it finishes.
        ContentInfo track = m_contentFileInfo;
        if (track.WaveData != null)
        {
            // A track keeps its WaveData, so loading it again reuses the bytes instead of building
            // them again.
            return;
        }
        ApiWorker worker = new ApiWorker();
        worker.StartWorker(filePath);
        Thread thread = new Thread(delegate()
        {
            worker.WaitForWorker();
            string error = worker.GetErrorMessage();
            byte[] data = worker.GetDataBytes();
            // The worker is disposed before the error check, so both paths release it.
            worker.Dispose();
            if (error != null)
            {
                Logger.GetMessageLog().WriteMessageLog(error);
                // With no data, WaveData stays null: the waveform stays blank and the break
                // buttons stay inactive.
                return;
            }
            try
            {
                // The bytes are handed to the track on the panel's thread, where the break
                // buttons read them.
                BeginInvoke((MethodInvoker)delegate
                {
                    track.WaveData = data;
                    picture_wavedata.Refresh();
                });
            }
            catch (InvalidOperationException)
            {
                // The panel was closed while the waveform was made.
            }
        });
        // As a background thread it does not keep the process running at exit.
        thread.IsBackground = true;
        thread.Start();
    }

    /// <summary>
    /// 波形とブレイク範囲を描画する
    /// </summary>
    private void picture_wavedata_Paint(object sender, PaintEventArgs e)
    {
        ContentInfo track = m_contentFileInfo;
        if (track == null || track.WaveData == null)
        {
            return;
        }
        byte[] data = track.WaveData;

        // The break range A..B, in samples at 44.1 kHz, becomes columns of the strip.
        int start = -1;
        int end = -1;
        // GetDecodeMaximumTime gives 0 when the length cannot be read, and then no range is drawn.
        long total = new SampleCounter(44100u).ToSamples(GetDecodeMaximumTime());
        if (track.GetBreakPoint(0) >= 0 && track.GetBreakPoint(1) >= 0 && total > 0)
        {
            // For example, A at 2205000 samples of 10584000 total, with 475 bytes of data, gives
            // 2205000 × 475 / 10584000 = 98.
            start = (int)(track.GetBreakPoint(0) * data.Length / total);
            end = (int)(track.GetBreakPoint(1) * data.Length / total);
        }
        using (BitmapRenderer renderer = new BitmapRenderer())
        {
            // The bitmap is drawn only when RenderWaveform returns 0. A start and end of -1 are
            // passed when no range is set.
            if (renderer.RenderWaveform(data, start, end, Color.Lime.ToArgb()) == 0)
            {
                // Nearest-neighbour sampling with a half-pixel offset keeps the stretched columns
                // sharp and aligned to pixels.
                e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                e.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
                e.Graphics.DrawImage(renderer.GetBitmap(), 0, 0, picture_wavedata.Width, picture_wavedata.Height);
            }
        }
    }
}
