/*
 * Moves calls onto the thread that created it, using a hidden Windows CE message window. Each call
 * wraps the handler, sender and arguments in an InvokerData held by a GCHandle, whose IntPtr
 * travels as the message's lParam. Invoke sends the message and blocks until WndProc has run the
 * handler; BeginInvoke posts it and returns at once.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.WindowsCE.Forms;

namespace SerialIO
{
    public class UISafeInvoker : MessageWindow
    {
        private const int WM_USER = 0x0400;
        /// <summary>
        /// Private message number just above WM_USER; it marks invoke requests in WndProc.
        /// </summary>
        public const int WM_INVOKEMETHOD = WM_USER + 1;

        [DllImport("coredll.dll", EntryPoint = "SendMessage")]
        private static extern int Win32_SendMessage(IntPtr hWnd, int msg, short wParam, IntPtr lParam);

        [DllImport("coredll.dll", EntryPoint = "PostMessage")]
        private static extern int Win32_PostMessage(IntPtr hWnd, int msg, short wParam, IntPtr lParam);

        /// <summary>
        /// The base window procedure runs first, and other messages pass through untouched.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == UISafeInvoker.WM_INVOKEMETHOD)
            {
                // Frees the GCHandle while reading it, so each handle is released here once its
                // message arrives.
                InvokerData data = InvokerData.CreateFromHandle(m.LParam);
                data.eventHandler(data.sender, data.eventArgs);
                if (data.asyncResult != null)
                    data.asyncResult.SetCompleted();
            }
        }

        public void Invoke(EventHandler eventHandler)
        {
            Invoke(eventHandler, null, EventArgs.Empty);
        }

        /// Invokes on the main UI thread, using method: SendMessage().
        /// <param name="eventHandler">The eventHandler to invoke</param>
        /// <param name="sender">The object that raised the event</param>
        /// <param name="eventArgs">An instance of EventArgs</param>
        public void Invoke(EventHandler eventHandler, object sender, EventArgs eventArgs)
        {
            IntPtr hInvokerData = InvokerData.CreateAsHandle(eventHandler, sender, eventArgs, null);
            Win32_SendMessage(Hwnd, WM_INVOKEMETHOD, 0, hInvokerData);
        }

        public IAsyncResult BeginInvoke(EventHandler eventHandler)
        {
            return BeginInvoke(eventHandler, null, EventArgs.Empty);
        }

        public IAsyncResult BeginInvoke(EventHandler eventHandler, object sender, EventArgs eventArgs)
        {
            /// PostMessage is asynchronous and cannot take any args in the general
            /// case (although we could certainly do a post with an special ptr to a
            /// struct :)
            InvokerAsyncResult asyncResult = new InvokerAsyncResult(null);
            IntPtr hInvokerData = InvokerData.CreateAsHandle(eventHandler, sender, eventArgs, asyncResult);
            Win32_PostMessage(Hwnd, WM_INVOKEMETHOD, 0, hInvokerData);
            return asyncResult;
        }
    }
}
