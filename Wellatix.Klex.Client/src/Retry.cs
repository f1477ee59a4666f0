using System;
using System.IO;
using System.Threading.Tasks;

namespace Wellatix.Klex.Client
{
    /// <summary>
    /// Runs a file operation again while the file is still held by another handle, as SQLite
    /// connections of this process may hold it for a moment.
    /// </summary>
    public static class Retry
    {
        private const int Attempts = 10;

        public static async Task DoWhenPossible(Action action)
        {
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    action();
                    return;
                }
                catch (IOException) when (attempt < Attempts)
                {
                    await Task.Delay(200);
                }
            }
        }
    }
}
