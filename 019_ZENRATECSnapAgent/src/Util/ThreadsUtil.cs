using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace ZENRATEC.SnapAgent.Util
{
    /// <summary>
    /// Runs one procedure per item on its own thread, or one procedure again until it succeeds.
    /// </summary>
    public static class ThreadsUtil<T>
    {
        /// <summary>
        /// Runs the procedure for every item at once and waits for all of them. True when every
        /// one returned true.
        /// </summary>
        public static bool WaitForAsyncProcesses(IEnumerable<T> items, Func<T, bool> procedure)
        {
            List<T> list = items.ToList();
            bool[] results = new bool[list.Count];
            Thread[] threads = list.Select((item, i) => new Thread(() => results[i] = procedure(item))).ToArray();
            foreach (Thread thread in threads) thread.Start();
            foreach (Thread thread in threads) thread.Join();
            return results.All(r => r);
        }

        /// <summary>
        /// Runs the procedure for every item at once and returns the first item whose procedure
        /// returned true, or null when none did.
        /// </summary>
        public static object WaitForOneThreadSuccess(IEnumerable<T> items, Func<T, bool> procedure)
        {
            object winner = null;
            List<T> list = items.ToList();
            Thread[] threads = list.Select(item => new Thread(() =>
            {
                if (procedure(item))
                {
                    Interlocked.CompareExchange(ref winner, item, null);
                }
            })).ToArray();
            foreach (Thread thread in threads) thread.Start();
            foreach (Thread thread in threads) thread.Join();
            return winner;
        }

        /// <summary>
        /// Calls the procedure up to times times, interval milliseconds apart, until it returns
        /// true.
        /// </summary>
        public static bool RetryProcedure(int times, int interval, Func<bool> procedure)
        {
            for (int i = 0; i < times; i++)
            {
                if (procedure())
                {
                    return true;
                }
                Thread.Sleep(interval);
            }
            return false;
        }
    }
}
