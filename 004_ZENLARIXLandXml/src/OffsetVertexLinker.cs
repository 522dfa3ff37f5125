/*
 * Links vertices of a rear and a front cross-section layer whose offsets lie within Tolerance of
 * each other. FindClosestVertexes walks the front vertices in order and, for each one, scans the
 * rear vertices from where the last match ended. It gathers runs of near-equal offsets on both
 * sides into VertexIndexesPair groups. Link then connects a group index by index, and only when
 * both runs have the same length.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using TunnelEditor;

using ZENLARIX;
using ZENLARIX.Hexagon;
using ZENLARIX.Geometry;


namespace ZENLARIX.LandXml
{
	[Serializable]
	public sealed class OffsetVertexLinker : VertexLinker
	{
		double _Tolerance = 0.0001;
		public double Tolerance
		{
			get { return _Tolerance; }
			set { _Tolerance = value; }
		}

		/// <summary>
		/// The layer index is set by XmlCrossSectsHelper.AutoConnect before linking.
		/// </summary>
		public OffsetVertexLinker() : this(0)
		{
		}

		public OffsetVertexLinker(int layerIdx) : base(layerIdx)
		{
		}

		public OffsetVertexLinker(int layerIdx, double tolerance) : this(layerIdx)
		{	
			_Tolerance = tolerance;
		}

		protected override void Link(XmlCrossSects.Layer rear, XmlCrossSects.Layer front)
		{
			foreach (VertexIndexesPair p in FindClosestVertexes(rear.CrLayer, front.CrLayer))
			{
				if (p.Front.Count == p.Rear.Count)
				{
					for (int i = 0; i < p.Front.Count; ++i)
					{
						CrVertex rv = rear.CrLayer.CrVertexCollection[p.Rear[i]];
						CrVertex fv = front.CrLayer.CrVertexCollection[p.Front[i]];
						Connect(rv, fv);
					}
				}
			}
		}

		private IEnumerable<VertexIndexesPair> FindClosestVertexes(CrLayer rear, CrLayer front)
		{
			List<VertexIndexesPair> results = new List<VertexIndexesPair>();

			VertexIndexesPair pair;
			int start = 0;
			for (int i = 0; i < front.CrVertexCollection.Count; ++i)
			{
				CrVertex fv = front.CrVertexCollection[i];

				// The scan resumes at the last rear index of the previous run, so that rear vertex
				// can match again but earlier ones cannot.
				for (int j = start; j < rear.CrVertexCollection.Count; ++j)
				{
					CrVertex rv = rear.CrVertexCollection[j];		
					if (Math.Abs(fv.Offset - rv.Offset) <= _Tolerance)
					{
						pair = new VertexIndexesPair();

						// A match uses <= but a run grows only with <, so a vertex exactly
						// Tolerance away can start a match without joining a run; with Tolerance
						// 0.0001, front offsets 1.0 and 1.00005 form the run [0, 1].
						do
						{
							pair.Front.Add(i);
							++i;
						} while (i < front.CrVertexCollection.Count && Math.Abs(fv.Offset - front.CrVertexCollection[i].Offset) < _Tolerance);
						// Stepping back leaves i on the last run member, so the outer loop's ++i
						// lands on the first vertex after the run.
						--i;

						do
						{
							pair.Rear.Add(j);
							++j;
						} while (j < rear.CrVertexCollection.Count && Math.Abs(rv.Offset - rear.CrVertexCollection[j].Offset) < _Tolerance);
						results.Add(pair);
						--j;
						start = j;
						break;
					}
				}
			}
			return results;
		}
	}
}
