/*
 * Keeps a list of ISegment objects and a running bounding rectangle that grows each time a segment
 * is added or inserted. The rectangle starts in RectangleD's empty state, so the + operator
 * returns the first added bounds unchanged. Clear puts the rectangle back into that empty state.
 */
using System;
using System.Collections;

namespace ZENLARIX.Geometry
{
	/// <summary>
	/// Class of Segment3D Collection.
	/// </summary>
	public class SegmentCollection : CollectionBase, ICloneable {
		private RectangleD m_BoundRect;

		public ISegment this[int nId] {
			get {
				return (ISegment)(List[nId]);
			}
			set {
				List[nId] = value;
			}
		}

		public RectangleD BoundRect {
			get {
				return m_BoundRect;
			}
			set {
				m_BoundRect = value;
			}
		}

		/// <summary>Default Constructor.</summary>
		public SegmentCollection() {
			// These values are the empty state: RectangleD.IsEmpty sees Top at double.MinValue, so
			// the first + returns the segment's bounds alone.
			m_BoundRect.Left = double.MaxValue;
			m_BoundRect.Top = double.MinValue;
			m_BoundRect.Right = double.MinValue;
			m_BoundRect.Bottom = double.MaxValue;
		}
			
		/// <summary>Constructs for Deep Copy.</summary>
		public SegmentCollection(SegmentCollection rOther) {
			m_BoundRect.Left = double.MaxValue;
			m_BoundRect.Top = double.MinValue;
			m_BoundRect.Right = double.MinValue;
			m_BoundRect.Bottom = double.MaxValue;
			// Each segment is cloned and added through Add, so the copy builds its bounds from the
			// clones.
			foreach (ISegment s in rOther) {
				this.Add((ISegment)s.Clone());
			}
		}	

		/// <summary>ICloneable.</summary>
		public object Clone() {    
            return new SegmentCollection(this); 
		}
		
		/// <summary>添加元素。</summary>
		/// <param name="segment"></param>
		public void Add(ISegment segment) {
			List.Add(segment);
			m_BoundRect += segment.BoundRect;
		}

		public void Add(SegmentCollection segmentCollection) {
			foreach (ISegment segment in segmentCollection) {
                List.Add(segment);
            }
            // This merges the other collection's stored bounds instead of each segment's own, and
            // its segments are added as they are, not cloned.
            m_BoundRect += segmentCollection.BoundRect;
		}

		public void Remove(ISegment segment) {
            List.Remove(segment);
		}

		public void Insert(int index, ISegment segment) {
            List.Insert(index, segment);
            m_BoundRect += segment.BoundRect;
		}

		/// <summary>
		/// This hides CollectionBase.Clear. A call through a CollectionBase reference runs the base
		/// Clear and does not reset the bounds.
		/// </summary>
		public new void Clear() {
            base.Clear();
            m_BoundRect.Left = double.MaxValue;
            m_BoundRect.Right = double.MinValue;
            m_BoundRect.Top = double.MinValue;
            m_BoundRect.Bottom = double.MaxValue;
        }
	}
}
