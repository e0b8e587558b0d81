/// <summary>
/// Groups static float settings, each set only by its field initializer.
/// </summary>
public class Constants
{
    public static float INIT_BPM = 120f;
    public static float SPEED_UP_AMOUNT = .15f;

    public static float INIT_PITCH = 0.7f;

    public static float PREBEAT_RATIO = 0.9f;
}
