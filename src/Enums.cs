/// <summary>
/// Values are not in one unit or a regular series; Infinite is -1 and the rest are plain numbers,
/// so read each by its own use.
/// </summary>
public enum TimingValue
{
    /// <summary>
    /// -1
    /// </summary>
    Infinite = -1,
    /// <summary>
    /// 59999
    /// </summary>
    LongDelay = 59999,
    /// <summary>
    /// 6000
    /// </summary>
    MediumDelay = 6000,
    /// <summary>
    /// 599
    /// </summary>
    ShortDelay = 599,
    /// <summary>
    /// 60
    /// </summary>
    OneMinute = 60,
}

/// <summary>
/// Unset (65535) sits outside the used range 0 to 2 so it cannot be mistaken for a real result.
/// </summary>
public enum PrintError
{
    /// <summary>
    /// 65535
    /// </summary>
    Unset = 65535,

    /// <summary>
    /// 0
    /// </summary>
    None = 0,

    /// <summary>
    /// 1
    /// </summary>
    UnsupportedPaperSize = 1,

    /// <summary>
    /// 2
    /// </summary>
    Cancelled = 2,
}

/// <summary>
/// Grades run 0 to 4 with Unset at 65535; code looping over the range must skip Unset.
/// </summary>
public enum GradeValue
{
    /// <summary>
    /// 65535
    /// </summary>
    Unset = 65535,

    /// <summary>
    /// 0
    /// </summary>
    Grade0 = 0,

    /// <summary>
    /// 1
    /// </summary>
    Grade1 = 1,

    /// <summary>
    /// 2
    /// </summary>
    Grade2 = 2,

    /// <summary>
    /// 3
    /// </summary>
    Grade3 = 3,

    /// <summary>
    /// 4
    /// </summary>
    Grade4 = 4,
}


/// <summary>
/// Codes 1 to 7 each have a message in MusicErrorMessages; a new code needs a case there or it
/// shows an empty message.
/// </summary>
public enum MusicFileError
{
    /// <summary>
    /// 65535
    /// </summary>
    Unset = 65535,

    /// <summary>
    /// 0
    /// </summary>
    None = 0,

    /// <summary>
    /// 1
    /// </summary>
    OpenFailed = 1,

    /// <summary>
    /// 2
    /// </summary>
    IncorrectFile = 2,

    /// <summary>
    /// 3
    /// </summary>
    CloseFailed = 3,

    /// <summary>
    ///4
    /// </summary>
    PlayFailed = 4,

    /// <summary>
    /// 5
    /// </summary>
    PauseFailed = 5,

    /// <summary>
    /// 6
    /// </summary>
    PlayStartFailed = 6,

    /// <summary>
    /// 7
    /// </summary>
    StopFailed = 7,
}


/// <summary>
/// Stages run 0 to 5 with Unset at 65535 marking no stage chosen.
/// </summary>
public enum StageValue
{
    /// <summary>
    /// 65535
    /// </summary>
    Unset = 65535,

    /// <summary>
    /// 0
    /// </summary>
    Stage0 = 0,

    /// <summary>
    /// 1
    /// </summary>
    Stage1 = 1,

    /// <summary>
    /// 2
    /// </summary>
    Stage2 = 2,

    /// <summary>
    /// 3
    /// </summary>
    Stage3 = 3,

    /// <summary>
    /// 4
    /// </summary>
    Stage4 = 4,

    /// <summary>
    /// 5
    /// </summary>
    Stage5 = 5,
}

/// <summary>
/// Codes 1 to 8 each have a message in PlaylistErrorMessages; a new code needs a case there too.
/// </summary>
public enum PlaylistError : int
{
    /// <summary>
    /// 65535
    /// </summary>
    Unset = 65535,
    /// <summary>
    /// 0
    /// </summary>
    None = 0,
    /// <summary>
    /// 1
    /// </summary>
    InvalidNameLetter = 1,
    /// <summary>
    /// 2
    /// </summary>
    FileNotFound = 2,
    /// <summary>
    /// 3
    /// </summary>
    DirectoryNotFound = 3,
    /// <summary>
    /// 4
    /// </summary>
    NotiTunesForm = 4,
    /// <summary>
    /// 5
    /// </summary>
    NotXmlForm = 5,
    /// <summary>
    /// 6
    /// </summary>
    InvalidPathLetters = 6,
    /// <summary>
    /// 7
    /// </summary>
    NotM3uForm = 7,
    /// <summary>
    /// 8
    /// </summary>
    NameTooLong = 8,
}

/// <summary>
/// Members are listed from highest to lowest value; declaration order does not affect the numbers.
/// </summary>
public enum ModeValue
{
    Mode2 = 2,

    Mode1 = 1,

    Mode0 = 0,
}

/// <summary>
/// Levels run 0 to 5 with no Unset member, so the default value 0 is Level0.
/// </summary>
public enum LevelValue
{
    Level5 = 5,

    Level4 = 4,

    Level3 = 3,

    Level2 = 2,

    Level1 = 1,

    Level0 = 0,
}

/// <summary>
/// Members run 8 down to 0 with Unset at 65535; the default value 0 is Index0, not Unset.
/// </summary>
public enum IndexValue : int
{
    /// <summary>
    /// 65535
    /// </summary>
    Unset = 65535,
    /// <summary>
    /// 8
    /// </summary>
    Index8 = 8,
    /// <summary>
    /// 7
    /// </summary>
    Index7 = 7,
    /// <summary>
    /// 6
    /// </summary>
    Index6 = 6,
    /// <summary>
    /// 5
    /// </summary>
    Index5 = 5,
    /// <summary>
    /// 4
    /// </summary>
    Index4 = 4,
    /// <summary>
    /// 3
    /// </summary>
    Index3 = 3,
    /// <summary>
    /// 2
    /// </summary>
    Index2 = 2,
    /// <summary>
    /// 1
    /// </summary>
    Index1 = 1,
    /// <summary>
    /// 0
    /// </summary>
    Index0 = 0,
}

/// <summary>
/// The steps are not contiguous: 3, 10, 11 and 22 have no member, so casting those numbers gives an
/// unnamed value and Enum.IsDefined returns false for them.
/// </summary>
public enum IndexedValue : int
{
    /// <summary>
    /// 65535
    /// </summary>
    Unset = 65535,
    /// <summary>
    /// 56
    /// </summary>
    Step56 = 56,
    /// <summary>
    /// 55
    /// </summary>
    Step55 = 55,
    /// <summary>
    /// 54
    /// </summary>
    Step54 = 54,
    /// <summary>
    /// 53
    /// </summary>
    Step53 = 53,
    /// <summary>
    /// 52
    /// </summary>
    Step52 = 52,

    /// <summary>
    /// 51
    /// </summary>
    Step51 = 51,

    /// <summary>
    /// 50
    /// </summary>
    Step50 = 50,

    /// <summary>
    /// 49
    /// </summary>
    Step49 = 49,

    /// <summary>
    /// 48
    /// </summary>
    Step48 = 48,

    /// <summary>
    /// 47
    /// </summary>
    Step47 = 47,

    /// <summary>
    /// 46
    /// </summary>
    Step46 = 46,

    /// <summary>
    /// 45
    /// </summary>
    Step45 = 45,

    /// <summary>
    /// 44
    /// </summary>
    Step44 = 44,

    /// <summary>
    /// 43
    /// </summary>
    Step43 = 43,

    /// <summary>
    /// 42
    /// </summary>
    Step42 = 42,

    /// <summary>
    /// 41
    /// </summary>
    Step41 = 41,

    /// <summary>
    /// 40
    /// </summary>
    Step40 = 40,

    /// <summary>
    /// 39
    /// </summary>
    Step39 = 39,

    /// <summary>
    /// 38
    /// </summary>
    Step38 = 38,

    /// <summary>
    /// 37
    /// </summary>
    Step37 = 37,

    /// <summary>
    /// 36
    /// </summary>
    Step36 = 36,

    /// <summary>
    /// 35
    /// </summary>
    Step35 = 35,

    /// <summary>
    /// 34
    /// </summary>
    Step34 = 34,

    /// <summary>
    /// 33
    /// </summary>
    Step33 = 33,

    /// <summary>
    /// 32
    /// </summary>
    Step32 = 32,

    /// <summary>
    /// 31
    /// </summary>
    Step31 = 31,

    /// <summary>
    /// 30
    /// </summary>
    Step30 = 30,
    /// <summary>
    /// 29
    /// </summary>
    Step29 = 29,

    /// <summary>
    /// 28
    /// </summary>
    Step28 = 28,

    /// <summary>
    /// 27
    /// </summary>
    Step27 = 27,

    /// <summary>
    /// 26
    /// </summary>
    Step26 = 26,

    /// <summary>
    /// 25
    /// </summary>
    Step25 = 25,

    /// <summary>
    /// 24
    /// </summary>
    Step24 = 24,

    /// <summary>
    /// 23
    /// </summary>
    Step23 = 23,

    /// <summary>
    /// 21
    /// </summary>
    Step21 = 21,

    /// <summary>
    /// 20
    /// </summary>
    Step20 = 20,

    /// <summary>
    /// 19
    /// </summary>
    Step19 = 19,

    /// <summary>
    /// 18
    /// </summary>
    Step18 = 18,

    /// <summary>
    /// 17
    /// </summary>
    Step17 = 17,

    /// <summary>
    /// 16
    /// </summary>
    Step16 = 16,

    /// <summary>
    /// 15
    /// </summary>
    Step15 = 15,

    /// <summary>
    /// 14
    /// </summary>
    Step14 = 14,

    /// <summary>
    /// 13
    /// </summary>
    Step13 = 13,

    /// <summary>
    /// 12
    /// </summary>
    Step12 = 12,

    /// <summary>
    /// 9
    /// </summary>
    Step9 = 9,

    /// <summary>
    /// 8
    /// </summary>
    Step8 = 8,

    /// <summary>
    /// 7
    /// </summary>
    Step7 = 7,

    /// <summary>
    /// 6
    /// </summary>
    Step6 = 6,

    /// <summary>
    /// 5
    /// </summary>
    Step5 = 5,

    /// <summary>
    /// 4
    /// </summary>
    Step4 = 4,

    /// <summary>
    /// 2
    /// </summary>
    Step2 = 2,

    /// <summary>
    /// 1
    /// </summary>
    Step1 = 1,

    /// <summary>
    /// 0
    /// </summary>
    Step0 = 0,
}
