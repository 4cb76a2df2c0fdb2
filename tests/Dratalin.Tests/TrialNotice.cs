using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dratalin.Tests
{
    /// <summary>
    /// The components show their "Thank you for trying ..." box when made; a test closes it as a
    /// user would, from a timer that runs inside the box's own message loop.
    /// </summary>
    static class TrialNotice
    {
        public static T Dismiss<T>(Func<T> create)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                    box.Close();
            };
            timer.Start();
            try { return create(); }
            finally { timer.Dispose(); }
        }
    }
}
