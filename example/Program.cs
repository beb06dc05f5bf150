using System;
using System.IO.Ports;
using System.Windows.Forms;
using namespace_LORSATO;

namespace Example
{
    /// <summary>
    /// A caller of the library: finds the control unit, reads its identity and date, writes two
    /// settings and reads them back, then prints the log and disconnects.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            SerialPort port = new SerialPort();
            RichTextBox box = new RichTextBox();
            LORSATO unit = new LORSATO(port, box);

            if (!unit.ASCAT10_connect())
            {
                Console.WriteLine("No control unit found.");
                Console.Write(box.Text);
                return;
            }
            Console.WriteLine("Connected on " + port.PortName);
            Console.Write(unit.ASCAT10_CMDreadSWversion());
            Console.Write(unit.ASCAT10_CMDreadHWversion());
            Console.Write(unit.ASCAT10_CMDreadSerialNr());
            Console.Write(unit.ASCAT10_CMDreadEcuId());
            Console.Write(unit.ASCAT10_CMDreadDate());
            Console.WriteLine("Write OpenMAX 1234: " + unit.ASCAT10_CMDwriteOpenMAX(1234));
            Console.WriteLine("OpenMAX: " + unit.ASCAT10_CMDreadOpenMAX());
            Console.WriteLine("Write AKS on: " + unit.ASCAT10_CMDwriteAKS(1));
            Console.WriteLine("AKS: " + unit.ASCAT10_CMDreadAKS());
            Console.WriteLine("Log:");
            Console.Write(box.Text);
            unit.ASCAT10_disconnect();
        }
    }
}
