/*
 * Exercises the generic one-key and two-key holders, and the one-shot timer action, including a
 * timer that is stopped before it can fire.
 */
using System.Threading;
using JALTEVIK.Utils.Generics;
using JALTEVIK.Utils.Timers;
using Xunit;

namespace Tests.Core
{
    public class UtilsTests
    {
        [Fact]
        public void SimpleHolderKeepsReplacesAndRemovesValues()
        {
            // Built with false, the holder answers a missing key with the default value, 0 here.
            // Built with true, it throws KeyNotFoundException, as the last assert shows.
            var holder = new GenericSimpleHolder<string, int>(false);
            holder.SetValue("a", 1);
            // A second SetValue on the same key replaces the value instead of adding a new entry.
            holder.SetValue("a", 2);
            Assert.Equal(2, holder.GetValue("a"));
            Assert.True(holder.Remove("a"));
            Assert.Equal(0, holder.GetValue("a"));
            Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => new GenericSimpleHolder<string, int>(true).GetValue("b"));
        }

        [Fact]
        public void ComplexHolderKeysValuesByBothKeys()
        {
            var holder = new GenericComplexHolder<int, string, string>(false);
            holder.SetValue(1, "x", "one-x");
            holder.SetValue(1, "y", "one-y");
            Assert.Equal("one-x", holder.GetValue(1, "x"));
            Assert.Equal("one-y", holder.GetValue(1, "y"));
            // An unknown first key gives null rather than an exception, because this holder was
            // also built with false.
            Assert.Null(holder.GetValue(2, "x"));
        }

        [Fact]
        public void TimerActionRunsOnceAfterStartAndNotAfterStop()
        {
            var fired = 0;
            // Interlocked is used because the callbacks run away from the test thread while the
            // test reads the counter.
            var timer = new TimerAction(1, () => Interlocked.Increment(ref fired));
            var stopped = new TimerAction(1, () => Interlocked.Increment(ref fired));
            timer.Start();
            stopped.Start();
            stopped.Stop();
            // Waits at most 100 × 100 ms = 10 s for the first firing. The extra 1.5 s sleep then
            // gives a second firing, or a late firing of the stopped timer, time to show up in the
            // count.
            for (var i = 0; i < 100 && fired == 0; i++)
                Thread.Sleep(100);
            Thread.Sleep(1500);
            Assert.Equal(1, fired);
        }
    }
}
