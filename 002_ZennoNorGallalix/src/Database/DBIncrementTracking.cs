using System;

namespace ZennoNor.Gallalix.Database {
    // This delegate should be called when all incremental syncs are complete for an object
    public delegate void OnFinishedIncrementCB(DBIncrementTracking state);

    /// <summary>
    /// Tracking for performing a database sync with a device (or multiple devices, depending on implementation) incrementally
    /// Requires at least 2 calls to PerformNextStep after construction (needed in the case where we don't have a response
    /// from a device we are trying to sync with yet
    /// </summary>
    public abstract class DBIncrementTracking : IDisposable {
        /// <summary>
        /// Returns a nullable result, so callers must treat null as a third outcome distinct from
        /// true and false; its meaning is left to each implementation.
        /// </summary>
        public abstract Boolean? PerformNextStep();
        public abstract String StatusText { get; }
        public abstract int PercentCompleted { get; }
        public abstract bool Success { get; }

        // This will get called when the entire process is complete
        public event OnFinishedIncrementCB OnFinished;

        /// <summary>
        /// Disposing raises OnFinished, so each Dispose call fires it again; copying to a local
        /// first avoids a race if the last handler unsubscribes between the null check and the
        /// call.
        /// </summary>
        public void Dispose() {
            // Ensure that we call the delegate
            var onFinished = this.OnFinished;
            if (onFinished != null) {
                onFinished(this);
            }
        }
    }
}
