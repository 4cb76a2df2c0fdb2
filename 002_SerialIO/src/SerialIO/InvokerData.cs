/*
 * Carries one handler call across a window message. CreateAsHandle builds the data and allocates a
 * GCHandle, whose IntPtr keeps the object alive while it waits in the message queue.
 * CreateFromHandle resolves the handle back and by default frees it. Each handle must be resolved
 * with release exactly once, because a freed handle cannot be read or freed again.
 */
using System;
using System.Runtime.InteropServices;

namespace SerialIO
{
    class InvokerData
    { 
        /// <summary>
        /// An object that represents the arguments that can be easily passed with PostMessage
        /// This is encapsulated in a class so that we can easilly create it from an IntPtr handle
        /// and convert it back. Note that this is unsafe w/o taking more care!
        /// </summary>

        internal object sender;
        internal EventArgs eventArgs;
        internal EventHandler eventHandler;
        internal InvokerAsyncResult asyncResult;

        /// Create from args.
        internal static InvokerData Create(EventHandler eventHandler, object sender, EventArgs eventArgs, InvokerAsyncResult asyncResult)
        {
            InvokerData invokerData = new InvokerData();
            invokerData.eventHandler = eventHandler;
            invokerData.sender = sender;
            invokerData.eventArgs = eventArgs;
            invokerData.asyncResult = asyncResult;
            return invokerData;
        }

        /// Get an IntPtr for data that represents an instance of this object.
        /// <param name="eventHandler">the event handler to invoke</param>
        internal static IntPtr CreateAsHandle(EventHandler eventHandler, object sender, EventArgs eventArgs, InvokerAsyncResult asyncResult)
        {
            InvokerData invokerData = InvokerData.Create(eventHandler, sender, eventArgs, asyncResult);
            // A normal, non-pinned handle: the object may move in memory, but it stays reachable
            // until Free is called.
            return (IntPtr)GCHandle.Alloc(invokerData);
        }

        /// Convert an IntPtr (of data) into an instance of this object.
        /// <param name="hData">the value to convert from</param>
        internal static InvokerData CreateFromHandle(IntPtr hData)
        {
            return CreateFromHandle(hData, true);
        }

        /// <summary>
        /// Pass false to read the data while leaving the handle allocated for a later call.
        /// </summary>
        internal static InvokerData CreateFromHandle(IntPtr hData, bool releaseHandle)
        {
            GCHandle h = (GCHandle)hData;
            InvokerData invokerData = (InvokerData)h.Target;
            if (releaseHandle)
                h.Free();
            return invokerData;
        }
    }
}
