// Stand-in for the Hessian client library (hessiancsharp), which is not served: the binary form of
// Hessian 1.0 calls and replies for the values the validation service uses (null, boolean, int,
// string), shared by the client proxy and the validation server stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace hessiancsharp.io
{
    [Serializable] // it crosses the proxy's remoting boundary
    public class CHessianException : Exception
    {
        public CHessianException(string message) : base(message) { }

        protected CHessianException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public static class HessianWire
    {
        public static byte[] Call(string method, object[] args)
        {
            MemoryStream stream = new MemoryStream();
            stream.Write(new byte[] { (byte)'c', 1, 0, (byte)'m' }, 0, 4);
            WriteChars(stream, method);
            foreach (object arg in args ?? new object[0]) WriteValue(stream, arg);
            stream.WriteByte((byte)'z');
            return stream.ToArray();
        }

        public static byte[] Reply(object value)
        {
            MemoryStream stream = new MemoryStream();
            stream.Write(new byte[] { (byte)'r', 1, 0 }, 0, 3);
            WriteValue(stream, value);
            stream.WriteByte((byte)'z');
            return stream.ToArray();
        }

        public static byte[] Fault(string code, string message)
        {
            MemoryStream stream = new MemoryStream();
            stream.Write(new byte[] { (byte)'r', 1, 0, (byte)'f' }, 0, 4);
            foreach (string text in new[] { "code", code, "message", message }) WriteValue(stream, text);
            stream.WriteByte((byte)'z');
            return stream.ToArray();
        }

        /// <summary>
        /// Reads a call: the method name and its arguments.
        /// </summary>
        public static string ReadCall(Stream stream, out object[] args)
        {
            Expect(stream, 'c');
            stream.ReadByte();
            stream.ReadByte();
            Expect(stream, 'm');
            string method = ReadChars(stream);
            List<object> values = new List<object>();
            for (int tag = ReadByte(stream); tag != 'z'; tag = ReadByte(stream)) values.Add(ReadValue(stream, tag));
            args = values.ToArray();
            return method;
        }

        /// <summary>
        /// Reads a reply's value; a fault reply, or one that is not Hessian, ends in CHessianException.
        /// </summary>
        public static object ReadReply(Stream stream)
        {
            Expect(stream, 'r');
            stream.ReadByte();
            stream.ReadByte();
            int tag = ReadByte(stream);
            if (tag == 'f')
            {
                Dictionary<string, object> fault = new Dictionary<string, object>();
                for (tag = ReadByte(stream); tag != 'z'; tag = ReadByte(stream))
                    fault[(string)ReadValue(stream, tag)] = ReadValue(stream, ReadByte(stream));
                throw new CHessianException(fault["code"] + ": " + fault["message"]);
            }
            object value = ReadValue(stream, tag);
            Expect(stream, 'z');
            return value;
        }

        /// <summary>
        /// This stub writes only null, bool, int and string and throws for any other argument. The
        /// hessiancsharp library also serializes longs, doubles, dates, lists, maps and objects.
        /// </summary>
        private static void WriteValue(Stream stream, object value)
        {
            if (value == null) stream.WriteByte((byte)'N');
            else if (value is bool) stream.WriteByte((byte)((bool)value ? 'T' : 'F'));
            else if (value is int)
            {
                stream.WriteByte((byte)'I');
                byte[] bytes = BitConverter.GetBytes((int)value);
                if (BitConverter.IsLittleEndian) Array.Reverse(bytes);
                stream.Write(bytes, 0, 4);
            }
            else if (value is string)
            {
                stream.WriteByte((byte)'S');
                WriteChars(stream, (string)value);
            }
            else throw new CHessianException("cannot write " + value.GetType());
        }

        /// <summary>
        /// This stub reads only the null, boolean, 32-bit int and string tags and throws for any
        /// other. A full Hessian 1.0 reader also decodes long, double, date, binary, list, map and
        /// reference values.
        /// </summary>
        private static object ReadValue(Stream stream, int tag)
        {
            switch (tag)
            {
                case 'N': return null;
                case 'T': return true;
                case 'F': return false;
                case 'I': return (ReadByte(stream) << 24) | (ReadByte(stream) << 16) | (ReadByte(stream) << 8) | ReadByte(stream);
                case 'S': return ReadChars(stream);
                case 's':
                    string chunk = ReadChars(stream);
                    int next = ReadByte(stream);
                    if (next != 's' && next != 'S') throw new CHessianException("broken string");
                    return chunk + (string)ReadValue(stream, next);
                default: throw new CHessianException("cannot read tag 0x" + tag.ToString("x2"));
            }
        }

        /// <summary>
        /// A 16-bit count of characters followed by the characters in UTF-8.
        /// </summary>
        private static void WriteChars(Stream stream, string text)
        {
            stream.WriteByte((byte)(text.Length >> 8));
            stream.WriteByte((byte)text.Length);
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        private static string ReadChars(Stream stream)
        {
            int length = (ReadByte(stream) << 8) | ReadByte(stream);
            StringBuilder text = new StringBuilder();
            while (text.Length < length)
            {
                int first = ReadByte(stream);
                int extra = first < 0x80 ? 0 : first < 0xE0 ? 1 : first < 0xF0 ? 2 : 3;
                byte[] bytes = new byte[extra + 1];
                bytes[0] = (byte)first;
                for (int i = 1; i <= extra; i++) bytes[i] = (byte)ReadByte(stream);
                text.Append(Encoding.UTF8.GetString(bytes));
            }
            return text.ToString();
        }

        private static void Expect(Stream stream, char tag)
        {
            int read = ReadByte(stream);
            if (read != tag) throw new CHessianException("expected '" + tag + "', read 0x" + read.ToString("x2"));
        }

        private static int ReadByte(Stream stream)
        {
            int value = stream.ReadByte();
            if (value < 0) throw new CHessianException("unexpected end of Hessian data");
            return value;
        }
    }
}
