#region Using Directives
using System;
#endregion

namespace ZENLARIX.Forms
{
    /// <summary>
    /// Element added in a generic list used in a report dialog class
    /// </summary>
    public class ReportItem : ICloneable
    {
        /// <summary>
        /// Type of message
        /// </summary>
        public enum MessageType { Info, Warnig, Error, Message }

        #region Fields
        private MessageType m_Type;
        private string m_Message;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the Message Type
        /// </summary>
        public MessageType Type
        {
            // Read-only; the type is fixed at construction.
            get { return m_Type; }
        }
        /// <summary>
        /// Gets and sets the message.
        /// </summary>
        /// <value>The message.</value>
        public string Message
        {
            get { return m_Message; }
            set { m_Message = value; }
        }

        #endregion

        /// <summary>
        /// Leaves Message null and Type at Info, the first enum value.
        /// </summary>
        protected ReportItem()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportItem"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="type">The type.</param>
        public ReportItem(string message, MessageType type)
        {
            m_Message = message;
            m_Type = type;
        }

        /// <summary>
        /// Constructor with copy.
        /// </summary>
        /// <param name="other"></param>
        public ReportItem(ReportItem other)
        {
            // Copying needs a non-null Message, since Clone is called on it. String.Clone returns
            // the same instance.
            m_Message = (string)other.Message.Clone();
            m_Type = other.Type;
        }

        #region ICloneable Members

        public object Clone()
        {
            return new ReportItem(this);
        }

        #endregion
    }
}
