// The host's part: Unity would start the player and turn taps into button calls. Host starts
// the game's scenes, then reads typed taps from standard input and prints the screen after each.
using System;

namespace Host
{
    public static class Program
    {
        public static void Main()
        {
            Console.Write(Player.Launch());
            for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
                Console.Write(Player.Run(line));
            Player.Quit();
        }
    }
}
