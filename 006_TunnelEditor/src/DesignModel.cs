/*
 * Holds a tunnel design made of three named lists: theoretical profiles built from segment chains,
 * rotation tables, and layers whose profiles refer to a theoretical profile by name and which may
 * name a rotation table. The code moves this model to and from plain text, a generic
 * TunnelProfiles LandXML shape and a HexagonLandXML shape. Changes to the lists set a modified
 * flag and raise CollectionModified, and BeforeAdd handlers rename items so their names are
 * unique, so callers read names back after adding. Imports fill a fresh model through a
 * FillDesignModel overload, and merges go through AddModel, which rescales the incoming model to
 * this unit first. Exports run the matching FillTunnelProfiles overload, which groups profiles
 * from all layers into stations by chainage.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using TunnelEditor.Xml;
using static TunnelEditor.Xml.Types;
using System.Xml;
using XmlTextReader = ZENLARIX.Xml.LandXmlTextReader;

using ZENLARIX.Geometry;
using ZENLARIX.Hexagon;
using ZENLARIX.Collections;

namespace TunnelEditor
{
    /// <summary>The design model.</summary>
    [XmlRoot("Design")]
    [Serializable]
    public class DesignModel : ICloneable
    {
        #region Private Fields
        /// <summary>
        /// Starts as Unknown. AddModel reads Unknown as "no unit yet" and adopts the incoming
        /// model's unit without any scaling. Reset puts it back to Unknown.
        /// </summary>
        private ZENLARIX.Units.LinearUnit _linearUnit = ZENLARIX.Units.LinearUnit.Unknown;
        /// <summary>
        /// Set by OnCollectionModified and by ImportFromLandxml, and cleared only by Reset.
        /// Exporting leaves it as it is.
        /// </summary>
        private bool _isModified = false;

        /// <summary>List of theoretical profiles.</summary>
        GenericList<TheoreticalProfile> _theoreticalProfilesCollection = new GenericList<TheoreticalProfile>();

        /// <summary>List of rotation tables.</summary>
        GenericList<RotationTable> _rotationTableCollection = new GenericList<RotationTable>();

        /// <summary>List of layers.</summary>
        GenericList<Layer> _layerCollection = new GenericList<Layer>();
        #endregion

        #region Public Properties
        /// <summary>Gets and sets the linearUnit.</summary>
        [XmlAttribute("linearUnit")]
        public ZENLARIX.Units.LinearUnit LinearUnit { get { return _linearUnit; } set { _linearUnit = value; } }

        /// <summary>
        /// Read-only view of the flag, kept out of the serialized XML.
        /// </summary>
        [XmlIgnore]
        public bool IsModified { get { return _isModified; } }
        /// <summary>
        /// Uses the non-short-circuit &amp;, so all three lists are checked. The result is true
        /// only when all three are empty, so a model that holds nothing but rotation tables is not
        /// empty.
        /// </summary>
        public bool IsEmpty { get { return TheoreticalProfilesCollection.IsEmpty & RotationTableCollection.IsEmpty & LayerCollection.IsEmpty; } }

        /// <summary>Gets the list of theoretical profiles.</summary>
        [XmlElement(ElementName = "TheoreticalProfile", Type = typeof(TheoreticalProfile))]
        public GenericList<TheoreticalProfile> TheoreticalProfilesCollection { get { return _theoreticalProfilesCollection; } set { _theoreticalProfilesCollection = value; } }

        /// <summary>Gets the list of rotation tables.</summary>
        [XmlElement(ElementName = "RotationTable", Type = typeof(RotationTable))]
        public GenericList<RotationTable> RotationTableCollection { get { return _rotationTableCollection; } set { _rotationTableCollection = value; } }

        /// <summary>Gets the list of layers.</summary>
        [XmlElement(ElementName = "Layer", Type = typeof(Layer))]
        public GenericList<Layer> LayerCollection { get { return _layerCollection; } set { _layerCollection = value; } }
        #endregion

        #region Public Methods
        /// <summary>Creates a new design model.</summary>
        public DesignModel()
        {
            // Attach CollectionModified event
            AddEventModelModified(_theoreticalProfilesCollection);
            // Handlers are attached to the three list instances created by the field initializers.
            // A list assigned later through a collection property's setter carries neither the
            // change handlers nor the BeforeAdd renaming.
            AddEventModelModified(_layerCollection);
            AddEventModelModified(_rotationTableCollection);

            //// Attach BeforeAdd to set names to be unique
            _theoreticalProfilesCollection.BeforeAdd += this.TheoreticalProfilesCollection_BeforeAdd;
            // Each handler may rewrite the incoming item's Name before it joins the list. This
            // covers later adds in the copy constructor, AddModel and the importers, so code that
            // adds an item reads its name afterwards.
            _rotationTableCollection.BeforeAdd += this.RotationTableCollection_BeforeAdd;
            _layerCollection.BeforeAdd += this.LayerCollection_BeforeAdd;
        }

        /// <summary>Copies the specified design model.</summary>
        public DesignModel(DesignModel other) : this()
        {
            // The items are cloned one by one and added through the wired lists, so each clone can
            // also be renamed by BeforeAdd. Each layer clone gets this copy as its Parent before
            // it is added. The Parent of the profiles inside it is whatever Clone produced, and
            // UpdateModel resets those links.
            LinearUnit = other.LinearUnit;
            foreach (TheoreticalProfile tp in other.TheoreticalProfilesCollection) { TheoreticalProfilesCollection.Add((TheoreticalProfile)tp.Clone()); }
            foreach (RotationTable rt in other.RotationTableCollection) { RotationTableCollection.Add((RotationTable)rt.Clone()); }
            foreach (Layer l in other.LayerCollection) { Layer l2 = (Layer)l.Clone(); l2.Parent = this; LayerCollection.Add(l2); }
        }

        /// <summary>
        /// Appends the items of other to this model and changes other in place: its values may be
        /// rescaled and its layers are re-parented to this model. Names that clash with existing
        /// items can be renamed on the way in, and the layer and profile references to them are
        /// patched to match.
        /// </summary>
        public void AddModel(DesignModel other)
        {
            System.Diagnostics.Trace.TraceInformation("AddModel: Linear Units={0} Theoretical Profiles={1} Layers={2} Rotations={3}",
                other.LinearUnit, other.TheoreticalProfilesCollection.Count, other.LayerCollection.Count, other.RotationTableCollection.Count);

            // Example: an empty model with an Unknown unit that merges a Meter model becomes
            // Meter, and the check below then sees equal units, so nothing is scaled. A Meter
            // model that merges a Foot model scales the incoming values by GetFactor(Foot, Meter)
            // before anything is appended.
            if (LinearUnit == ZENLARIX.Units.LinearUnit.Unknown) { LinearUnit = other.LinearUnit; }
            if (other.LinearUnit != LinearUnit && LinearUnit != ZENLARIX.Units.LinearUnit.Unknown)
            {
                double factor = ZENLARIX.Units.GetFactor(other.LinearUnit, LinearUnit);
                // Convert multiplies other's values in place, so the caller's model object holds
                // the converted numbers afterwards.
                Convert(other, factor);
            }

            // Incoming layers are pointed at this model, and the profiles and tables they use are
            // noted so their references follow any renaming.
            List<KeyValuePair<Profile, TheoreticalProfile>> profileLinks = new List<KeyValuePair<Profile, TheoreticalProfile>>();
            List<KeyValuePair<Layer, RotationTable>> tableLinks = new List<KeyValuePair<Layer, RotationTable>>();
            foreach (Layer l in other.LayerCollection)
            {
                l.Parent = this;
                // A layer with no rotation table name gets -1 and no link. Otherwise the first
                // table in other whose name matches ordinally (case-sensitive) is recorded. A name
                // that matches no table in other stays unchanged, so it then resolves to any table
                // of that name already in this model.
                int ri = string.IsNullOrEmpty(l.RotationTableName) ? -1 : other.RotationTableCollection.FindIndex(delegate(RotationTable r) { return string.Equals(r.Name, l.RotationTableName, StringComparison.Ordinal); });
                if (ri >= 0) { tableLinks.Add(new KeyValuePair<Layer, RotationTable>(l, other.RotationTableCollection[ri])); }
                foreach (Profile p in l.ProfileCollection)
                {
                    // Each profile is linked to the first incoming theoretical profile with the
                    // same ordinal name. A profile that names a theoretical profile existing only
                    // in this model keeps its name and resolves to this model's profile.
                    int pi = other.TheoreticalProfilesCollection.FindIndex(delegate(TheoreticalProfile t) { return string.Equals(t.Name, p.TheoreticalProfileName, StringComparison.Ordinal); });
                    if (pi >= 0) { profileLinks.Add(new KeyValuePair<Profile, TheoreticalProfile>(p, other.TheoreticalProfilesCollection[pi])); }
                }
            }

            // The links are collected before these adds because BeforeAdd may rename an incoming
            // item whose name is already taken. For example, incoming "P" becomes "P1" when this
            // model already has a "P".
            TheoreticalProfilesCollection.AddRange(other.TheoreticalProfilesCollection);
            RotationTableCollection.AddRange(other.RotationTableCollection);
            LayerCollection.AddRange(other.LayerCollection);
            // Names are copied back only after all three lists are appended. In the example, a
            // profile that referred to "P" now reads "P1", and a layer's rotation table name
            // follows its table in the same way.
            foreach (KeyValuePair<Profile, TheoreticalProfile> link in profileLinks) { link.Key.TheoreticalProfileName = link.Value.Name; }
            foreach (KeyValuePair<Layer, RotationTable> link in tableLinks) { link.Key.RotationTableName = link.Value.Name; }
            // Called directly so the model is flagged and CollectionModified fires even when other
            // was empty and no item events were raised.
            OnCollectionModified();
        }

        /// <summary>
        /// Renames the incoming layer in place with NewName against the list that raised the event.
        /// If the sender is not an IGenericList&lt;Layer&gt;, the name is left as is.
        /// </summary>
        private void LayerCollection_BeforeAdd(object sender, ZENLARIX.CancelEventArgs<Layer> e)
        {
            IGenericList<Layer> list = sender as IGenericList<Layer>;
            if (list != null)
            {
                e.Data.Name = NewName(list, e.Data.Name);
            }
        }

        /// <summary>
        /// Same renaming as for layers, applied to rotation tables.
        /// </summary>
        private void RotationTableCollection_BeforeAdd(object sender, ZENLARIX.CancelEventArgs<RotationTable> e)
        {
            IGenericList<RotationTable> list = sender as IGenericList<RotationTable>;
            if (list != null)
            {
                e.Data.Name = NewName(list, e.Data.Name);
            }
        }

        /// <summary>
        /// Same renaming as for layers, applied to theoretical profiles.
        /// </summary>
        private void TheoreticalProfilesCollection_BeforeAdd(object sender, ZENLARIX.CancelEventArgs<TheoreticalProfile> e)
        {
            IGenericList<TheoreticalProfile> list = sender as IGenericList<TheoreticalProfile>;
            if (list != null)
            {
                e.Data.Name = NewName(list, e.Data.Name);
            }
        }

        /// <summary>
        /// Changes a name to has unique name in the collection.
        /// </summary>
        /// <returns>The name to be used in the collection.</returns>
        public static string NewName<T>(IGenericList<T> list, string name) where T : TunnelEditor.Model.IName
        {
            // Tries name, then name1, name2, and so on, up to Count tries. Example: the list holds
            // "A" and "A1". With i=0, "A" is taken, so the candidate becomes "A1". With i=1, "A1"
            // is taken, so it becomes "A2". The loop ends at Count=2 and returns "A2". The last
            // candidate is returned unchecked, and it is still free: when every earlier candidate
            // is taken, those names account for all Count items. An empty list returns name
            // unchanged.
            string newName = name;
            for (int i = 0; i < list.Count; i++)
            {
                // Uses ==, so names that differ only in case count as different.
                if (!list.Exists(delegate(T type) { return type.Name == newName; })) { break; }
                // The suffix is always added to the original name, never to the previous
                // candidate, so "A" leads to "A1" and "A2" and never to "A12".
                newName = string.Format("{0}{1}", name, i + 1);
            }
            return newName;
        }

        /// <summary>
        /// Routes all five change events of a list to OnCollectionModified, so any add, insert,
        /// remove, remove-at or clear marks the model. The handlers are anonymous, so they cannot
        /// be detached by reference later.
        /// </summary>
        private void AddEventModelModified<T>(IGenericList<T> eventList)
        {
            eventList.ItemAdded += delegate(System.Object o, ItemAddedEventArgs<T> e) { OnCollectionModified(); };
            eventList.ItemInserted += delegate(System.Object o, ItemInsertedEventArgs<T> e) { OnCollectionModified(); };
            eventList.ItemRemoved += delegate(System.Object o, ItemRemovedEventArgs<T> e) { OnCollectionModified(); };
            eventList.ItemRemovedAt += delegate(System.Object o, ItemRemovedAtEventArgs e) { OnCollectionModified(); };
            eventList.Cleared += delegate(System.Object o, EventArgs e) { OnCollectionModified(); };
        }

        /// <summary>this event allow to mark the design model as modified.</summary>
        public event EventHandler CollectionModified;

        /// <summary>Method to test if the design model is marked as modified.</summary>
        protected virtual void OnCollectionModified()
        {
            // The flag is set before the event is raised, so a handler that reads IsModified
            // already sees true.
            _isModified = true;
            // The sender is the model, not the list that changed, and the arguments are empty.
            // Handlers learn only that something changed.
            if (CollectionModified != null) { CollectionModified(this, new EventArgs()); }
        }

        /// <summary>
        /// Import from an ascii file
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns>A theoretical profile.</returns>
        public static TheoreticalProfile ImportFromAscii(StreamReader reader)
        {
            // Each line holds x and y and an optional third value, separated by spaces, semicolons
            // or tabs. RemoveEmptyEntries makes a run of separators count as one, so "1;;2" gives
            // two tokens.
            char[] delimiters = new char[] { ' ', ';', '\t' };
            TheoreticalProfile theoreticalProfile = new TheoreticalProfile();

            Point3D start = null;
            Point3D end = new Point3D();
            // z is the third value of the current line, and z2 keeps the third value of the
            // previous point. Example: the lines "0 0 5" and "10 0" give one segment from (0,0) to
            // (10,0) that is a curve with radius 5. The radius belongs to the segment that starts
            // at the point carrying it.
            double z = double.NaN;
            double z2 = double.NaN;

            while (!reader.EndOfStream)
            {
                string line = reader.ReadLine();
                string[] tokens = line.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                // Lines with fewer than two tokens, such as blank or one-word lines, are passed
                // over without touching start or z2.
                if (tokens.Length >= 2)
                {

                    try
                    {
                        end.Set(XmlConvert.ToDouble(tokens[0]), XmlConvert.ToDouble(tokens[1]));
                        if (tokens.Length >= 3) { z = XmlConvert.ToDouble(tokens[2]); } else { z = double.NaN; }
                    }
                    catch (Exception) { continue; }

                    // The first good line only sets start. Each later good line closes a segment
                    // from the previous point to this one.
                    if (start != null && end != null)
                    {
                        MutatableSegment segment = new MutatableSegment();
                        segment.StartPoint = start;
                        segment.EndPoint = end;
                        // NaN means the previous line had no third value, so the segment keeps its
                        // default type.
                        if (!double.IsNaN(z2))
                        {
                            segment.SegmentType = Segment.SegmentTypes.Curve;
                            segment.Radius = z2;
                        }
                        theoreticalProfile.SegmentCollection.Add(segment);
                    }

                    // start becomes a new Point3D built from end. end itself is reused and
                    // overwritten by the next Set call.
                    start = new Point3D(end);
                    z2 = z;
                }
            }

            return theoreticalProfile;
        }

        /// <summary>
        /// Import from ast Inroad asci file
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns>A theoretical profile.</returns>
        public static List<TheoreticalProfile> ImportFromAsciiInroad(StreamReader reader)
        {
            // Sections run from a line containing "[Begin Section]" through a header up to "[Begin
            // Data]". Data lines follow until "[End Data]". A data line is either "x y|x y" for a
            // straight segment or a four-part line whose last part is a radius.
            char[] delimiterSegment = new char[] { '|' };
            char[] delimiterPoint = new char[] { ' ' };
            char[] delimiterName = new char[] { '=' };
            char[] delimiterText = new char[] { '\"', '\t', ' ' };

            List<TheoreticalProfile> theoreticalProfiles = new List<TheoreticalProfile>();

            Point3D start = new Point3D();
            Point3D end = new Point3D();
            double radius = double.NaN;

            while (!reader.EndOfStream)
            {
                string line = reader.ReadLine();
                // Any line containing the marker starts a section, and lines outside sections are
                // ignored.
                if (line.Contains("[Begin Section]"))
                {
                    TheoreticalProfile theoreticalProfile = new TheoreticalProfile();
                    string name = string.Empty;
                    string desc = string.Empty;

                    // Get the name and description
                    line = reader.ReadLine();
                    // The header ends at the first line ending with "[Begin Data]". Each line is
                    // split on every '=', so a value that contains '=' gives more than two parts
                    // and is ignored. Keys are matched as substrings, and quotes, tabs and spaces
                    // are trimmed from both ends of the value, so [Name]= "Arch A" gives Arch A.
                    while (!line.EndsWith("[Begin Data]"))
                    {
                        string[] tokens = line.Split(delimiterName);
                        if (tokens.Length == 2)
                        {
                            if (tokens[0].Contains("[Name]"))
                            {
                                name = tokens[1].Trim(delimiterText);
                            }
                            else if (tokens[0].Contains("[Description]"))
                            {
                                desc = tokens[1].Trim(delimiterText);
                            }
                        }
                        line = reader.ReadLine();
                        // If the stream ends inside the header, the profiles completed so far are
                        // returned and this section is dropped.
                        if (reader.EndOfStream) { return theoreticalProfiles; }
                    }

                    // A section without a name is skipped. Its data lines are then passed over by
                    // the outer loop, because they do not contain the section marker.
                    if (!string.IsNullOrEmpty(name))
                    {
                        if(string.IsNullOrEmpty(name)) { name = "Profile"; }
                        theoreticalProfile = new TheoreticalProfile();
                        // Names are cut to 16 characters. For example, a 17-letter name
                        // "ABCDEFGHIJKLMNOPQ" becomes "ABCDEFGHIJKLMNOP".
                        theoreticalProfile.Name = name.Length<=16 ? name : name.Substring(0, 16);
                        theoreticalProfile.Description = desc;

                        // Check profile name nota already in use...
                        for (int i = 0; i < theoreticalProfiles.Count; i++)
                        {
							// Duplicates get a numeric suffix while the total length stays at 16
							// or less. The base is cut to 15 characters for suffixes 1 to 9 and to
							// 14 from 10 on, so the example gives "ABCDEFGHIJKLMNO1" and later
							// "ABCDEFGHIJKLMN10". Uniqueness is checked only against profiles from
							// this same file.
							if (!theoreticalProfiles.Exists(delegate(TheoreticalProfile p) { return p.Name == theoreticalProfile.Name; })) { break; }
                            theoreticalProfile.Name = string.Format("{0}{1}", name.Substring(0, Math.Min(name.Length, i>=9 ? 14 : 15)), i + 1);
                        }

                        // Read the data
                        line = reader.ReadLine();
                        // Each data line is split on '|'. Lines with any other number of parts set
                        // nothing but still take part in the segment check below.
                        while (!line.EndsWith("[End Data]"))
                        {
                            string[] tokens = line.Split(delimiterSegment);
                            // Two parts give start and end for a straight segment. A part that
                            // does not split into exactly two numbers leaves that point as it was.
                            if (tokens.Length == 2)
                            {
                                string[] points = tokens[0].Split(delimiterPoint, StringSplitOptions.RemoveEmptyEntries);
                                if (points.Length == 2)
                                {
                                    start.Set(XmlConvert.ToDouble(points[0]), XmlConvert.ToDouble(points[1]));
                                }

                                points = tokens[1].Split(delimiterPoint, StringSplitOptions.RemoveEmptyEntries);
                                if (points.Length == 2)
                                {
                                    end.Set(XmlConvert.ToDouble(points[0]), XmlConvert.ToDouble(points[1]));
                                }
                            }
                            else if (tokens.Length == 4)
                            {
                                // Four parts are read as start, an unread second part, end, and
                                // radius. The radius is parsed first, so a bad radius aborts the
                                // line before any point is set.
                                radius = XmlConvert.ToDouble(tokens[3]);
                                string[] points = tokens[0].Split(delimiterPoint, StringSplitOptions.RemoveEmptyEntries);
                                if (points.Length == 2)
                                {
                                    start.Set(XmlConvert.ToDouble(points[0]), XmlConvert.ToDouble(points[1]));
                                }
                                points = tokens[2].Split(delimiterPoint, StringSplitOptions.RemoveEmptyEntries);
                                if (points.Length == 2)
                                {
                                    end.Set(XmlConvert.ToDouble(points[0]), XmlConvert.ToDouble(points[1]));
                                }
                            }

                            // A segment is added only when neither point reports IsEmpty. After
                            // that, both points and the radius are replaced with fresh values, so
                            // the next segment shares no point objects with this one. If a line
                            // fails to set a point, whatever was set carries over to the following
                            // line.
                            if (!start.IsEmpty && !end.IsEmpty)
                            {
                                MutatableSegment segment = new MutatableSegment();
                                segment.StartPoint = start;
                                segment.EndPoint = end;
                                if (!double.IsNaN(radius))
                                {
                                    segment.SegmentType = Segment.SegmentTypes.Curve;
                                    segment.Radius = radius;
                                }
                                theoreticalProfile.SegmentCollection.Add(segment);
                                start = new Point3D();
                                end = new Point3D();
                                radius = double.NaN;
                            }

                            line = reader.ReadLine();
                            // If the stream ends inside the data block, the profiles completed so
                            // far are returned and this section is not added.
                            if (reader.EndOfStream) { return theoreticalProfiles; }
                        }
                        // Only sections whose "[End Data]" line is reached with more input still
                        // following are added to the result.
                        theoreticalProfiles.Add(theoreticalProfile);
                    }
                }
            }

            return theoreticalProfiles;
        }

        /// <summary>
        /// Import from Landxml partial.
        /// </summary>
        /// <param name="fileName">The landxml file name.</param>
        public static DesignModel ImportFromLandXml(string fileName)
        {
            ZENLARIX.Diagnostic.Log.Message($"Importing file: '{fileName}'...");
            System.Diagnostics.Trace.Assert(File.Exists(fileName));
            var designModel = new DesignModel();

            // The unit is read in a separate pass over the file, before any tunnel data is parsed.
            designModel.LinearUnit = TunnelModel.GetLinearUnitFromLandXml(fileName);

            System.Xml.XmlTextReader xmlReader = null;
            try
            {
                // The LandXmlTextReader only checks whether a HexagonLandXML element exists. If it
                // does, the file is reopened with the plain System.Xml.XmlTextReader and searched
                // again, so that the deserializer starts on that element.
                xmlReader = new XmlTextReader(fileName);
                if (xmlReader.ReadToFollowing("HexagonLandXML"))
                {
                    xmlReader.Close();
                    xmlReader = new System.Xml.XmlTextReader(fileName);
                    if (xmlReader.ReadToFollowing("HexagonLandXML"))
                    {
                        // A null result, meaning no alignment tunnel data, falls through to the
                        // TunnelProfiles search below instead of returning.
                        var heTunnelProfiles = DeserializeHexagon(xmlReader);
                        if (heTunnelProfiles != null)
                        {
                            xmlReader.Close();
                            FillDesignModel(designModel, heTunnelProfiles);
                            // This path returns before the closing log message. The finally block
                            // still closes the reader.
                            return designModel;
                        }
                    }
                }

                // The reader is forward-only and the searches above have moved it forward, so the
                // file is opened again to search for TunnelProfiles from the start.
                xmlReader.Close();
                xmlReader.ResetState();
                xmlReader = new XmlTextReader(fileName);
                if (xmlReader.ReadToFollowing("TunnelProfiles"))
                {
                    // If neither element is found, the model is returned with only its linear unit
                    // set.
                    TunnelProfiles tunnelProfiles = Deserialize(xmlReader);
                    if (tunnelProfiles != null)
                    {
                        FillDesignModel(designModel, tunnelProfiles);
                    }
                }

            }
            catch (Exception ex)
            {
                // Errors are logged and rethrown, so a failure never returns a partially filled
                // model.
                ZENLARIX.Diagnostic.Log.Error(ex, "TunnelEditor.DesignModel.ImportFromLnadXML()");
                throw ex;
            }
            finally
            {
                if (xmlReader != null) { xmlReader.Close(); }
            }

            ZENLARIX.Diagnostic.Log.Message($"...Importing file.");
            return designModel;
        }

        /// <summary>Imports from landxml.</summary>
        /// <param name="reader">The landxml reader.</param>
        public void ImportFromLandxml(System.Xml.XmlReader reader)
        {
            try
            {
                // Accepts a reader already on a TunnelProfiles element or searches forward for
                // one. If there is no match, this model is not changed.
                if (reader.Name == "TunnelProfiles" || reader.ReadToFollowing("TunnelProfiles"))
                {
                    // ReadOuterXml copies the element's subtree into a string and moves the
                    // caller's reader past it. Deserialization then runs on a separate reader, and
                    // the caller can go on reading after the element.
                    StringReader sr = new StringReader(reader.ReadOuterXml());
                    XmlTextReader xmlReader = new XmlTextReader(sr);

                    TunnelProfiles tunnelProfiles = Deserialize(xmlReader);
                    if (tunnelProfiles != null)
                    {
                        // The data first goes into a temporary model and is then merged through
                        // AddModel, so clashing names are renamed and units are compared. The
                        // temporary model's unit is still Unknown when AddModel compares it.
                        DesignModel designModel = new DesignModel();
                        FillDesignModel(designModel, tunnelProfiles);
                        AddModel(designModel);
                        _isModified = true;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError("Error: {0} ", ex.Message);
                throw ex;
            }
        }

        /// <summary>Export to landxml file.</summary>
        ///<param name="fileName">The landxml file name.</param>
        public void ExportToLandXml(string fileName)
        {
            System.Diagnostics.Trace.TraceInformation("DesignModel: ExportToLandXml file: {0}", fileName);
            System.Diagnostics.Trace.Assert(!string.IsNullOrEmpty(fileName), "Not file to save");

            TunnelProfiles tunnelProfiles = new TunnelProfiles();
            // The model is first turned into the generic TunnelProfiles shape, with stations
            // grouped by chainage.
            FillTunnelProfiles(tunnelProfiles, this);

            TextWriter writer = null;
            try
            {
                XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                // Mapping the empty prefix to the empty namespace stops XmlSerializer from writing
                // its default xmlns:xsi and xmlns:xsd declarations on the root element.
                namespaces.Add(string.Empty, string.Empty);
                XmlSerializer ser = new XmlSerializer(typeof(TunnelProfiles));
                // StreamWriter creates the file or overwrites an existing one. The finally block
                // closes it whether or not serialization succeeds.
                writer = new StreamWriter(fileName);
                ser.Serialize(writer, tunnelProfiles, namespaces);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (writer != null) { writer.Close(); }
            }
        }

        /// <summary>Exports to landxml.</summary>
        /// <param name="writer">The landxml writer.</param>
        public void ExportToLandXml(System.Xml.XmlWriter writer)
        {
            // Writes the same TunnelProfiles content into the caller's XmlWriter and does not
            // close it, so the caller keeps ownership of the writer.
            TunnelProfiles tunnelProfiles = new TunnelProfiles();
            FillTunnelProfiles(tunnelProfiles, this);

            try
            {
                XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                namespaces.Add(string.Empty, string.Empty);
                XmlSerializer ser = new XmlSerializer(typeof(TunnelProfiles));
                ser.Serialize(writer, tunnelProfiles, namespaces);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>Reset the model.</summary>
        public void Reset()
        {
            // Each Clear goes through the wired Cleared handlers, which set the modified flag and
            // raise CollectionModified. The flag is therefore reset last, after all three clears.
            LayerCollection.Clear();
            RotationTableCollection.Clear();
            TheoreticalProfilesCollection.Clear();
            _linearUnit = ZENLARIX.Units.LinearUnit.Unknown;
            _isModified = false;
        }

        /// <summary>Gets the linear unit.</summary>
        private static ZENLARIX.Units.LinearUnit GetLinearUnit(string fileName)
        {
            // Meter is the fallback when the file names no unit.
            ZENLARIX.Units.LinearUnit linearUnit = ZENLARIX.Units.LinearUnit.Meter;

            XmlTextReader xmlReader = null;
            try
            {
                xmlReader = new XmlTextReader(fileName);
                // A Metric element wins over an Imperial one, because Imperial is searched only
                // when no Metric element is found.
                if (xmlReader.ReadToFollowing("Metric"))
                {
                    try
                    {
                        XmlSerializer ser = new XmlSerializer(typeof(Metric));
                        Metric metrics = (Metric)ser.Deserialize(xmlReader);
                        return metrics.LinearUnit;
                    }
                    catch (Exception ex)
                    {
                        // A Metric element that fails to deserialize is logged, and the method
                        // returns Meter.
                        System.Diagnostics.Trace.TraceError("Unknown error deserializing file '{0}' searching the units. {1}", fileName, ex.Message);
                    }
                }
                else
                {
                    // A failed ReadToFollowing leaves the forward-only reader at the end of the
                    // file, so the file is reopened before searching for Imperial.
                    xmlReader.Close();
                    xmlReader = new XmlTextReader(fileName);
                    if (xmlReader.ReadToFollowing("Imperial"))
                    {
                        // Foot is set before the Imperial element is read, so a failed read still
                        // reports feet.
                        linearUnit = ZENLARIX.Units.LinearUnit.Foot;
                        try
                        {
                            XmlSerializer ser = new XmlSerializer(typeof(Imperial));
                            Imperial imperial = (Imperial)ser.Deserialize(xmlReader);
                            return imperial.LinearUnit;
                        }
                        catch (Exception ex)
                        {
                            System.Diagnostics.Trace.TraceError("Unknown error deserializing file '{0}' searching the units. {1}", fileName, ex.Message);
                        }   
                    }
                    else
                    {
                        System.Diagnostics.Trace.TraceWarning("Landxml file {0} has not units. Meters will be used by default.", fileName);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError("Unknown error openig file '{0}'. {1}", fileName, ex.Message);
                // Only errors from opening or reading the file are rethrown. Deserialization
                // errors are caught in the inner blocks.
                throw ex;
            }
            finally
            {
                if (xmlReader != null) { xmlReader.Close(); }
            }
            return linearUnit;
        }

        static TunnelProfiles Deserialize(System.Xml.XmlReader reader)
        {
            TunnelProfiles tunnelProfiles = null;

            try
            {
                XmlSerializer ser = new XmlSerializer(typeof(TunnelProfiles));
                // Deserializes the element the reader is positioned on. Any error is logged and
                // rethrown, so a null return is not expected from a failure.
                tunnelProfiles = (TunnelProfiles)ser.Deserialize(reader);

            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError("Unknown error deserializing file: '{0}'", ex.Message);
                throw ex;
            }

            return tunnelProfiles;
        }

        static HexagonLandXMLAlignmentsAlignmentTunnelProfiles DeserializeHexagon(System.Xml.XmlReader reader)
        {
            HexagonLandXMLAlignmentsAlignmentTunnelProfiles tunnelProfiles = null;

            try
            {
                // Deserializes the whole HexagonLandXML element and then uses only the first
                // Alignment entry of the first Alignments entry. Any other alignments are ignored.
                XmlSerializer ser = new XmlSerializer(typeof(HexagonLandXML));
                var hex = (HexagonLandXML)ser.Deserialize(reader);
                // A null Alignments or Alignment leaves the result null. An empty collection at
                // either level throws on the [0] index, and that exception is logged and rethrown
                // like any other failure.
                if(hex != null && hex.Alignments != null && hex.Alignments[0].Alignment != null)
                {
                    tunnelProfiles = hex.Alignments[0].Alignment[0].TunnelProfiles;
                }

            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError("Unknown error deserializing file: '{0}'", ex.Message);
                throw ex;
            }

            return tunnelProfiles;
        }
        
        private static void FillDesignModel(DesignModel designModel, TunnelProfiles tunnelProfiles)
        {
            // Rotation tables are read from the child features of the "RR Tunnel Rotations" group.
            // Each child fills one new table, which is then added through BeforeAdd.
            TunnelEditor.Xml.Feature rRTunnelRotations = tunnelProfiles.GetFeature("RR Tunnel Rotations");
            foreach (TunnelEditor.Xml.Feature rRTunnelRotationTable in rRTunnelRotations.GetFeatures("RR Tunnel Rotation Table"))
            {
                RotationTable rotationTable = new RotationTable();
                rotationTable.FromXmlFeature(rRTunnelRotationTable);
                designModel.RotationTableCollection.Add(rotationTable);
            }        

            Xml.Feature rRTunnelProfiles = tunnelProfiles.GetFeature("RR Tunnel Profiles");

            // Each distinct coordinate geometry becomes one theoretical profile, so stations that
            // share a shape share one profile.
            foreach (TunnelCoordGeom xmlTunnelCoordGeom in tunnelProfiles.GetUniqueTunnelCoordGeoms())
            {
                TheoreticalProfile theoreticalProfile = new TheoreticalProfile();
                theoreticalProfile.FromTunnelCoordGeom(xmlTunnelCoordGeom);

                foreach (Xml.Feature rRTunnelProfile in rRTunnelProfiles.GetFeatures("RR Tunnel Profile"))
                {
                    // The first "RR Tunnel Profile" feature whose ProfileName equals, ordinally,
                    // the name set by FromTunnelCoordGeom adds its extra data. A profile with no
                    // such feature keeps only its geometry.
                    if (string.Equals(rRTunnelProfile.GetProperty(Xml.Types.Features.ProfileProperties.ProfileName.ToString()).Value, theoreticalProfile.Name, StringComparison.Ordinal))
                    {
                        theoreticalProfile.FromFeature(rRTunnelProfile);
                        break;
                    }
                }

                designModel.TheoreticalProfilesCollection.Add(theoreticalProfile);
            }

            Xml.Feature rRTunnelLayers = tunnelProfiles.GetFeature("RR Tunnel Layers");

            // The file is organised by station, with one TunnelProfile per chainage and one
            // surface per layer. This loop regroups it by layer, each layer holding its profiles
            // from all stations.
            foreach (TunnelProfile tunnelProfile in tunnelProfiles.TunnelProfileCollection)
            {
                foreach (TunnelProfSurf tunnelProfSurf in tunnelProfile.TunnelProfSurfCollection)
                {
                    // FindLayer returns a new detached layer when none matches. An empty Name is
                    // the sign that this layer is new and must be filled and added.
                    Layer layer = designModel.FindLayer(tunnelProfSurf.Name);
                    if (string.IsNullOrEmpty(layer.Name))
                    {
                        layer.FromTunnelProfSurf(tunnelProfSurf);
                        foreach (Xml.Feature rRTunnelLayer in rRTunnelLayers.GetFeatures("RR Tunnel Layer"))
                        {
                            // string.Compare here is culture-sensitive but case-sensitive, while
                            // theoretical profiles above are matched ordinally.
                            if (string.Compare(rRTunnelLayer.GetProperty(Xml.Types.Features.LayerProperties.LayerName.ToString()).Value, layer.Name) == 0)
                            {
                                layer.FromFeature(rRTunnelLayer);
                                break;
                            }
                        }

                        // Adding goes through BeforeAdd, which can rename the layer if its name is
                        // already in use.
                        designModel.LayerCollection.Add(layer);
                    }

                    // Each surface at a station gives its layer one Profile, which takes its
                    // chainage and other values from the station's TunnelProfile.
                    Profile profile = new Profile(layer);
                    profile.FromTunnelProfile(tunnelProfile);
                    // If no theoretical profile has this geometry's name, FindTheoreticalProfile
                    // returns a blank one and the profile takes that blank's name.
                    profile.TheoreticalProfileName = designModel.FindTheoreticalProfile(tunnelProfSurf.TunnelCoordGeom.Name).Name;
                    layer.ProfileCollection.Add(profile);
                }
            }
        }

        public static void FillDesignModel(DesignModel model, HexagonLandXMLAlignmentsAlignmentTunnelProfiles heTunnel)
        {
            // Rotation tables are copied field by field. A table's staStart becomes the rotation's
            // Chainage.
            if (heTunnel.RRTunnelRotations != null)
            {
                foreach (var rrRotationTable in heTunnel.RRTunnelRotations)
                {
                    var rotationTable = new RotationTable();
                    rotationTable.Name = rrRotationTable.name;
                    foreach (var rrRotation in rrRotationTable.RRTunnelRotation)
                    {
                        var rotation = new Rotation();
                        rotation.Chainage = rrRotation.staStart;
                        rotation.HzOffset = rrRotation.RotateOffsetHz;
                        rotation.VtOffset = rrRotation.RotateOffsetVt;
                        rotation.RotationValue = rrRotation.Rotation;

                        rotationTable.RotationCollection.Add(rotation);
                    }

                    model.RotationTableCollection.Add(rotationTable);
                }
            }

            // Without tunnel profiles the model keeps only its rotation tables, and RRTunnelLayers
            // is not read.
            if (heTunnel.TunnelProfile == null) { return; }

            // Geometries are collected by name across all stations and layers, so each distinct
            // geometry name gives at most one theoretical profile.
            Dictionary<string, HexagonLandXMLAlignmentsAlignmentTunnelProfilesTunnelProfileTunnelProfileLayerTunnelCoordGeom> tcgDictionary = new Dictionary<string, HexagonLandXMLAlignmentsAlignmentTunnelProfilesTunnelProfileTunnelProfileLayerTunnelCoordGeom>();

            foreach (var tunnelProfile in heTunnel.TunnelProfile)
            {
                if (tunnelProfile != null)
                {
                    foreach (var layer in tunnelProfile.TunnelProfileLayer)
                    {
                        // The first geometry seen for a name wins. Later geometries with the same
                        // name are dropped even if their segments differ.
                        if (layer != null && layer.TunnelCoordGeom != null && !tcgDictionary.ContainsKey(layer.TunnelCoordGeom.name))
                        {
                            tcgDictionary.Add(layer.TunnelCoordGeom.name, layer.TunnelCoordGeom);
                        }
                    }
                }
            }


            foreach (var item in tcgDictionary.Values)
            {
                var theoretical = new TheoreticalProfile();
                theoretical.Name = item.name;
                var segments = item.Items;
                // A geometry with no segment items produces no theoretical profile. Profiles that
                // use it then get a blank profile's name below.
                if (segments != null)
                {
                    foreach (var segment in segments)
                    {
                        Segment seg = null;
                        if (segment is ZENLARIX.Hexagon.Line)
                        {
                            var line = (ZENLARIX.Hexagon.Line)segment;
                            if (line.Start != null && line.Start.Text != null &&
                               line.End != null && line.End.Text != null)
                            {
                                // Only the first text entry of each point is converted. A line
                                // missing either point's text leaves seg null.
                                seg = new LineSegment
                                {
                                    StartPoint = XmlSegment.ConvertPoint(line.Start.Text[0]),
                                    EndPoint = XmlSegment.ConvertPoint(line.End.Text[0])
                                };
                            }
                        }
                        else if (segment is ZENLARIX.Hexagon.Curve)
                        {
                            var curve = (ZENLARIX.Hexagon.Curve)segment;

                            // Only arcs are accepted. Any other curve type aborts the whole import
                            // with an ApplicationException.
                            if (curve.crvType != curveType.arc)
                            {
                                throw new ApplicationException(string.Format("Curve type {0} not suported.", curve.crvType.ToString()));
                            }

                            var c = new TunnelEditor.Xml.Curve();
                            // "ccw" maps to counter-clockwise, and every other value, including an
                            // absent one, maps to clockwise.
                            c.Rotation = curve.rot == clockwise.ccw ? Clockwises.CounterClockwse : Clockwises.Clockwise;
                            // Items and ItemsElementName are parallel arrays from XmlSerializer's
                            // choice pattern. ItemsElementName[i] tells whether Items[i] was a
                            // Start, End or Center element, so their order in the file does not
                            // matter. Items that are not points and other element names are
                            // ignored.
                            for (int i = 0; i < curve.Items.GetLength(0); i++)
                            {
                                var pt = curve.Items[i] as PointType;
                                if (pt != null)
                                {
                                    switch (curve.ItemsElementName[i])
                                    {
                                        case ItemsChoiceType.Start:
                                            c.Start = pt.Text[0];
                                            break;
                                        case ItemsChoiceType.End:
                                            c.End = pt.Text[0];
                                            break;
                                        case ItemsChoiceType.Center:
                                            c.Center = pt.Text[0];
                                            break;
                                    }
                                }
                            }

                            // The radius is copied only when the file marks it as present.
                            // Otherwise c.Radius keeps the default that Xml.Curve gives it.
                            if (curve.radiusSpecified)
                            {
                                c.Radius = curve.radius;
                            }

                            seg = c.ToSegment();
                        }
                        else
                        {
                            // Any segment kind other than a line or curve aborts the import.
                            throw new ApplicationException(string.Format("Unsupported segment type: {0}", segment.GetType().ToString()));
                        }

                        var mutSeg = new MutatableSegment(seg);
                        theoretical.SegmentCollection.Add(mutSeg);
                    }

                    model.TheoreticalProfilesCollection.Add(theoretical);
                }
            }

            // A second pass over the stations builds layers, now that every theoretical profile
            // they can refer to exists.
            foreach (var tunnelProfile in heTunnel.TunnelProfile)
            {
                if (tunnelProfile.TunnelProfileLayer != null)
                {
                    foreach (var layer in tunnelProfile.TunnelProfileLayer)
                    {
                        // Same new-layer test as in the other FillDesignModel overload: an empty
                        // Name means FindLayer found no layer and returned a detached one.
                        var newLayer = model.FindLayer(layer.name);
                        if (string.IsNullOrEmpty(newLayer.Name))
                        {
                            newLayer.Name = layer.name;
                            newLayer.Description = layer.desc;

                            if (heTunnel.RRTunnelLayers != null)
                            {
                                foreach (var rrLayer in heTunnel.RRTunnelLayers)
                                {
                                    // The name match is case-sensitive. profileType is mapped to
                                    // ProfileTypes by member name, ignoring case, and Enum.Parse
                                    // throws ArgumentException when no member has that name.
                                    if (string.Compare(rrLayer.name, newLayer.Name) == 0)
                                    {
                                        newLayer.Name = rrLayer.name;
                                        newLayer.LayerType = (ProfileTypes)Enum.Parse(typeof(ProfileTypes), rrLayer.profileType.ToString(), true);
                                        newLayer.Rotate = rrLayer.rotate;
                                        newLayer.RotationTableName = rrLayer.rotationTable;
                                        newLayer.Show = rrLayer.show;
                                        break;
                                    }
                                }
                            }

                            model.LayerCollection.Add(newLayer);
                        }

                        // The profile takes only the station chainage and the geometry name from
                        // the file.
                        Profile profile = new Profile(newLayer);
                        profile.Chainage = tunnelProfile.sta;
                        // A geometry name that produced no theoretical profile yields a blank
                        // profile's name here.
                        profile.TheoreticalProfileName = model.FindTheoreticalProfile(layer.TunnelCoordGeom.name).Name;
                        newLayer.ProfileCollection.Add(profile);
                    }
                }
            }
        }

        private static void FillTunnelProfiles(TunnelProfiles tunnelProfiles, DesignModel model)
        {
            // Three feature groups collect the extra data that plain TunnelProfiles elements do
            // not hold: layer settings, theoretical profile settings and rotation tables.
            Xml.Feature rRTunnelLayers = new TunnelEditor.Xml.Feature("RR Tunnel Layers");
            Xml.Feature rRTunnelProfiles = new TunnelEditor.Xml.Feature("RR Tunnel Profiles");
            Xml.Feature rRTunnelRotations = new TunnelEditor.Xml.Feature("RR Tunnel Rotations");

            foreach (RotationTable rotationTable in model.RotationTableCollection)
            {
                rRTunnelRotations.FeatureCollection.Add(rotationTable.ToXmlFeature());
            }

            foreach (TheoreticalProfile theoreticalProfile in model.TheoreticalProfilesCollection)
            {
                rRTunnelProfiles.FeatureCollection.Add(theoreticalProfile.ToFeature());
            }

            foreach (Layer layer in model.LayerCollection)
            {
                rRTunnelLayers.FeatureCollection.Add(layer.ToFeature());
                foreach (Profile profile in layer.ProfileCollection)
                {
                    TunnelProfile xmlTunnelProfile = null;
                    // Profiles from all layers are grouped into stations by chainage, within
                    // 0.0001. Example: chainages 100.0 and 100.00003 share one station, while
                    // 100.0002 gets its own. The station keeps the values of the profile that
                    // created it.
                    int indexXmlTunnelProfile = tunnelProfiles.TunnelProfileCollection.FindIndex(delegate(TunnelProfile p) { return Math.Abs(p.Chainage - profile.Chainage) < 0.0001; });
                    if (indexXmlTunnelProfile < 0)
                    {
                        xmlTunnelProfile = profile.ToTunnelProfile();
                        tunnelProfiles.TunnelProfileCollection.Add(xmlTunnelProfile);
                    }
                    else
                    {
                        xmlTunnelProfile = tunnelProfiles.TunnelProfileCollection[indexXmlTunnelProfile];
                    }

                    // If the name matches no theoretical profile, a blank one supplies the
                    // geometry.
                    TheoreticalProfile theoreticalProfile = model.FindTheoreticalProfile(profile.TheoreticalProfileName);
                    TunnelProfSurf tunnelProfSurf = layer.ToTunnelProfSurf();
                    tunnelProfSurf.TunnelCoordGeom = theoreticalProfile.ToTunnelCoordGeom();
                    // Each layer at a station adds one surface carrying a full copy of its
                    // geometry, so a shape used at many stations is written once per use.
                    xmlTunnelProfile.TunnelProfSurfCollection.Add(tunnelProfSurf);

                }
            }

            // Sorting uses TunnelProfile's own default comparison, because stations are created in
            // layer order and not in chainage order.
            tunnelProfiles.TunnelProfileCollection.Sort();

            // Groups are written only when they hold something, in the order layers, profiles,
            // rotations.
            if (rRTunnelLayers.FeatureCollection.Count > 0) { tunnelProfiles.FeatureCollection.Add(rRTunnelLayers); }
            if (rRTunnelProfiles.FeatureCollection.Count > 0) { tunnelProfiles.FeatureCollection.Add(rRTunnelProfiles); }
            if (rRTunnelRotations.FeatureCollection.Count > 0) { tunnelProfiles.FeatureCollection.Add(rRTunnelRotations); }
        }

        public static void FillTunnelProfiles(HexagonLandXMLAlignmentsAlignmentTunnelProfiles heTunnelProfiles, DesignModel model)
        {
            List<HexagonLandXMLAlignmentsAlignmentTunnelProfilesRRTunnelRotationTable> rrRotationTables = new List<HexagonLandXMLAlignmentsAlignmentTunnelProfilesRRTunnelRotationTable>(model.RotationTableCollection.Count);
            List<HexagonLandXMLAlignmentsAlignmentTunnelProfilesRRTunnelLayer> rrLayers = new List<HexagonLandXMLAlignmentsAlignmentTunnelProfilesRRTunnelLayer>(model.LayerCollection.Count);
            foreach (var rotationTable in model.RotationTableCollection)
            {
                // Tables without rotations are not written. A layer may still name such a table in
                // its rotationTable attribute.
                if(rotationTable.RotationCollection.Count > 0) { 
                    var rrRotationTable = new HexagonLandXMLAlignmentsAlignmentTunnelProfilesRRTunnelRotationTable();
                    rrRotationTable.name = rotationTable.Name;
                    var rrRotationsTable  = new List<HexagonLandXMLAlignmentsAlignmentTunnelProfilesRRTunnelRotationTableRRTunnelRotation>(rotationTable.RotationCollection.Count);
                    foreach (var rotation in rotationTable.RotationCollection)
                    {
                        var rotTable = new HexagonLandXMLAlignmentsAlignmentTunnelProfilesRRTunnelRotationTableRRTunnelRotation();
                        rotTable.staStart = rotation.Chainage;
                        rotTable.RotateOffsetHz = rotation.HzOffset;
                        rotTable.RotateOffsetVt = rotation.VtOffset;
                        rotTable.Rotation = rotation.RotationValue;
                        rrRotationsTable.Add(rotTable);
                    }
                    rrRotationTable.RRTunnelRotation = rrRotationsTable.ToArray();
                    rrRotationTables.Add(rrRotationTable);
                }
            }

            List<HexagonLandXMLAlignmentsAlignmentTunnelProfilesTunnelProfile> xmlTunnelProfiles = new List<HexagonLandXMLAlignmentsAlignmentTunnelProfilesTunnelProfile>(model.TheoreticalProfilesCollection.Count);
            foreach (var layer in model.LayerCollection)
            {
                var rrLayer = new HexagonLandXMLAlignmentsAlignmentTunnelProfilesRRTunnelLayer();
                rrLayer.name = layer.Name;
                // The layer type is mapped by member name, ignoring case. Enum.Parse throws
                // ArgumentException if profileTypeType has no matching member.
                rrLayer.profileType = (profileTypeType)Enum.Parse(typeof(profileTypeType), layer.LayerType.ToString(), true);
                // The xxxSpecified flags make XmlSerializer write the optional attributes. They
                // are all set to true, so every layer writes its type, rotate and show values.
                rrLayer.profileTypeSpecified = true;
                rrLayer.rotate = layer.Rotate;
                rrLayer.rotateSpecified = true;
                rrLayer.rotationTable = layer.RotationTableName;
                rrLayer.show = layer.Show;
                rrLayer.showSpecified = true;
                rrLayers.Add(rrLayer);
                foreach (Profile profile in layer.ProfileCollection)
                {
                    HexagonLandXMLAlignmentsAlignmentTunnelProfilesTunnelProfile xmlTunnelProfile = null;
                    // Same station grouping as the other FillTunnelProfiles overload: profiles
                    // whose chainages differ by less than 0.0001 share one TunnelProfile.
                    int indexXmlTunnelProfile = xmlTunnelProfiles.FindIndex(delegate (HexagonLandXMLAlignmentsAlignmentTunnelProfilesTunnelProfile p) { return Math.Abs(p.sta - profile.Chainage) < 0.0001; });
                    if (indexXmlTunnelProfile < 0)
                    {
                        xmlTunnelProfile = new HexagonLandXMLAlignmentsAlignmentTunnelProfilesTunnelProfile();
                        xmlTunnelProfile.TunnelProfileLayer = new List<HexagonLandXMLAlignmentsAlignmentTunnelProfilesTunnelProfileTunnelProfileLayer>();
                        xmlTunnelProfile.sta = profile.Chainage;
                        xmlTunnelProfiles.Add(xmlTunnelProfile);
                    }
                    else
                    {
                        xmlTunnelProfile = xmlTunnelProfiles[indexXmlTunnelProfile];
                    }

                    // A missing name yields a blank theoretical profile, whose name and segments
                    // are then written.
                    TheoreticalProfile theoreticalProfile = model.FindTheoreticalProfile(profile.TheoreticalProfileName);

                    HexagonLandXMLAlignmentsAlignmentTunnelProfilesTunnelProfileTunnelProfileLayer tunnelLayer = new HexagonLandXMLAlignmentsAlignmentTunnelProfilesTunnelProfileTunnelProfileLayer();
                    tunnelLayer.name = layer.Name;
                    tunnelLayer.desc = layer.Description;

                    var tunnelProfileLayerTCG = new HexagonLandXMLAlignmentsAlignmentTunnelProfilesTunnelProfileTunnelProfileLayerTunnelCoordGeom();
                    tunnelProfileLayerTCG.name = theoreticalProfile.Name;

                    var items = new List<object>(theoreticalProfile.SegmentCollection.Count);

                    foreach (MutatableSegment segment in theoreticalProfile.SegmentCollection)
                    {
                        // Segment types other than Line and Curve are left out of the written
                        // geometry.
                        switch (segment.SegmentType)
                        {
                            case Segment.SegmentTypes.Line:
                                segment.ToXmlSegment();
                                var line = new ZENLARIX.Hexagon.Line();
                                // Points are written as their Coordinates text, which ConvertPoint
                                // in the importer reads back.
                                line.Start = new PointType() { Text = new string[] { segment.StartPoint.Coordinates } };
                                line.End = new PointType() { Text = new string[] { segment.EndPoint.Coordinates } };
                                items.Add(line);
                                break;
                            case Segment.SegmentTypes.Curve:
                                var xmlSegmentCurve = segment.ToXmlSegment() as Xml.Curve;
                                PointType ptStart = new PointType() { Text = new string[] { xmlSegmentCurve.Start } };
                                PointType ptEnd = new PointType() { Text = new string[] { xmlSegmentCurve.End } };
                                PointType ptCenter = new PointType() { Text = new string[] { xmlSegmentCurve.Center } };
                                // The points are written in Start, Center, End order with matching
                                // ItemsElementName entries. The importer reads them by element
                                // name, not by position. Each curve is marked as an arc with its
                                // radius present.
                                ZENLARIX.Hexagon.Curve curve = new ZENLARIX.Hexagon.Curve()
                                {
                                    rot = xmlSegmentCurve.Rotation == Clockwises.CounterClockwse ? clockwise.ccw : clockwise.cw,
                                    crvType = curveType.arc,
                                    crvTypeSpecified = true,
                                    radius = xmlSegmentCurve.Radius,
                                    radiusSpecified = true,
                                    Items = new object[] { ptStart, ptCenter, ptEnd },
                                    ItemsElementName = new ItemsChoiceType[] { ItemsChoiceType.Start, ItemsChoiceType.Center, ItemsChoiceType.End }
                                };
                                items.Add(curve);
                                break;
                        }
                    }

                    tunnelProfileLayerTCG.Items = items.ToArray();
                    tunnelLayer.TunnelCoordGeom = tunnelProfileLayerTCG;
                    xmlTunnelProfile.TunnelProfileLayer.Add(tunnelLayer);
                }
            }

            // Stations are sorted by ascending sta, because they were created in layer order.
            xmlTunnelProfiles.Sort(delegate(HexagonLandXMLAlignmentsAlignmentTunnelProfilesTunnelProfile p1, HexagonLandXMLAlignmentsAlignmentTunnelProfilesTunnelProfile p2) { return p1.sta.CompareTo(p2.sta); });

            // Empty lists leave the property null, so XmlSerializer omits the element rather than
            // writing an empty one.
            if (rrRotationTables.Count > 0) { heTunnelProfiles.RRTunnelRotations = rrRotationTables.ToArray(); } else { heTunnelProfiles.RRTunnelRotations = null; }
            if (rrLayers.Count > 0) { heTunnelProfiles.RRTunnelLayers = rrLayers.ToArray(); } else { heTunnelProfiles.RRTunnelLayers = null; }
            if (xmlTunnelProfiles.Count > 0) { heTunnelProfiles.TunnelProfile = xmlTunnelProfiles.ToArray(); } else { heTunnelProfiles.TunnelProfile = null; }
        }

        /// <summary>
        /// Convert the units of a designmodel
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="factor">The convertion factor.</param>
        public static void Convert(DesignModel model, double factor)
        {
            foreach (var tp in model.TheoreticalProfilesCollection)
            {
                foreach (MutatableSegment sg in tp.SegmentCollection)
                {
                    // This scales X and Y of the start and center points and the radius. A factor
                    // of 0.5 turns a radius of 4 into 2. Each end point is the next segment's start
                    // point (SegmentCollection links them), so it is scaled through that start.
                    sg.StartPoint.X *= factor;
                    sg.StartPoint.Y *= factor;
                    sg.CenterPoint.X *= factor;
                    sg.CenterPoint.Y *= factor;
                    sg.Radius *= factor;
                }
            }
            // Profile chainages are scaled as well, so factor 2 turns chainage 50 into 100.
            foreach (var l in model.LayerCollection)
            {
                foreach (var pr in l.ProfileCollection)
                { pr.Chainage *= factor; }
            }
            // Rotation chainages and both offsets are scaled, and RotationValue is left unchanged.
            foreach (var rt in model.RotationTableCollection)
            {
                foreach (var rn in rt.RotationCollection)
                {
                    rn.Chainage *= factor;
                    rn.HzOffset *= factor;
                    rn.VtOffset *= factor;
                }
            }
        }

        /// <summary>
        /// Find a theoretical in a collection.
        /// </summary>
        /// <param name="profileName">The name to search.</param>
        /// <returns>The theoretical profile.</returns>
        public TheoreticalProfile FindTheoreticalProfile(string profileName)
        {
            // The first ordinal, case-sensitive match wins. When there is no match, a new blank
            // profile is returned; it is not null and is not added to the collection.
            int index = TheoreticalProfilesCollection.FindIndex(delegate(TheoreticalProfile p) { return string.Equals(p.Name, profileName, StringComparison.Ordinal); });
            if (index >= 0) { return TheoreticalProfilesCollection[index]; }
            return new TheoreticalProfile();
        }

        /// <summary>Find a rotation table in a collection.</summary>
        /// <param name="tableName">The name to search.</param>
        /// <returns>The table fond.</returns>
        public RotationTable FindRotationTable(string tableName)
        {
            // Returns the first table with an ordinally equal name, or a new blank table that is
            // not added to the collection.
            int index = RotationTableCollection.FindIndex(delegate(RotationTable r) { return string.Equals(r.Name, tableName, StringComparison.Ordinal); });
            if (index >= 0) { return RotationTableCollection[index]; }
            return new RotationTable();
        }

        /// <summary>Find a layer in a collection.</summary>
        /// <param name="layerName">The name to seach.</param>
        /// <returns>The name of the layer.</returns>
        public Layer FindLayer(string layerName)
        {
            // Returns the first layer with an ordinally equal name. Otherwise it returns a new
            // layer whose Parent is this model but which is not in LayerCollection; callers check
            // its Name to tell the two cases apart.
            int index = LayerCollection.FindIndex(delegate(Layer l) { return string.Equals(l.Name, layerName, StringComparison.Ordinal); });
            if (index >= 0) { return LayerCollection[index]; }
            return new Layer(this);
        }

        /// <summary>
        /// Update all the model
        /// </summary>
        public void UpdateModel()
        {
            // Rewrites the back references: each layer's Parent becomes this model and each
            // profile's Parent becomes the layer that holds it.
            foreach (Layer l in LayerCollection)
            {
                l.Parent = this;
                foreach (Profile p in l.ProfileCollection)
                {
                    p.Parent = l;
                }
            }
        }

        #region ICloneable Members
        /// <summary>
        /// Clone de model
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Deep copy through the copy constructor. The copy has its own CollectionModified
            // event with no subscribers, and list handlers are wired fresh by this().
            return new DesignModel(this);
        }
        #endregion
        #endregion
    }
}
