/*
 * Round-trips objects through XmlSerializer using an in-memory stream in the caller's encoding.
 * Serializing writes through a StreamWriter and decodes the buffer back to a string. Deserializing
 * encodes the string to bytes and reads them from the start. Each call builds a new XmlSerializer
 * and closes its stream in finally.
 */
using System;
using System.Text;

using System.IO;
using System.Xml.Serialization;


namespace Selrelia.Library.Web.Ajax
{
    /// <summary>
    /// Xml序列化辅助
    /// </summary>
    class XmlSerializeHelper : SerializeHelper
    {
        /// <summary>
        /// 序列化时，是否包含Null项
        /// </summary>
        public override bool IncludeNull { get; set; }


        /// <summary>
        /// XmlSerializer writes through a writer in the given encoding, so the XML declaration
        /// and the decoded text agree.
        /// </summary>
        public override string Serialize<T>(T obj, Encoding encoding)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            MemoryStream stream = new MemoryStream();
            try
            {
                StreamWriter writer = new StreamWriter(stream, encoding);
                serializer.Serialize(writer, obj);
                writer.Flush();
                // StreamWriter writes the encoding's preamble at the start of a new stream, three
                // bytes for Encoding.UTF8. That many bytes are skipped so the byte-order mark
                // stays out of the returned string.
                int skip = encoding.GetPreamble().Length;
                byte[] data = stream.ToArray();
                return encoding.GetString(data, skip, data.Length - skip);
            }
            catch (Exception e) { throw e; }
            finally
            { stream.Close(); stream.Dispose(); }
        }

        public override string Serialize(object obj, Encoding encoding)
        {
            // Uses obj's runtime type, so a derived instance serializes as itself, and a null obj
            // fails at GetType.
            XmlSerializer serializer = new XmlSerializer(obj.GetType());
            MemoryStream stream = new MemoryStream();
            try
            {
                StreamWriter writer = new StreamWriter(stream, encoding);
                serializer.Serialize(writer, obj);
                writer.Flush();
                int skip = encoding.GetPreamble().Length;
                byte[] data = stream.ToArray();
                return encoding.GetString(data, skip, data.Length - skip);
            }
            catch (Exception e) { throw e; }
            finally
            { stream.Close(); stream.Dispose(); }
        }

        public override T Deserialize<T>(string serializeString, Encoding encoding)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            MemoryStream stream = new MemoryStream();
            try
            {
                byte[] data = encoding.GetBytes(serializeString);
                stream.Write(data, 0, data.Length);
                // Writing leaves the position at the end, so it is rewound before XmlSerializer
                // reads.
                stream.Position = 0;
                return (T)serializer.Deserialize(stream);
            }
            catch (Exception e) { throw e; }
            finally
            { stream.Close(); stream.Dispose(); }
        }

        public override object Deserialize(string serializeString, Type type, Encoding encoding)
        {
            // Unlike the generic overload, the target type comes from the argument, and the caller
            // must cast the result.
            XmlSerializer serializer = new XmlSerializer(type);
            MemoryStream stream = new MemoryStream();
            try
            {
                byte[] data = encoding.GetBytes(serializeString);
                stream.Write(data, 0, data.Length);
                stream.Position = 0;
                return serializer.Deserialize(stream);
            }
            catch (Exception e) { throw e; }
            finally
            { stream.Close(); stream.Dispose(); }
        }
    }
}
