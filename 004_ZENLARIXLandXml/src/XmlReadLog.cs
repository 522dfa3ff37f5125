/*
 * Provides one shared ReportCollection for messages gathered while reading. It is created on first
 * access to Instance, and the protected constructor makes outside code go through that property.
 */
using ZENLARIX.Forms;

namespace ZENLARIX.LandXml
{
    public class ReadLogItem : ReportItem
    {
        public ReadLogItem(string message, MessageType type) : base(message, type)
        {
        }
    }

    public class ReadLog : ReportCollection
    {
        private static ReadLog instance = null;
        public static ReadLog Instance
        {
            get
            {
                if (instance != null) return instance;
                instance = new ReadLog();
                return instance;
            }
        }
        
        protected ReadLog() {}
    };
}
