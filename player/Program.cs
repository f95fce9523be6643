using System.IO;

namespace Player
{
    /// <summary>The start: runs the game on standard input and output, its saved data in $MOTOR_DATA or ~/.motor-runner.</summary>
    public static class Program
    {
        public static void Main()
        {
            string folder = System.Environment.GetEnvironmentVariable("MOTOR_DATA");
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), ".motor-runner");
            }
            Runner.Run(System.Console.In, System.Console.Out, folder);
        }
    }
}
