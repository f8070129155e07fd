// Stands in for the Android host: the app's main (UI) thread, a looper pumping a message queue
// with its own SynchronizationContext, so awaits made on it come back to it.
using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace AndroidHost
{
    internal sealed class UiThread : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback Work, object State)> queue = new();
        readonly Thread thread;
        int pending;
        long executed;
        internal Exception Crash;

        internal UiThread()
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        internal bool IsCurrent => Thread.CurrentThread == thread;

        void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var (work, state) in queue.GetConsumingEnumerable())
            {
                try { work(state); }
                catch (Exception e) { Fail(e); }
                finally { Interlocked.Increment(ref executed); Interlocked.Decrement(ref pending); }
            }
        }

        // An exception nothing caught on the main thread: the Android runtime raises it to its
        // handlers; unhandled, the app has crashed and the next host call reports it.
        void Fail(Exception e)
        {
            var args = new Android.Runtime.RaiseThrowableEventArgs(e);
            Android.Runtime.AndroidEnvironment.Raise(args);
            if (!args.Handled) { Console.Error.WriteLine("app crashed: " + e); Crash ??= e; }
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            if (queue.IsAddingCompleted) return;
            Interlocked.Increment(ref pending);
            try { queue.Add((d, state)); } catch (InvalidOperationException) { Interlocked.Decrement(ref pending); }
        }

        internal T Invoke<T>(Func<T> work)
        {
            if (IsCurrent) throw new InvalidOperationException("Host calls are made from outside the app's main thread");
            T result = default;
            Exception error = null;
            using var done = new ManualResetEventSlim();
            Post(_ => { try { result = work(); } catch (Exception e) { error = e; } finally { done.Set(); } }, null);
            done.Wait();
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
            WaitIdle();
            var crash = Interlocked.Exchange(ref Crash, null);
            if (crash != null) throw new InvalidOperationException("The app crashed: " + crash.Message, crash);
            return result;
        }

        internal void Invoke(Action work) => Invoke<object>(() => { work(); return null; });

        // Idle: nothing queued or running, and still so a moment later (short awaits come back).
        internal void WaitIdle()
        {
            while (true)
            {
                while (Volatile.Read(ref pending) > 0) Thread.Sleep(2);
                long seen = Interlocked.Read(ref executed);
                Thread.Sleep(30);
                if (Volatile.Read(ref pending) == 0 && Interlocked.Read(ref executed) == seen) return;
            }
        }

        internal void Stop() => queue.CompleteAdding();
    }
}
