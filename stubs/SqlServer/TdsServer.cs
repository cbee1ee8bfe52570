// Stand-in for SQL Server: the part of TDS 7.4 that Mono's SqlClient speaks (PRELOGIN without
// encryption, LOGIN7, SQL batch, RPC by name or sp_executesql), on loopback. The SQL itself is run
// by SqlEngine. No TLS, security, transactions or MARS.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    /// <summary>
    /// Accepts TDS connections and answers each request message with one tabular result message.
    /// </summary>
    public class TdsServer
    {
        private const int PacketSize = 4096;
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        private readonly TcpListener m_listener;
        private readonly SqlEngine m_engine;

        public TdsServer(int port, SqlEngine engine)
        {
            m_engine = engine;
            m_listener = new TcpListener(IPAddress.Loopback, port);
        }

        public void Start()
        {
            m_listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            m_listener.Stop();
        }

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try { client = m_listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    byte type;
                    byte[] body;
                    while ((body = ReadMessage(stream, out type)) != null)
                    {
                        TokenWriter w = new TokenWriter();
                        switch (type)
                        {
                            case 0x12: WritePreLogin(w); break;
                            // The login reply is the same whatever the client sent: the LOGIN7
                            // body is not read, so no user, password or database is checked.
                            case 0x10: WriteLoginAck(w); break;
                            case 0x01: Batch(body, w); break;
                            case 0x03: Rpc(body, w); break;
                            case 0x06: w.Done(0xFD, 0x20, 0, 0); break;
                            default: w.Error(new StandInException(40000, "Unsupported TDS message " + type)); w.Done(0xFD, 0x02, 0, 0); break;
                        }
                        SendMessage(stream, w.ToArray());
                    }
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
            }
        }

        #region Packets

        private static byte[] ReadMessage(Stream stream, out byte type)
        {
            MemoryStream body = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            while (true)
            {
                if (!ReadExactly(stream, header)) return null;
                type = header[0];
                byte[] data = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadExactly(stream, data)) return null;
                body.Write(data, 0, data.Length);
                if ((header[1] & 0x01) != 0) return body.ToArray();
            }
        }

        private static bool ReadExactly(Stream stream, byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = stream.Read(buffer, read, buffer.Length - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        private static void SendMessage(Stream stream, byte[] message)
        {
            int offset = 0;
            byte packetId = 1;
            do
            {
                int chunk = Math.Min(PacketSize - 8, message.Length - offset);
                bool last = offset + chunk == message.Length;
                int length = chunk + 8;
                byte[] packet = new byte[length];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)(length >> 8);
                packet[3] = (byte)length;
                packet[6] = packetId++;
                Buffer.BlockCopy(message, offset, packet, 8, chunk);
                stream.Write(packet, 0, length);
                offset += chunk;
            } while (offset < message.Length);
            stream.Flush();
        }

        #endregion

        #region Login

        private static void WritePreLogin(TokenWriter w)
        {
            // Option table: VERSION at offset 11 (6 bytes), ENCRYPTION at 17 (1 byte), terminator.
            w.Bytes(new byte[] { 0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF });
            w.Bytes(new byte[] { 16, 0, 0, 0, 0, 0 });
            // With no TLS on offer, a client whose connection string requires encryption cannot
            // connect, unlike SQL Server, which can negotiate it.
            w.Byte(0x02); // encryption not supported
        }

        private static void WriteLoginAck(TokenWriter w)
        {
            TokenWriter env = new TokenWriter();
            env.Byte(1); env.BVarChar("ValriLix"); env.BVarChar("master");
            w.Byte(0xE3); w.UShort(env.Length); w.Bytes(env.ToArray());

            env = new TokenWriter();
            env.Byte(7); env.Byte((byte)Collation.Length); env.Bytes(Collation); env.Byte(0);
            w.Byte(0xE3); w.UShort(env.Length); w.Bytes(env.ToArray());

            TokenWriter ack = new TokenWriter();
            ack.Byte(1);
            ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            ack.BVarChar("SQL Server stand-in");
            ack.Bytes(new byte[] { 16, 0, 0, 0 });
            w.Byte(0xAD); w.UShort(ack.Length); w.Bytes(ack.ToArray());

            w.Done(0xFD, 0, 0, 0);
        }

        #endregion

        #region Requests

        private void Batch(byte[] body, TokenWriter w)
        {
            // The leading headers, whose total length is the first int, are skipped, so any
            // transaction descriptor in them is ignored and each batch runs without a transaction.
            int headers = BitConverter.ToInt32(body, 0);
            string sql = Encoding.Unicode.GetString(body, headers, body.Length - headers);
            try
            {
                List<StatementResult> results = m_engine.ExecuteBatch(sql);
                for (int i = 0; i < results.Count; i++)
                    WriteResult(w, results[i], 0xFD, i < results.Count - 1);
                if (results.Count == 0) w.Done(0xFD, 0, 0, 0);
            }
            catch (StandInException e)
            {
                w.Error(e);
                w.Done(0xFD, 0x02, 0, 0);
            }
        }

        private void Rpc(byte[] body, TokenWriter w)
        {
            BinaryReader r = new BinaryReader(new MemoryStream(body), Encoding.Unicode);
            r.ReadBytes(r.ReadInt32() - 4);
            ushort nameLength = r.ReadUInt16();
            // Of the procedures a client can name by number, only sp_executesql (id 10) is known.
            // Any other id becomes a name that ExecuteProcedure cannot find, so the call fails
            // with 2812.
            string procedure = nameLength == 0xFFFF
                ? (r.ReadUInt16() == 10 ? "sp_executesql" : "unsupported procedure id")
                : Encoding.Unicode.GetString(r.ReadBytes(nameLength * 2));
            r.ReadUInt16(); // option flags

            List<RpcParameter> parameters = new List<RpcParameter>();
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                RpcParameter p = new RpcParameter();
                p.Name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
                byte status = r.ReadByte();
                p.IsOutput = (status & 0x01) != 0;
                p.IsDefault = (status & 0x02) != 0;
                p.Value = ReadValue(r);
                parameters.Add(p);
            }

            try
            {
                ProcedureResult result = procedure == "sp_executesql"
                    ? m_engine.ExecuteParameterised(parameters)
                    : m_engine.ExecuteProcedure(procedure, parameters);
                foreach (StatementResult statement in result.Statements)
                    WriteResult(w, statement, 0xFF, true);
                ushort ordinal = 0;
                foreach (RpcParameter p in parameters)
                {
                    if (p.IsOutput)
                    {
                        w.Byte(0xAC);
                        w.UShort(ordinal);
                        w.BVarChar(p.Name);
                        w.Byte(0x01);
                        w.Int(0);
                        w.UShort(0x0009);
                        w.TypeInfo(p.OutputType);
                        w.Value(p.OutputType, p.Value);
                    }
                    ordinal++;
                }
                w.Byte(0x79); w.Int(0);
                w.Done(0xFE, 0, 0, 0);
            }
            catch (StandInException e)
            {
                w.Error(e);
                w.Done(0xFE, 0x02, 0, 0);
            }
        }

        private static void WriteResult(TokenWriter w, StatementResult result, byte doneToken, bool more)
        {
            ushort moreBit = (ushort)(more ? 0x01 : 0x00);
            if (result.Columns == null)
            {
                // DML: a command other than SELECT, so the client adds the count to its total.
                w.Done(doneToken, (ushort)(moreBit | 0x10), 0xC3, result.RowCount);
                return;
            }
            w.Byte(0x81);
            w.UShort((ushort)result.Columns.Length);
            for (int i = 0; i < result.Columns.Length; i++)
            {
                w.Int(0);
                w.UShort(0x0009);
                w.TypeInfo(result.Types[i]);
                w.BVarChar(result.Columns[i]);
            }
            foreach (object[] row in result.Rows)
            {
                w.Byte(0xD1);
                for (int i = 0; i < row.Length; i++) w.Value(result.Types[i], row[i]);
            }
            w.Done(doneToken, (ushort)(moreBit | 0x10), 0xC1, result.Rows.Count);
        }

        /// <summary>
        /// Reads one TYPE_INFO and the value that follows it, as SqlClient sends RPC parameters.
        /// </summary>
        private static object ReadValue(BinaryReader r)
        {
            byte type = r.ReadByte();
            // Only the integer, bit, date-time, binary and string forms read below are accepted.
            // Parameters of other types, such as float, decimal or uniqueidentifier, are refused
            // with 40001, though SQL Server takes them.
            switch (type)
            {
                case 0x26: case 0x68: case 0x6F:
                    {
                        r.ReadByte();
                        int length = r.ReadByte();
                        if (length == 0) return DBNull.Value;
                        byte[] b = r.ReadBytes(length);
                        if (type == 0x68) return b[0] != 0;
                        if (type == 0x6F)
                        {
                            return length == 4
                                ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2))
                                : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) * 10 / 3.0));
                        }
                        return length == 1 ? b[0] : length == 2 ? BitConverter.ToInt16(b, 0) : length == 4 ? BitConverter.ToInt32(b, 0) : (object)BitConverter.ToInt64(b, 0);
                    }
                case 0xA7: case 0xE7: case 0xA5:
                    {
                        ushort max = r.ReadUInt16();
                        if (type != 0xA5) r.ReadBytes(5);
                        byte[] data;
                        if (max == 0xFFFF)
                        {
                            data = ReadPlp(r);
                        }
                        else
                        {
                            ushort length = r.ReadUInt16();
                            data = length == 0xFFFF ? null : r.ReadBytes(length);
                        }
                        if (data == null) return DBNull.Value;
                        if (type == 0xA5) return data;
                        // Non-Unicode strings are decoded as Latin-1 whatever collation the client
                        // sent, while SQL Server uses that collation's code page.
                        return (type == 0xE7 ? Encoding.Unicode : Latin1).GetString(data);
                    }
                default:
                    throw new StandInException(40001, "Unsupported parameter type 0x" + type.ToString("X2"));
            }
        }

        private static byte[] ReadPlp(BinaryReader r)
        {
            ulong total = r.ReadUInt64();
            if (total == 0xFFFFFFFFFFFFFFFF) return null;
            MemoryStream data = new MemoryStream();
            int chunk;
            while ((chunk = r.ReadInt32()) != 0) data.Write(r.ReadBytes(chunk), 0, chunk);
            return data.ToArray();
        }

        #endregion

        /// <summary>
        /// Builds the tokens of one response, little-endian as TDS wants them.
        /// </summary>
        private class TokenWriter
        {
            private readonly MemoryStream m_stream = new MemoryStream();
            private readonly BinaryWriter m_writer;

            public TokenWriter() { m_writer = new BinaryWriter(m_stream); }

            public ushort Length { get { return (ushort)m_stream.Length; } }
            public byte[] ToArray() { m_writer.Flush(); return m_stream.ToArray(); }

            public void Byte(byte b) { m_writer.Write(b); }
            public void Bytes(byte[] b) { m_writer.Write(b); }
            public void UShort(ushort v) { m_writer.Write(v); }
            public void Int(int v) { m_writer.Write(v); }
            public void BVarChar(string s) { Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

            public void Done(byte token, ushort status, ushort command, long count)
            {
                Byte(token); UShort(status); UShort(command); m_writer.Write(count);
            }

            public void Error(StandInException e)
            {
                TokenWriter t = new TokenWriter();
                t.Int(e.Number); t.Byte(1); t.Byte(16);
                t.UShort((ushort)e.Message.Length); t.Bytes(Encoding.Unicode.GetBytes(e.Message));
                t.BVarChar("standin"); t.BVarChar(e.Procedure ?? ""); t.Int(1);
                Byte(0xAA); UShort(t.Length); Bytes(t.ToArray());
            }

            public void TypeInfo(string type)
            {
                switch (type)
                {
                    case "int": Byte(0x26); Byte(4); break;
                    case "bigint": Byte(0x26); Byte(8); break;
                    case "bit": Byte(0x68); Byte(1); break;
                    case "datetime": Byte(0x6F); Byte(8); break;
                    case "float": Byte(0x6D); Byte(8); break;
                    case "varbinary": Byte(0xA5); UShort(0xFFFF); break;
                    // Every string column and output is announced as nvarchar(max) with one fixed
                    // collation, and every binary as varbinary(max), whatever length the table or
                    // parameter declares.
                    default: Byte(0xE7); UShort(0xFFFF); Bytes(Collation); break;
                }
            }

            /// <summary>
            /// Writes a value in the form TypeInfo announced; strings and binaries go as PLP.
            /// </summary>
            public void Value(string type, object v)
            {
                bool isNull = v == null || v is DBNull;
                switch (type)
                {
                    case "int":
                    case "bigint":
                    case "bit":
                    case "datetime":
                    case "float":
                        if (isNull) { Byte(0); return; }
                        if (type == "int") { Byte(4); Int(Convert.ToInt32(v)); }
                        else if (type == "bigint") { Byte(8); m_writer.Write(Convert.ToInt64(v)); }
                        else if (type == "bit") { Byte(1); Byte((byte)(SqlEngine.ToBoolean(v) ? 1 : 0)); }
                        else if (type == "float") { Byte(8); m_writer.Write(Convert.ToDouble(v)); }
                        else
                        {
                            DateTime d = SqlEngine.ToDateTime(v);
                            Byte(8);
                            Int((d.Date - new DateTime(1900, 1, 1)).Days);
                            Int((int)Math.Round(d.TimeOfDay.TotalMilliseconds * 3 / 10));
                        }
                        return;
                    default:
                        if (isNull) { m_writer.Write(0xFFFFFFFFFFFFFFFF); return; }
                        byte[] data = type == "varbinary" ? SqlEngine.ToBytes(v) : Encoding.Unicode.GetBytes(SqlEngine.ToText(v));
                        m_writer.Write((ulong)data.Length);
                        if (data.Length > 0) { Int(data.Length); Bytes(data); }
                        Int(0);
                        return;
                }
            }
        }
    }
}
