using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Dratalin.Tests
{
    /// <summary>
    /// Port 7 is one end of a pty that socat makes; the other end is a file or a shell command.
    /// The coredll stand-in opens the device that COREDLL_COM7 names.
    /// </summary>
    public sealed class SerialTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Process socat;

        public SerialTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            if (socat != null && !socat.HasExited)
                socat.Kill();
            Directory.Delete(dir, true);
        }

        string Port(string otherEnd, string options = "")
        {
            string port = Path.Combine(dir, "com7");
            socat = Process.Start(new ProcessStartInfo("socat", options + "pty,rawer,link=" + port + " " + otherEnd) { UseShellExecute = false });
            for (int i = 0; i < 100 && !File.Exists(port); i++)
                Thread.Sleep(20);
            Environment.SetEnvironmentVariable("COREDLL_COM7", port);
            return port;
        }

        static void PumpUntil(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 5000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        SerialIn Listener(byte[] reply)
        {
            string replyFile = Path.Combine(dir, "reply");
            File.WriteAllBytes(replyFile, reply);
            Port(reply.Length == 0 ? "SYSTEM:\"sleep 5\"" : "\"SYSTEM:sleep 0.5; cat " + replyFile + "; sleep 5\"");
            var serialIn = TrialNotice.Dismiss(() => new SerialIn());
            serialIn.CommPort = 7;
            serialIn.ReadTimeOut = 3000;
            return serialIn;
        }

        [Fact]
        public void SerialOutWritesItsStringWithTheTerminator()
        {
            string received = Path.Combine(dir, "received");
            Port("CREATE:" + received, "-u ");
            var serialOut = TrialNotice.Dismiss(() => new SerialOut());
            serialOut.CommPort = 7;
            serialOut.OutputString = "SET 42";
            serialOut.TerminatorType = TerminatorTypeValues.CRLF;
            serialOut.CloseAfterWrite = true;
            serialOut.Operate();

            PumpUntil(() => File.Exists(received) && new FileInfo(received).Length >= 8);
            Assert.Equal("No Errors", serialOut.Status);
            Assert.Equal("SET 42\r\n", File.ReadAllText(received));
        }

        [Fact]
        public void SerialInRaisesDataReadyOnTheUiThreadWhenTheTerminatorArrives()
        {
            var serialIn = Listener(Encoding.ASCII.GetBytes("OK 17\r"));
            serialIn.TerminatorType = TerminatorTypeValues.CR;
            string response = null;
            int amount = 0, thread = 0;
            serialIn.DataReady += (s, e) =>
            {
                response = (string)serialIn.Response;
                amount = serialIn.AmountRead;
                thread = Thread.CurrentThread.ManagedThreadId;
            };
            serialIn.Operate();
            PumpUntil(() => response != null);
            serialIn.Close();

            Assert.Equal("OK 17\r", response);
            Assert.Equal(5, amount);
            Assert.Equal(Thread.CurrentThread.ManagedThreadId, thread);
        }

        [Fact]
        public void SerialInReadsTheResponseLengthAsBytes()
        {
            var serialIn = Listener(new byte[] { 1, 2, 3, 4 });
            serialIn.ResponseFormat = ResponseFormatValues.ByteArray;
            serialIn.ResponseLength = 4;
            byte[] response = null;
            serialIn.DataReady += (s, e) => response = (byte[])serialIn.Response;
            serialIn.Operate();
            PumpUntil(() => response != null);
            serialIn.Close();

            Assert.Equal(new byte[] { 1, 2, 3, 4 }, response);
        }

        [Fact]
        public void SerialInRaisesTimeOutWhenNothingIsSent()
        {
            var serialIn = Listener(new byte[0]);
            serialIn.ReadTimeOut = 300;
            bool timedOut = false, ready = false;
            serialIn.TimeOut += (s, e) => timedOut = true;
            serialIn.DataReady += (s, e) => ready = true;
            serialIn.Operate();
            PumpUntil(() => timedOut);
            serialIn.Close();

            Assert.True(timedOut);
            Assert.False(ready);
        }

        [Fact]
        public void APortThatCannotBeOpenedRaisesErrorEvent()
        {
            Environment.SetEnvironmentVariable("COREDLL_COM8", Path.Combine(dir, "no-such-device"));
            var serialOut = TrialNotice.Dismiss(() => new SerialOut());
            serialOut.CommPort = 8;
            serialOut.OutputString = "PING";
            string status = null;
            serialOut.ErrorEvent += (s, e) => status = serialOut.Status;
            serialOut.Operate();

            Assert.Equal("Port could not be opened.", status);
            Assert.False(serialOut.PortOpen);
        }
    }
}
