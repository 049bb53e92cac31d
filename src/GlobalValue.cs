public class GlobalValue
{
    public static int VideoAppear;
    public static int CommentAppear;
    public static int UITpyeAppear;
    public static int[] TheRecordNumber;
}
