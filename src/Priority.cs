/// <summary>
/// Higher number means higher priority; Level0 is zero and therefore the default.
/// </summary>
public enum Priority
{
	Level6 = 6,
	Level5 = 5,
	Level4 = 4,
	Level3 = 3,
	Level2 = 2,
	Level1 = 1,
	Level0 = 0,

	// What FileManager reports per item through its Status
	TargetEmpty = 7,
	TargetUnavailable,
	AccessDenied,
	InsufficientSpace,
	CopyFailed,
	MoveFailed
}
