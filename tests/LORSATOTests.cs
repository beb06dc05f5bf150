/*
 * Tests the LORSATO library in two ways. JobTests runs each command against the control-unit
 * program on /dev/ttyUSB0; xUnit builds a new JobTests for each test, whose constructor connects
 * and whose Dispose disconnects, so tests share the unit's stored values but not a connection.
 * ErrorPathTests opens both ends of a socat pseudo-terminal pair, so a test can place the reply
 * before a command runs and then read what the command sent. Parallel runs are turned off because
 * both classes wait on timed replies.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using namespace_LORSATO;
using Xunit;

// Every command waits 50 ms for its answer, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LORSATO.Tests
{
    /// <summary>
    /// The jobs, against the control unit's stand-in that stubs/with-unit.sh puts on /dev/ttyUSB0,
    /// joined as a caller joins them: a new SerialPort and RichTextBox, then ASCAT10_connect.
    /// </summary>
    public class JobTests : IDisposable
    {
        readonly SerialPort port = new SerialPort();
        readonly RichTextBox box = new RichTextBox();
        readonly namespace_LORSATO.LORSATO unit;

        public JobTests()
        {
            unit = new namespace_LORSATO.LORSATO(port, box);
            // Passing the log as the failure message shows what the port scan tried when no unit
            // is found.
            Assert.True(unit.ASCAT10_connect(), box.Text);
        }

        public void Dispose() => unit.ASCAT10_disconnect();

        // The log shows each sent or received byte as a character followed by a space.
        static string Echoed(string frame) => string.Concat(frame.Select(c => c + " ")) + "\r\n";

        [Fact]
        public void ConnectFindsTheUnitByThePortScanAndDisconnects()
        {
            // The port was built without a name, so this name can only have come from the scan in
            // ASCAT10_connect.
            Assert.Equal("/dev/ttyUSB0", port.PortName);
            Assert.EndsWith("Connect to: /dev/ttyUSB0\r\n(*)\r\n", box.Text);
            // A repeated connect closes the open port before the scan sets its name again.
            Assert.True(unit.ASCAT10_connect(), box.Text);
            Assert.True(unit.ASCAT10_CMDconnect());
            unit.ASCAT10_disconnect();
            Assert.False(port.IsOpen);
            // A second disconnect on the already closed port must return without throwing for the
            // test to pass.
            unit.ASCAT10_disconnect();
        }

        [Fact]
        public void ReadsTheIdentity()
        {
            Assert.Equal("SW-Version: 01.07\r\n\0", unit.ASCAT10_CMDreadSWversion());
            // The third place may be NUL: after WritesSerialNumberAndHwNumberEchoingTheFrames the
            // unit holds the two-character "07", so the read returns "07" and a NUL.
            Assert.Matches(@"^HW-Version: \d\d[\d\0]\r\n\0$", unit.ASCAT10_CMDreadHWversion());
            Assert.Matches(@"^Serial-Nr: \d{9}\r\n\0$", unit.ASCAT10_CMDreadSerialNr());
            Assert.Equal("ECU-ID: ASC010\r\n\0", unit.ASCAT10_CMDreadEcuId());
        }

        [Fact]
        public void WritesTheDateAndReadsItBack()
        {
            // 20261213 is split into year 2026, month 12 and day 13, which the unit stores as
            // separate values of 4, 2 and 2 characters.
            Assert.True(unit.ASCAT10_CMDwriteDate(20261213));
            Assert.Equal("Date: 2026-12-13\r\n\0", unit.ASCAT10_CMDreadDate());
        }

        [Fact]
        public void WritesSerialNumberAndHwNumberEchoingTheFrames()
        {
            // 42 must go out zero-padded to nine digits, "000000042", and 7 as "07", because the
            // unit answers only values of exactly the expected length.
            Assert.True(unit.ASCAT10_CMDwriteSerialNr(42));
            Assert.True(unit.ASCAT10_CMDwriteHwNr(7));
            Assert.Contains("Sending: " + Echoed("$W serialnr 000000042*") + "Receiving: " + Echoed("OK*") +
                            "Sending: " + Echoed("$W hwversion 07*") + "Receiving: " + Echoed("OK*"), box.Text);
            Assert.Equal("Serial-Nr: 000000042\r\n\0", unit.ASCAT10_CMDreadSerialNr());
        }

        [Fact]
        public void LocksTheUnit()
        {
            Assert.True(unit.ASCAT10_CMDwriteLock());
            Assert.Contains("Sending: " + Echoed("$W lock*") + "Receiving: " + Echoed("OK*"), box.Text);
        }

        [Fact]
        public void FormatResetsTheConfiguration()
        {
            Assert.True(unit.ASCAT10_CMDwriteAKS(1));
            Assert.True(unit.ASCAT10_CMDwritePedalwert(123));
            Assert.True(unit.ASCAT10_CMDformatConfig());
            Assert.Contains("Sending: " + Echoed("$W format*") + "Receiving: " + Echoed("OK*"), box.Text);
            // Format restores the starting values, where aks is "0" and pedalwert is "050", read
            // back as 50.
            Assert.Equal(0, unit.ASCAT10_CMDreadAKS());
            Assert.Equal(50, unit.ASCAT10_CMDreadPedalwert());
        }

        [Fact]
        public void WritesTheMaskWithAByteThatEqualsTheTerminator()
        {
            // One byte of 0x122A is 0x2A, the '*' terminator; the unit reads the two mask bytes by
            // count, so this byte must not end the frame.
            Assert.True(unit.ASCAT10_CMDwriteMask(0x122A));
            Assert.Equal(0x122A, unit.ASCAT10_CMDreadMask());
        }

        [Fact]
        public void SwitchesEachFunctionOnAndOff()
        {
            var switches = new (Func<int, bool> write, Func<int> read)[]
            {
                (unit.ASCAT10_CMDwriteAKS, unit.ASCAT10_CMDreadAKS),
                (unit.ASCAT10_CMDwriteDeleter, unit.ASCAT10_CMDreadDeleter),
                (unit.ASCAT10_CMDwriteMSA, unit.ASCAT10_CMDreadMSA),
                (unit.ASCAT10_CMDwriteASD, unit.ASCAT10_CMDreadASD),
            };
            foreach (var (write, read) in switches)
            {
                Assert.True(write(1));
                Assert.Equal(1, read());
                Assert.True(write(0));
                Assert.Equal(0, read());
            }
        }

        [Fact]
        public void WritesAndReadsTheLimits()
        {
            // Each limit is a four-character value, so 725 and 36 must be sent as "0725" and
            // "0036"; 9999 is the largest that fits.
            Assert.True(unit.ASCAT10_CMDwriteCloseMIN(725));
            Assert.True(unit.ASCAT10_CMDwriteCloseMAX(8100));
            Assert.True(unit.ASCAT10_CMDwriteOpenMIN(36));
            Assert.True(unit.ASCAT10_CMDwriteOpenMAX(9999));
            Assert.Equal(725, unit.ASCAT10_CMDreadCloseMIN());
            Assert.Equal(8100, unit.ASCAT10_CMDreadCloseMAX());
            Assert.Equal(36, unit.ASCAT10_CMDreadOpenMIN());
            Assert.Equal(9999, unit.ASCAT10_CMDreadOpenMAX());
        }

        [Fact]
        public void WritesAndReadsThePedalwert()
        {
            // Pedalwert takes three characters, so 42 goes out as "042".
            Assert.True(unit.ASCAT10_CMDwritePedalwert(42));
            Assert.Equal(42, unit.ASCAT10_CMDreadPedalwert());
        }
    }

    /// <summary>
    /// The error paths, on a pseudo-terminal pair whose far end the test drives itself.
    /// </summary>
    public class ErrorPathTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly Process socat;
        readonly SerialPort port, farEnd;
        readonly RichTextBox box = new RichTextBox();
        readonly namespace_LORSATO.LORSATO unit;

        public ErrorPathTests()
        {
            Directory.CreateDirectory(dir);
            // socat creates the links A and B on its own schedule, so the loop below waits until
            // both exist before they are opened.
            socat = Process.Start("socat", $"pty,raw,echo=0,link={dir}/A pty,raw,echo=0,link={dir}/B");
            while (!File.Exists(dir + "/A") || !File.Exists(dir + "/B")) Thread.Sleep(50);
            port = new SerialPort(dir + "/A");
            farEnd = new SerialPort(dir + "/B");
            port.Open();
            farEnd.Open();
            // The unit is built on an already open port and never connects, so no port scan runs
            // and every frame reaches farEnd.
            unit = new namespace_LORSATO.LORSATO(port, box);
        }

        public void Dispose()
        {
            port.Close();
            farEnd.Close();
            socat.Kill();
            Directory.Delete(dir, true);
        }

        // Puts a reply in the port's input buffer before the command that will read it is sent.
        void Answer(string reply)
        {
            farEnd.Write(reply);
            // The pause lets the reply cross the pseudo-terminal into the port's buffer before the
            // command reads it.
            Thread.Sleep(100);
        }

        [Fact]
        public void NoAnswerGivesMinusOneFalseOrADash()
        {
            Assert.False(unit.ASCAT10_CMDconnect());
            Assert.Equal("SW-Version: -\r\n", unit.ASCAT10_CMDreadSWversion());
            Assert.Equal(-1, unit.ASCAT10_CMDreadMask());
            Assert.False(unit.ASCAT10_CMDwriteDate(20261213));
            // With nothing written on the far end, each of the four calls times out and logs one
            // "no answer".
            Assert.Equal(4, box.Text.Split(new[] { "no answer \r\n" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void DateIsADashWhenALaterPartGetsNoAnswer()
        {
            Answer("2026");
            Assert.Equal("Date: -\r\n", unit.ASCAT10_CMDreadDate());
            Thread.Sleep(100);
            // The read stops at the month that gets no answer, so no request for the day is sent.
            Assert.Equal("$R year*$R month*", farEnd.ReadExisting());
        }

        [Fact]
        public void AReplyOtherThanOkGivesFalse()
        {
            Answer("NO*");
            Assert.False(unit.ASCAT10_CMDconnect());
            // A reply that starts like OK but differs is refused as well.
            Answer("OX*");
            Assert.False(unit.ASCAT10_CMDwriteLock());
        }

        [Fact]
        public void AnOnOffValueOtherThanZeroOrOneSendsNothing()
        {
            Assert.False(unit.ASCAT10_CMDwriteAKS(2));
            Thread.Sleep(100);
            // An on/off value of 2 sends no frame, yet the log still records "no answer".
            Assert.Equal(0, farEnd.BytesToRead);
            Assert.Contains("no answer", box.Text);
        }
    }
}
