/*
 * Carries the outcome of four asynchronous service calls to their completion handlers. Each class
 * derives from AsyncCompletedEventArgs and keeps the raw reply array handed to its constructor.
 * Result exposes the first element of that array, cast to the call's return type. Reading Result
 * first runs the base class check, so a failed or cancelled call surfaces as an exception instead
 * of a value.
 */
namespace ClientRecorder.ScreenRecorderService {
    using System;
    
    
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these members rather than into them.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ServiceRequiresSecureTransportCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Raw reply values from the service call; only element 0 is ever read.
        /// </summary>
        private object[] results;
        
        public ServiceRequiresSecureTransportCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                // Throws instead of returning when the call failed (Error wrapped in a
                // TargetInvocationException) or was cancelled (InvalidOperationException), so
                // handlers should check Error and Cancelled before reading Result.
                base.RaiseExceptionIfNecessary();
                // Unboxing a null or non-bool element throws (NullReferenceException or
                // InvalidCastException), so a reply without a value cannot be read as false.
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetSettingsForEmployeeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetSettingsForEmployeeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public ScreenRecordingComm.ScreenRecordingSettings Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ScreenRecordingComm.ScreenRecordingSettings)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CheckWithServerCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public CheckWithServerCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public int Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class IsServerConnectedCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public IsServerConnectedCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
}
