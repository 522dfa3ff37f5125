using System;
using System.Collections.Generic;

using ZENLARIX.Collections;
using ZENLARIX.Geometry;

namespace ZENLARIX.LandXml
{
    #region Vertex linker classes

    /// <summary>
    /// This class links cross-sectional features between two layers. This only
    /// applies to layers which are dependent on their previous layers.
    /// The vertexes between two interpolated connections are split into
    /// left and right of the alignment and then linked up by proximity.
    /// </summary>
    public sealed class ProximityVertexLinker : VertexLinker
    {
        double _Offset;

        /// <summary>
        /// The layer index is set by XmlCrossSectsHelper.AutoConnect before linking.
        /// </summary>
        public ProximityVertexLinker() : this(0)
        {
        }

        public ProximityVertexLinker(int layerIdx) : base(layerIdx)
        {
        }

        /// <summary>
        /// Links rear and front vertexes by their proximity to each other.
        /// If more than one rear vertex is assigned to a single front vertex,
        /// then only link the closest rear vertex to the front vertex.
        /// A LINQ statement can *not* be used to sort the list of CrVertex
        /// because the same instance of CrVertexConnection is referenced
        /// *twice* for the same pair, or quad of vertexes and is referenced
        /// in multiple pairings as well(?!?).
        /// This method should encompass all cases including cut & fill.
        /// </summary>
        /// <param name="rear"></param>
        /// <param name="front"></param>
        protected override void Link(XmlCrossSects.Layer rear, XmlCrossSects.Layer front)
        {
            // Nothing to link without rear vertices or interpolated connections from the front
            // layer.
            if (rear.CrLayer.CrVertexCollection.Count <= 0 ||
                front.CrLayer.CrConnections.InterpolateCollection == null)
                return;

            List<CrVertex> frontLeft = new List<CrVertex>();
            List<CrVertex> rearLeft = new List<CrVertex>();
            List<CrVertex> frontRight = new List<CrVertex>();
            List<CrVertex> rearRight = new List<CrVertex>();
            IList<CrVertexConnection> connections = new List<CrVertexConnection>();

            // sort the connections by the index of the front vertex, since
            // the linker should be going from front to back...
            Lists.InsertionSort<CrVertexConnection>(front.CrLayer.CrConnections.InterpolateCollection,
                delegate(CrVertexConnection a, CrVertexConnection b)
                {
                    return a.CompareTo(b);
                }
            );

            IEnumerator<CrVertexConnection> iterConn =
                front.CrLayer.CrConnections.InterpolateCollection.GetEnumerator();
            // With no connection there is no anchor to start the walk from.
            if (!iterConn.MoveNext()) return;

            IEnumerator<CrVertex> iterFrontV = front.CrLayer.VertexIterator().GetEnumerator();
            IEnumerator<CrVertex> iterRearV = rear.CrLayer.VertexIterator().GetEnumerator();

            // initialize iterators...
            while (iterFrontV.MoveNext())
            {
                if (iterConn.Current.CrVertexFront == iterFrontV.Current)
                    break;
            }
            while (iterRearV.MoveNext())
            {
                if (iterConn.Current.CrVertexBack == iterRearV.Current)
                    break;
            }

            // We are doing a simple connect by looking at the offsets. But, the
            // offsets are relative so you have to figure out whether the vertexes
            // are on the left or right before connecting 'em up. Roadways will
            // usually have the alignment centered, but you can't assume that this
            // is always the case. Sometimes you'll get a left hand offset position
            // that is plus.
            while (iterConn.MoveNext())
            {
                // store the vertexes in various lists according the offset
                while (iterFrontV.MoveNext())
                {
                    if (iterFrontV.Current == iterConn.Current.CrVertexFront)
                        break;

                    // A negative offset counts as left, zero and above as right.
                    if (iterFrontV.Current.Offset < 0)
                        frontLeft.Add(iterFrontV.Current);
                    else
                        frontRight.Add(iterFrontV.Current);
                }
                while (iterRearV.MoveNext())
                {
                    if (iterRearV.Current == iterConn.Current.CrVertexBack)
                        break;

                    if (iterRearV.Current.Offset < 0)
                        rearLeft.Add(iterRearV.Current);
                    else
                        rearRight.Add(iterRearV.Current);
                }

                // connect them up by proximity...
                Process(connections, rearLeft, frontLeft);
                Process(connections, rearRight, frontRight);

                // The lists are reused for each span, so they must be emptied before the next one
                // is gathered.
                frontLeft.Clear();
                rearLeft.Clear();
                frontRight.Clear();
                rearRight.Clear();
            } // end while-loop over CrVertexConnections...

            // Links are collected first and applied after the walk, so connecting does not alter
            // the collections being iterated.
            foreach (CrVertexConnection conn in connections)
                Connect(conn.CrVertexBack, conn.CrVertexFront);
        }

        /// <summary>
        /// Connects rear vertexes to a front vertex (or vice-versa) based on
        /// proximity.
        /// </summary>
        /// <param name="cons"></param>
        /// <param name="rear"></param>
        /// <param name="front"></param>
        void Process(IList<CrVertexConnection> cons, List<CrVertex> rear, List<CrVertex> front)
        {
            // An empty rear side adds nothing, even when the front side has vertices.
            if (rear.Count <= 0) return;

            int idx;
            if (front.Count == rear.Count)// easy one-to-one proximity link
            {
                for (idx = 0; idx < front.Count; idx++)
                    cons.Add(new CrVertexConnection(front[idx], rear[idx]));
            }
            else if (front.Count == 1 && rear.Count > 1)  // have to do some sorting...
            {
                // determine the best matching vertex...
                _Offset = front[0].Offset;

                // sort the vertexes in this back layer by offset...
                Lists.InsertionSort<CrVertex>(rear, new Comparison<CrVertex>(this.Compare));

                // After sorting, rear[0] is the rear vertex whose offset is closest to the single
                // front vertex; the others stay unlinked.
                cons.Add(new CrVertexConnection(front[0], rear[0]));
            }
            else if (front.Count > 1 && rear.Count == 1) // same as above, only reversed...
            {
                _Offset = rear[0].Offset;

                Lists.InsertionSort<CrVertex>(front, new Comparison<CrVertex>(this.Compare));

                cons.Add(new CrVertexConnection(front[0], rear[0]));
            }
            else // okay, we differing numbers of crvertexes...
            {
                int cnt = Math.Min(rear.Count, front.Count);
                // Right of the alignment both lists are paired from the start; e.g. rear 3 and
                // front 2 give pairs (0,0) and (1,1), leaving rear[2] unlinked.
                if (rear[0].Offset >= 0) // right of the alignment... sequential order
                {
                    for (idx = 0; idx < cnt; idx++)
                        cons.Add(new CrVertexConnection(front[idx], rear[idx]));
                }
                else // vertexes must line up on the right...
                {
                    // On the left the lists are aligned at their far ends. E.g. rear 4, front 2:
                    // delta 2, cnt 2, so nIdx runs 3 to 2, giving pairs rear[3]-front[1] and
                    // rear[2]-front[0].
                    int delta = Math.Abs(rear.Count - front.Count);
                    // link in reverse and *ignore* the delta...
                    if (rear.Count > front.Count)
                    {
                        for (int nIdx = (cnt + delta) - 1; nIdx >= delta; nIdx--)
                            cons.Add(new CrVertexConnection(front[nIdx - delta], rear[nIdx]));
                    }
                    else
                    {
                        for (int nIdx = (cnt + delta) - 1; nIdx >= delta; nIdx--)
                            cons.Add(new CrVertexConnection(front[nIdx], rear[nIdx - delta]));
                    }
                }
            }
        }

        /// <summary>
        /// Compare function to use for the InsertionSort. Set the comparison
        /// by the offset value in order to find the vertex that 'best' fits
        /// the offset. We dont' want to compare the ordinates or elevations,
        /// bc those are the *interpolated* values. 
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        int Compare(CrVertex v1, CrVertex v2)
        {
            // The same instance always compares equal, whatever _Offset is.
            if (v1 == v2) return 0;

            double a = Math.Abs(v1.Offset - _Offset);
            double b = Math.Abs(v2.Offset - _Offset);

            // Distances within 1e-05 of each other count as a tie, so the sort keeps their
            // existing order.
            if (Math.Abs(a - b) < 1e-05) return 0;

            if ((a - b) < 0.0)
                return -1;
            else
                return 1;
        }
    }

    /// <summary>
    /// This class links cross-sectional features between two layers. This only
    /// applies to layers which are dependent on their previous layer'. This
    /// algorithm only checks for vertexes without any connections, that is, the
    /// vertex has no connections what-so-ever, and continues those vertexes.
    /// </summary>
    public sealed class ContinueUnconnectedLinker : VertexLinker
    {
        /// <summary>
        /// The layer index is set by XmlCrossSectsHelper.AutoConnect before linking.
        /// </summary>
        public ContinueUnconnectedLinker() : this(0)
        {
        }

        public ContinueUnconnectedLinker(int layerIdx) : base(layerIdx)
        {
        }

        /// <summary>
        /// Continues unfinished connections in the direction of the vertex
        /// connection constraint.
        /// </summary>
        /// <param name="rear"></param>
        /// <param name="front"></param>
        protected override void Link(XmlCrossSects.Layer rear, XmlCrossSects.Layer front)
        {
            IList<CrVertexConnection> cons;

            // A rear vertex is continued only when it has no rear connection in its own layer and
            // no front connection in the front layer.
            foreach (CrVertex v in rear.CrLayer.CrVertexCollection)
            {
                cons = CrConnections.GetConnectionsRear(v, rear.CrLayer.CrConnections);
                if (cons.Count <= 0)
                {
                    cons = CrConnections.GetConnectionsFront(v, front.CrLayer.CrConnections);
                    if (cons.Count <= 0)
                        Continue(v);
                }
            }
        }
    }

    #endregion
}
