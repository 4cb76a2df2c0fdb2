/*
 * Stand-in for Microsoft.WindowsCE.Forms.MessageWindow and Message of the Windows CE host (not the
 * real ones). A MessageWindow is a hidden WinForms control made on the constructing thread; its
 * handle is its Hwnd. The coredll stand-in hands SendMessage and PostMessage for that handle to
 * Deliver: a sent message runs WndProc on the window's thread and returns after, a posted one is
 * queued to that thread and returns at once.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
    public struct Message
    {
        public IntPtr HWnd;
        public int Msg;
        public IntPtr WParam;
        public IntPtr LParam;
        public IntPtr Result;
    }

    public class MessageWindow : IDisposable
    {
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        delegate int MessageHandler(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, int post, out IntPtr result);

        [DllImport("coredll.dll")]
        static extern void CoredllSetMessageHandler(MessageHandler handler);

        static readonly Dictionary<IntPtr, MessageWindow> windows = new Dictionary<IntPtr, MessageWindow>();
        static readonly MessageHandler handler = Deliver;

        static MessageWindow()
        {
            CoredllSetMessageHandler(handler);
        }

        readonly Control window = new Control();
        readonly IntPtr hwnd;

        public MessageWindow()
        {
            hwnd = window.Handle;
            lock (windows)
                windows[hwnd] = this;
        }

        public IntPtr Hwnd
        {
            get { return hwnd; }
        }

        protected virtual void WndProc(ref Message m)
        {
        }

        public void Dispose()
        {
            lock (windows)
                windows.Remove(hwnd);
            window.Dispose();
        }

        static int Deliver(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, int post, out IntPtr result)
        {
            MessageWindow target;
            result = IntPtr.Zero;
            lock (windows)
                if (!windows.TryGetValue(hwnd, out target))
                    return 0;
            Message m = new Message { HWnd = hwnd, Msg = msg, WParam = wParam, LParam = lParam };
            MethodInvoker run = () => target.WndProc(ref m);
            if (post != 0)
                target.window.BeginInvoke(run);
            else if (target.window.InvokeRequired)
                target.window.Invoke(run);
            else
                run();
            result = m.Result;
            return 1;
        }
    }
}
