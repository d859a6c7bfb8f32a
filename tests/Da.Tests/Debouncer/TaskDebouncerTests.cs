/*
 * Pins down how the task debouncers pick which calls run and which results count as fresh. A later
 * call supersedes an earlier one that is still waiting, and a running call that is superseded or
 * cancelled sees its token cancelled. The keyed variant debounces each key separately, while its
 * Processing tasks report whether work is still running. Task completion sources hold calls open
 * so the tests can observe the state mid-run.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Da.Cs;
using Microsoft.FSharp.Core;
using Xunit;

namespace Da.Tests.Debouncer
{
    public class TaskDebouncerTests
    {
        [Fact]
        public async Task A_call_superseded_while_waiting_never_runs_and_is_not_fresh()
        {
            // Waits 100 ms before running, so the second call arrives while the first is still
            // waiting.
            var debouncer = TaskDebouncer<string>.FSharpLoadTaskTimer(100);
            int runs = 0;
            // Both calls are issued at once; the first is superseded before its delay ends.
            var first = debouncer.TryExecute(_ => { runs++; return Task.FromResult("first"); });
            var second = debouncer.TryExecute(_ => { runs++; return Task.FromResult("second"); });

            // A superseded call still completes, but its result is marked not fresh.
            Assert.False((await first).IsFresh);
            var result = await second;
            Assert.True(result.IsFresh);
            Assert.Equal("second", result.Value);
            // Only the second delegate ran.
            Assert.Equal(1, runs);
        }

        [Fact]
        public async Task A_running_call_superseded_or_cancelled_is_not_fresh_and_sees_its_token_cancelled()
        {
            var debouncer = new TaskDebouncer<string>();
            var release = new TaskCompletionSource<bool>();
            CancellationToken seen = default;
            // Blocks on the completion source, so the call is still running when Cancel arrives.
            var running = debouncer.TryExecute(async ct => { seen = ct; await release.Task; return "stale"; });
            debouncer.Cancel();
            release.SetResult(true);

            var result = await running;
            Assert.False(result.IsFresh);
            // A stale result holds the default value, null for a string, rather than the
            // delegate's return value.
            Assert.Null(result.Value);
            // The delegate ran with the token that Cancel then cancelled, even though the delegate
            // itself returned normally.
            Assert.True(seen.IsCancellationRequested);
        }

        [Fact]
        public async Task By_key_only_the_latest_call_per_key_runs_and_Processing_waits_for_it()
        {
            // A keyed debouncer with a 100 ms delay per key.
            var debouncer = TaskDebouncerByKey<Unit, Guid>.FSharpSaveTaskTimer(TimeSpan.FromMilliseconds(100), null);
            var key = Guid.NewGuid();
            var release = new TaskCompletionSource<Unit>();
            int firstRuns = 0, secondRuns = 0;
            // The first call for the key is superseded within the delay and never runs.
            var first = debouncer.TryExecute(key, _ => { firstRuns++; return Task.FromResult<Unit>(null); });
            var second = debouncer.TryExecute(key, _ => { secondRuns++; return release.Task; });

            Assert.False((await first).IsFresh);
            // Processing stays incomplete while the second call is pending.
            Assert.False(debouncer.Processing.IsCompleted);
            // A key with no calls reports its processing as complete.
            Assert.True(debouncer.ProcessingForKey(Guid.NewGuid()).IsCompleted);
            // After 200 ms the 100 ms delay has passed, so the second call is running and its
            // key's processing is still open.
            await Task.Delay(200);
            Assert.False(debouncer.ProcessingForKey(key).IsCompleted);
            release.SetResult(null);

            // Releasing lets the running call finish, which completes Processing.
            await debouncer.Processing;
            Assert.True((await second).IsFresh);
            // The first delegate never ran and the second ran once.
            Assert.Equal((0, 1), (firstRuns, secondRuns));
        }

        [Fact]
        public async Task By_key_a_call_that_supersedes_a_waiting_one_still_waits_for_the_running_one()
        {
            // A 50 ms delay per key.
            var debouncer = TaskDebouncerByKey<Unit, Guid>.FSharpSaveTaskTimer(TimeSpan.FromMilliseconds(50), null);
            var key = Guid.NewGuid();
            var started = new TaskCompletionSource<bool>();
            var release = new TaskCompletionSource<Unit>();
            bool thirdRan = false;
            // Signals once it starts, then keeps running until released.
            _ = debouncer.TryExecute(key, _ => { started.SetResult(true); return release.Task; });
            await started.Task;
            // This call waits and is superseded by the next one for the same key.
            var second = debouncer.TryExecute(key, _ => Task.FromResult<Unit>(null));
            var third = debouncer.TryExecute(key, _ => { thirdRan = true; return Task.FromResult<Unit>(null); });

            // 200 ms is well past the 50 ms delay, yet the third call has not run, because the
            // first is still running for this key.
            await Task.Delay(200);
            Assert.False(thirdRan);
            release.SetResult(null);
            // Once the first finishes, the third runs and is fresh, while the superseded second is
            // not.
            Assert.True((await third).IsFresh);
            Assert.False((await second).IsFresh);
        }
    }
}
