using System;
using Managers;

#if WINDOWS || XBOX
namespace Euchre
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
#if !DEBUG
            try
            {
#endif
                using (EuchreGame game = new EuchreGame())
                {
                    game.Run();
                }
#if !DEBUG
            }
            catch (Exception e)
            {
                using (CrashDebugGame dbgGame = new CrashDebugGame(e))
                {
                    dbgGame.Run();
                }
            }
#endif
        }
    }
}
#endif
