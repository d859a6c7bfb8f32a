/*
 * Holds the rest of Model's equality, a lock-guarded holder for the cancellation of the single
 * running calculation, and the progress overlay's view model. A session hands out a token and runs
 * a callback when disposed. The manager's callback ends the session under the same lock that
 * guards begin and cancel. The progress view model raises PropertyChanged only when a value
 * actually changes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using HashCompare = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

namespace Da;

public static partial class Program
{
    // Model.Equals(Model): the fields after title and processingDisplay (the list controllers, manager and view model by reference).
    internal static bool modelEqualsFromDataset(Model @this, Model that, Unit unitVar) =>
        @this._dataset.Equals(that._dataset) && HashCompare.PhysicalEqualityIntrinsic(@this._timelineListBox, that._timelineListBox)
        && modelEqualsFromReportListBox(@this, that, LanguagePrimitives.GenericEqualityERComparer, unitVar);

    /// A calculation in progress: its cancellation token; disposing it ends the session.
    public partial class CancellationSession
    {
        /// <summary>
        /// The creator decides what disposing does; the session only stores the callback.
        /// </summary>
        internal CancellationSession(CancellationToken token, FSharpFunc<Unit, Unit> onDispose)
        {
            this.token = token;
            this.onDispose = onDispose;
        }

        public CancellationToken Token => token;

        /// <summary>
        /// Each Dispose call runs the callback again; the session itself does not track whether it
        /// has already been disposed.
        /// </summary>
        public void Dispose() => onDispose.Invoke(null);
    }

    /// Holds the cancellation source of the one calculation that may run at a time.
    public partial class CancellationSessionManager
    {
        public CancellationSessionManager() => sync = new object();

        public CancellationSession BeginSession()
        {
            // Beginning, cancelling and ending all lock sync, so none of them interleave on the
            // manager's state.
            lock (sync) return beginSession(this, null);
        }

        public void TryCancelCurrentSession()
        {
            lock (sync) cancelSession(this, null);
        }
    }

    // ends the session of the manager
    internal sealed partial class EndSessionOnDispose
    {
        internal EndSessionOnDispose(CancellationSessionManager @this) => this.@this = @this;

        public override Unit Invoke(Unit unitVar)
        {
            // Takes the manager's sync lock, so ending a session cannot overlap BeginSession or
            // TryCancelCurrentSession.
            lock (@this.sync) endSession(@this, null);
            return null;
        }
    }

    /// The progress overlay's view model: the stage of the calculation and its percentage.
    public partial class CalculationProgressVM
    {
        public CalculationProgressVM()
        {
            propertyChangedEvent = new FSharpEvent<PropertyChangedEventHandler, PropertyChangedEventArgs>();
            // Read once at construction, so NumLogicalCores and CpuDescription never change
            // afterwards.
            numLogicalCores = Environment.ProcessorCount;
            cpuDescription = $"{numLogicalCores} logical cores";
            stageName = "";
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add => propertyChangedEvent.Publish.AddHandler(value);
            remove => propertyChangedEvent.Publish.RemoveHandler(value);
        }

        void set<T>(ref T field, T value, string name)
        {
            // Uses Object.Equals, so setting PercentComplete to 40 twice raises PropertyChanged
            // only once.
            if (!Equals(field, value))
            {
                field = value;
                propertyChangedEvent.Trigger(this, new PropertyChangedEventArgs(name));
            }
        }

        public int StageNum { get => stageNum; set => set(ref stageNum, value, nameof(StageNum)); }
        public int NumStages { get => numStages; set => set(ref numStages, value, nameof(NumStages)); }
        public int PercentComplete { get => percentComplete; set => set(ref percentComplete, value, nameof(PercentComplete)); }
        public int NumLogicalCores => numLogicalCores;
        public string CpuDescription => cpuDescription;
    }
}
