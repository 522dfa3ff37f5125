/*
 * Turns a parsed job into viewer layers for a road centerline and its cross sections, and keeps
 * the cross-section data in step with those layers. OnParsed takes the first alignment as the
 * centerline. CreateLayers puts the centerline in its own layer and, when allowed, repairs the
 * cross sections through CheckVertices, CheckChainages and AutomaticConnection before adding one
 * layer per cross-section layer name. Renames, exporting and saving write the view layers back
 * into the cross-section data, and changes are recorded with ReplaceElement.
 */
using System.Collections.Generic;
using ZENLARIX;
using ZENLARIX.Geometry;
using ZENLARIX.LandXml;
using ZENLARIX.Forms;

namespace Viewer {

	public class RoadCrSecJob : JobBase {
		private XmlAlignment _Centerline;

		public XmlAlignment Centerline {
			get {
				return _Centerline;
			}
		}

		public RoadCrSecJob() {
			Setup();
		}

		public RoadCrSecJob(JobBase other)
			: base(other) {
			Setup();
		}

		private void Setup() {
			LayerCollection.LayerNameChanged += new System.EventHandler<ItemChangedEventArgs<ILayer, string>>(LayerCollection_LayerNameChanged);
		}

		public override JobType Type {
			get {
				return JobType.RoadCrSec;
			}
		}

		public override void OnParsed() {
			var alignmentsTag = GetAlignmentsTag();
			if (alignmentsTag == null || alignmentsTag.AlignmentCollection.Count < 1)
				return;

			// Only the first alignment is used; if it is not an XmlAlignment, no layers are
			// created.
			_Centerline = alignmentsTag.AlignmentCollection[0] as XmlAlignment;
			if (_Centerline == null)
				return;

			CreateLayers();
		}

		protected override bool OnExporting(ModificationsBag modifications) {
			if (_Centerline == null)
				return false;

			if (_Centerline.CrossSects == null)
				return true;

			// The export list is rebuilt from enabled layers only. The element is recorded as
			// replaced only when that list's count differs from the full layer-name list.
			_Centerline.CrossSects.LayersToExportCollection.Clear();
			foreach (var layer in GetCrSecLayers()) {
				if (layer.IsEnable)
					_Centerline.CrossSects.LayersToExportCollection.Add(layer.Name);
			}

			if (_Centerline.CrossSects.LayersToExportCollection.Count != _Centerline.CrossSects.LayerNameCollection.Count)
				modifications.ReplaceElement(_Centerline.CrossSects);

			return true;
		}

		protected override bool OnSaving(ModificationsBag modifications) {
			if (_Centerline == null)
				return false;

			if (_Centerline.CrossSects == null)
				return true;

			// Saving lists every cross-section layer regardless of IsEnable and records no
			// replacement.
			_Centerline.CrossSects.LayersToExportCollection.Clear();
			foreach (var layer in GetCrSecLayers()) {
				_Centerline.CrossSects.LayersToExportCollection.Add(layer.Name);
			}

			return true;
		}

		public IEnumerable<ILayer> GetCrSecLayers() {
			// Starting at 1 skips the centerline layer, which CreateLayers adds before any
			// cross-section layer.
			for (var idx = 1; idx < LayerCollection.Count; idx++)
				yield return LayerCollection[idx];
		}

		private void CreateLayers() {
			CheckAlignments(_Centerline.Parent as XmlAlignments);

			// Centerline
			var argCenterline = LayerCollection.AddNew(new LayerBase(D2F.Common.Alignment + "_" + _Centerline.Name));
			argCenterline.GeometryCollection.Add(_Centerline);
			_Centerline.LGOColor = CenterlineLGOColor;

			// Cross sections are checked, computed and layered only when Program.App exists, its
			// IsFlexOffice is false and the centerline has cross sections.
			if (Program.App != null && !Program.App.IsFlexOffice && _Centerline.CrossSects != null) {
				// The repairs run before ComputeCrossSection, so the computed and generated
				// geometry uses the cleaned vertex lists and chainages.
				CheckCrossSections(_Centerline);
				_Centerline.ComputeCrossSection();

				ILayer argAuxLayer;
				foreach (var crSecName in _Centerline.CrossSects.LayerNameCollection) {
					argAuxLayer = LayerCollection.AddNew(new LayerBase(crSecName));
					foreach (XmlGeometry crSec in _Centerline.CrossSects.GenerateCrossSections(crSecName)) {
						argAuxLayer.GeometryCollection.Add(crSec);
					}
				}
			}
		}

		private void LayerCollection_LayerNameChanged(object sender, ItemChangedEventArgs<ILayer, string> e) {
			if (_Centerline != null && _Centerline.CrossSects != null) {
				// Keeps the cross-section layer names in step with renamed view layers.
				_Centerline.CrossSects.RenameLayerName(e.OldValue, e.NewValue);
				Modifications.ReplaceElement(_Centerline.CrossSects);
			}
		}

		private void CheckCrossSections(XmlAlignment alg) {
			// This is skipped unless the first chainage holds at least one layer. Every check runs
			// even after an earlier one reports a change, because |= evaluates both sides. The
			// order lets connection work on de-duplicated, reoriented vertex lists.
			if (alg.CrossSects != null && alg.CrossSects.ChainageCollection.Count > 0 && alg.CrossSects.ChainageCollection[0].CrLayerCollection.Count > 0) {
				bool hasChanges = false;
				hasChanges = !CheckVertices(alg.CrossSects, ReportCollection);
				hasChanges |= !CheckChainages(alg, ReportCollection);
				hasChanges |= AutomaticConnection(alg, ReportCollection);
				if (hasChanges)
					Modifications.ReplaceElement(alg.CrossSects);
			}
		}

		/// <summary>
		/// Samples up to six chainages per layer name. A layer whose first vertex has no name is
		/// named and then linked by offset, end, proximity and continuation rules. A named layer
		/// without connections is linked by vertex name only. Returns true when either pass ran,
		/// and only the naming pass adds a report line.
		/// </summary>
		public static bool AutomaticConnection(XmlAlignment alg, ReportCollection report) {
			List<string> layerWithUnnamedVertex = new List<string>();
			List<string> layerWithoutConnections = new List<string>();

			int sampledCount;
			CrLayer crLayer;
			foreach (var layerName in alg.CrossSects.LayerNameCollection) {
				sampledCount = 0;
				foreach (var chainage in alg.CrossSects.ChainagesIterator(layerName)) {
					crLayer = chainage.CrLayer;
					if (crLayer == null)
						continue;

					sampledCount++;
					if (crLayer.CrVertexCollection.Count > 0 && string.IsNullOrEmpty(crLayer.CrVertexCollection[0].Name)) {
						if (!layerWithUnnamedVertex.Contains(crLayer.Name))
							layerWithUnnamedVertex.Add(crLayer.Name);
					} else if (!crLayer.HasConnections) {
						if (!layerWithoutConnections.Contains(crLayer.Name))
							layerWithoutConnections.Add(crLayer.Name);
					} else {
						// The unconnected list follows the latest named sample, so a layer is
						// linked only if its last sampled instance lacks connections.
						if (layerWithoutConnections.Contains(crLayer.Name))
							layerWithoutConnections.Remove(crLayer.Name);
					}

					// The count is incremented before this test, so the loop stops after the sixth
					// chainage that has this layer.
					if (sampledCount > 5)
						break;
				}
			}

			alg.CrossSects.Helper.AutoConnectRules.Clear();
			alg.CrossSects.Helper.AutoConnectRules.Add(new OffsetVertexLinker());
			alg.CrossSects.Helper.AutoConnectRules.Add(new EndVertexLinker());
			alg.CrossSects.Helper.AutoConnectRules.Add(new ProximityVertexLinker());
			alg.CrossSects.Helper.AutoConnectRules.Add(new ContinueUnconnectedLinker());

			foreach (var layerName in layerWithUnnamedVertex) {
				alg.CrossSects.Helper.VertexNaming(layerName);
				alg.CrossSects.Helper.AutoConnect(layerName);
			}
			if (layerWithUnnamedVertex.Count > 0)
				report.AddInfo(D2F.Viewer.MsgVertexAutomaticNaming, ReportItem.MessageType.Info);

			// The first rule set is replaced here, so this pass links only by vertex name.
			alg.CrossSects.Helper.AutoConnectRules.Clear();
			alg.CrossSects.Helper.AutoConnectRules.Add(new NameVertexLinker());

			foreach (var layerName in layerWithoutConnections) {
				alg.CrossSects.Helper.AutoConnect(layerName);
			}

			if (layerWithUnnamedVertex.Count > 0 || layerWithoutConnections.Count > 0)
				return true;
			else
				return false;
		}

		public static bool CheckChainages(XmlAlignment alg, ReportCollection report) {
			bool ok = true;
			// Valid stations run from StaStart to StaStart plus the polyline length. The cast
			// throws if the alignment geometry is not a Polyline.
			var polyline = (Polyline) alg.GetGeometry();
			var minStation = alg.StaStart;
			var maxStation = alg.StaStart + polyline.Length;

			int relativePosition;
			foreach (var chainage in alg.CrossSects.ChainageCollection) {
				relativePosition = MyMath.BetWeen(chainage.Chainage, minStation, maxStation);
				if (relativePosition == 0)
					continue;
				// Out-of-range chainages that MyMath.Equal treats as equal to the end station are
				// moved onto it with an info note; the rest are errors. For example, with StaStart
				// 100 and length 250, a section at 360 is reported as beyond 350.
				if (MyMath.Equal(maxStation - chainage.Chainage, 0, 2)) {
					report.AddInfo(D2F.Viewer.MsgCrSecMovedFormat(chainage.Chainage, maxStation));
					chainage.Chainage = maxStation;
					ok = false;
				} else if (relativePosition < 0) {
					report.AddError(D2F.Viewer.ErrCrSecSmallFormat(chainage.Chainage, minStation));
					ok = false;
				} else if (relativePosition > 0) {
					report.AddError(D2F.Viewer.ErrCrSecBigFormat(chainage.Chainage, maxStation));
					ok = false;
				}
			}
			
			return ok;
		}

		public static bool CheckVertices(XmlCrossSects crSects, ReportCollection report) {
			bool ok = true;
			var oVertexs = new List<int>();

			CrVertex oPrevVertex, oCurrVertex;
			int i, ii;
			foreach (var cr in crSects.ChainageCollection) {
				foreach (var layer in cr.CrLayerCollection) {
					if (layer.CrVertexCollection.Count > 1) {
						oPrevVertex = layer.CrVertexCollection[0];
						oCurrVertex = null;
						// Each vertex is compared with the one before it in the original list, so
						// a run of coincident vertices collapses to its first. For example,
						// offsets 0, 0, 0, 5 with equal heights mark indices 1 and 2.
						for (i = 1; i < layer.CrVertexCollection.Count; i++) {
							oCurrVertex = layer.CrVertexCollection[i];
							if (System.Math.Abs(oPrevVertex.Offset - oCurrVertex.Offset) < 0.0001 &&
								System.Math.Abs(oPrevVertex.Height - oCurrVertex.Height) < 0.0001) {
								oVertexs.Add(i);
							}
							oPrevVertex = oCurrVertex;
						}
						if (oVertexs.Count > 0) {
							ok = false;
							report.AddWarning(string.Format(D2F.Viewer.MsgDuplicateVertexDeletedFormat(layer.Name, cr.Chainage)));
							// Removing from the highest index down keeps the stored indices valid.
							for (ii = oVertexs.Count - 1; ii >= 0; ii--) {
								layer.CrVertexCollection.RemoveAt(oVertexs[ii]);
							}
							oVertexs.Clear();
						}
					}
				}
			}

			var layersToReverse = new List<string>();
			foreach (var layerName in crSects.LayerNameCollection) {
				foreach (var chainage in crSects.ChainagesIterator(layerName)) {
					var layer = chainage.CrLayer;
					if (layer == null || layer.CrVertexCollection.Count <= 1)
						continue;

					var first = layer.CrVertexCollection[0].Offset;
					var last = layer.CrVertexCollection[layer.CrVertexCollection.Count - 1].Offset;
					var diff = first - last;
					if (System.Math.Abs(diff) < 0.0001)
						continue;

					// Orientation is decided by the first chainage where the layer's end offsets
					// differ by at least 0.0001. A layer whose offsets descend there is reversed
					// at every chainage, based on that single sample.
					if (diff > 0) {
						layersToReverse.Add(layerName);
					}
					break;
				}
			}

			foreach (string layerName in layersToReverse) {
				foreach (var chainage in crSects.ChainagesIterator(layerName)) {
					var layer = chainage.CrLayer;
					if (layer == null || layer.CrVertexCollection.Count <= 1)
						continue;

					layer.CrVertexCollection.Reverse();
				}
			}

			if (layersToReverse.Count > 0)
				ok = false;

			return ok;
		}
	}
}
