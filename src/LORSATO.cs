/*
 * Talks to a device over a serial line with short fixed frames and writes its progress into a
 * RichTextBox. ASCAT10_connect tries each serial port in turn, sets up the shared SerialPort and
 * keeps the first port whose connect frame gets a reply starting with "OK". The other public
 * methods each send one frame and read the reply; readDate and writeDate send three frames in a
 * row. Every exchange zeroes receiveBuff, fills sendBuff, writes it, sleeps Constants.AnswerWaitMs
 * and then reads whatever bytes have arrived, so a reply is found by timing alone. Read methods
 * turn the reply bytes into strings or numbers, and write methods report success when the reply
 * starts with "OK". Both buffers are fields that every method shares, so only one command may run
 * at a time.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.IO.Ports;
using AKSconfig;

namespace namespace_LORSATO
{
    /// <summary>
    /// Holds one SerialPort and one RichTextBox that the caller passes in. The class never creates
    /// the port, and ASCAT10_disconnect only closes it.
    /// </summary>
    public class LORSATO
    {
        /// <summary>
        /// ASCAT10_connect sets this port's name, baud rate and framing, and every command method
        /// then writes to it. The port has to be open before any command runs, because
        /// SerialPort.Write throws InvalidOperationException on a closed port.
        /// </summary>
        private SerialPort mySerialPort;
        /// <summary>
        /// Log target: the command methods append lines to its Text, and ASCAT10_connect empties it
        /// before scanning the ports.
        /// </summary>
        private RichTextBox myRichTextBox;
        private AKSconfig.AKSconfig myAKSconfig = new AKSconfig.AKSconfig();
        // buffer
        byte[] sendBuff = new byte[255];
        /// <summary>
        /// Both buffers hold 255 bytes and are reused by every command. receiveBuff is zeroed
        /// before each exchange, so reply positions the device did not fill read as 0. The OK
        /// checks and the digit decoders depend on this: a one-byte reply 'O' leaves receiveBuff[1]
        /// at 0, and the 'K' test fails.
        /// </summary>
        byte[] receiveBuff = new byte[255];

        /// <summary>
        /// Only stores the two references. The port is neither opened nor configured here, so it
        /// must be opened, as ASCAT10_connect does, before any command method is called.
        /// </summary>
        public LORSATO(SerialPort argSerialPort, RichTextBox argRichTextBox)
        {
            this.mySerialPort = argSerialPort;
            this.myRichTextBox = argRichTextBox;
        }

        /// <summary>
        /// Sends the 11-byte connect frame on a port that is already open and returns true when the
        /// reply begins with "OK". ASCAT10_connect calls it once for each port it manages to open.
        /// If no reply arrives it logs "no answer" and returns false. A reply that starts with
        /// anything else also returns false, but nothing is logged.
        /// </summary>
        public bool ASCAT10_CMDconnect()
        {
            int numReceived = 0;

            // Zeroing the whole buffer keeps bytes from an earlier command from being read as part
            // of a short reply, which could otherwise pass as "OK".
            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }

            this.sendBuff[0] = (byte)0x24;//'$'
            this.sendBuff[1] = (byte)0x57;//'W'
            this.sendBuff[2] = (byte)0x20;//' '
            this.sendBuff[3] = (byte)0x63;//'c'
            this.sendBuff[4] = (byte)0x6F;//'o'
            this.sendBuff[5] = (byte)0x6E;//'n'
            this.sendBuff[6] = (byte)0x6E;//'n'
            this.sendBuff[7] = (byte)0x65;//'e'
            this.sendBuff[8] = (byte)0x63;//'c'
            this.sendBuff[9] = (byte)0x74;//'t'
            this.sendBuff[10] = (byte)0x2A;//'*'
            // Write is given 11 because the frame fills indexes 0 to 10. Bytes left in sendBuff
            // past that count by a longer earlier frame are not sent.
            this.mySerialPort.Write(this.sendBuff, 0, 11);
            // The reply is found by timing alone. After this fixed wait, everything in the input
            // buffer counts as the whole answer. Bytes that arrive later stay in the driver and
            // are read at the start of the next command's reply.
            Thread.Sleep(Constants.AnswerWaitMs);
            numReceived = this.mySerialPort.BytesToRead;
            if (numReceived > 0)
            {
                // Copies the counted bytes to the start of receiveBuff, where the checks below
                // look at fixed positions.
                this.mySerialPort.Read(this.receiveBuff, 0, numReceived);
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                // DoEvents lets the form repaint the new log line while this method is still
                // running on the UI thread. It also handles pending input, so a second command
                // started from that input would share and overwrite the same buffers.
                Application.DoEvents();
                return false;
            }
            // Only the first two bytes decide the result, so any longer reply that starts with
            // "OK" is accepted.
            if ((this.receiveBuff[0] == 0x4F /*O*/) &&
               (this.receiveBuff[1] == 0x4B /*K*/))
            {
                // A third byte of '*' after OK only adds a "(*)" line to the log; the method
                // returns true either way.
                if (this.receiveBuff[2] == 0x2A)/*'*'*/
                {
                    this.myRichTextBox.Text += "(*)\r\n";
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Queries the software version and returns "SW-Version: " with the first five reply bytes
        /// as characters, then CRLF and a NUL character. If no reply arrives, it logs "no answer"
        /// and returns "SW-Version: -" with CRLF and no trailing NUL.
        /// </summary>
        public string ASCAT10_CMDreadSWversion()
        {
            int numReceived = 0;

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }

            // Every frame has the same layout: 0x24 ('$') first, then a second byte, then 0x20 (a
            // space), then the command bytes, and 0x2A ('*') as the last byte. The second byte is
            // 0x52 in the query methods and 0x57 ('W') in connect and in the write methods. The
            // count given to Write must be the index of '*' plus one, which is 13 here.
            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x52;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x73;
            this.sendBuff[4] = (byte)0x77;
            this.sendBuff[5] = (byte)0x76;
            this.sendBuff[6] = (byte)0x65;
            this.sendBuff[7] = (byte)0x72;
            this.sendBuff[8] = (byte)0x73;
            this.sendBuff[9] = (byte)0x69;
            this.sendBuff[10] = (byte)0x6F;
            this.sendBuff[11] = (byte)0x6E;
            this.sendBuff[12] = (byte)0x2A;
            this.mySerialPort.Write(this.sendBuff, 0, 13);
            Thread.Sleep(Constants.AnswerWaitMs);
            numReceived = this.mySerialPort.BytesToRead;
            if (numReceived > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numReceived);
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                // Without a reply, the version part is replaced by a single '-', so callers always
                // get text that starts with the label.
                return "SW-Version: -\r\n";
            }

            // Each byte is cast one-to-one to a char and is not decoded as UTF-8. A reply "1.02a"
            // gives "SW-Version: 1.02a\r\n\0". A three-byte reply "1.0" gives "SW-Version:
            // 1.0\0\0\r\n\0", because the unfilled positions are still zero.
            return "SW-Version: " + ((char)this.receiveBuff[0]).ToString() +
                                    ((char)this.receiveBuff[1]).ToString() +
                                    ((char)this.receiveBuff[2]).ToString() +
                                    ((char)this.receiveBuff[3]).ToString() +
                                    ((char)this.receiveBuff[4]).ToString() + "\r\n" +
                                    "\0";
        }
        /// <summary>
        /// Same exchange as the software query, but with the hardware frame. The result keeps three
        /// reply characters, so a reply "105" gives "HW-Version: 105\r\n\0". ASCAT10_CMDwriteHwNr
        /// sends the same command bytes followed by a space and two digits.
        /// </summary>
        public string ASCAT10_CMDreadHWversion()
        {
            int numReceived = 0;

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }

            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x52;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x68;
            this.sendBuff[4] = (byte)0x77;
            this.sendBuff[5] = (byte)0x76;
            this.sendBuff[6] = (byte)0x65;
            this.sendBuff[7] = (byte)0x72;
            this.sendBuff[8] = (byte)0x73;
            this.sendBuff[9] = (byte)0x69;
            this.sendBuff[10] = (byte)0x6F;
            this.sendBuff[11] = (byte)0x6E;
            this.sendBuff[12] = (byte)0x2A;
            this.mySerialPort.Write(this.sendBuff, 0, 13);
            Thread.Sleep(Constants.AnswerWaitMs);
            numReceived = this.mySerialPort.BytesToRead;
            if (numReceived > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numReceived);
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return "HW-Version: -\r\n";
            }

            // Reply bytes after index 2 are ignored. Positions the device did not send show up as
            // '\0' characters inside the returned text.
            return "HW-Version: " + ((char)this.receiveBuff[0]).ToString() +
                                    ((char)this.receiveBuff[1]).ToString() +
                                    ((char)this.receiveBuff[2]).ToString() + "\r\n" +
                                    "\0";
        }
        /// <summary>
        /// Returns "Serial-Nr: " with exactly nine reply characters, then CRLF and NUL.
        /// ASCAT10_CMDwriteSerialNr sends nine digits with the same command bytes. If no reply
        /// arrives, the method returns "Serial-Nr: -" with CRLF.
        /// </summary>
        public string ASCAT10_CMDreadSerialNr()
        {
            int numReceived = 0;

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }

            this.sendBuff[0] = 0x24;
            this.sendBuff[1] = (byte)0x52;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x73;
            this.sendBuff[4] = (byte)0x65;
            this.sendBuff[5] = (byte)0x72;
            this.sendBuff[6] = (byte)0x69;
            this.sendBuff[7] = (byte)0x61;
            this.sendBuff[8] = (byte)0x6C;
            this.sendBuff[9] = (byte)0x6E;
            this.sendBuff[10] = (byte)0x72;
            this.sendBuff[11] = (byte)0x2A;
            this.mySerialPort.Write(this.sendBuff, 0, 12);
            Thread.Sleep(Constants.AnswerWaitMs);
            numReceived = this.mySerialPort.BytesToRead;
            if (numReceived > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numReceived);
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return "Serial-Nr: -\r\n";
            }

            // Reply "123456789" gives "Serial-Nr: 123456789\r\n\0". A longer reply is cut off
            // after nine characters, and a shorter one is padded with '\0'.
            return "Serial-Nr: " + ((char)this.receiveBuff[0]).ToString() +
                                   ((char)this.receiveBuff[1]).ToString() +
                                   ((char)this.receiveBuff[2]).ToString() +
                                   ((char)this.receiveBuff[3]).ToString() +
                                   ((char)this.receiveBuff[4]).ToString() +
                                   ((char)this.receiveBuff[5]).ToString() +
                                   ((char)this.receiveBuff[6]).ToString() +
                                   ((char)this.receiveBuff[7]).ToString() +
                                   ((char)this.receiveBuff[8]).ToString() + "\r\n" +
                                    "\0";
        }
        /// <summary>
        /// Queries with the 9-byte frame and returns "ECU-ID: " with six reply characters, then
        /// CRLF and NUL. If no reply arrives, it returns "ECU-ID: -" with CRLF.
        /// </summary>
        public string ASCAT10_CMDreadEcuId()
        {
            int numReceived = 0;

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }

            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x52;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x65;
            this.sendBuff[4] = (byte)0x63;
            this.sendBuff[5] = (byte)0x75;
            this.sendBuff[6] = (byte)0x69;
            this.sendBuff[7] = (byte)0x64;
            this.sendBuff[8] = (byte)0x2A;
            this.mySerialPort.Write(this.sendBuff, 0, 9);
            Thread.Sleep(Constants.AnswerWaitMs);
            numReceived = this.mySerialPort.BytesToRead;
            if (numReceived > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numReceived);
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return "ECU-ID: -\r\n";
            }

            // Reply "A1B2C3" gives "ECU-ID: A1B2C3\r\n\0". Any reply bytes after the sixth are
            // dropped.
            return "ECU-ID: " + ((char)this.receiveBuff[0]).ToString() +
                                ((char)this.receiveBuff[1]).ToString() +
                                ((char)this.receiveBuff[2]).ToString() +
                                ((char)this.receiveBuff[3]).ToString() +
                                ((char)this.receiveBuff[4]).ToString() +
                                ((char)this.receiveBuff[5]).ToString() + "\r\n" +
                                 "\0";
        }

        /// <summary>
        /// Builds the date text from three queries sent one after another: four characters from the
        /// first reply, two from the second and two from the third, joined with '-'. Replies
        /// "1234", "56" and "78" give "Date: 1234-56-78\r\n\0". If any of the three gets no reply,
        /// the partial text is thrown away and "Date: -" with CRLF is returned, and the remaining
        /// queries are not sent.
        /// </summary>
        public string ASCAT10_CMDreadDate()
        {
            int numReceived = 0;
            string rueckgabe = "";

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }

            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x52;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x79;
            this.sendBuff[4] = (byte)0x65;
            this.sendBuff[5] = (byte)0x61;
            this.sendBuff[6] = (byte)0x72;
            this.sendBuff[7] = (byte)0x2A;
            this.mySerialPort.Write(this.sendBuff, 0, 8);
            Thread.Sleep(Constants.AnswerWaitMs);
            numReceived = this.mySerialPort.BytesToRead;
            if (numReceived > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numReceived);
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return "Date: -\r\n";
            }
            // rueckgabe collects the pieces across the three exchanges. It is returned only once
            // all three replies have arrived.
            rueckgabe = "Date: ";
            rueckgabe += ((char)this.receiveBuff[0]).ToString();
            rueckgabe += ((char)this.receiveBuff[1]).ToString();
            rueckgabe += ((char)this.receiveBuff[2]).ToString();
            rueckgabe += ((char)this.receiveBuff[3]).ToString();
            rueckgabe += "-";



            // The buffer is zeroed again between queries. Otherwise a one-byte month reply would
            // leave the previous reply's second character at index 1.
            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }

            // The month frame is 9 bytes, so Write is given 9 below. The bytes the first frame
            // wrote in sendBuff past that count are not sent.
            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x52;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x6D;
            this.sendBuff[4] = (byte)0x6F;
            this.sendBuff[5] = (byte)0x6E;
            this.sendBuff[6] = (byte)0x74;
            this.sendBuff[7] = (byte)0x68;
            this.sendBuff[8] = (byte)0x2A;
            this.mySerialPort.Write(this.sendBuff, 0, 9);
            Thread.Sleep(Constants.AnswerWaitMs);
            numReceived = this.mySerialPort.BytesToRead;
            if (numReceived > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numReceived);
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                // This returns the same placeholder as the first step, so a caller cannot tell
                // which of the three queries got no reply.
                return "Date: -\r\n";
            }
            rueckgabe += ((char)this.receiveBuff[0]).ToString();
            rueckgabe += ((char)this.receiveBuff[1]).ToString();
            rueckgabe += "-";
            

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }

            // The day frame is the shortest of the three at 7 bytes. Only indexes 0 to 6 are sent.
            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x52;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x64;
            this.sendBuff[4] = (byte)0x61;
            this.sendBuff[5] = (byte)0x79;
            this.sendBuff[6] = (byte)0x2A;
            this.mySerialPort.Write(this.sendBuff, 0, 7);
            Thread.Sleep(Constants.AnswerWaitMs);
            numReceived = this.mySerialPort.BytesToRead;
            if (numReceived > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numReceived);
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return "Date: -\r\n";
            }
            // Only two characters of the day reply are used, so a reply "7" gives "7\0" at the end
            // of the date part.
            rueckgabe += ((char)this.receiveBuff[0]).ToString();
            rueckgabe += ((char)this.receiveBuff[1]).ToString();

            // CRLF and a NUL character end the string, as in the other text queries.
            rueckgabe += "\r\n" + "\0";
            return rueckgabe;

        }
        /// <summary>
        /// Writes a date given as an eight-digit decimal number in three steps. The first four
        /// digits go in one frame, the next two in a second and the last two in a third. Each step
        /// needs an "OK" reply before the next frame is sent. A failure returns false at once, and
        /// frames already acknowledged are not undone. Every frame and reply is logged as ASCII,
        /// and the three steps together wait about five times Constants.AnswerWaitMs.
        /// </summary>
        public bool ASCAT10_CMDwriteDate(ulong argVal)
        {
            int numReceived = 0;
            int sendCnt = 0;

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }

            // Jahr
            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x57;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x79;
            this.sendBuff[4] = (byte)0x65;
            this.sendBuff[5] = (byte)0x61;
            this.sendBuff[6] = (byte)0x72;
            this.sendBuff[7] = (byte)0x20;
            // Digits are taken from the top down, and 48 is added to turn each into '0' to '9'.
            // For argVal 12345678: 12345678/10000000 = 1, 2345678/1000000 = 2, 345678/100000 = 3
            // and 45678/10000 = 4, which gives "1234". The first digit has no modulo, so 100000000
            // gives a quotient of 10 and byte 58, which is not a digit.
            this.sendBuff[8] = (byte)((argVal / 10000000) + 48);
            this.sendBuff[9] = (byte)((argVal % 10000000)/1000000 +48);
            this.sendBuff[10] = (byte)((argVal % 1000000)/ 100000+48);
            this.sendBuff[11] = (byte)((argVal % 100000)/10000+48);
            this.sendBuff[12] = (byte)0x2A;

            // The counts 13, 12 and 10 of the three steps are the index of the '*' terminator plus
            // one in each frame.
            sendCnt = 13;
            printSendBuffASCII(sendCnt);
            Application.DoEvents();

            this.mySerialPort.Write(this.sendBuff, 0, sendCnt);
            Thread.Sleep(Constants.AnswerWaitMs);
            numReceived = this.mySerialPort.BytesToRead;
            if (numReceived > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numReceived);
                printReceiveBuffASCII(numReceived);
                Application.DoEvents();
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return false;
            }

            // The if branch is empty on purpose: only an "OK" reply lets the sequence go on. Any
            // other reply, including 'O' followed by a byte left at zero, returns false.
            if ((this.receiveBuff[0] == 0x4F /*O*/) &&
               (this.receiveBuff[1] == 0x4B /*K*/))
            {
                // weiter gehts
            }
            else
            {
                return false;
            }

            // Monat
            Thread.Sleep(Constants.AnswerWaitMs);

            // This step starts after an extra wait of Constants.AnswerWaitMs that follows the wait
            // for the year reply.
            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }

            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x57;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x6D;
            this.sendBuff[4] = (byte)0x6F;
            this.sendBuff[5] = (byte)0x6E;
            this.sendBuff[6] = (byte)0x74;
            this.sendBuff[7] = (byte)0x68;
            this.sendBuff[8] = (byte)0x20;
            // Month digits come from the thousands and hundreds places. For 12345678: 5678/1000 =
            // 5 and 678/100 = 6, which gives "56".
            this.sendBuff[9] = (byte)((argVal % 10000) / 1000 + 48); ; 
            this.sendBuff[10] = (byte)((argVal % 1000) / 100 + 48);
            this.sendBuff[11] = (byte)0x2A;


            sendCnt = 12;
            printSendBuffASCII(sendCnt);
            Application.DoEvents();

            this.mySerialPort.Write(this.sendBuff, 0, sendCnt);
            Thread.Sleep(Constants.AnswerWaitMs);
            numReceived = this.mySerialPort.BytesToRead;
            if (numReceived > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numReceived);
                printReceiveBuffASCII(numReceived);
                Application.DoEvents();
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return false;
            }

            // A failure here returns false after the year frame has already been acknowledged.
            if ((this.receiveBuff[0] == 0x4F /*O*/) &&
               (this.receiveBuff[1] == 0x4B /*K*/))
            {
                // weiter gehts
            }
            else
            {
                return false;
            }

            // day
            Thread.Sleep(Constants.AnswerWaitMs);

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }

            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x57;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x64;
            this.sendBuff[4] = (byte)0x61;
            this.sendBuff[5] = (byte)0x79;
            this.sendBuff[6] = (byte)0x20;
            // Day digits come from the tens and ones places. For 12345678: 78/10 = 7 and 78 % 10 =
            // 8, which gives "78".
            this.sendBuff[7] = (byte)((argVal % 100) / 10 + 48); ;
            this.sendBuff[8] = (byte)((argVal % 10)+48);
            this.sendBuff[9] = (byte)0x2A;

            sendCnt = 10;
            printSendBuffASCII(sendCnt);
            Application.DoEvents();

            this.mySerialPort.Write(this.sendBuff, 0, sendCnt);
            Thread.Sleep(Constants.AnswerWaitMs);
            numReceived = this.mySerialPort.BytesToRead;
            if (numReceived > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numReceived);
                printReceiveBuffASCII(numReceived);
                Application.DoEvents();
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return false;
            }

            if ((this.receiveBuff[0] == 0x4F /*O*/) &&
               (this.receiveBuff[1] == 0x4B /*K*/))
            {
                // weiter gehts
            }
            else
            {
                return false;
            }

            // Reached only when all three frames were answered with "OK".
            return true;
        }
        /// <summary>
        /// Sends the 8-byte lock frame, which carries no value. Returns true only when the reply
        /// starts with "OK". The frame and the reply are both logged as ASCII.
        /// </summary>
        public bool ASCAT10_CMDwriteLock()
        {
            int numOfSendBytes = 0;
            int numReceived = 0;

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }


            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x57;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x6C;
            this.sendBuff[4] = (byte)0x6F;
            this.sendBuff[5] = (byte)0x63;
            this.sendBuff[6] = (byte)0x6B;
            this.sendBuff[7] = (byte)0x2A;
            numOfSendBytes = 8;

            // The frame is logged before it is sent, and DoEvents lets the log repaint before the
            // thread blocks in Sleep.
            printSendBuffASCII(numOfSendBytes);
            Application.DoEvents();

            this.mySerialPort.Write(this.sendBuff, 0, numOfSendBytes);
            Thread.Sleep(Constants.AnswerWaitMs);
            numReceived = this.mySerialPort.BytesToRead;
            if (numReceived > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numReceived);
                printReceiveBuffASCII(numReceived);
                Application.DoEvents();
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return false;
            }

            if ((this.receiveBuff[0] == 0x4F /*O*/) &&
               (this.receiveBuff[1] == 0x4B /*K*/))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Reads a 16-bit value sent as two raw bytes, high byte first, rather than as ASCII
        /// digits. Results run from 0 to 65535, so the -1 returned for no reply cannot be mistaken
        /// for a value.
        /// </summary>
        public int ASCAT10_CMDreadMask()
        {
            int numOfReceivedBytes = 0;

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }


            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x52;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x6D;
            this.sendBuff[4] = (byte)0x61;
            this.sendBuff[5] = (byte)0x73;
            this.sendBuff[6] = (byte)0x6B;
            this.sendBuff[7] = (byte)0x2A;
            this.mySerialPort.Write(this.sendBuff, 0, 8);
            Thread.Sleep(Constants.AnswerWaitMs);
            numOfReceivedBytes = this.mySerialPort.BytesToRead;
            if (numOfReceivedBytes > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numOfReceivedBytes);
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return -1;
            }
            // Reply bytes 0x12 and 0x34 give (0x12 << 8) + 0x34 = 0x1234 = 4660. A one-byte reply
            // gives that byte times 256, because the second position is still zero.
            return (this.receiveBuff[0] << 8) + this.receiveBuff[1];

        }
        /// <summary>
        /// Sends the mask as two raw bytes, high byte first, in the same order that
        /// ASCAT10_CMDreadMask decodes. Only the low 16 bits of argVal reach the frame.
        /// </summary>
        public bool ASCAT10_CMDwriteMask(uint argVal)
        {
            int numOfSendBytes = 0;
            int numOfReceivedBytes = 0;

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }
            


            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x57;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x6D;
            this.sendBuff[4] = (byte)0x61;
            this.sendBuff[5] = (byte)0x73;
            this.sendBuff[6] = (byte)0x6B;
            this.sendBuff[7] = (byte)0x20;
            // For 0x1234, argVal >> 8 = 0x12 and argVal & 0xFF = 0x34. For 0x12345, argVal >> 8 =
            // 0x123, and the byte cast keeps only 0x23.
            this.sendBuff[8] = (byte)(argVal >> 8);
            this.sendBuff[9] = (byte)(argVal & 0x000000FF);
            this.sendBuff[10] = (byte)0x2A;
            numOfSendBytes = 11;

            // The ASCII log prints the two value bytes as whatever characters they map to, so mask
            // values below 0x20 appear as control characters.
            printSendBuffASCII(numOfSendBytes);
            Application.DoEvents();

            this.mySerialPort.Write(this.sendBuff, 0, numOfSendBytes);
            Thread.Sleep(Constants.AnswerWaitMs);
            numOfReceivedBytes = this.mySerialPort.BytesToRead;
            if (numOfReceivedBytes > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numOfReceivedBytes);
                printReceiveBuffASCII(numOfReceivedBytes);
                Application.DoEvents();
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return false;
            }

            if ((this.receiveBuff[0] == 0x4F /*O*/) &&
               (this.receiveBuff[1] == 0x4B /*K*/))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Reads an on/off flag. The result is 1 when the first reply byte is the character '1', 0
        /// for any other reply and -1 when nothing arrives. readDeleter, readMSA and readASD decode
        /// their replies in the same way.
        /// </summary>
        public int ASCAT10_CMDreadAKS()
        {
            int numOfReceivedBytes = 0;

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }


            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x52;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x61;
            this.sendBuff[4] = (byte)0x6B;
            this.sendBuff[5] = (byte)0x73;
            this.sendBuff[6] = (byte)0x2A;
            this.mySerialPort.Write(this.sendBuff, 0, 7);
            Thread.Sleep(Constants.AnswerWaitMs);
            numOfReceivedBytes = this.mySerialPort.BytesToRead;
            if (numOfReceivedBytes > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numOfReceivedBytes);
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return -1;
            }

            // Only the first byte is checked, so a reply such as "10" also gives 1, and an empty
            // or unexpected reply gives 0.
            if (this.receiveBuff[0] == '1')
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Sends the "on" payload for argVal 1 or the "off" payload for argVal 0 and returns true
        /// when the reply starts with "OK". Only those two values fill the payload and set the byte
        /// count. Unlike some other write methods, this one does not log the frame or the reply.
        /// </summary>
        public bool ASCAT10_CMDwriteAKS(int argVal)
        {
            int numOfSendBytes = 0;
            int numOfReceivedBytes = 0;

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }


            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x57;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x61;
            this.sendBuff[4] = (byte)0x6B;
            this.sendBuff[5] = (byte)0x73;
            this.sendBuff[6] = (byte)0x20;
            // The "on" payload ends with '*' at index 9 and the "off" payload at index 10, which
            // is why the counts are 10 and 11.
            if (argVal == 1)
            {//on
                this.sendBuff[7] = (byte)0x6F;
                this.sendBuff[8] = (byte)0x6E;
                this.sendBuff[9] = (byte)0x2A;
                numOfSendBytes = 10;
            }
            else if (argVal == 0)
            {//off
                this.sendBuff[7] = (byte)0x6F;
                this.sendBuff[8] = (byte)0x66;
                this.sendBuff[9] = (byte)0x66;
                this.sendBuff[10] = (byte)0x2A;
                numOfSendBytes = 11;
            }

            this.mySerialPort.Write(this.sendBuff, 0, numOfSendBytes);
            Thread.Sleep(Constants.AnswerWaitMs);
            numOfReceivedBytes = this.mySerialPort.BytesToRead;
            if (numOfReceivedBytes > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numOfReceivedBytes);
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return false;
            }

            if ((this.receiveBuff[0] == 0x4F /*O*/) &&
               (this.receiveBuff[1] == 0x4B /*K*/))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Same flag decoding as ASCAT10_CMDreadAKS, with the 11-byte deleter frame: '1' gives 1,
        /// any other reply gives 0 and no reply gives -1.
        /// </summary>
        public int ASCAT10_CMDreadDeleter()
        {
            int numOfReceivedBytes = 0;

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }


            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x52;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x64;
            this.sendBuff[4] = (byte)0x65;
            this.sendBuff[5] = (byte)0x6C;
            this.sendBuff[6] = (byte)0x65;
            this.sendBuff[7] = (byte)0x74;
            this.sendBuff[8] = (byte)0x65;
            this.sendBuff[9] = (byte)0x72;
            this.sendBuff[10] = (byte)0x2A;
            this.mySerialPort.Write(this.sendBuff, 0, 11);
            Thread.Sleep(Constants.AnswerWaitMs);
            numOfReceivedBytes = this.mySerialPort.BytesToRead;
            if (numOfReceivedBytes > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numOfReceivedBytes);
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return -1;
            }

            // Any first byte other than '1', including the zero left when the reply was cut short,
            // is treated as off.
            if (this.receiveBuff[0] == '1')
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// The longer command puts the payload at index 11. "on" is then 14 bytes and "off" is 15,
        /// and success means an "OK" reply as in the other write methods.
        /// </summary>
        public bool ASCAT10_CMDwriteDeleter(int argVal)
        {
            int numOfSendBytes = 0;
            int numOfReceivedBytes = 0;

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }


            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x57;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x64;
            this.sendBuff[4] = (byte)0x65;
            this.sendBuff[5] = (byte)0x6C;
            this.sendBuff[6] = (byte)0x65;
            this.sendBuff[7] = (byte)0x74;
            this.sendBuff[8] = (byte)0x65;
            this.sendBuff[9] = (byte)0x72;
            this.sendBuff[10] = (byte)0x20;
            // As in ASCAT10_CMDwriteAKS, only argVal 1 and argVal 0 set numOfSendBytes.
            if (argVal == 1)
            {//on
                this.sendBuff[11] = (byte)0x6F;
                this.sendBuff[12] = (byte)0x6E;
                this.sendBuff[13] = (byte)0x2A;
                numOfSendBytes = 14;
            }
            else if (argVal == 0)
            {//off
                this.sendBuff[11] = (byte)0x6F;
                this.sendBuff[12] = (byte)0x66;
                this.sendBuff[13] = (byte)0x66;
                this.sendBuff[14] = (byte)0x2A;
                numOfSendBytes = 15;
            }

            this.mySerialPort.Write(this.sendBuff, 0, numOfSendBytes);
            Thread.Sleep(Constants.AnswerWaitMs);
            numOfReceivedBytes = this.mySerialPort.BytesToRead;
            if (numOfReceivedBytes > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numOfReceivedBytes);
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return false;
            }

            if ((this.receiveBuff[0] == 0x4F /*O*/) &&
               (this.receiveBuff[1] == 0x4B /*K*/))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Flag query with a 7-byte frame, decoded like ASCAT10_CMDreadAKS: 1, 0, or -1 for no
        /// reply.
        /// </summary>
        public int ASCAT10_CMDreadMSA()
        {
            int numOfReceivedBytes = 0;

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }


            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x52;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x6D;
            this.sendBuff[4] = (byte)0x73;
            this.sendBuff[5] = (byte)0x61;
            this.sendBuff[6] = (byte)0x2A;
            this.mySerialPort.Write(this.sendBuff, 0, 7);
            Thread.Sleep(Constants.AnswerWaitMs);
            numOfReceivedBytes = this.mySerialPort.BytesToRead;
            if (numOfReceivedBytes > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numOfReceivedBytes);
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return -1;
            }

            if (this.receiveBuff[0] == '1')
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Same shape as ASCAT10_CMDwriteAKS: a 7-byte header, then "on" for argVal 1 (10 bytes) or
        /// "off" for argVal 0 (11 bytes). Returns true on an "OK" reply.
        /// </summary>
        public bool ASCAT10_CMDwriteMSA(int argVal)
        {

            int numOfSendBytes = 0;
            int numOfReceivedBytes = 0;

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }


            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x57;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x6D;
            this.sendBuff[4] = (byte)0x73;
            this.sendBuff[5] = (byte)0x61;
            this.sendBuff[6] = (byte)0x20;
            if (argVal == 1)
            {//on
                this.sendBuff[7] = (byte)0x6F;
                this.sendBuff[8] = (byte)0x6E;
                this.sendBuff[9] = (byte)0x2A;
                numOfSendBytes = 10;
            }
            else if (argVal == 0)
            {//off
                this.sendBuff[7] = (byte)0x6F;
                this.sendBuff[8] = (byte)0x66;
                this.sendBuff[9] = (byte)0x66;
                this.sendBuff[10] = (byte)0x2A;
                numOfSendBytes = 11;
            }

            this.mySerialPort.Write(this.sendBuff, 0, numOfSendBytes);
            Thread.Sleep(Constants.AnswerWaitMs);
            numOfReceivedBytes = this.mySerialPort.BytesToRead;
            if (numOfReceivedBytes > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numOfReceivedBytes);
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return false;
            }

            if ((this.receiveBuff[0] == 0x4F /*O*/) &&
               (this.receiveBuff[1] == 0x4B /*K*/))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Flag query with a 7-byte frame. The first reply byte '1' gives 1, any other reply gives
        /// 0 and no reply gives -1.
        /// </summary>
        public int ASCAT10_CMDreadASD()
        {
            int numOfReceivedBytes = 0;

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }


            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x52;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x61;
            this.sendBuff[4] = (byte)0x73;
            this.sendBuff[5] = (byte)0x64;
            this.sendBuff[6] = (byte)0x2A;
            this.mySerialPort.Write(this.sendBuff, 0, 7);
            Thread.Sleep(Constants.AnswerWaitMs);
            numOfReceivedBytes = this.mySerialPort.BytesToRead;
            if (numOfReceivedBytes > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numOfReceivedBytes);
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return -1;
            }

            if (this.receiveBuff[0] == '1')
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Sends "on" for argVal 1 or "off" for argVal 0 after the 7-byte header and returns true
        /// when the reply starts with "OK". This method does not log.
        /// </summary>
        public bool ASCAT10_CMDwriteASD(int argVal)
        {
            int numOfSendBytes = 0;
            int numOfReceivedBytes = 0;

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }


            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x57;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x61;
            this.sendBuff[4] = (byte)0x73;
            this.sendBuff[5] = (byte)0x64;
            this.sendBuff[6] = (byte)0x20;
            if (argVal == 1)
            {//on
                this.sendBuff[7] = (byte)0x6F;
                this.sendBuff[8] = (byte)0x6E;
                this.sendBuff[9] = (byte)0x2A;
                numOfSendBytes = 10;
            }
            else if (argVal == 0)
            {//off
                this.sendBuff[7] = (byte)0x6F;
                this.sendBuff[8] = (byte)0x66;
                this.sendBuff[9] = (byte)0x66;
                this.sendBuff[10] = (byte)0x2A;
                numOfSendBytes = 11;
            }

            this.mySerialPort.Write(this.sendBuff, 0, numOfSendBytes);
            Thread.Sleep(Constants.AnswerWaitMs);
            numOfReceivedBytes = this.mySerialPort.BytesToRead;
            if (numOfReceivedBytes > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numOfReceivedBytes);
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return false;
            }

            if ((this.receiveBuff[0] == 0x4F /*O*/) &&
               (this.receiveBuff[1] == 0x4B /*K*/))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Decodes four ASCII digits, most significant first, by subtracting 48 from each. Returns
        /// -1 when no reply arrives.
        /// </summary>
        public int ASCAT10_CMDreadCloseMIN()
        {
            int returnValue = 0;
            int numOfReceivedBytes = 0;

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }


            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x52;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x63;
            this.sendBuff[4] = (byte)0x6C;
            this.sendBuff[5] = (byte)0x6F;
            this.sendBuff[6] = (byte)0x73;
            this.sendBuff[7] = (byte)0x65;
            this.sendBuff[8] = (byte)0x6D;
            this.sendBuff[9] = (byte)0x69;
            this.sendBuff[10] = (byte)0x6E;
            this.sendBuff[11] = (byte)0x2A;
            this.mySerialPort.Write(this.sendBuff, 0, 12);
            Thread.Sleep(Constants.AnswerWaitMs);
            numOfReceivedBytes = this.mySerialPort.BytesToRead;
            if (numOfReceivedBytes > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numOfReceivedBytes);
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return -1;
            }
            // Reply "0450" gives 0*1000 + 4*100 + 5*10 + 0 = 450. The reply must hold four digits.
            // An unfilled position is 0 and adds -48 times its weight, so a two-byte reply "45"
            // gives 4000 + 500 - 480 - 48 = 3972.
            returnValue += ((this.receiveBuff[0] - 48) * 1000);
            returnValue += ((this.receiveBuff[1] - 48) * 100);
            returnValue += ((this.receiveBuff[2] - 48) * 10);
            returnValue += ((this.receiveBuff[3] - 48));
            return returnValue;
        }

        /// <summary>
        /// Encodes argVal as four ASCII digits after the command and a space, so the usable range
        /// is 0 to 9999. Returns true when the reply starts with "OK". The four-digit layout
        /// matches what ASCAT10_CMDreadCloseMIN decodes.
        /// </summary>
        public bool ASCAT10_CMDwriteCloseMIN(int argVal)
        {
            int numOfSendBytes = 0;
            int numOfReceivedBytes = 0;

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }


            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x57;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x63;
            this.sendBuff[4] = (byte)0x6C;
            this.sendBuff[5] = (byte)0x6F;
            this.sendBuff[6] = (byte)0x73;
            this.sendBuff[7] = (byte)0x65;
            this.sendBuff[8] = (byte)0x6D;
            this.sendBuff[9] = (byte)0x69;
            this.sendBuff[10] = (byte)0x6E;
            this.sendBuff[11] = (byte)0x20;

            // For 450 the four bytes are '0', '4', '5', '0'. For 12345, 12345/1000 = 12 puts byte
            // 60 in the first place, which is not a digit. A negative argVal gives negative
            // remainders: -5 makes the last byte 43.
            this.sendBuff[12] = (byte)((argVal / 1000) + 48);   //Value
            this.sendBuff[13] = (byte)((argVal % 1000) / 100 + 48); //Value
            this.sendBuff[14] = (byte)((argVal % 100) / 10 + 48);   //Value
            this.sendBuff[15] = (byte)((argVal % 10) + 48); //Value


            this.sendBuff[16] = (byte)0x2A;
            numOfSendBytes = 17;

            this.mySerialPort.Write(this.sendBuff, 0, numOfSendBytes);
            Thread.Sleep(Constants.AnswerWaitMs);
            numOfReceivedBytes = this.mySerialPort.BytesToRead;
            if (numOfReceivedBytes > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numOfReceivedBytes);
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return false;
            }

            if ((this.receiveBuff[0] == 0x4F /*O*/) &&
               (this.receiveBuff[1] == 0x4B /*K*/))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same four-digit decoding as ASCAT10_CMDreadCloseMIN, with a different 12-byte frame. A
        /// reply "1200" gives 1200.
        /// </summary>
        public int ASCAT10_CMDreadCloseMAX()
        {
            int returnValue = 0;
            int numOfReceivedBytes = 0;

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }


            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x52;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x63;
            this.sendBuff[4] = (byte)0x6C;
            this.sendBuff[5] = (byte)0x6F;
            this.sendBuff[6] = (byte)0x73;
            this.sendBuff[7] = (byte)0x65;
            this.sendBuff[8] = (byte)0x6D;
            this.sendBuff[9] = (byte)0x61;
            this.sendBuff[10] = (byte)0x78;
            this.sendBuff[11] = (byte)0x2A;
            this.mySerialPort.Write(this.sendBuff, 0, 12);
            Thread.Sleep(Constants.AnswerWaitMs);
            numOfReceivedBytes = this.mySerialPort.BytesToRead;
            if (numOfReceivedBytes > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numOfReceivedBytes);
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return -1;
            }

            // Each position is weighted 1000, 100, 10 and 1, so a non-digit reply byte shifts the
            // result by its distance from '0' times that weight.
            returnValue += ((this.receiveBuff[0] - 48) * 1000);
            returnValue += ((this.receiveBuff[1] - 48) * 100);
            returnValue += ((this.receiveBuff[2] - 48) * 10);
            returnValue += ((this.receiveBuff[3] - 48));
            return returnValue;
        }

        /// <summary>
        /// Four-digit write that mirrors ASCAT10_CMDwriteCloseMIN: 17 bytes, digits at indexes 12
        /// to 15 and '*' at 16.
        /// </summary>
        public bool ASCAT10_CMDwriteCloseMAX(int argVal)
        {
            int numOfSendBytes = 0;
            int numOfReceivedBytes = 0;

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }


            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x57;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x63;
            this.sendBuff[4] = (byte)0x6C;
            this.sendBuff[5] = (byte)0x6F;
            this.sendBuff[6] = (byte)0x73;
            this.sendBuff[7] = (byte)0x65;
            this.sendBuff[8] = (byte)0x6D;
            this.sendBuff[9] = (byte)0x61;
            this.sendBuff[10] = (byte)0x78;
            this.sendBuff[11] = (byte)0x20;

            // For 1200: 1200/1000 = 1, 200/100 = 2, 0/10 = 0 and 0, which gives "1200".
            this.sendBuff[12] = (byte)((argVal / 1000) + 48);   //Value
            this.sendBuff[13] = (byte)((argVal % 1000) / 100 + 48); //Value
            this.sendBuff[14] = (byte)((argVal % 100) / 10 + 48);   //Value
            this.sendBuff[15] = (byte)((argVal % 10) + 48); //Value


            this.sendBuff[16] = (byte)0x2A;
            numOfSendBytes = 17;

            this.mySerialPort.Write(this.sendBuff, 0, numOfSendBytes);
            Thread.Sleep(Constants.AnswerWaitMs);
            numOfReceivedBytes = this.mySerialPort.BytesToRead;
            if (numOfReceivedBytes > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numOfReceivedBytes);
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return false;
            }

            if ((this.receiveBuff[0] == 0x4F /*O*/) &&
               (this.receiveBuff[1] == 0x4B /*K*/))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Four-digit query with an 11-byte frame; its reply is decoded exactly like
        /// ASCAT10_CMDreadCloseMIN.
        /// </summary>
        public int ASCAT10_CMDreadOpenMIN()
        {
            int returnValue = 0;
            int numOfReceivedBytes = 0;

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }


            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x52;
            this.sendBuff[2] = (byte)0x20;
            // The command bytes start at index 3 here, as in every frame. Indexes 0 to 2 are the
            // common header.
            this.sendBuff[3] = (byte)0x6F;   //*R openmin*
            this.sendBuff[4] = (byte)0x70;
            this.sendBuff[5] = (byte)0x65;
            this.sendBuff[6] = (byte)0x6E;
            this.sendBuff[7] = (byte)0x6D;
            this.sendBuff[8] = (byte)0x69;
            this.sendBuff[9] = (byte)0x6E;
            this.sendBuff[10] = (byte)0x2A;
            this.mySerialPort.Write(this.sendBuff, 0, 11);
            Thread.Sleep(Constants.AnswerWaitMs);
            numOfReceivedBytes = this.mySerialPort.BytesToRead;
            if (numOfReceivedBytes > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numOfReceivedBytes);
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return -1;
            }

            returnValue += ((this.receiveBuff[0] - 48) * 1000);
            returnValue += ((this.receiveBuff[1] - 48) * 100);
            returnValue += ((this.receiveBuff[2] - 48) * 10);
            returnValue += ((this.receiveBuff[3] - 48));
            return returnValue;
        }
        /// <summary>
        /// The shorter command puts the digits at indexes 11 to 14 and '*' at 15. The frame is
        /// therefore 16 bytes instead of the 17 used by the close pair.
        /// </summary>
        public bool ASCAT10_CMDwriteOpenMIN(int argVal)
        {
            int numOfSendBytes = 0;
            int numOfReceivedBytes = 0;

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }


            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x57;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x6F;
            this.sendBuff[4] = (byte)0x70;
            this.sendBuff[5] = (byte)0x65;
            this.sendBuff[6] = (byte)0x6E;
            this.sendBuff[7] = (byte)0x6D;
            this.sendBuff[8] = (byte)0x69;
            this.sendBuff[9] = (byte)0x6E;
            this.sendBuff[10] = (byte)0x20;

            // For 85 the digits are 85/1000 = 0, 85/100 = 0, 85/10 = 8 and 5, which gives "0085".
            // The usable range is 0 to 9999.
            this.sendBuff[11] = (byte)((argVal / 1000) + 48);   //Value
            this.sendBuff[12] = (byte)((argVal % 1000) / 100 + 48); //Value
            this.sendBuff[13] = (byte)((argVal % 100) / 10 + 48);   //Value
            this.sendBuff[14] = (byte)((argVal % 10) + 48); //Value


            this.sendBuff[15] = (byte)0x2A;
            numOfSendBytes = 16;

            this.mySerialPort.Write(this.sendBuff, 0, numOfSendBytes);
            Thread.Sleep(Constants.AnswerWaitMs);
            numOfReceivedBytes = this.mySerialPort.BytesToRead;
            if (numOfReceivedBytes > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numOfReceivedBytes);
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return false;
            }

            if ((this.receiveBuff[0] == 0x4F /*O*/) &&
               (this.receiveBuff[1] == 0x4B /*K*/))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Four-digit query with an 11-byte frame. A reply "0999" gives 999, and no reply gives -1.
        /// </summary>
        public int ASCAT10_CMDreadOpenMAX()
        {
            int returnValue = 0;
            int numOfReceivedBytes = 0;

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }


            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x52;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x6F;   //*R openmax*
            this.sendBuff[4] = (byte)0x70;
            this.sendBuff[5] = (byte)0x65;
            this.sendBuff[6] = (byte)0x6E;
            this.sendBuff[7] = (byte)0x6D;
            this.sendBuff[8] = (byte)0x61;
            this.sendBuff[9] = (byte)0x78;
            this.sendBuff[10] = (byte)0x2A;
            this.mySerialPort.Write(this.sendBuff, 0, 11);
            Thread.Sleep(Constants.AnswerWaitMs);
            numOfReceivedBytes = this.mySerialPort.BytesToRead;
            if (numOfReceivedBytes > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numOfReceivedBytes);
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return -1;
            }

            returnValue += ((this.receiveBuff[0] - 48) * 1000);
            returnValue += ((this.receiveBuff[1] - 48) * 100);
            returnValue += ((this.receiveBuff[2] - 48) * 10);
            returnValue += ((this.receiveBuff[3] - 48));
            return returnValue;
        }

        /// <summary>
        /// Sixteen-byte four-digit write with the same layout as ASCAT10_CMDwriteOpenMIN. Returns
        /// true when the reply starts with "OK".
        /// </summary>
        public bool ASCAT10_CMDwriteOpenMAX(int argVal)
        {
            int numOfSendBytes = 0;
            int numOfReceivedBytes = 0;

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }


            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x57;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x6F;
            this.sendBuff[4] = (byte)0x70;
            this.sendBuff[5] = (byte)0x65;
            this.sendBuff[6] = (byte)0x6E;
            this.sendBuff[7] = (byte)0x6D;
            this.sendBuff[8] = (byte)0x61;
            this.sendBuff[9] = (byte)0x78;
            this.sendBuff[10] = (byte)0x20;

            this.sendBuff[11] = (byte)((argVal / 1000) + 48);   //Value
            this.sendBuff[12] = (byte)((argVal % 1000) / 100 + 48); //Value
            this.sendBuff[13] = (byte)((argVal % 100) / 10 + 48);   //Value
            this.sendBuff[14] = (byte)((argVal % 10) + 48); //Value


            this.sendBuff[15] = (byte)0x2A;
            numOfSendBytes = 16;

            this.mySerialPort.Write(this.sendBuff, 0, numOfSendBytes);
            Thread.Sleep(Constants.AnswerWaitMs);
            numOfReceivedBytes = this.mySerialPort.BytesToRead;
            if (numOfReceivedBytes > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numOfReceivedBytes);
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return false;
            }

            if ((this.receiveBuff[0] == 0x4F /*O*/) &&
               (this.receiveBuff[1] == 0x4B /*K*/))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Reads a three-digit ASCII value, with the first digit weighted 100. Returns -1 when no
        /// reply arrives.
        /// </summary>
        public int ASCAT10_CMDreadPedalwert()
        {
            int returnValue = 0;
            int numOfReceivedBytes = 0;

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }

            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x52;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x70;
            this.sendBuff[4] = (byte)0x65;
            this.sendBuff[5] = (byte)0x64;
            this.sendBuff[6] = (byte)0x61;
            this.sendBuff[7] = (byte)0x6C;
            this.sendBuff[8] = (byte)0x77;
            this.sendBuff[9] = (byte)0x65;
            this.sendBuff[10] = (byte)0x72;
            this.sendBuff[11] = (byte)0x74;
            this.sendBuff[12] = (byte)0x2A;
            this.mySerialPort.Write(this.sendBuff, 0, 13);
            Thread.Sleep(Constants.AnswerWaitMs);
            numOfReceivedBytes = this.mySerialPort.BytesToRead;
            if (numOfReceivedBytes > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numOfReceivedBytes);
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return -1;
            }

            // Reply "075" gives 0*100 + 7*10 + 5 = 75. Digit replies give 0 to 999, and an
            // unfilled position adds -48 times its weight.
            returnValue += ((this.receiveBuff[0] - 48) * 100);
            returnValue += ((this.receiveBuff[1] - 48) * 10);
            returnValue += ((this.receiveBuff[2] - 48));
            return returnValue;
        }

        /// <summary>
        /// Encodes argVal as three ASCII digits after the 13-byte header, which makes a 17-byte
        /// frame. Returns true when the reply starts with "OK".
        /// </summary>
        public bool ASCAT10_CMDwritePedalwert(int argVal)
        {
            int numOfSendBytes = 0;
            int numOfReceivedBytes = 0;

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }


            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x57;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x70;
            this.sendBuff[4] = (byte)0x65;
            this.sendBuff[5] = (byte)0x64;
            this.sendBuff[6] = (byte)0x61;
            this.sendBuff[7] = (byte)0x6C;
            this.sendBuff[8] = (byte)0x77;
            this.sendBuff[9] = (byte)0x65;
            this.sendBuff[10] = (byte)0x72;
            this.sendBuff[11] = (byte)0x74;
            this.sendBuff[12] = (byte)0x20;

            // For 75 the bytes are '0', '7', '5'. The first digit has no modulo, so 1000 gives
            // 1000/100 = 10 and byte 58, which is not a digit.
            this.sendBuff[13] = (byte)((argVal / 100) + 48);    //Value
            this.sendBuff[14] = (byte)((argVal % 100) / 10 + 48);   //Value
            this.sendBuff[15] = (byte)((argVal % 10) + 48); //Value

            this.sendBuff[16] = (byte)0x2A;

            numOfSendBytes = 17;

            this.mySerialPort.Write(this.sendBuff, 0, numOfSendBytes);
            Thread.Sleep(Constants.AnswerWaitMs);
            numOfReceivedBytes = this.mySerialPort.BytesToRead;
            if (numOfReceivedBytes > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numOfReceivedBytes);
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return false;
            }
            if ((this.receiveBuff[0] == 0x4F /*O*/) &&
                (this.receiveBuff[1] == 0x4B /*K*/))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Writes argVal as nine ASCII digits with the same command bytes as the serial-number
        /// query, and logs the frame and the reply. Returns true when the reply starts with "OK".
        /// </summary>
        public bool ASCAT10_CMDwriteSerialNr(uint argVal)
        {
            int numOfSendBytes = 0;
            int numOfReceivedBytes = 0;

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }

            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x57;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x73;
            this.sendBuff[4] = (byte)0x65;
            this.sendBuff[5] = (byte)0x72;
            this.sendBuff[6] = (byte)0x69;
            this.sendBuff[7] = (byte)0x61;
            this.sendBuff[8] = (byte)0x6C;
            this.sendBuff[9] = (byte)0x6E;
            this.sendBuff[10] = (byte)0x72;
            this.sendBuff[11] = (byte)0x20;

            // For 123456789 the bytes are '1' through '9'. A uint can reach 4294967295, and for
            // any value of 1000000000 or more the first quotient is 10 or larger:
            // 4294967295/100000000 = 42 gives byte 90.
            this.sendBuff[12] = (byte)((argVal/100000000)+48);    
            this.sendBuff[13] = (byte)(((argVal % 100000000) /10000000) + 48);   
            this.sendBuff[14] = (byte)(((argVal % 10000000)/ 1000000) + 48); 
            this.sendBuff[15] = (byte)(((argVal % 1000000)/100000) + 48); 
            this.sendBuff[16] = (byte)(((argVal % 100000) / 10000) + 48);
            this.sendBuff[17] = (byte)(((argVal % 10000) /1000) + 48);  
            this.sendBuff[18] = (byte)(((argVal % 1000)/100) + 48);
            this.sendBuff[19] = (byte)(((argVal % 100 )/10) + 48);
            this.sendBuff[20] = (byte)((argVal % 10) + 48);


            this.sendBuff[21] = (byte)0x2A;   
            numOfSendBytes = 22;

            printSendBuffASCII(numOfSendBytes);
            Application.DoEvents();

            this.mySerialPort.Write(this.sendBuff, 0, numOfSendBytes);
            Thread.Sleep(Constants.AnswerWaitMs);
            numOfReceivedBytes = this.mySerialPort.BytesToRead;
            if (numOfReceivedBytes > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numOfReceivedBytes);
                printReceiveBuffASCII(numOfReceivedBytes);
                Application.DoEvents();
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return false;
            }

            if ((this.receiveBuff[0] == 0x4F /*O*/) &&
               (this.receiveBuff[1] == 0x4B /*K*/))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Writes a two-digit value with the command bytes of the hardware-version query, followed
        /// by a space. Logs the frame and the reply, and returns true when the reply starts with
        /// "OK".
        /// </summary>
        public bool ASCAT10_CMDwriteHwNr(ushort argVal)
        {
            int numOfSendBytes = 0;
            int numOfReceivedBytes = 0;

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }

            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x57;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x68;
            this.sendBuff[4] = (byte)0x77;
            this.sendBuff[5] = (byte)0x76;
            this.sendBuff[6] = (byte)0x65;
            this.sendBuff[7] = (byte)0x72;
            this.sendBuff[8] = (byte)0x73;
            this.sendBuff[9] = (byte)0x69;
            this.sendBuff[10] = (byte)0x6F;
            this.sendBuff[11] = (byte)0x6E;
            this.sendBuff[12] = (byte)0x20;

            // For 42 the bytes are '4' and '2'. From 100 upward argVal/10 is 10 or more and the
            // first byte is not a digit. The byte cast also wraps: 2100/10 + 48 = 258 becomes 2.
            this.sendBuff[13] = (byte)((argVal / 10) + 48);
            this.sendBuff[14] = (byte)((argVal % 10) + 48);


            this.sendBuff[15] = (byte)0x2A;
            numOfSendBytes = 16;

            printSendBuffASCII(numOfSendBytes);
            Application.DoEvents();

            this.mySerialPort.Write(this.sendBuff, 0, numOfSendBytes);
            Thread.Sleep(Constants.AnswerWaitMs);
            numOfReceivedBytes = this.mySerialPort.BytesToRead;
            if (numOfReceivedBytes > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numOfReceivedBytes);
                printReceiveBuffASCII(numOfReceivedBytes);
                Application.DoEvents();
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return false;
            }

            if ((this.receiveBuff[0] == 0x4F /*O*/) &&
               (this.receiveBuff[1] == 0x4B /*K*/))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Sends the 10-byte format frame, which carries no value. Logs the frame and the reply as
        /// ASCII and returns true when the reply starts with "OK".
        /// </summary>
        public bool ASCAT10_CMDformatConfig()
        {
            int numOfSendBytes = 0;
            int numOfReceivedBytes = 0;

            for (int i = 0; i < 255; i++)
            {
                this.receiveBuff[i] = 0;
            }

            this.sendBuff[0] = (byte)0x24;
            this.sendBuff[1] = (byte)0x57;
            this.sendBuff[2] = (byte)0x20;
            this.sendBuff[3] = (byte)0x66;
            this.sendBuff[4] = (byte)0x6F;
            this.sendBuff[5] = (byte)0x72;
            this.sendBuff[6] = (byte)0x6D;
            this.sendBuff[7] = (byte)0x61;
            this.sendBuff[8] = (byte)0x74;
            this.sendBuff[9] = (byte)0x2A;
            numOfSendBytes = 10;

            printSendBuffASCII(numOfSendBytes);
            Application.DoEvents();

            this.mySerialPort.Write(this.sendBuff, 0, numOfSendBytes);
            Thread.Sleep(Constants.AnswerWaitMs);
            numOfReceivedBytes = this.mySerialPort.BytesToRead;
            if (numOfReceivedBytes > 0)
            {
                this.mySerialPort.Read(this.receiveBuff, 0, numOfReceivedBytes);
                printReceiveBuffASCII(numOfReceivedBytes);
                Application.DoEvents();
            }
            else
            {
                this.myRichTextBox.Text += "no answer \r\n";
                Application.DoEvents();
                return false;
            }

            if ((this.receiveBuff[0] == 0x4F /*O*/) &&
               (this.receiveBuff[1] == 0x4B /*K*/))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Closes the port only when it is open. ASCAT10_connect calls this before setting
        /// PortName, because SerialPort rejects that change while the port is open.
        /// </summary>
        public void ASCAT10_disconnect()
        {
            if (this.mySerialPort.IsOpen)
            {
                this.mySerialPort.Close();
            }
        }
        /// <summary>
        /// Clears the log, then tries every serial port in the order GetPortNames returns them. It
        /// uses 19200 baud, 8 data bits, 1 stop bit and no parity, and keeps the first port whose
        /// connect command gets "OK". Ports that answer otherwise are closed again, and a port that
        /// cannot be opened is shown in a message box and skipped. Returns false when there are no
        /// ports or no port answers.
        /// </summary>
        public bool ASCAT10_connect()
        {
            // The loop below indexes this array with a count taken from a second GetPortNames
            // call, so both calls must return the same list.
            int numberOfComPorts = 0;
            string[] seriellePortnamen = System.IO.Ports.SerialPort.GetPortNames();

            // Replacing Text rather than appending starts each connect attempt with an empty log.
            this.myRichTextBox.Text = "";
            Application.DoEvents();

            // A count of zero skips the loop and returns false without opening anything.
            numberOfComPorts = SerialPort.GetPortNames().Count();
            if (numberOfComPorts > 0)
            {
                bool returnVal = false;
                for (int i = 0; i < numberOfComPorts; i++)
                {
                    this.myRichTextBox.Text += "Connect to: " + seriellePortnamen[i] + "\r\n";
                    Application.DoEvents();

                    try
                    {
                        // PortName can only be set while the port is closed, so a port left open by
                        // an earlier connect or a failed try is closed first. The loop ends as soon
                        // as a port succeeds.
                        this.ASCAT10_disconnect();
                        this.mySerialPort.PortName = seriellePortnamen[i];
                        this.mySerialPort.BaudRate = 19200;
                        this.mySerialPort.DataBits = 8;
                        this.mySerialPort.StopBits = StopBits.One;
                        this.mySerialPort.Parity = Parity.None;
                        this.mySerialPort.Open();
                        // DTR and RTS are set low only after Open has succeeded.
                        this.mySerialPort.DtrEnable = false;
                        this.mySerialPort.RtsEnable = false;
                    }
                    catch (Exception Ex)
                    {
                        MessageBox.Show("Exception aufgetreten: " + Ex.Message);
                        continue;
                    }
                    // Only ports that opened without an exception get here.
                    if (this.mySerialPort.IsOpen)
                    {
                        // returnVal is overwritten for each port that opens. After the loop it
                        // holds the result of the last connect attempt, and it stays false when
                        // every Open threw.
                        returnVal = this.ASCAT10_CMDconnect();
                        if (returnVal == true)
                        {
                            break;
                        }
                        else
                        {
                            // A port that did not answer "OK" is closed before the next name is
                            // tried, so the SerialPort ends up open only on the port that
                            // answered.
                            this.ASCAT10_disconnect();
                        }
                    }
                }
                if (returnVal == true)
                {
                    return true;
                }
                else
                {
                    return false;

                }
            }
            else
            {
                return false;
            }
        }


        /*--------------------------------- Display -------------------------------------------*/
        private void printSendBuffHEX(int argAmount)
        {
            // Appends "Sending: " and the first argAmount bytes of sendBuff as two-digit uppercase
            // hex, each followed by a space, so 0x2A shows as "2A ". Each append assigns Text
            // again, so the box is rewritten once per byte.
            this.myRichTextBox.Text += "Sending: ";
            for (int i = 0; i < argAmount; i++)
            {
                this.myRichTextBox.Text += this.sendBuff[i].ToString("X2") + " ";
            }
            this.myRichTextBox.Text += "\r\n";
        }
        /// <summary>
        /// Shows each of the first argAmount sent bytes as the character with that code, separated
        /// by spaces, so a frame's log line ends with "* ". The raw value bytes from writeMask can
        /// appear as control characters.
        /// </summary>
        private void printSendBuffASCII(int argAmount)
        {
            this.myRichTextBox.Text += "Sending: ";
            for (int i = 0; i < argAmount; i++)
            {
                this.myRichTextBox.Text += ((char)this.sendBuff[i]).ToString() + " ";
            }
            this.myRichTextBox.Text += "\r\n";
        }
        /// <summary>
        /// Hex view of the first argAmount bytes of receiveBuff, formatted like printSendBuffHEX
        /// under a "Receiving: " label.
        /// </summary>
        private void printReceiveBuffHEX(int argAmount)
        {
            this.myRichTextBox.Text += "Receiving: ";
            for (int i = 0; i < argAmount; i++)
            {
                this.myRichTextBox.Text += this.receiveBuff[i].ToString("X2") + " ";
            }
            this.myRichTextBox.Text += "\r\n";
        }
        /// <summary>
        /// Writes the first argAmount reply bytes as characters. The write methods that log pass
        /// the count from BytesToRead, so the zeroed rest of the buffer is not shown.
        /// </summary>
        private void printReceiveBuffASCII(int argAmount)
        {
            this.myRichTextBox.Text += "Receiving: ";
            for (int i = 0; i < argAmount; i++)
            {
                this.myRichTextBox.Text += ((char)this.receiveBuff[i]).ToString() + " ";
            }
            this.myRichTextBox.Text += "\r\n";
        }
    }
}
