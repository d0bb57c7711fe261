/*
 * Delivers events to a publisher on one background thread, in the order they were queued. Enqueue
 * adds an event under a lock and signals the worker. ProcessQueue takes one event at a time and
 * hands it to the publisher, or waits for the signal when the queue is empty. A null entry marks
 * the end of the queue: Dispose enqueues it, waits for the worker to finish, and then closes the
 * signal.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using log4net;
using Privevex.Noah.ClientIF;
using Privevex.Noah.Modules;

namespace Privevex.Noah.Modules.Events
{
    internal class EventQueueDispatcher : IDisposable
    {
        private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly Queue<INCEventArgs> queue = new Queue<INCEventArgs>();
        /// <summary>
        /// Auto-reset: a Set that comes while the worker is busy stays pending, so the next WaitOne
        /// returns at once and the worker checks the queue again.
        /// </summary>
        private readonly AutoResetEvent queueSignal = new AutoResetEvent(false);
        private readonly object syncRoot = new object();
        private readonly Thread workerThread;
        private readonly EventPublisher publisher;

        public EventQueueDispatcher(EventPublisher publisher)
        {
            try
            {
                if (log.IsDebugEnabled)
                {
                    log.DebugFormat(OLEBDAOHIOFJKFHFAOIKHCOOBLDAJGHOKPEM.DIFHNHCNBFGPFPFFJMFHEIAGNMJFEAKCKLGF.GLNHMJFBLNOHICAMEBKHBONINMAAMNECGLNC(19248), MethodBase.GetCurrentMethod().Name);
                }
                this.publisher = publisher;
                Thread thread = new Thread(new ThreadStart(ProcessQueue));
                // As a background thread, the worker does not keep the process alive if Dispose is
                // never called.
                thread.IsBackground = true;
                thread.Name = string.Format(OLEBDAOHIOFJKFHFAOIKHCOOBLDAJGHOKPEM.DIFHNHCNBFGPFPFFJMFHEIAGNMJFEAKCKLGF.GLNHMJFBLNOHICAMEBKHBONINMAAMNECGLNC(19272), Thread.CurrentThread.ManagedThreadId);
                workerThread = thread;
                workerThread.Start();
            }
            finally
            {
                if (log.IsDebugEnabled)
                {
                    log.DebugFormat(OLEBDAOHIOFJKFHFAOIKHCOOBLDAJGHOKPEM.DIFHNHCNBFGPFPFFJMFHEIAGNMJFEAKCKLGF.GLNHMJFBLNOHICAMEBKHBONINMAAMNECGLNC(19314), MethodBase.GetCurrentMethod().Name);
                }
            }
        }

        public void Enqueue(INCEventArgs args)
        {
            lock (syncRoot)
            {
                queue.Enqueue(args);
            }
            // Signalling after the lock is released means the woken worker can take the lock
            // straight away.
            queueSignal.Set();
        }

        private void ProcessQueue()
        {
            while (true)
            {
                INCEventArgs args = null;
                lock (syncRoot)
                {
                    // The queue is checked before waiting, so an event queued between two waits is
                    // not missed.
                    if (queue.Count > 0)
                    {
                        args = queue.Dequeue();
                        if (args == null)
                        {
                            // Null is the stop marker, so a null passed to Enqueue by any caller
                            // also ends the worker.
                            return;
                        }
                    }
                }
                if (args == null)
                {
                    queueSignal.WaitOne();
                }
                else
                {
                    // The event is published outside the lock, so a slow handler does not block
                    // Enqueue.
                    publisher.DEMOLLNMHLEHCOGKHAMPBBMFNADILCBFMICF(args);
                }
            }
        }

        public void Dispose()
        {
            try
            {
                if (log.IsDebugEnabled)
                {
                    log.DebugFormat(OLEBDAOHIOFJKFHFAOIKHCOOBLDAJGHOKPEM.DIFHNHCNBFGPFPFFJMFHEIAGNMJFEAKCKLGF.GLNHMJFBLNOHICAMEBKHBONINMAAMNECGLNC(19338), MethodBase.GetCurrentMethod().Name);
                }
                Enqueue(null);
                // Join returns only after every event queued before the stop marker has been
                // published.
                workerThread.Join();
                // The signal is closed only after the worker exits, because the worker may still
                // be waiting on it.
                queueSignal.Close();
            }
            finally
            {
                if (log.IsDebugEnabled)
                {
                    log.DebugFormat(OLEBDAOHIOFJKFHFAOIKHCOOBLDAJGHOKPEM.DIFHNHCNBFGPFPFFJMFHEIAGNMJFEAKCKLGF.GLNHMJFBLNOHICAMEBKHBONINMAAMNECGLNC(19362), MethodBase.GetCurrentMethod().Name);
                }
            }
        }
    }
}
