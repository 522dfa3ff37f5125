/*
 * Builds a triangulated terrain model from numbered corners. Face keeps three integer corners,
 * FaceCollection is a typed list of faces, and LineDict is a value type holding one edge as a
 * start and end corner. TerrainModel owns a vertex collection, a face collection, a Hashtable of
 * edges and a bounding rectangle. AddVertex widens the rectangle, AddFace stores the face and
 * registers each of its three edges once in either direction, and Clear or SetEmpty resets all
 * four together. Cloning runs through copy constructors, so a cloned model gets its own faces and
 * its own edge table.
 */
using System;
using System.Collections;


namespace ZENLARIX.Geometry {

	#region Face class
	// --------------------------------------------------------------------
	/// <summary>
	/// A terrain or probable mesh face.
	/// </summary>
	public class Face : ICloneable {

		#region Member data
		// -- Member data.
		//
		private int         m_Pt1;
		/// <summary>
		/// With m_Pt1 these are the three corner numbers; TerrainModel.AddFace builds its edge keys
		/// from them.
		/// </summary>
		private int         m_Pt2;
		private int         m_Pt3;
		#endregion

		#region Operations
        #region Access methods
        #region Attributes and Properties

        /// <summary>
        /// Changing a corner after the face has gone through TerrainModel.AddFace leaves the
        /// model's edge table as it was.
        /// </summary>
        public int Pt1
        {
            get { return (m_Pt1); }
            set { m_Pt1 = value; }
        }
        public int Pt2
        {
            get { return (m_Pt2); }
            set { m_Pt2 = value; }
        }
        public int Pt3
        {
            get { return (m_Pt3); }
            set { m_Pt3 = value; }
        }
        #endregion

        #region Constructor(s) & Destructor

        /// <summary>
        /// Leaves all three corners at 0; reachable only from derived classes.
        /// </summary>
        protected Face() { }

        public Face(int pt1, int pt2, int pt3)
        {
            m_Pt1 = pt1;
            m_Pt2 = pt2;
            m_Pt3 = pt3;
        }

        /// <summary>
        /// Reads the corners through the properties, so a null other throws NullReferenceException.
        /// </summary>
        public Face(Face other)
        {
            m_Pt1 = other.Pt1;
            m_Pt2 = other.Pt2;
            m_Pt3 = other.Pt3;
        }

        #endregion

        #endregion
        #region ICloneable Members

        // ---------------------------------------- Clone
        //
		public object Clone() {
			// The FaceCollection copy constructor relies on this returning a separate Face.
			return new Face(this);
		} // Face::Clone

        #endregion
		#endregion
	} // Face
	#endregion

	#region FaceCollection
	/// <summary>
	/// Face collection class.
	/// </summary>
	public class FaceCollection : CollectionBase, ICloneable {

		#region Method
        #region Access methods

		/// <summary>
		/// indexer
		/// </summary>
		/// <param name="nId">Face id</param>
		/// <returns>Face</returns>
		public Face this[int nId]
		{
			// The cast throws InvalidCastException if a non-Face object reached the underlying
			// list through IList.
			get { return (Face)List[nId]; }
			set { List[nId] = value; }
		} // FaceCollection::indexer

        #endregion

        #region Constructor(s) & Destructor

        public FaceCollection()
        {
        }

        /// <summary>
        /// A deep copy: every face is cloned, so editing corners in the copy leaves the source
        /// faces unchanged.
        /// </summary>
        public FaceCollection(FaceCollection other)
        {
            foreach (Face face in other)
            {
                Add((Face)face.Clone());
            }
        }

        #endregion
        #region ICloneable Members

        // ---------------------------------------- Clone
        //
		public object Clone() {
			return new FaceCollection(this);
		} // FaceCollection::Clone

        #endregion
        #region Compute methods

        /// <summary>
        /// Going through CollectionBase.List runs its validation, which rejects a null face with
        /// ArgumentNullException.
        /// </summary>
        public void Add(Face face)
        {
            List.Add(face);
        }

        #endregion
		#endregion
	}//FaceCollection
	#endregion

	#region LineDict structure
	// -------------------------------------------------------------------
	/// <summary>
	/// A terrain or probable mesh "Line" structure.
	/// </summary>
	public struct LineDict : ICloneable
	{
		#region Members
		/// <summary>
		/// Start and end corners, kept in the order given by the first face that introduced the
		/// edge.
		/// </summary>
		private int m_BegLine;
		private int m_EndLine;
	    #endregion

		#region Access methods
        #region Attributes and Properties

        public int BegLine
        {
            get { return (m_BegLine); }
            set { m_BegLine = value; }
        }
        public int EndLine
        {
            get { return (m_EndLine); }
            set { m_EndLine = value; }
        }
        #endregion

        #region Constructors

        public LineDict(int iBegLine, int iEndLine)
        {
            m_BegLine = iBegLine;
            m_EndLine = iEndLine;
        }

        /// <summary>
        /// Assigning a struct already copies it, so this mainly serves Clone, which returns the
        /// copy boxed as object.
        /// </summary>
        public LineDict(LineDict other)
        {
            m_BegLine = other.BegLine;
            m_EndLine = other.EndLine;
        }
        #endregion
        #region ICloneable Members

        // ---------------------------------------- Clone
        //
		public object Clone() {
			return new LineDict(this);
		} // LineDict::Clone

        #endregion
		#endregion
	} // LineDict
	#endregion

    #region TerrainModel class
    // ---------------------------------------------------------------------------------
    /// <summary>
    /// Terrain Model class
    /// </summary>
    public class TerrainModel : IGeometry, ICloneable
    {
        #region Member data
        // -- Member data.
        private Point3DCollection m_VertexCollection;
        private FaceCollection    m_FaceCollection;

        /// <summary>
        /// Keys are strings such as "3-7" built from the corner numbers; values are boxed LineDict
        /// edges.
        /// </summary>
        public  Hashtable m_LineHash;
        private RectangleD m_BoundRect;

        #endregion
        #region Access methods
        #region Attributes and Properties
        public Point3DCollection VertexCollection
        {
            get { return (m_VertexCollection); }
        }
        public FaceCollection FaceCollection
        {
            get { return (m_FaceCollection); }
            set { m_FaceCollection = value; }
        }

        /// <summary>
        /// Only faces are checked, so a model holding vertices but no faces still counts as empty.
        /// </summary>
        public bool IsEmpty         { get { return(m_FaceCollection.Count == 0); } }

        public void SetEmpty()
        {
            // Like Clear, this also empties the edge table.
            m_FaceCollection.Clear();
            m_VertexCollection.Clear();
            m_LineHash.Clear();
            // Same inverted extremes as the constructor, so the rectangle encloses nothing until
            // vertices are added again.
            m_BoundRect.Left   = double.MaxValue;
            m_BoundRect.Right  = double.MinValue;
            m_BoundRect.Top    = double.MinValue;
            m_BoundRect.Bottom = double.MaxValue;
        }

        public GeometryType     GeometryType    { get { return(Geometry.GeometryType.TerrainModel); } }
        public RectangleD BoundRect
        {
            get { return m_BoundRect; }
        }
        #endregion

        #region Constructor(s) & Destructor
        #region Constructor(s)

        public TerrainModel()
        {
            m_VertexCollection = new Point3DCollection();
            m_FaceCollection = new FaceCollection();

            // Initialize the hashtable size with 1000 (to avoid rehash - acceleration).
            m_LineHash = new Hashtable(1000);

            // Left starts above Right and Bottom above Top, an inverted rectangle that the first
            // added vertex's rectangle widens from.
            m_BoundRect.Left   = double.MaxValue;
            m_BoundRect.Right  = double.MinValue;
            m_BoundRect.Top    = double.MinValue;
            m_BoundRect.Bottom = double.MaxValue;
        }

        public TerrainModel(TerrainModel other)
        {
            m_VertexCollection = (Point3DCollection)other.VertexCollection.Clone();
            m_FaceCollection   = (FaceCollection)other.FaceCollection.Clone();
            // Hashtable.Clone is shallow, but its values are boxed LineDict structs that unbox as
            // copies, so edge data can't be changed through the other model.
            m_LineHash         = (Hashtable)other.m_LineHash.Clone();
            m_BoundRect        = other.BoundRect;
        }
        #endregion
        #region Compute Methods

        /// <summary>
        /// Sort vertices by their ascending Id.
        /// </summary>
        public void SortVertexCollection()
        {
            // Every item must be a Vertex or the cast in VertexSorter makes the sort fail; items
            // with equal Ids may swap places, as the sort is not stable.
            IComparer fn = new VertexSorter();
            this.VertexCollection.InnerList.Sort(fn);
        }
        #endregion
        #region Add Methods

        /// <summary>
        /// Add vertex
        /// </summary>
        public void AddVertex(Point3D vertex)
        {
            VertexCollection.Add(vertex);
            // A point's rectangle is X to X and Y to Y, so Z never affects the bounds.
            m_BoundRect += vertex.BoundRect;
        }

        /// <summary>
        /// Add face
        /// </summary>
        public void AddFace(Face face)
        {
            FaceCollection.Add(face);
            
            LineDict edge;
            string edgekey;
            string edgekey2;
            // Add each edge once for quick access to the edges
            edgekey = face.Pt1.ToString() + "-" + face.Pt2.ToString();
            edgekey2 = face.Pt2.ToString() + "-" + face.Pt1.ToString();
            edge = new LineDict(face.Pt1, face.Pt2);
            if (!m_LineHash.ContainsKey(edgekey) && !m_LineHash.ContainsKey(edgekey2))
                m_LineHash.Add(edgekey, edge);

            edgekey = face.Pt1.ToString() + "-" + face.Pt3.ToString();
            edgekey2 = face.Pt3.ToString() + "-" + face.Pt1.ToString();
            edge    = new LineDict(face.Pt1, face.Pt3);
            if (!m_LineHash.ContainsKey(edgekey) && !m_LineHash.ContainsKey(edgekey2))
                m_LineHash.Add(edgekey, edge);
            edgekey = face.Pt2.ToString() + "-" + face.Pt3.ToString();
            edgekey2 = face.Pt3.ToString() + "-" + face.Pt2.ToString();
            edge = new LineDict(face.Pt2, face.Pt3);
            if (!m_LineHash.ContainsKey(edgekey) && !m_LineHash.ContainsKey(edgekey2))
                m_LineHash.Add(edgekey, edge);
        }

        #endregion

        #region Clear Method

        /// <summary>
        /// Clear - make it empty
        /// </summary>
        public void Clear()
        {
            m_VertexCollection.Clear();
            m_FaceCollection.Clear();
            // Like SetEmpty, this also empties the edge table.
            m_LineHash.Clear();
            // Resets the bounds to the inverted state the constructor uses.
            m_BoundRect.Left = double.MaxValue;
            m_BoundRect.Right = double.MinValue;
            m_BoundRect.Top = double.MinValue;
            m_BoundRect.Bottom = double.MaxValue;
        }
        #endregion        
        #region ICloneable Members

        // ---------------------------------------- Clone
        //
		public object Clone() {
			// Goes through the copy constructor, which clones vertices, faces and edge table and
			// copies the bounds.
			return new TerrainModel(this);
		} // TerrainModel::Clone

        #endregion
        #region Comparer
		/// <summary>
		/// Comparer class to compare vertices by their ascending Ids.
		/// </summary>
		private class VertexSorter : IComparer 
		{
			// ---------------------------------------- Compare
			//
			public int Compare(Object x, Object y)
			{
				// Casting a plain Point3D here throws InvalidCastException; the int Id is boxed so
				// CompareTo can be called through IComparable.
				Vertex x0 = (Vertex)x;
				IComparable id0 = (IComparable)x0.Id;

				Vertex y0 = (Vertex)y;
				IComparable id1 = (IComparable)y0.Id;

				// Negative, zero or positive by ascending Id; for example, Ids 4 and 9 give a
				// negative result, putting 4 first.
				return id0.CompareTo(id1);
			} // VertexSorter::Compare
		} // VertexSorter
        #endregion
        #endregion
		#endregion
    } // TerrainModel
	#endregion

} // ZENLARIX.Geometry
