/// <summary>
/// A static flag for whether the game has started, shared program-wide.
/// </summary>
public class FSGlobal
{
    public static bool gamestart;
}
