// Stand-in for the Android device: the app's main (UI) thread. One dedicated thread runs posted
// work in order; it is the thread's SynchronizationContext, so the app's awaits come back to it.
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace Android.OS
{
    internal sealed class MainLooper : SynchronizationContext
    {
        static volatile MainLooper s_current;

        readonly BlockingCollection<(SendOrPostCallback Callback, object State)> _queue =
            new BlockingCollection<(SendOrPostCallback, object)>();
        readonly TaskCompletionSource<bool> _ended =
            new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        readonly Thread _thread;
        volatile bool _quit;

        MainLooper()
        {
            _thread = new Thread(Loop) { Name = "main", IsBackground = true };
        }

        /// <summary>The looper started last (it may have ended).</summary>
        public static MainLooper Instance => s_current;

        public Task Ended => _ended.Task;

        public bool IsRunning => !_quit && !_ended.Task.IsCompleted;

        public bool IsMainThread => Thread.CurrentThread == _thread;

        public static MainLooper Start()
        {
            var looper = new MainLooper();
            s_current = looper;
            looper._thread.Start();
            return looper;
        }

        public void Post(Action action) => Post(_ => action(), null);

        public override void Post(SendOrPostCallback d, object state)
        {
            if (_quit)
                return;
            try
            {
                _queue.Add((d, state));
            }
            catch (InvalidOperationException)
            {
                // The loop has ended: the work is dropped, as on a dead process.
            }
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsMainThread)
            {
                d(state);
                return;
            }
            var done = new TaskCompletionSource<bool>();
            Post(_ =>
            {
                try
                {
                    d(state);
                    done.SetResult(true);
                }
                catch (Exception ex)
                {
                    done.SetException(ex);
                }
            }, null);
            Task.WhenAny(done.Task, Ended).Wait();
            if (done.Task.IsCompleted)
                done.Task.GetAwaiter().GetResult();
        }

        public override SynchronizationContext CreateCopy() => this;

        /// <summary>Ends the loop after the work running now; queued work is dropped.</summary>
        public void Quit()
        {
            _quit = true;
            _queue.CompleteAdding();
        }

        void Loop()
        {
            SetSynchronizationContext(this);
            try
            {
                foreach (var (callback, state) in _queue.GetConsumingEnumerable())
                {
                    if (_quit)
                        break;
                    try
                    {
                        callback(state);
                    }
                    catch (Exception ex)
                    {
                        App.StandIn.ReportCrash(ex);
                    }
                }
            }
            finally
            {
                _ended.TrySetResult(true);
            }
        }
    }
}
