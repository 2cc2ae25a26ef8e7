using System.IO;
using System.Xml;

namespace Gtk
{
    internal static class BuilderXml
    {
        // Probes whether the builder XML declares any <signal> elements.
        // XmlResolver = null prevents external entity resolution (XXE).
        // Malformed XML is reported as declaring signals.
        public static bool DeclaresSignals(string xml)
        {
            try {
                // Ignore skips the DTD instead of throwing on it.
                var settings = new XmlReaderSettings {
                    DtdProcessing   = DtdProcessing.Ignore,
                    IgnoreComments  = true,
                    IgnoreWhitespace= true,
                    XmlResolver     = null,
                };
                // A null xml throws ArgumentNullException from StringReader, since only
                // XmlException is caught.
                using (var reader = XmlReader.Create(new StringReader(xml), settings)) {
                    while (reader.Read()) {
                        // The match is on LocalName, so a namespaced signal element also counts,
                        // and the scan stops at the first one.
                        if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "signal")
                            return true;
                    }
                }
            } catch (XmlException) {
                return true;
            }
            return false;
        }
    }
}
