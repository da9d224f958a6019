/*
 * Builds one Game1 and hands control to its Run loop.
 */
namespace SpaceGame
{
    static class Program
    {
        static void Main()
        {
            new Game1().Run();
        }
    }
}
