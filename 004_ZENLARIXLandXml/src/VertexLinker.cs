namespace ZENLARIX.LandXml
{
	using System;
	using System.Collections.Generic;
	using ZENLARIX.Geometry;

	///
	///Abstract class defining how node and vertice of different layers can 
	///be linked.
	///
	public abstract class VertexLinker
	{
        protected class VertexIndexesPair
        {
            public override string ToString()
            {
                return string.Format("Rear {0} Front {1}", Rear.Count, Front.Count);
            }
            public List<int> Rear  = new List<int>(0);
            public List<int> Front = new List<int>(0);

            public VertexIndexesPair()
            {
            }
        }

		private int               _LayerIdx;
		private double            _Chainage;
		private CrLayer           _Layer;
		private CrLayer           _LayerRear;
		private bool              _LinksDiscontinuousLayers;
		private bool              _CreateGaps = true;
		private bool              _LinkingGap;

		///
		///Link the vertices of the front layer to the vertices of the rear layer.
		///
		protected abstract void Link(XmlCrossSects.Layer rear, XmlCrossSects.Layer front);

		///
		///The layer index upper bound.
		///
		public int LayerIdx
		{
			get
			{
				return _LayerIdx;
			}
			set
			{
				_LayerIdx = value;
			}
		}

		///
		///The layer chainage.
		///
		public double Chainage
		{
			get
			{
				return _Chainage;
			}
		}

		///
		///The current layer.
		///
		public CrLayer Layer
		{
			get
			{
				return _Layer;
			}
		}

		///
		///The reference layer.
		///
		public CrLayer LayerRear
		{
			get
			{
				return _LayerRear;
			}
		}

		///
		///Specify wether to link disjoint layers.
		///
		public bool LinksDiscontinuousLayers
		{
			get
			{
				return _LinksDiscontinuousLayers;
			}
			set
			{
				_LinksDiscontinuousLayers = value;
			}
		}

		///
		///Specify wether to skip over missing layers when linking.
		///
		public bool CreateGaps
		{
			get
			{
				return _CreateGaps;
			}
			set
			{
				_CreateGaps = value;
			}
		}

		///
		///Specify wether the vertex linker being created gap links.
		///
		protected bool LinkingGap
		{
			get
			{
				return _LinkingGap;
			}
		}

		protected VertexLinker(int layerIdx)
		{
			_LayerIdx = layerIdx;
		}

		///
		///The vertices of each chainage and layer pair are linked to 
		///the vertices of the previous chainage and layer pair.
		///
		public void Link(IEnumerator<XmlCrossSects.Layer> iterator)
		{
			if (iterator == null) { throw new ArgumentNullException(); }
			// A gap crossed at the end of an earlier walk does not carry over to this one.
			_LinkingGap = false;
			// A fresh enumerator has no current item, so it is advanced once. An empty sequence
			// returns without linking.
			if (iterator.Current == null && !iterator.MoveNext()) { return; }

			XmlCrossSects.Layer rear;
			// Skips leading null entries to find the first rear layer. If every entry is null,
			// rear stays null and the loop below has nothing to pair it with.
			for(rear  = iterator.Current; 
				rear == null && iterator.MoveNext();
				rear  = iterator.Current);

			while (iterator.MoveNext())
			{
				XmlCrossSects.Layer front = iterator.Current;

				// store the chainage that indicate discontinuous
				if (front.CrLayer == null)
				{
					// Marks that a missing layer was crossed. The flag stays set until the next
					// successful Link call, or rear moving past the missing layer, clears it.
					_LinkingGap = true;

					// branch when discontinuous and visiting the discontinuous layer
					if (_LinksDiscontinuousLayers || _CreateGaps)
						continue;
				}

				// Linking happens only when both sides hold a layer. Otherwise rear simply
				// advances, which can make rear a missing layer.
				if (rear.CrLayer !=null && front.CrLayer != null)
				{
					_Chainage = front.Chainage;
					_Layer    = front.CrLayer;
					_LayerRear= rear.CrLayer;

					// link vertices
					Link(rear, front);

					// clear flags
					_LinkingGap = false;
				}
				else if (front.CrLayer != null)
				{
					// rear moves past the missing layer without linking
					_LinkingGap = false;
				}

				// visit next
				rear = front;
			}
		}

		///
		///Link the front and rear vertice in the front layer and rear layer.
		///
		protected void Connect(CrVertex rear, CrVertex front)
		{
			if (string.IsNullOrEmpty(rear.Name))
			{
				int index = _LayerRear.CrVertexCollection.IndexOf(rear);
				// An unnamed rear vertex gets a name built from its index in the rear layer. The
				// front vertex then inherits that name, so the shared name ties the two together.
				rear.Name = VertexName(index, rear.Offset);
			}
			if (string.IsNullOrEmpty(front.Name))
			{
				front.Name = rear.Name;
			}

			// do not connect if in gap link mode
            if (LinkingGap && !_LinksDiscontinuousLayers)
				return;

			// add link for rear vertex
			_Layer.CrConnections.Connect(front,rear);
		}

		///
		///Continue the vertex at the same point.
		///
		protected void Continue(CrVertex vertex)
		{
			if (string.IsNullOrEmpty(vertex.Name))
			{
				int index = _LayerRear.CrVertexCollection.IndexOf(vertex);
				vertex.Name = VertexName(index, vertex.Offset);
			}

			 // add link for rear vertex
			_Layer.CrConnections.Continue(vertex);
		}

		///
		/// Check if the specified vertex is connected in the layer.
		///
		protected static bool IsConnected(CrVertex vertex, CrLayer layer)
		{
			IList<CrVertexConnection> cXs = layer.CrConnections.GetConnections(vertex);
			foreach (CrVertexConnection c in cXs)
			{
				// Counts as connected if some connection leads forward from the vertex or ends at
				// it from behind.
				if (c.CrVertexFront != null || c.CrVertexBack == vertex)
					return true;
			}
			return false;
		}

		///
		///Check if the next vertex is already connected to this vertex.
		///
		protected static bool AreConnected(CrVertex rearVertex, CrVertex frontVertex, CrLayer frontLayer)
		{
			if (rearVertex == null ||
				frontVertex == null)
			{
				return false;
			}

			IList<CrVertexConnection> cXs = frontLayer.CrConnections.GetConnections(frontVertex);
			foreach (CrVertexConnection c in cXs)
			{
				if (c.CrVertexBack  == rearVertex &&
					c.CrVertexFront == frontVertex)
				{
					return true;
				}
			}
			return false;
		}
		
		///
		///Set a name for the link node by the input parameters and Chainage
		///
		protected string VertexName(int vertexIdx, double offset)
		{
			char ll = 'R';
			if (MyMath.Equal(offset, 0))
			{
				ll = 'C';
			}
			else if (offset < 0)
			{
				ll = 'L';
			}
			// Layer index is padded to 2 digits, chainage in millimetres to 10, then a side
			// letter, then the vertex index padded to 2. For example, layer 3, chainage 12.5,
			// offset -1 and index 4 give "03_0000012500L04".
			string name = string.Format("{0:00}_{1:0000000000}{2}{3:00}", 
				LayerIdx, 
				Chainage*1000, 
				ll,
				vertexIdx);
			return name;
		}
	}
}
