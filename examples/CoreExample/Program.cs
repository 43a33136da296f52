using System;
using System.IO;
using System.Xml.Serialization;
using Velnetix.Ehc.Core;
using Velnetix.Ehc.Core.EhcAPI;

namespace Velnetix.Ehc.Examples
{
    /// <summary>
    /// Reads a lookup result (RS) from the XML file named on the command line and prints its
    /// edit-mode, mini-mode and hover HTML.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The service's namespace, which the EhcAPI classes' XmlType attributes carry.
        /// </summary>
        private const string SERVICE_NAMESPACE = "http://schemas.datacontract.org/2004/07/Lingo.Service.Response";

        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: mono CoreExample.exe result.xml");
                return 1;
            }

            RS rs;
            using (FileStream file = File.OpenRead(args[0]))
            {
                rs = (RS)new XmlSerializer(typeof(RS), SERVICE_NAMESPACE).Deserialize(file);
            }
            // The client sets the query as the user typed it; the service does not send it.
            if (rs.OriginalQ == null) rs.OriginalQ = rs.Q;

            Console.WriteLine("== edit mode");
            Console.WriteLine(ParserFactory.HtmlEditModeParser.ParseDictEntry(rs, true, false));
            Console.WriteLine("== mini mode");
            Console.WriteLine(ParserFactory.HtmlMiniParser.ParseDictEntry(rs, true, false));

            Console.WriteLine("== hover mode");
            Console.WriteLine(ParserFactory.HtmlHoverParser.ParseDictEntry_Hover(rs, new string[] { "fall in love" }));
            return 0;
        }
    }
}
