namespace ZENLARIX.LandXml
{
	///
	///Links the vertices of two layers that carry the same name.
	///
	public sealed class NameVertexLinker : VertexLinker
	{
		/// <summary>
		/// The layer index is set by XmlCrossSectsHelper.AutoConnect before linking.
		/// </summary>
		public NameVertexLinker() : this(0)
		{
		}

		public NameVertexLinker(int layerIdx) : base(layerIdx)
		{
			// Matching by name does not depend on adjacency, so links are made across missing
			// layers as well.
			LinksDiscontinuousLayers = true;
		}

		///
		///Connect each front vertex to the rear vertex of the same name.
		///
		protected override void Link(XmlCrossSects.Layer rear, XmlCrossSects.Layer front)
		{
			foreach (CrVertex frontVertex in front.CrLayer.CrVertexCollection)
			{
				CrVertex rearVertex = rear.CrLayer.GetCrVertex(frontVertex.Name);
				// The connection check prevents a duplicate link when the same pair is visited
				// again.
				if (rearVertex != null && !AreConnected(rearVertex, frontVertex, front.CrLayer))
				{
					Connect(rearVertex, frontVertex);
				}
			}
		}
	}
}
