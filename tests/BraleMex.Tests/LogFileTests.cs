/*
 * Checks that the logger keeps every line when four threads call Log at the same moment. The
 * ManualResetEvent holds all threads until each has started, so their 50,000 calls each overlap.
 * The queue must then hold 4 × 50,000 = 200,000 entries. The log folder is a random temp path.
 */
using System.IO;
using System.Linq;
using System.Threading;
using Sollatro.Logging;
using Xunit;

namespace BraleMex.Tests
{
    public class LogFileTests
    {
        [Fact]
        public void Lines_logged_from_several_threads_at_once_are_all_kept()
        {
            Write2LogFile logging = new Write2LogFile { LOG_FOLDER = Path.Combine(Path.GetTempPath(), "bralemex-log-" + Path.GetRandomFileName()) };
            ManualResetEvent go = new ManualResetEvent(false);
            Thread[] threads = Enumerable.Range(0, 4).Select(n => new Thread(() =>
            {
                go.WaitOne();
                for (int i = 0; i < 50000; i++) logging.Log("thread " + n + " line " + i);
            })).ToArray();
            foreach (Thread t in threads) t.Start();
            go.Set();
            foreach (Thread t in threads) t.Join();
            Assert.Equal(200000, logging.LOG_THREAD_QUEUE.Count);
        }
    }
}
