using System.Runtime.CompilerServices;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils
{
    public static class SynevioReflection
    {
        /// <summary>
        /// Returns the name of the method that calls it, for log lines; the compiler fills in the
        /// caller, so inlining cannot change the answer.
        /// </summary>
        public static string GetCurrentMethod([CallerMemberName] string callerName = "")
        {
            return callerName;
        }
    }
}
