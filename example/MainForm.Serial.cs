using System;
using System.Drawing;
using System.Windows.Forms;
using Dratalin;

namespace Example
{
    partial class MainForm
    {
        /// <summary>
        /// 002: SerialOut writes the text with a CR to COM2; SerialIn listens on COM1 and shows
        /// what arrives. Join the two with a pty pair (see the README).
        /// </summary>
        partial void AddSerial()
        {
            var serialOut = new SerialOut { CommPort = 2, TerminatorType = TerminatorTypeValues.CR };
            var serialIn = new SerialIn { CommPort = 1, TerminatorType = TerminatorTypeValues.CR, ReadTimeOut = 0 };

            var page = new Panel { Size = new Size(460, 60) };
            var output = new TextBox { Text = "SET 42", Bounds = new Rectangle(0, 0, 220, 20) };
            var send = new Button { Text = "Send", Bounds = new Rectangle(230, 0, 90, 22) };
            var status = new Label { Bounds = new Rectangle(0, 30, 460, 30) };
            serialIn.DataReady += (s, e) => status.Text = "COM1 received: " + serialIn.Response;
            serialIn.ErrorEvent += (s, e) => status.Text = "COM1: " + serialIn.Status;
            serialOut.ErrorEvent += (s, e) => status.Text = "COM2: " + serialOut.Status;
            send.Click += (s, e) =>
            {
                serialOut.OutputString = output.Text;
                serialOut.Operate();
            };
            page.Controls.AddRange(new Control[] { output, send, status });
            Show("Serial", page);
            serialIn.Operate();
        }
    }
}
