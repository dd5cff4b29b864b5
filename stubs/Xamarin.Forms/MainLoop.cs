// Stand-in for the Android main thread: one loop with its SynchronizationContext and a clock that
// the device (or a test) advances; due timers then run in order.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Xamarin.Forms.Internals
{
    public sealed class MainLoop : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback cb, object state)> kuyruk = new BlockingCollection<(SendOrPostCallback, object)>();
        readonly List<(DateTime zaman, long sira, TimeSpan aralik, Func<bool> cb)> zamanlayicilar = new List<(DateTime, long, TimeSpan, Func<bool>)>();
        long sayac;
        Thread iplik;

        public static MainLoop Current { get; private set; }
        public DateTime Now { get; private set; } = DateTime.Now;

        public static MainLoop Install()
        {
            Current = new MainLoop { iplik = Thread.CurrentThread };
            SetSynchronizationContext(Current);
            return Current;
        }

        public override void Post(SendOrPostCallback d, object state) => kuyruk.Add((d, state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == iplik) { d(state); return; }
            using var bitti = new ManualResetEventSlim();
            Post(s => { try { d(s); } finally { bitti.Set(); } }, state);
            bitti.Wait();
        }

        /// <summary>
        /// The clock moves only in Advance, so a timer fires when Advance passes its due time and
        /// never by real elapsed time as on a phone's main thread. Posted work likewise runs only
        /// inside RunUntilIdle or Advance.
        /// </summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            lock (zamanlayicilar) zamanlayicilar.Add((Now + interval, sayac++, interval, callback));
        }

        // Runs what is queued until nothing more arrives for a short while (work of other threads posts back).
        public void RunUntilIdle(int sessizMs = 60)
        {
            while (kuyruk.TryTake(out var is1, sessizMs))
                is1.cb(is1.state);
        }

        public void Advance(TimeSpan sure)
        {
            var hedef = Now + sure;
            RunUntilIdle();
            while (true)
            {
                (DateTime zaman, long sira, TimeSpan aralik, Func<bool> cb) z;
                lock (zamanlayicilar)
                {
                    var sirali = zamanlayicilar.Where(t => t.zaman <= hedef).OrderBy(t => t.zaman).ThenBy(t => t.sira).ToList();
                    if (sirali.Count == 0) break;
                    z = sirali[0];
                    zamanlayicilar.Remove(z);
                }
                if (z.zaman > Now) Now = z.zaman;
                if (z.cb()) lock (zamanlayicilar) zamanlayicilar.Add((z.zaman + z.aralik, sayac++, z.aralik, z.cb));
                RunUntilIdle();
            }
            Now = hedef;
            RunUntilIdle();
        }
    }
}
