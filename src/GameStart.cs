/// <summary>
/// Holds the current level number as one static field, which Scenes.Level logs when scene 1 is
/// built.
/// </summary>
public class GameStart {
    public static int level;
}
