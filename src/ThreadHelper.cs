/// <summary>
/// Runs the given action on a new background thread and returns without waiting for it.
/// </summary>
public class ThreadHelper 
{
    public ThreadHelper()
    {
    }

    public static void RunThread(System.Action action)
    {
        var t = new System.Threading.Thread(() =>
        {
            action();
        });
        // A background thread does not keep the process alive after all foreground threads end.
        t.IsBackground = true;
        t.Start();
    }
}
