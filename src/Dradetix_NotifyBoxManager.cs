/// <summary>
/// Notice box: the same as the notice line, in a box of its own.
/// </summary>
public class Dradetix_NotifyBoxManager : Dradetix_NotifyManager
{
    public static new Dradetix_NotifyBoxManager instance;

    void Awake()
    {
        instance = this;
    }

    public void AddTextBox(string icon, string text, int seconds, bool option)
    {
        AddTextLine(icon, text, seconds, option);
    }
}
