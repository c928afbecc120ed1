/// <summary>
/// Two-state flag whose Off member is zero, so default(Switch) equals Off.
/// </summary>
public enum Switch
{
	On = 1,
	Off = 0
}
