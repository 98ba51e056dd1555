// Stand-in for the studio's game server (written in full by the Net_ST work).
public static class Program
{
    public static int Main(string[] args)
    {
        return 0;
    }
}
