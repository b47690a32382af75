using System.Collections.Concurrent;
using TesterCore;
using Xunit;

namespace Rebex.Tests
{
    public class WorkerThreadPoolTests
    {
        [Fact]
        public void RunsEveryJobThenStops()
        {
            var done = new ConcurrentBag<string>();
            var pool = new WorkerThreadPool<string>(3, s => done.Add(s));
            for (int i = 0; i < 10; i++) pool.EnqueueTask("job" + i);
            pool.waitAll();
            Assert.Equal(10, done.Count);
            pool.EnqueueTask("late");
            pool.noMoreJobs();
            pool.waitAll();
            Assert.Equal(11, done.Count);
            pool.Abort();
        }
    }
}
