/*
 * Tests SerialIn and SerialOut against a pseudo-terminal that socat creates; its other end is a
 * file or a timed shell script. Each test gets its own temporary directory. Port starts socat,
 * waits for the link, and points COREDLL_COM7 or COREDLL_COM8 at a device path. Listener, Writer
 * and Chunks build configured components and timed replies. Events come through the message loop,
 * so tests pump until a flag is set or five seconds pass, then close the port; Dispose kills socat
 * if it is running and deletes the directory.
 */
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
        /// <summary>
        /// xUnit makes a new instance for each test, so reply, chunk and link files never collide
        /// between tests.
        /// </summary>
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
            // Options go before the pty address. For example, "-u pty,rawer,link=<dir>/com7
            // CREATE:<dir>/received" copies only from the pty into the file.
            socat = Process.Start(new ProcessStartInfo("socat", options + "pty,rawer,link=" + port + " " + otherEnd) { UseShellExecute = false });
            // Waits at most 100 × 20 ms = 2 s for the link; if it never appears, the test fails
            // later rather than here.
            for (int i = 0; i < 100 && !File.Exists(port); i++)
                Thread.Sleep(20);
            Environment.SetEnvironmentVariable("COREDLL_COM7", port);
            return port;
        }

        static void PumpUntil(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            // DoEvents runs the messages that deliver the components' events. The 5 s cap stops
            // without failing and leaves the verdict to the assertions.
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
            // An empty reply runs only "sleep 5", so nothing is sent and the pty stays open for
            // the timeout test. Otherwise the file is sent half a second after socat starts.
            Port(reply.Length == 0 ? "SYSTEM:\"sleep 5\"" : "\"SYSTEM:sleep 0.5; cat " + replyFile + "; sleep 5\"");
            var serialIn = TrialNotice.Dismiss(() => new SerialIn());
            serialIn.CommPort = 7;
            // 3000 ms is far longer than any scripted delay, so only tests that lower it see
            // TimeOut.
            serialIn.ReadTimeOut = 3000;
            return serialIn;
        }

        /// <summary>
        /// Shell text that sends the chunks 0.3 s apart, so that each comes in its own comm event.
        /// </summary>
        string Chunks(params string[] chunks)
        {
            string script = "";
            for (int i = 0; i < chunks.Length; i++)
            {
                string file = Path.Combine(dir, "chunk" + i);
                File.WriteAllText(file, chunks[i]);
                // Chunks("OK", " 1", "7\r") gives "sleep 0.3; cat chunk0; sleep 0.3; cat chunk1;
                // sleep 0.3; cat chunk2; ". The trailing "; " lets callers append more commands.
                script += "sleep 0.3; cat " + file + "; ";
            }
            return script;
        }

        /// <summary>
        /// A SerialOut on port 7 that writes a line and waits for a reply that ends in a CR; the
        /// other end runs the shell text.
        /// </summary>
        SerialOut Writer(string otherEnd)
        {
            // otherEnd must end in "; " because "sleep 5" is appended directly and keeps the pty
            // open after the reply.
            Port("\"SYSTEM:" + otherEnd + "sleep 5\"");
            var serialOut = TrialNotice.Dismiss(() => new SerialOut());
            serialOut.CommPort = 7;
            // The scripts' "read a" waits for this newline, so no reply starts before the write.
            serialOut.OutputString = "PING\n";
            serialOut.ResponseExpected = true;
            serialOut.TerminatorType = TerminatorTypeValues.CR;
            serialOut.ReadTimeOut = 3000;
            return serialOut;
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

            // 8 bytes is the length of "SET 42\r\n", so the file holds the whole write before it
            // is read.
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
            // The reply is six bytes but AmountRead must be 5, so the terminator is not counted.
            Assert.Equal(5, amount);
            // Matching thread ids shows DataReady ran on the pumping test thread.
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
            // 300 ms expires well inside the silent 5 s sleep, so only TimeOut may fire.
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

            // No pumping happens before this check, so ErrorEvent must have been raised inside
            // Operate.
            Assert.Equal("Port could not be opened.", status);
            Assert.False(serialOut.PortOpen);
        }

        [Theory]
        [InlineData(TerminatorTypeValues.None)]
        [InlineData(TerminatorTypeValues.CR)]
        public void SerialInGathersTheWholeReplyFromSeveralChunks(TerminatorTypeValues terminator)
        {
            // The pieces arrive 0.3 s apart. With CR, the reply ends at the "\r"; with None, at
            // the sixth byte. Both give "OK 17\r".
            Port("\"SYSTEM:sleep 0.5; " + Chunks("OK", " 1", "7\r") + "sleep 5\"");
            var serialIn = TrialNotice.Dismiss(() => new SerialIn());
            serialIn.CommPort = 7;
            serialIn.ReadTimeOut = 3000;
            serialIn.TerminatorType = terminator;
            serialIn.ResponseLength = 6;
            serialIn.ResponseFormat = ResponseFormatValues.ByteArray;
            byte[] response = null;
            serialIn.DataReady += (s, e) => response = (byte[])serialIn.Response;
            serialIn.Operate();
            PumpUntil(() => response != null);
            serialIn.Close();

            Assert.Equal(Encoding.ASCII.GetBytes("OK 17\r"), response);
        }

        [Theory]
        [InlineData(TerminatorTypeValues.None)]
        [InlineData(TerminatorTypeValues.CR)]
        public void SerialOutGathersTheWholeReplyFromSeveralChunks(TerminatorTypeValues terminator)
        {
            var serialOut = Writer("read a; " + Chunks("OK", " 1", "7\r"));
            serialOut.TerminatorType = terminator;
            serialOut.ResponseLength = 6;
            serialOut.ResponseFormat = ResponseFormatValues.ByteArray;
            byte[] response = null;
            serialOut.DataReady += (s, e) => response = (byte[])serialOut.Response;
            serialOut.Operate();
            PumpUntil(() => response != null);
            serialOut.Close();

            Assert.Equal(Encoding.ASCII.GetBytes("OK 17\r"), response);
        }

        [Fact]
        public void SerialOutHandsOnOnlyAWholeReplyThatCameAfterTheTimeOut()
        {
            // The reply starts 0.5 + 0.3 = 0.8 s after PING, past the 300 ms timeout. TimeOut
            // fires first, and DataReady must still carry the whole "OK 17\r", not a fragment.
            var serialOut = Writer("read a; sleep 0.5; " + Chunks("OK", " 17\r"));
            serialOut.ReadTimeOut = 300;
            bool timedOut = false;
            string response = null;
            serialOut.TimeOut += (s, e) => timedOut = true;
            serialOut.DataReady += (s, e) => response = (string)serialOut.Response;
            serialOut.Operate();
            PumpUntil(() => response != null);
            serialOut.Close();

            Assert.True(timedOut);
            Assert.Equal("OK 17\r", response);
        }

        [Fact]
        public void SerialOutReadsTheReplyAfterATimeOutClosedThePort()
        {
            // The script needs two lines before replying, so the first Operate times out and only
            // the second gets "OK\r", after a reopen.
            var serialOut = Writer("read a; read b; " + Chunks("OK\r"));
            serialOut.CloseAfterWrite = true;
            serialOut.ReadTimeOut = 300;
            bool timedOut = false;
            string response = null;
            serialOut.TimeOut += (s, e) => timedOut = true;
            serialOut.DataReady += (s, e) => response = (string)serialOut.Response;
            serialOut.Operate();
            PumpUntil(() => timedOut);
            serialOut.ReadTimeOut = 3000;
            serialOut.Operate();
            PumpUntil(() => response != null);
            serialOut.Close();

            Assert.Equal("OK\r", response);
        }

        [Fact]
        public void SerialOutTimesASecondOperateFromItsOwnStart()
        {
            var serialOut = Writer("read a; " + Chunks("OK\r"));
            serialOut.ReadTimeOut = 1000;
            bool timedOut = false;
            string response = null;
            serialOut.TimeOut += (s, e) => timedOut = true;
            serialOut.DataReady += (s, e) => response = (string)serialOut.Response;
            var watch = Stopwatch.StartNew();
            serialOut.Operate();
            // Waits at least 500 ms before the second Operate. A timeout timed from the first
            // start would come about 500 ms after the restart; the 900 ms bound rejects that.
            PumpUntil(() => response != null && watch.ElapsedMilliseconds >= 500);
            watch.Restart();
            serialOut.Operate();
            PumpUntil(() => timedOut);
            serialOut.Close();

            Assert.Equal("OK\r", response);
            Assert.InRange(watch.ElapsedMilliseconds, 900, 5000);
        }

        [Fact]
        public void UISafeInvokerBeginInvokeGivesAResultThatCompletes()
        {
            using (var invoker = new SerialIO.UISafeInvoker())
            {
                bool ran = false;
                // The result may only complete once pumping runs the delegate; its wait handle
                // must then be signalled as well.
                IAsyncResult result = invoker.BeginInvoke((s, e) => ran = true);
                PumpUntil(() => result.IsCompleted);

                Assert.True(ran);
                Assert.True(result.AsyncWaitHandle.WaitOne(0));
            }
        }
    }
}
