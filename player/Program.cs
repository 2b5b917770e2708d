// The host's part: plays Unity's role for the game on the engine stand-in.
public static class Program
{
    public static void Main(string[] args)
    {
    }
}
