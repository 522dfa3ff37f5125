/*
 * An XmlTextReader that reports an empty namespace URI for every node and lower-cases the value of
 * any attribute named "state", so state="Existing" reads as "existing".
 */
using System;
using System.Xml;
using System.IO;

namespace ZENLARIX.Xml {

	public class LandXmlTextReader : XmlTextReader {
		public LandXmlTextReader() : base() {
		}

		public LandXmlTextReader(TextReader input) : base(input) {
		}

		public LandXmlTextReader(string url) : base(url) {
		}

		public override string Value {
			get {
				if ( NodeType == XmlNodeType.Attribute && Name == "state" ) {
					return base.Value.ToLower();
				}
				else {
					return base.Value;
				}
			}
		}
		public override string NamespaceURI {
			get {
				return String.Empty;
			}
		}
	}
}
