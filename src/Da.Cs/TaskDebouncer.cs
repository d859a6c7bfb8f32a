using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;

namespace Da.Cs
{
    /// The outcome of a debounced call: IsFresh is false when a later call or Cancel superseded it, and then Value is default.
    public sealed record TaskDebouncerResult<T>(bool IsFresh, T Value);

    /// Runs the latest of a burst of calls: each call cancels the pending or running earlier one (through its token),
    /// waits the delay, then runs; only a result no later call or Cancel has superseded is fresh.
    public sealed class TaskDebouncer<T>
    {
        /// <summary>
        /// Zero or negative means work starts without waiting.
        /// </summary>
        readonly TimeSpan delay;
        /// <summary>
        /// Starts with a live source so the first call always has one to cancel; cancelling it
        /// affects nothing.
        /// </summary>
        CancellationTokenSource current = new CancellationTokenSource();

        public TaskDebouncer() : this(TimeSpan.Zero) { }

        TaskDebouncer(TimeSpan delay) => this.delay = delay;

        /// <summary>
        /// delayMs is in milliseconds: 300 waits 300 ms before work, and zero or below waits not at
        /// all.
        /// </summary>
        public static TaskDebouncer<T> FSharpLoadTaskTimer(int delayMs) => new TaskDebouncer<T>(TimeSpan.FromMilliseconds(delayMs));

        public async Task<TaskDebouncerResult<T>> TryExecute(Func<CancellationToken, Task<T>> work)
        {
            var cts = new CancellationTokenSource();
            // Exchange swaps in this call's source and returns the one it replaced, so two racing
            // calls each cancel a different earlier source and only the last stays live.
            Interlocked.Exchange(ref current, cts).Cancel();
            try
            {
                // A cancelled wait throws TaskCanceledException, which is caught below as a stale
                // result.
                if (delay > TimeSpan.Zero) await Task.Delay(delay, cts.Token);
                // work gets the token but may ignore it and still return a value.
                var value = await work(cts.Token);
                // Checked again after work because a later call may have cancelled during it; such
                // a value is dropped and default is returned.
                return new TaskDebouncerResult<T>(!cts.IsCancellationRequested, cts.IsCancellationRequested ? default : value);
            }
            catch (Exception) when (cts.IsCancellationRequested)
            {
                // Any exception counts as stale once this call was superseded; otherwise the
                // filter fails and the exception reaches the caller.
                return new TaskDebouncerResult<T>(false, default);
            }
        }

        /// Supersedes the pending or running call, if any.
        public void Cancel() => Volatile.Read(ref current).Cancel();
    }

    /// Debounces per key (e.g. saves per dataset): a call waits the delay and is dropped if a later call for the same key
    /// comes meanwhile; calls for one key run one after another, never cancelled once started.
    public sealed class TaskDebouncerByKey<T, TKey>
    {
        /// <summary>
        /// State of one key, read and written only under the lock on entries.
        /// </summary>
        sealed class Entry
        {
            /// <summary>
            /// Source of the call still waiting; null before the first call and once that call has
            /// started work.
            /// </summary>
            internal CancellationTokenSource pending;
            /// <summary>
            /// Tail of the key's chain; it starts completed so the first call does not wait.
            /// </summary>
            internal Task processing = Task.CompletedTask;
        }

        readonly TimeSpan delay;
        readonly FSharpOption<FSharpFunc<Exception, Unit>> onError;
        readonly Dictionary<TKey, Entry> entries = new Dictionary<TKey, Entry>();

        public TaskDebouncerByKey() : this(TimeSpan.Zero, null) { }

        TaskDebouncerByKey(TimeSpan delay, FSharpOption<FSharpFunc<Exception, Unit>> onError)
        {
            this.delay = delay;
            this.onError = onError;
        }

        /// onError (optional) is told of every failed call.
        public static TaskDebouncerByKey<T, TKey> FSharpSaveTaskTimer(TimeSpan delay, FSharpOption<FSharpFunc<Exception, Unit>> onError) =>
            new TaskDebouncerByKey<T, TKey>(delay, onError);

        public Task<TaskDebouncerResult<T>> TryExecute(TKey key, Func<CancellationToken, Task<T>> work)
        {
            lock (entries)
            {
                // Created on the first call for a key, or again after ClearIdle removed it.
                if (!entries.TryGetValue(key, out var entry)) entries[key] = entry = new Entry();
                var cts = new CancellationTokenSource();
                // Drops the waiting call; a call that has started work has cleared pending, so it
                // is never cancelled here.
                entry.pending?.Cancel();
                entry.pending = cts;
                // The chain tail is captured under the lock, so calls for one key run in call
                // order.
                var task = run(entry, entry.processing, cts, work);
                // The empty continuation succeeds whatever the call did, so a failed call never
                // makes a later call's await of previous throw.
                entry.processing = task.ContinueWith(_ => { }, TaskContinuationOptions.ExecuteSynchronously);
                return task;
            }
        }

        async Task<TaskDebouncerResult<T>> run(Entry entry, Task previous, CancellationTokenSource cts, Func<CancellationToken, Task<T>> work)
        {
            // Lets TryExecute store processing and leave its lock before any of this body runs;
            // without it, a zero delay could run work synchronously inside that lock.
            await Task.Yield();
            // Even a dropped call waits for previous, so its task never completes before earlier
            // calls for the key.
            try { await Task.Delay(delay, cts.Token); }
            catch (OperationCanceledException) { await previous; return new TaskDebouncerResult<T>(false, default); }
            // Work for a key starts only after the earlier call has finished.
            await previous;
            lock (entries)
            {
                // Rechecked under the same lock TryExecute cancels in: a later call either
                // cancelled this source first or finds pending already cleared.
                if (cts.IsCancellationRequested) return new TaskDebouncerResult<T>(false, default);
                // Once pending is null, later calls no longer cancel this one, so its token stays
                // uncancelled through work.
                entry.pending = null;
            }
            try { return new TaskDebouncerResult<T>(true, await work(cts.Token)); }
            catch (Exception ex)
            {
                // An F# None option is null, so this reports only when a handler was given; the
                // rethrow still faults the caller's task.
                if (onError != null) onError.Value.Invoke(ex);
                throw;
            }
        }

        /// Completes when the pending and running calls of every key have finished.
        public Task Processing
        {
            // Snapshot taken under the lock; calls added afterwards are not included.
            get { lock (entries) return Task.WhenAll(entries.Values.Select(e => e.processing).ToArray()); }
        }

        /// Completes when the pending and running calls for this key have finished.
        public Task ProcessingForKey(TKey key)
        {
            // An unknown or cleared key has nothing running, so it yields a completed task.
            lock (entries) return entries.TryGetValue(key, out var entry) ? entry.processing : Task.CompletedTask;
        }

        /// Forgets keys with nothing pending or running.
        public void ClearIdle()
        {
            // Keys are copied to a list first because removing from the dictionary while
            // enumerating it throws.
            lock (entries)
                foreach (var key in entries.Where(kv => kv.Value.processing.IsCompleted).Select(kv => kv.Key).ToList())
                    entries.Remove(key);
        }
    }
}
