namespace ZENLARIX.LandXml
{
	using System.Xml;

	///
	///The writing part of XmlElement.
	///
	public abstract partial class XmlElement
	{
		///
		///Write the start of the element: open it and write its attributes.
		///
		///Derived classes that have attributes open their own element and write them;
		///here only the element named by Tag is opened. The element is left open for
		///the children, and the caller (Write, or ModificationsBag when only the header
		///is replaced) writes the end.
		///
		public virtual void WriteHeader(XmlWriter writer, WriteMethod method)
		{
			writer.WriteStartElement(Tag);
		}

		///
		///Write out the whole element to the stream: the header, the children and the end.
		///
		///An element with no children of its own to write is written as its header
		///followed by the end of the element.
		///
		public virtual void Write(XmlWriter writer, WriteMethod method)
		{
			WriteHeader(writer, method);
			writer.WriteEndElement();
		}
	}
}
