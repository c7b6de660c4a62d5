using System.Collections.Generic;

namespace Quarovan.Standard.IO.Xml
{
    /// <summary>
    /// The handlers that every XML read consults for data of older file versions.
    /// </summary>
    public static class XmlHandler
    {
        private static readonly List<IXmlHandler> handlers = new List<IXmlHandler>();

        internal static IList<IXmlHandler> Handlers
        {
            get { return handlers; }
        }

        /// <summary>
        /// Adds the handler; a second handler of a type already registered is ignored.
        /// </summary>
        public static void RegisterHandler(IXmlHandler handler)
        {
            if (!handlers.Exists(h => h.GetType() == handler.GetType()))
            {
                handlers.Add(handler);
            }
        }
    }
}
