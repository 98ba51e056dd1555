// The start: plays the engine host's part (written in full by the views work).
public static class Program
{
    public static int Main(string[] args)
    {
        return 0;
    }
}
