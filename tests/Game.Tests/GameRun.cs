using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;

namespace Game.Tests
{
    /// <summary>
    /// Starts the game as `dotnet run --project player` does, each start in an assembly load context of its
    /// own so that every start begins with fresh statics, as a new process would, on the same saved data.
    /// </summary>
    public sealed class GameRun : IDisposable
    {
        /// <summary>The daily subscription SKU the Loader scene gives the store.</summary>
        public const string DailySubscription = "daily_subscription";

        public readonly string DataPath = Path.Combine(Path.GetTempPath(), "motor-test-" + Guid.NewGuid().ToString("N"));

        sealed class GameContext : AssemblyLoadContext
        {
            readonly string dir = Path.GetDirectoryName(typeof(GameRun).Assembly.Location);

            protected override Assembly Load(AssemblyName name)
            {
                if (name.Name == "Game" || name.Name == "Stubs" || name.Name == "Player")
                    return LoadFromAssemblyPath(Path.Combine(dir, name.Name + ".dll"));
                return null;
            }
        }

        public GameRun()
        {
            Directory.CreateDirectory(DataPath);
        }

        /// <summary>Records a purchase of the SKU with the billing stand-in, as the store would hold it.</summary>
        public void RecordPurchase(string sku = DailySubscription)
        {
            GameContext context = new GameContext();
            Call(context, "Stubs", "UnityEngine.EngineHost", "Reset", DataPath, 1);
            Call(context, "Stubs", "InAppHelper", "RecordPurchaseForTests", sku);
        }

        /// <summary>Records a gift with the gift service stand-in, handed over when the gift window shows.</summary>
        public void RecordGift(int categoryIndex, int item)
        {
            GameContext context = new GameContext();
            Call(context, "Stubs", "UnityEngine.EngineHost", "Reset", DataPath, 1);
            Call(context, "Stubs", "SytaVel.FetchGifts", "RecordGiftForTests", categoryIndex, item);
        }

        /// <summary>Starts the game, types the commands one a line and returns all it printed.</summary>
        public string Start(params string[] commands)
        {
            GameContext context = new GameContext();
            StringWriter output = new StringWriter();
            Call(context, "Player", "Player.Runner", "Run", new StringReader(string.Join("\n", commands) + "\n"), output, DataPath);
            return output.ToString();
        }

        /// <summary>Records the daily subscription, then starts the game with the commands.</summary>
        public string StartSubscribed(params string[] commands)
        {
            RecordPurchase();
            return Start(commands);
        }

        static object Call(AssemblyLoadContext context, string assembly, string type, string method, params object[] args)
        {
            Assembly a = context.LoadFromAssemblyName(new AssemblyName(assembly));
            MethodInfo m = a.GetType(type, true).GetMethod(method, BindingFlags.Public | BindingFlags.Static);
            try
            {
                return m.Invoke(null, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public void Dispose()
        {
            try { Directory.Delete(DataPath, true); } catch (IOException) { }
        }
    }
}
