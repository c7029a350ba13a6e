// Stand-in for the missing TelriRo library: XmlUtils reads and writes an object as an XML file with
// XmlSerializer, retrying a few times when the file is busy.
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace TelriRo.Xml
{
    public static class XmlUtils
    {
        // Deserializes the file as type. attempts is the number of tries (at least one) and delay the
        // wait in ms between them; an unreadable or half-written file is retried, a missing one is not.
        public static object ReadXmlFile(string path, Type type, int attempts, int delay)
        {
            XmlSerializer serializer = new XmlSerializer(type);
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        return serializer.Deserialize(stream);
                    }
                }
                catch (Exception exception)
                {
                    bool retry = (exception is IOException || exception is InvalidOperationException)
                        && !(exception is FileNotFoundException) && !(exception is DirectoryNotFoundException);
                    if (!retry || attempt >= attempts)
                    {
                        throw;
                    }
                }
                Thread.Sleep(Math.Max(0, delay));
            }
        }

        // Serializes obj as type (UTF-8, indented when indent is true) and writes it to path,
        // creating its folder and replacing an existing file. The XML is built before the file is
        // opened, so a serialization error leaves an existing file untouched. attempts and delay
        // as in ReadXmlFile; only I/O failures are retried.
        public static void CreateXmlFile(string path, Type type, object obj, bool indent, int attempts, int delay)
        {
            XmlSerializer serializer = new XmlSerializer(type);
            byte[] bytes;
            using (MemoryStream memory = new MemoryStream())
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = indent;
                settings.Encoding = new UTF8Encoding(false);
                using (XmlWriter writer = XmlWriter.Create(memory, settings))
                {
                    serializer.Serialize(writer, obj);
                }
                bytes = memory.ToArray();
            }

            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        stream.Write(bytes, 0, bytes.Length);
                    }
                    return;
                }
                catch (IOException)
                {
                    if (attempt >= attempts)
                    {
                        throw;
                    }
                }
                Thread.Sleep(Math.Max(0, delay));
            }
        }
    }
}
