namespace GalreZo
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
            // The game is disposed when Run returns, even if it throws.
            using (Game1 game = new Game1())
            {
                game.Run();
            }
        }
    }
}
