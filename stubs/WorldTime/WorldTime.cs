// A stand-in for the world-time service (not the real package): no time server is reached; it
// answers at once with this machine's clock, so it never reports an error.
using System;

public static class WorldTime
{
    public static void GetTime(Action<DateTime> done, Action<string> error)
    {
        done(DateTime.Now);
    }
}
