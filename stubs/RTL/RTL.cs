// A stand-in for the RTL text plug-in's text service (not the real package): no shaping is done,
// the text comes back unchanged.
namespace RTLService
{
    public static class RTL
    {
        public static string GetText(string text)
        {
            return text;
        }
    }
}
