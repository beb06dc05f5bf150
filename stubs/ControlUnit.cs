// Stand-in for the ASCAT10 control unit, a device that no test machine has. It reads the frames
// that LORSATO sends on its standard input and answers on its standard output; socat joins it to a
// pseudo-terminal that LORSATO opens as a serial port (see with-unit.sh beside this file). It keeps
// what is written and answers reads from that. A frame that it does not know gets no answer.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ControlUnit
{
    static class Program
    {
        // Starting values, and for each writable word the length of the value it takes.
        static Dictionary<string, string> Start() => new Dictionary<string, string>
        {
            { "swversion", "01.07" }, { "hwversion", "103" }, { "serialnr", "000000001" },
            { "ecuid", "ASC010" }, { "year", "2026" }, { "month", "01" }, { "day", "01" },
            { "aks", "0" }, { "deleter", "0" }, { "msa", "0" }, { "asd", "0" },
            { "closemin", "0100" }, { "closemax", "0900" }, { "openmin", "0100" },
            { "openmax", "0900" }, { "pedalwert", "050" }, { "mask", "\0\0" },
        };
        static readonly Dictionary<string, int> WriteLength = new Dictionary<string, int>
        {
            { "hwversion", 2 }, { "serialnr", 9 }, { "year", 4 }, { "month", 2 }, { "day", 2 },
            { "closemin", 4 }, { "closemax", 4 }, { "openmin", 4 }, { "openmax", 4 },
            { "pedalwert", 3 }, { "mask", 2 },
        };
        static readonly string[] Switches = { "aks", "deleter", "msa", "asd" };
        static readonly Encoding Bytes = Encoding.GetEncoding(28591); // one char per byte

        static Stream input = System.Console.OpenStandardInput();
        static Stream output = System.Console.OpenStandardOutput();
        static Dictionary<string, string> values = Start();

        static void Main()
        {
            int b;
            while ((b = input.ReadByte()) >= 0)
            {
                if (b != '$') continue;
                int kind = input.ReadByte();
                if (input.ReadByte() != ' ') continue;
                string word = "";
                while ((b = input.ReadByte()) >= 0 && b != ' ' && b != '*') word += (char)b;
                string value = null;
                if (b == ' ')
                {
                    // The mask value is two raw bytes that may equal '*', so it is read by count.
                    value = "";
                    if (word == "mask")
                        for (int i = 0; i < 2 && (b = input.ReadByte()) >= 0; i++) value += (char)b;
                    while ((b = input.ReadByte()) >= 0 && b != '*') value += (char)b;
                }
                if (b < 0) break;
                string answer = kind == 'R' ? Read(word, value) : kind == 'W' ? Write(word, value) : null;
                if (answer == null) continue;
                byte[] reply = Bytes.GetBytes(answer);
                output.Write(reply, 0, reply.Length);
                output.Flush();
            }
        }

        static string Read(string word, string value) =>
            value == null && values.ContainsKey(word) ? values[word] : null;

        static string Write(string word, string value)
        {
            if (value == null)
            {
                if (word == "format") values = Start();
                return word == "connect" || word == "lock" || word == "format" ? "OK*" : null;
            }
            if (Switches.Contains(word) && (value == "on" || value == "off"))
                values[word] = value == "on" ? "1" : "0";
            else if (WriteLength.ContainsKey(word) && value.Length == WriteLength[word])
                values[word] = value;
            else
                return null;
            return "OK*";
        }
    }
}
