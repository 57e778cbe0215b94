/*
 * Starts the game: builds it, runs its loop until exit, then disposes it.
 */
using System;

namespace CasinoDice
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            using (CasinoDiceGame game = new CasinoDiceGame())
            {
                game.Run();
            }
        }
    }
}
