/*
 * A fixed set of background threads takes items from one shared queue and runs the same action on
 * each. The queue and the per-thread busy flags are guarded by a single lock, and
 * Monitor.Wait/PulseAll wake workers when items arrive and wake waitAll when work finishes. A null
 * item makes the worker that takes it exit, so noMoreJobs and Dispose enqueue one null per thread.
 * Dispose also drops any pending items first.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace TesterCore
{
    public class WorkerThreadPool<T> : IDisposable where T : class
    {

        List<Thread> threads;
        Queue<T> taskObjects;
        Action<T> action;
        /// <summary>
        /// There is one flag per worker index, and waitAll treats the pool as idle only when every
        /// flag is false and the queue is empty.
        /// </summary>
        bool[] threadBusy;

        private object locker = new object();

        public WorkerThreadPool(int maxThreads, Action<T> action,string threadName = "Worker")
        {
            this.action = action;
            taskObjects = new Queue<T>();
            threads = new List<Thread>();
            threadBusy = new bool[maxThreads];
            for (int i = 0; i < maxThreads; i++)
            {
                Thread t = new Thread(new ParameterizedThreadStart(threadRun))
                {
                    IsBackground = true,
                    Name = string.Format(threadName+" "+i)
                };
                threads.Add(t);
                // Each thread receives its index i as the start argument and uses it to pick its
                // own slot in threadBusy.
                t.Start(i);
            }
        }

        private void threadRun(object o)
        {
            int threadIndex = (int)o;
            while (true)
            {
                T task;

                lock (locker)
                {
                    // This is a loop rather than a single wait because PulseAll wakes every
                    // waiter, and another worker may take the item first.
                    while (taskObjects.Count == 0)
                    {
                        Monitor.Wait(locker);
                    }
                    task = taskObjects.Dequeue();
                    // A worker that takes its closing null is not busy; waitAll is woken to recheck.
                    threadBusy[threadIndex] = task != null;
                    Monitor.PulseAll(locker);
                }

                if (task == null)
                {
                    return;
                }


                action(task);

                lock (locker)
                {
                    threadBusy[threadIndex] = false;
                    // The pulse is sent only when the queue is empty, because only then can
                    // waitAll's condition have become true.
                    if (taskObjects.Count == 0)
                    {
                        Monitor.PulseAll(locker);
                    }
                }

            }
        }

        public void waitAll()
        {
            lock (locker)
            {
                bool busy = threadBusy.Any(b => b);
                while (taskObjects.Count != 0 || busy)
                {
                    Monitor.Wait(locker);
                    busy = threadBusy.Any(b => b);
                }
            }
        }

        public void EnqueueTask(T task)
        {
            lock (locker)
            {
                taskObjects.Enqueue(task);
                Monitor.PulseAll(locker);
            }
        }

        public void Dispose()
        {
            lock (locker)
            {
                taskObjects.Clear();
                threads.ForEach(thread => taskObjects.Enqueue(null));
                Monitor.PulseAll(locker);
            }
        }

        public void noMoreJobs()
        {
            lock (locker)
            {
                // The nulls go behind any pending items, so queued work still runs before each
                // worker exits.
                threads.ForEach(thread => taskObjects.Enqueue(null));
                Monitor.PulseAll(locker);
            }
        }

        public void Abort()
        {
            threads.ForEach(thread => thread.Abort());
        }


    }

}
