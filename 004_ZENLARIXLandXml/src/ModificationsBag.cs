/*
 * Records edits to a LandXML document as Modification entries, each tied to the line and column of
 * an element in the source file, and replays them while streaming the file from an XmlTextReader
 * into a new indented XmlTextWriter. Callers queue entries with AddElement, ReplaceElement,
 * ReplaceElementHeader and RemoveElement, may set HexagonExt and HeSerializer, and then call
 * Apply. Apply sorts the entries by position and action and walks them with one enumerator in step
 * with the reader. Every node without an entry is copied, and the HexagonLandXML element is
 * replaced when an extension object and a serializer are both set. When no entry has a nonzero
 * line and column and no extension is set, the input is copied unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using ZENLARIX.Diagnostic;

namespace ZENLARIX.LandXml
{
  public class ModificationsBag
  {
    /// <summary>
    /// Entries keep the order they were added in until Apply sorts this list in place. Modification
    /// equality and ordering look only at position and action.
    /// </summary>
    private List<Modification> _Items = new List<Modification>();
    /// <summary>
    /// Object serialized in place of the source HexagonLandXML element. It takes effect only when
    /// HeSerializer is also set.
    /// </summary>
    private ZENLARIX.Hexagon.HexagonLandXML _HexagonExt;
    /// <summary>
    /// Apply only checks this for null. The extension is written with a serializer that Apply
    /// builds itself.
    /// </summary>
    public System.Xml.Serialization.XmlSerializer _HeSerializer;

    internal IEnumerable<Modification> Items
    {
      get { return _Items; }
    }

    public ZENLARIX.Hexagon.HexagonLandXML HexagonExt
    {
      set { _HexagonExt = value; }
    }

    public System.Xml.Serialization.XmlSerializer HeSerializer
    {
      get { return _HeSerializer; }
      set { _HeSerializer = value; }
    }


    /// <summary>
    /// Default Constructor
    /// </summary>
    public ModificationsBag()
    {
    }

    /// <summary>
    /// Copy Constructor
    /// </summary>
    /// <param name="other"></param>
    public ModificationsBag(ModificationsBag other)
    {
      // Only the entry references are copied. The extension object and the serializer stay unset
      // on the new bag.
      if (other == null)
        throw new ArgumentNullException();

      foreach (Modification m in other.Items)
      {
        _Items.Add(m);
      }
    }

    /// <summary>
    /// For a Feature element, an entry equal by line, column and action is removed first, so the
    /// newer entry takes its place. Elements with any other tag are appended even when an equal
    /// entry exists.
    /// </summary>
    private void Add(Modification elm)
    {
      if (elm.XmlElement.Tag == "Feature" &&
          _Items.Contains(elm))
      {
        _Items.Remove(elm);
      }
      _Items.Add(elm);
      Log(elm);
    }

    public void AddElement(XmlElement parent, XmlElement element)
    {
      if (parent == null || element == null)
        throw new ArgumentNullException();

      Modification elm = new Modification(element, Modification.Action.Add);
      // The entry takes the parent's position instead of the element's own. Apply therefore acts
      // on it when the reader reaches the parent's start tag, and writes the element as the
      // parent's last child, just before the parent's end tag.
      elm.LineNumber = parent.LineNumber;
      elm.LinePosition = parent.LinePosition;
      _Items.Add(elm);
      Log(elm);
    }

    public void ReplaceElement(XmlElement element)
    {
      if (element == null)
        throw new ArgumentNullException();

      // Apply writes this element in place of the source element at the same position and skips
      // the source element's content.
      Modification elm = new Modification(element, Modification.Action.Replace);
      _Items.Add(elm);
      Log(elm);
    }

    public void ReplaceElementHeader(XmlElement element)
    {
      if (element == null)
        throw new ArgumentNullException();

      // Apply writes only this element's start tag and then goes on copying the source element's
      // children.
      Modification elm = new Modification(element, Modification.Action.ReplaceHeader);
      _Items.Add(elm);
      Log(elm);
    }

    public void RemoveElement(XmlElement element)
    {
      if (element == null)
        throw new ArgumentNullException();

      // Apply drops the source element at this position together with its content.
      Modification elm = new Modification(element, Modification.Action.Delete);
      _Items.Add(elm);
      Log(elm);
    }

    public void Clear()
    {
      // Only the entries are removed; HexagonExt and HeSerializer keep their values.
      _Items.Clear();
    }

    /// <summary>
    /// Returns true after a complete pass and false when reading or writing throws; the error is
    /// logged in that case. Either way the reader and the writer are closed, so neither can be
    /// reused. The method argument is passed to every Write and WriteHeader call on the inserted
    /// elements.
    /// </summary>
    public bool Apply(XmlTextReader reader, StreamWriter streamWriter, XmlElement.WriteMethod method)
    {
      if (reader == null || streamWriter == null)
      {
        throw new ArgumentNullException();
      }

      XmlTextWriter writer = new XmlTextWriter(streamWriter);
      writer.Indentation = 1;
      writer.Formatting = Formatting.Indented;
      // Sorting puts the entries in document order, line first and then column. At a single
      // position the order is Delete, Add, Replace, ReplaceHeader, and the single forward pass
      // below relies on that order.
      _Items.Sort();
      var emunerator = _Items.GetEnumerator();
      Modification modElm = null;
      int line = -1;
      int position = -1;
      // Entries with a zero line or zero column sort first and are passed over. The enumerator
      // stops on the first entry that has both values set.
      while (emunerator.MoveNext())
      {
        modElm = emunerator.Current;
        if (modElm.LineNumber != 0 && modElm.LinePosition != 0)
          break;
      }
      // The List<T> enumerator returns null from Current once MoveNext has returned false. Null
      // here therefore means that no positioned entry exists.
      if (emunerator.Current == null)
      {
        // With an extension set, the full pass still runs with line -1. That value matches no
        // reader line, so every node is copied and only the HexagonLandXML element is replaced.
        if (_HexagonExt == null)
          return SaveWithoutModification(reader, writer);
      }
      else
      {
        line = modElm.LineNumber;
        position = modElm.LinePosition;
      }

      try
      {
        // Whitespace nodes are dropped because the writer re-indents the output.
        reader.WhitespaceHandling = WhitespaceHandling.None;
        // Set after Skip, ReadStartElement or WriteNode, each of which already leaves the reader
        // on the next node. The loop then handles that node without calling Read, which would pass
        // over it.
        bool skiped = false;
        // Holds the children queued by Add entries, keyed by the parent's depth and name, until
        // the parent's end tag is reached.
        Dictionary<string, Queue<XmlElement>> nodeInserts = new Dictionary<string, Queue<XmlElement>>();
        while (skiped || reader.Read())
        {
          skiped = false;
          switch (reader.NodeType)
          {
            case XmlNodeType.Element:
              // The element is copied unless its line and column match the current entry.
              if (line != reader.LineNumber || position != reader.LinePosition)
              {
                if (reader.Name == "HexagonLandXML")
                {
                  if (_HexagonExt == null || _HeSerializer == null)
                  {
                    XmlUtils.WriteTag(writer, reader);
                  }
                  else
                  {
                    // Skip moves past the whole source extension element, so only the serialized
                    // object appears in the output.
                    reader.Skip();
                    skiped = true;

                    var xmlns = new System.Xml.Serialization.XmlSerializerNamespaces();
                    // Maps the LandXML 1.2 schema namespace to the landxml prefix in the
                    // serialized extension.
                    xmlns.Add("landxml", "http://www.landxml.org/schema/LandXML-1.2");
                    System.Xml.Serialization.XmlSerializer xSerializer = new System.Xml.Serialization.XmlSerializer(typeof(ZENLARIX.Hexagon.HexagonLandXML));
                    xSerializer.Serialize(writer, _HexagonExt, xmlns);
                  }
                }
                else
                {
                  XmlUtils.WriteTag(writer, reader);
                }
              }
              else
              {
                switch (modElm.ModificationType)
                {
                  case Modification.Action.ReplaceHeader:
                    // The replacement start tag is written, and ReadStartElement then consumes the
                    // source start tag. This leaves the reader on the first child, which the loop
                    // copies as usual.
                    modElm.XmlElement.WriteHeader(writer, method);
                    writer.Flush();
                    reader.ReadStartElement();
                    skiped = true;
                    break;
                  case Modification.Action.Replace:
                    // An empty source element has no content to skip; the next Read moves past it.
                    if (reader.IsEmptyElement == false)
                    {
                      reader.Skip();
                      skiped = true;
                    }
                    modElm.XmlElement.Write(writer, method);
                    break;
                  case Modification.Action.Add:
                    Queue<XmlElement> q;
                    // Inserts are keyed by element depth and name and written at the matching end
                    // tag, so a nested element of the same name does not receive them.
                    string key = reader.Depth + ":" + reader.Name;
                    // Entries at one position sort Add before Replace and ReplaceHeader. A Replace
                    // writes the whole element, its added children with it; else every child added
                    // here is queued, and a ReplaceHeader writes the element's new start tag.
                    Modification other = _Items.Find(m => m.LineNumber == line && m.LinePosition == position && m.ModificationType > Modification.Action.Add);
                    if (other != null && other.ModificationType == Modification.Action.Replace)
                    {
                      modElm = other;
                      goto case Modification.Action.Replace;
                    }
                    // An existing queue for the same parent key is reused.
                    if (nodeInserts.TryGetValue(key, out q) == false)
                    {
                      q = new Queue<XmlElement>();
                      nodeInserts.Add(key, q);
                    }
                    // Every Add entry at this position is queued here, because the loop further
                    // down passes over the remaining ones without handling them. For example, two
                    // AddElement calls with the same parent both land in one queue.
                    foreach (Modification m in _Items)
                    {
                      if (m.LineNumber == line && m.LinePosition == position && m.ModificationType == Modification.Action.Add)
                        q.Enqueue(m.XmlElement);
                    }
                    if (other != null)
                    {
                      modElm = other;
                      goto case Modification.Action.ReplaceHeader;
                    }
                    // The parent's start tag is copied here; its end tag is written later in the
                    // EndElement case, or at once for an empty element.
                    writer.WriteStartElement(reader.LocalName);
                    if (reader.HasAttributes)
                      writer.WriteAttributes(reader, false);
                    if (reader.HasValue)
                      writer.WriteString(reader.Value);
                    // The reader gives no EndElement node for an empty element, so the queued
                    // children and the end tag are written here instead.
                    if (reader.IsEmptyElement)
                    {
                      foreach (XmlElement e in q)
                      {
                        e.Write(writer, method);
                      }
                      nodeInserts.Remove(key);
                      writer.WriteEndElement();
                    }
                    break;
                  case Modification.Action.Delete:
                    if (!reader.IsEmptyElement)
                    {
                      reader.Skip();
                      skiped = true;
                    }
                    break;
                }

                // Moves past every entry at or before the position just handled. Further entries
                // at the same position sort after the first: an Add handled them with it, and a
                // Delete or a Replace leaves them nothing to write.
                do
                {
                  modElm = emunerator.Current;
                  if (modElm.LineNumber > line ||
                      (modElm.LineNumber == line &&
                       modElm.LinePosition > position))
                  {
                    // After a skip, the entries inside the skipped element lie before the reader's
                    // position; the element's new content already holds them.
                    if (!skiped || modElm.LineNumber > reader.LineNumber ||
                        (modElm.LineNumber == reader.LineNumber && modElm.LinePosition >= reader.LinePosition))
                      break;
                  }
                }
                while (emunerator.MoveNext());
                // Line -1 matches no reader line, so once the entries run out every remaining
                // element is copied.
                if (emunerator.Current == null)
                  line = -1;
                else
                {
                  line = modElm.LineNumber;
                  position = modElm.LinePosition;
                }
              }
              break;
            case XmlNodeType.EndElement:
              // The dictionary lookup is skipped when nothing is queued.
              if (nodeInserts.Count > 0)
              {
                Queue<XmlElement> q;
                // XmlTextReader reports an end tag at the same depth as its start tag, so this key
                // equals the one built when the start tag was handled.
                string key = reader.Depth + ":" + reader.Name;
                if (nodeInserts.TryGetValue(key, out q))
                {
                  foreach (XmlElement e in q)
                  {
                    e.Write(writer, method);
                  }
                  nodeInserts.Remove(key);
                }
              }
              writer.WriteEndElement();
              break;
            case XmlNodeType.Text:
              writer.WriteString(reader.Value);
              break;
            case XmlNodeType.XmlDeclaration:
              // The writer emits its own XML declaration instead of copying the attributes of the
              // source declaration.
              writer.WriteStartDocument();
              break;
            default:
              // Comments, processing instructions and other node kinds are copied as they are.
              // WriteNode advances the reader, which is why the flag is set.
              writer.WriteNode(reader, false);
              skiped = true;
              break;
          }
        }
      }
      catch (XmlException ex)
      {
        // Errors are logged with the bag's and the reader's descriptions and are reported to the
        // caller through the false return.
        ZENLARIX.Diagnostic.Log.Error(ex, this.ToString());
        ZENLARIX.Diagnostic.Log.Message(string.Format("Reader: {0}", reader.ToString()));
        return false;
      }
      catch (Exception ex)
      {
        ZENLARIX.Diagnostic.Log.Error(ex, this.ToString());
        ZENLARIX.Diagnostic.Log.Message(string.Format("Reader: {0}", reader.ToString()));
        return false;
      }
      finally
      {
        if (reader != null)
          reader.Close();
        if (writer != null)
        {
          // Flushing before Close pushes any buffered output through to the stream writer.
          writer.Flush();
          writer.Close();
        }
      }

      return true;
    }


    /// <summary>
    /// Copies the whole document from the reader's current position with WriteNode. Like Apply, it
    /// closes both the reader and the writer whatever the outcome, and returns false after logging
    /// an error.
    /// </summary>
    private bool SaveWithoutModification(XmlTextReader reader, XmlWriter writer)
    {
      ZENLARIX.Diagnostic.Log.Message("Saving file without apply modifications to the xml file.");

      try
      {
        writer.WriteNode(reader, false);
      }
      catch (XmlException ex)
      {
        ZENLARIX.Diagnostic.Log.Error(ex, "LandXmlUpdater.SaveWithoutModification");
        return false;
      }
      catch (Exception ex)
      {
        ZENLARIX.Diagnostic.Log.Error(ex, "LandXmlUpdater.SaveWithoutModification");
        return false;
      }
      finally
      {
        if (reader != null)
          reader.Close();
        if (writer != null)
          writer.Close();
      }
      return true;
    }

    private static void Log(Modification elm)
    {
    }
  }

  /// <summary>
  /// A single edit: the element to write, the action to take, and the source line and column where
  /// Apply performs it. Equality and ordering ignore the element, so two entries at one position
  /// with the same action count as equal.
  /// </summary>
  class Modification : IEquatable<Modification>, IComparable<Modification>, ICloneable
  {
    /// <summary>
    /// The declaration order sets the sort order at a single position: Delete, then Add, then
    /// Replace, then ReplaceHeader.
    /// </summary>
    public enum Action { Delete, Add, Replace, ReplaceHeader };

    // Member variables
    private int _lineNumber;
    private int _linePosition;
    private Action _modificationType;
    private XmlElement _xmlElement;
    #region Accessors
    public int LineNumber
    {
      get { return _lineNumber; }
      set { _lineNumber = value; }
    }

    public int LinePosition
    {
      get { return _linePosition; }
      set { _linePosition = value; }
    }

    public Action ModificationType
    {
      get { return _modificationType; }
    }

    public XmlElement XmlElement
    {
      get { return _xmlElement; }
      set { _xmlElement = value; }
    } 
    #endregion

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="element"></param>
    /// <param name="modification"></param>
    public Modification(XmlElement element, Action modification)
    {
      _xmlElement = element;
      // The position starts as the element's own; AddElement overwrites it with the parent's
      // position.
      _lineNumber = element.LineNumber;
      _linePosition = element.LinePosition;
      _modificationType = modification;
    }

    /// <summary>
    /// Copy Constructor
    /// </summary>
    /// <param name="other"></param>
    public Modification(Modification other)
    {
      _xmlElement = other.XmlElement;
      _lineNumber = other.LineNumber;
      _linePosition = other.LinePosition;
      _modificationType = other.ModificationType;
    }

    public override string ToString()
    {
      // Shows the element's runtime type name, not its content.
      return string.Format("Type: {0} Element: {1} Line: {2} Column: {3}", _modificationType, _xmlElement.GetType(), _lineNumber, _linePosition);
    }

    public bool Equals(Modification other)
    {
      return _lineNumber == other.LineNumber &&
      _linePosition == other.LinePosition &&
      _modificationType == other._modificationType;
    }

    public int CompareTo(Modification other)
    {
      // A null entry sorts first. Example: (12, 4, Add) comes before (12, 4, Replace), which comes
      // before (12, 9, Delete).
      if (other == null)
        return 1;

      if (this.Equals(other))
        return 0;

      int diff = _lineNumber.CompareTo(other.LineNumber);
      if (diff != 0)
        return diff;

      diff = _linePosition.CompareTo(other.LinePosition);
      if (diff != 0)
        return diff;

      diff = ModificationType.CompareTo(other.ModificationType);

      return diff;
    }

    public object Clone()
    {
      return new Modification(this);
    }
  }
}
