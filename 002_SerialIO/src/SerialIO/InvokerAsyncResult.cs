/*
 * Tracks completion of one invoked call. SetCompleted, called from UISafeInvoker.WndProc when the
 * data carries this object, sets IsCompleted and signals the manual-reset event behind
 * AsyncWaitHandle, which then stays signaled for every waiter.
 */
using System;
using System.Threading;

namespace SerialIO
{
    internal class InvokerAsyncResult : IAsyncResult
    {
        protected object _asyncState;
        protected ManualResetEvent _waitEvent;
        protected bool _completedSynchronously;
        protected bool _isCompleted; 

        internal InvokerAsyncResult(object asyncState) 
        {
            _asyncState = asyncState;
            _waitEvent = new ManualResetEvent(false);
        }
        
        internal void SetCompleted() 
        {
            _isCompleted = true;
            if (_waitEvent != null) 
                _waitEvent.Set();
        }

        public object AsyncState { get { return _asyncState; } }
        public WaitHandle AsyncWaitHandle { get { return _waitEvent; } }
        public bool CompletedSynchronously { get { return _completedSynchronously; } }
        public bool IsCompleted { get { return _isCompleted; } }
    }
}
