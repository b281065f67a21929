// Runtime stand-in for WPF's WindowsBase (Mono's copy lacks Dispatcher.Invoke<T> and InvokeAsync, throws
// NotImplementedException from BeginInvoke and never runs queued work): the dispatcher types that the
// designer and the WPF stand-ins call. A dispatcher runs work on the thread it belongs to through that
// thread's synchronization context: on the designer's UI thread, WinForms' one, so queued work runs in
// the WinForms message loop; a thread without one has the default context (queued work runs on the
// thread pool, Invoke at once). Priorities are not ordered: work runs in the order it was queued.
using System.Threading;

[assembly: System.Reflection.AssemblyVersion("4.0.0.0")]

namespace System.Windows.Threading
{
    public sealed class Dispatcher
    {
        [ThreadStatic]
        private static Dispatcher current;

        private readonly Thread thread = Thread.CurrentThread;
        private readonly SynchronizationContext context = SynchronizationContext.Current ?? new SynchronizationContext();

        private Dispatcher()
        {
        }

        /// <summary>The dispatcher of the calling thread, made at its first use there.</summary>
        public static Dispatcher CurrentDispatcher
        {
            get { return current ?? (current = new Dispatcher()); }
        }

        public bool CheckAccess()
        {
            return Thread.CurrentThread == thread;
        }

        public DispatcherOperation BeginInvoke(DispatcherPriority priority, Delegate method)
        {
            return BeginInvoke(method);
        }

        public DispatcherOperation BeginInvoke(Delegate method, params object[] args)
        {
            context.Post(state => Run(method, args), null);
            return new DispatcherOperation();
        }

        public DispatcherOperation InvokeAsync(Action callback)
        {
            return BeginInvoke(callback);
        }

        public void Invoke(Action callback)
        {
            Invoke<object>(() => { callback(); return null; });
        }

        /// <summary>Runs the callback on the dispatcher's thread and waits for it; its exception is thrown here.</summary>
        public TResult Invoke<TResult>(Func<TResult> callback)
        {
            if (CheckAccess())
            {
                return callback();
            }
            TResult result = default(TResult);
            Exception error = null;
            context.Send(state =>
            {
                try
                {
                    result = callback();
                }
                catch (Exception e)
                {
                    error = e;
                }
            }, null);
            if (error != null)
            {
                Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            }
            return result;
        }

        /// <summary>Raised with the exception of queued work (the application's DispatcherUnhandledException); one not handled goes on to the message loop.</summary>
        public event DispatcherUnhandledExceptionEventHandler UnhandledException;

        private void Run(Delegate method, object[] args)
        {
            try
            {
                method.DynamicInvoke(args);
            }
            catch (Reflection.TargetInvocationException e)
            {
                DispatcherUnhandledExceptionEventArgs unhandled = new DispatcherUnhandledExceptionEventArgs(e.InnerException);
                UnhandledException?.Invoke(this, unhandled);
                if (!unhandled.Handled)
                {
                    Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }
    }

    /// <summary>Queued work (nothing waits on it here).</summary>
    public sealed class DispatcherOperation
    {
        internal DispatcherOperation()
        {
        }
    }

    public enum DispatcherPriority
    {
        Input = 5,
        Normal = 9
    }

    /// <summary>An object that belongs to the thread that made it.</summary>
    public abstract class DispatcherObject
    {
        protected DispatcherObject()
        {
            Dispatcher = Dispatcher.CurrentDispatcher;
        }

        public Dispatcher Dispatcher { get; }
    }

    /// <summary>Raises Tick on the dispatcher of the thread that made it, Interval after Start and after each tick, until Stop.</summary>
    public class DispatcherTimer
    {
        private readonly Dispatcher dispatcher = Dispatcher.CurrentDispatcher;
        private readonly object gate = new object();
        private Timer timer;
        private TimeSpan interval;
        // Counts starts and stops, so that a tick queued before a Stop or a new Start is dropped.
        private int run;

        public TimeSpan Interval
        {
            set { interval = value; }
        }

        public event EventHandler Tick;

        public void Start()
        {
            lock (gate)
            {
                timer?.Dispose();
                int started = ++run;
                timer = new Timer(state => dispatcher.BeginInvoke(new Action(() => OnTick(started))), null, interval, Timeout.InfiniteTimeSpan);
            }
        }

        public void Stop()
        {
            lock (gate)
            {
                run++;
                timer?.Dispose();
                timer = null;
            }
        }

        private void OnTick(int started)
        {
            if (started != run)
            {
                return;
            }
            Tick?.Invoke(this, EventArgs.Empty);
            lock (gate)
            {
                if (started == run)
                {
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                }
            }
        }
    }

    public sealed class DispatcherUnhandledExceptionEventArgs : EventArgs
    {
        internal DispatcherUnhandledExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }
        public bool Handled { get; set; }
    }

    public delegate void DispatcherUnhandledExceptionEventHandler(object sender, DispatcherUnhandledExceptionEventArgs e);
}
