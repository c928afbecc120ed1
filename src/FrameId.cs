// =============================================================
// ID3 TAG フレームの種類
//
// The standard fields, then the program's own application frames (user-defined text frames with
// an 8-byte SubId). The members start at 1, so a frame read from a file whose ID matches none of
// them keeps the Kind 0 and is never found under one of these names.
public enum FrameId
{
    Title = 1,
    Artist,
    Album,
    Genre,
    Year,
    Track,
    Comment,
    Bpm,
    RecordingTime,
    PrivateFrame,
    UserDefine,
    SoftwareVersion,
    Duration,
    BreakInfoA,
    BreakInfoB,
    WaveData,
    Loop1A,
    Loop2A,
    Loop1B,
    Loop2B,
    Cue,
    Loop1AP,
    Loop2AP,
    Setup
}
