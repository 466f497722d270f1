namespace BeatBlox
{
    /// <summary>
    /// The main class.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // Run blocks until the game exits, then using disposes it.
            using (var game = new BeatBlox())
                game.Run();
        }
    }
}
