/*
 * Schedules caller-created threads so that at most MaxThreads (10) run at once, starting queued
 * ones in FIFO order as slots free up. A second, single-file queue feeds jobs into the general
 * queue one at a time. A single job stays in _singleQueue while it runs and is removed only when
 * ThreadEnded reports it, which then releases the next one. _blockLock guards the lists and the
 * running flag. Running slots are freed only in ThreadEnded, so each thread has to report its end
 * there.
 */
using System.Collections.Generic;
using System.Threading;

namespace Norvivex.Creator.Nodes.Devices;


/// <summary> 
/// Global sequencer for update threads.
/// 
///     Threads passed to Start run as soon as fewer than the maximum number of threads are running.
///     Threads passed to StartSingle run one after another, each queued once the previous one has ended.
/// 
///     Every thread must report its end through ThreadEnded.
/// 
/// </summary>
public class ThreadedUpdateSequencer
{
    private static ThreadedUpdateSequencer _defaultManager;

    private readonly object _blockLock = new object();

    private bool SingleIsRunning { get; set; }
    private int MaxThreads { get; set; }
    private readonly List<Entry> _queue = new List<Entry>();
    private readonly List<Entry> _runningThreadQueue = new List<Entry>();
    private readonly List<Entry> _singleQueue = new List<Entry>();

    private ThreadedUpdateSequencer()
    {
        MaxThreads = 10;
        SingleIsRunning = false;
    }

    /// <summary>
    /// Created lazily on first access. The constructor is private, so this property is the only way
    /// to get an instance.
    /// </summary>
    public static ThreadedUpdateSequencer DefaultManager
    {
        get
        {
            if (_defaultManager == null)
            {
                _defaultManager = new ThreadedUpdateSequencer();
            }

            return _defaultManager;
        }
    }
    /// <summary>
    /// Moves the oldest queued entry into the running list under the lock and then starts it. It
    /// does nothing when all slots are taken or the queue is empty, and it starts at most one entry
    /// per call.
    /// </summary>
    private void TryStartEntry()
    {
        Entry entry = null;
        lock (_blockLock)
        {
            if (_runningThreadQueue.Count >= MaxThreads)
                return;

            if (0 >= _queue.Count)
                return;

            _runningThreadQueue.Add(_queue[0]);
            entry = _queue[0];
            _queue.RemoveAt(0);
        }
        entry.Start();
    }
    public void Start(Thread thread, object context)
    {
        bool tryStart = false;
        lock (_blockLock)
        {
            // This check is only a hint, because TryStartEntry rechecks the count under the lock.
            // A thread queued while all slots are full waits until a ThreadEnded call frees one.
            tryStart = _runningThreadQueue.Count < MaxThreads;
            _queue.Add(new ThreadEntry(thread,context));
        }

        if (tryStart)
            TryStartEntry();
    }
    public void StartSingle(Thread thread, object context)
    {
        lock (_blockLock)
        {
            _singleQueue.Add(new ThreadEntry(thread,context));

            if (SingleIsRunning == false)
            {
                QueueNextSingle();
            }
        }
    }

    /// <summary>
    /// Copies the head single job into the general queue without removing it from _singleQueue, so
    /// ThreadEnded can recognise it later. Single jobs therefore also count against MaxThreads.
    /// Callers already hold the lock, and re-entering it here is allowed.
    /// </summary>
    private void QueueNextSingle()
    {
        lock (_blockLock)
        {
            if (_singleQueue.Count > 0)
            {
                _queue.Add(_singleQueue[0]);
                SingleIsRunning = true;
                TryStartEntry();
            }
        }
    }

    public void ThreadEnded(Thread thread)
    {
        lock (_blockLock)
        {
            var base_entry = _runningThreadQueue.Find(i => i.Matches(thread));
            if (base_entry != null)
                _runningThreadQueue.Remove(base_entry);

            // Only the head of _singleQueue is ever started, so a match here means the running
            // single job has finished.
            var single = _singleQueue.Find(i => i.Matches(thread));
            if (single != null)
            {
                _singleQueue.Remove(single);
                SingleIsRunning = false;
                QueueNextSingle();
                // When another single job was queued, QueueNextSingle already tried to start an
                // entry, so the general retry below is skipped.
                if (_singleQueue.Count > 0)
                    return;
            }
        }

        // Fills the slot freed by the ended thread. For example, with 10 running and more queued,
        // the oldest waiting entry starts now.
        TryStartEntry();
    }


    abstract class Entry
    {
        public abstract bool Matches(Thread thread);
        public abstract void Start();


    }
    class ThreadEntry : Entry
    {
        public Thread Thread { get; private set; }

        public object Context { get; private set; }

        public override bool Matches(Thread thread)
        {
            return Thread == thread;
        }

        public override void Start()
        {
            // Thread.Start with an argument needs a thread created with a ParameterizedThreadStart
            // delegate.
            Thread.Start(Context);
        }

        public ThreadEntry(Thread thread, object context)
        {
            Context = context;
            Thread = thread;
        }
    }
}
