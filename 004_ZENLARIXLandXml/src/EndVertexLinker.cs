/*
 * Connects the end vertices of two cross-section layers, first to first on the left and last to
 * last on the right. Link skips the pair when either layer has no vertices, then calls ConnectSide
 * for the left end and then the right. ConnectSide connects only when three things hold:
 * VertexLinker.IsConnected is false for the front end vertex, AreConnected is false for the rear
 * end vertex and the front end's neighbour, and both end offsets have the same sign.
 */
using System;
using System.Linq;

using TunnelEditor;

using ZENLARIX;
using ZENLARIX.Hexagon;
using ZENLARIX.Geometry;


namespace ZENLARIX.LandXml
{
	[Serializable]
	public sealed class EndVertexLinker : VertexLinker
	{
		/// <summary>
		/// The layer index is set by XmlCrossSectsHelper.AutoConnect before linking.
		/// </summary>
		public EndVertexLinker() : this(0)
		{
		}

		public EndVertexLinker(int layerIdx) : base(layerIdx)
		{
		}

		protected override void Link(XmlCrossSects.Layer rear, XmlCrossSects.Layer front)
		{
			if (rear.CrLayer.CrVertexCollection.Count <= 0 || front.CrLayer.CrVertexCollection.Count <= 0)
			{
				return;
			}

            ConnectSide(false, rear.CrLayer, front.CrLayer);
            ConnectSide(true, rear.CrLayer, front.CrLayer);
		}

        private void ConnectSide(bool right, CrLayer rear, CrLayer front)
        {
            int rIdx = 0;
            int fIdx = 0;

            if (right)
            {
                rIdx = rear.CrVertexCollection.Count - 1;
                fIdx = front.CrVertexCollection.Count - 1;
            }

            CrVertex rv = rear.CrVertexCollection[rIdx];
            CrVertex fv = front.CrVertexCollection[fIdx];

            if (!VertexLinker.IsConnected(fv, front))
            {
                if (front.CrVertexCollection.Count > 1)
                {
                    CrVertex fcv = front.CrVertexCollection[fIdx + (fIdx == 0 ? 1 : -1)];
                    if (VertexLinker.AreConnected(rv, fcv, front))
                    {
                        return;
                    }
                }

                // Math.Sign gives -1, 0 or 1, so a vertex at offset zero links only to another at
                // zero.
                if (Math.Sign(fv.Offset) == Math.Sign(rv.Offset))
                {
                    Connect(rv, fv);
                }
            }
        }
	}
}
