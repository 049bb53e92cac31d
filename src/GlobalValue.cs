/// <summary>
/// Static holders for the video, comment and UI-type settings and a record array.
/// </summary>
public class GlobalValue
{
    public static int VideoAppear;
    public static int CommentAppear;
    public static int UITypeAppear;
    public static int[] TheRecordNumber;
}
