using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Text;
using ZENLARIX.Hexagon;
using ZENLARIX.LandXml;

namespace Viewer
{
	/// <summary>
	/// Representa un conjunto de Seniales que se agrupan sobre una trayectoria.
	/// </summary>
	public class RoadLayer : LayerBase
	{
		#region Constantes

		/// <summary>
		/// Constante que identifica el valor que guarda el nombre de todas las alineaciones desabilitadas.
		/// </summary>
		public const string DisabledStrLnsValue = "DisabledAlignments";

		/// <summary>
		/// Constante que identifica el valor Enabled.
		/// </summary>
		private const string EnabledValue = "Enabled";

		/// <summary>
		/// Constante que identifica el valor Visible.
		/// </summary>
		private const string VisibleValue = "Visible";

		/// <summary>
		/// Constante que identifica el valor YES.
		/// </summary>
		private const string YESValue = "YES";

		/// <summary>
		/// Constante que identifica el valor NO.
		/// </summary>
		private const string NOValue = "NO";

		#endregion Constantes

		#region Variables Globales

		/// <summary>
		/// Separador de alineaciones.
		/// </summary>
		private const char AligmentSep = ',';

		/// <summary>
		/// Número de línea XML.
		/// </summary>
		private int _XmlLineNumber;

		/// <summary>
		/// Posición en la línea del XML.
		/// </summary>
		private int _XmlLinePosition;

		/// <summary>
		/// Eje de referencia.
		/// </summary>
		private XmlAlignment _Centerline;

		/// <summary>
		/// Excluded Alignments Collection
		/// </summary>
		private List<XmlAlignment> _ExcludedCollection = new List<XmlAlignment>();

		/// <summary>
		/// Indica si las alineaciones serán ordenadas en base a la alineación principal,
		/// cuando indica <see langword="true" />, en caso contrario <see langword="false" />.
		/// </summary>
		private bool _IsSorted;

		/// <summary>
		/// delimiters
		/// </summary>
		private static char[] Delimiters = new char[] { '\t', ' ', '\n' };

		#endregion Variables Globales

		#region Propiedades

		/// <summary>
		/// Obtiene o establece el eje de referencia de la alineación.
		/// </summary>
		/// <value>El eje de referencia.</value>
		public XmlAlignment Centerline
		{
			// Returns the reference alignment, which may be null when no centreline was read or
			// set.
			get { return _Centerline; }
			set
			{
				// Setting a non-null centreline forces it enabled, so it is always written to the
				// included list by ToXmlFeature and ToHexagon. Null is accepted and leaves no
				// centreline.
				_Centerline = value;
				if (_Centerline != null)
				{
					_Centerline.IsEnable = true;
				}
				OnLayerChanged();
			}
		}

		/// <summary>
		/// Gets the excluded collection.
		/// </summary>
		/// <value>The excluded collection.</value>
		public Collection<XmlAlignment> ExcludedCollection
		{
			// Returns a new wrapper around the internal list, so callers cannot add or remove
			// excluded alignments through it.
			get { return new Collection<XmlAlignment>(_ExcludedCollection); }
		}

		/// <summary>
		/// Indica si las alineaciones serán ordenadas en base a la alineación principal,
		/// cuando indica <see langword="true" />, en caso contrario <see langword="false" />.
		/// </summary>
		/// <value><see langword="true" /> si las alineaciones están ordenadas con base a la
		/// alineación principal, de lo contrario <see langword="false" />.</value>
		public bool IsSorted
		{
			get { return _IsSorted; }
			set
			{
				// Every assignment raises the layer-changed notification, even when the value is
				// unchanged.
				_IsSorted = value;
				OnLayerChanged();
			}
		}

		#endregion Propiedades

		#region Constructores

		/// <summary>
		/// Initializes a new instance of the <see cref="RoadLayer" /> class.
		/// </summary>
		public RoadLayer()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RoadLayer" /> class.
		/// </summary>
		/// <param name="name">The name.</param>
		public RoadLayer(string name)
			: base(name)
		{
		}

		#endregion Constructores

		#region Métodos Públicos

		/// <summary>
		/// Asigna las de informaciones de un <see cref="XmlFeature" /> al objeto RoadLayer.
		/// </summary>
		/// <param name="feature">Feature del cual se desea obtener la información.</param>
		/// <param name="geometryCollection">Colección con las geometrías asociadas al archivo XML.</param>
		/// <exception cref="ArgumentNullException">El parámetro <paramref name="feature" /> y/o el
		/// parámetro <paramref name="geometryCollection" /> referencian a <b>null</b>.</exception>
		/// <exception cref="ArgumentException">El parámetro <paramref name="feature" /> no referencia a una
		/// feature de tipo RR Stringline.</exception>
		public virtual void FromXml(XmlFeature feature, XmlGeometryCollection geometryCollection)
		{
			// Both arguments are required. The exception carries no parameter name.
			if (feature == null || geometryCollection == null)
			{
				throw new ArgumentNullException();
			}
			// Only features coded exactly "RR Stringline Layer" are accepted, with an ordinal,
			// case-sensitive match.
			if (feature.Code != "RR Stringline Layer")
			{
				throw new ArgumentException();
			}

			_XmlLineNumber = feature.LineNumber;
			_XmlLinePosition = feature.LinePosition;

			// Notifications are held back while many properties change, and resumed once at the
			// end. An exception thrown between here and the resume leaves them suspended.
			SuspendLayerChanged();

			// Included, excluded, centreline and sorted data are read only when a "name" property
			// exists. Enabled, visible and disabled lines are read in every case.
			XmlProperty prop = XmlUtils.SearchProperty(feature.XmlPropertyCollection, "name");
			if (prop != null)
			{
				Name = prop.Value;

				if (!String.IsNullOrEmpty(feature.Text))
				{
					// For example, " A, B,A\n" trims to "A, B,A" and splits into "A", " B" and
					// "A". Names are looked up trimmed.
					String[] aligments = feature.Text.Trim(Delimiters).Split(AligmentSep);
					StringDictionary stringDictionary = new StringDictionary();
					foreach (String aligment in aligments)
					{
						// Validar el nombre de la alineacion con el geometryCollection, sino existe
						// ignorar el error.
						XmlAlignment geometry = geometryCollection.Find<XmlAlignment>(aligment.Trim());
						// The duplicate check uses the untrimmed token, so "A" and " A" both get
						// added. A name not found in geometryCollection is skipped silently.
						if (geometry != null && !stringDictionary.ContainsKey(aligment))
						{
							geometry.IsEnable = true;
							GeometryCollection.Add( geometry );
							stringDictionary.Add( aligment, null );
						}
					}
				}

				// Each "excluded" property holds one name. It is matched only against alignments
				// already in this layer, so an excluded name that is not also included is dropped.
				IList<XmlProperty> propList = XmlUtils.SearchProperties( feature.XmlPropertyCollection, "excluded" );
				foreach ( XmlProperty xmlProp in propList )
					{
					XmlAlignment _aligment = null;
					foreach ( XmlAlignment a in GeometryCollection.Gets<XmlAlignment>() )
						{
						if ( String.Equals( a.Name, xmlProp.Value, StringComparison.Ordinal ) )
							{
							_aligment = a;
							break;
							}
						}
					if ( _aligment != null )
						_ExcludedCollection.Add( _aligment );
					}

				// Both the "centerline" and "centreline" spellings are accepted, with "centerline"
				// taking precedence. ToXmlFeature writes "centerline".
				prop = XmlUtils.SearchProperty(feature.XmlPropertyCollection, "centerline");
				if (prop == null)
				{
					prop = XmlUtils.SearchProperty(feature.XmlPropertyCollection, "centreline");
				}
				if (prop != null)
				{
					XmlAlignment centreLine = geometryCollection.Find<XmlAlignment>(prop.Value);
					if (centreLine != null)
					{
						if (!GeometryCollection.Contains(centreLine))
						{
							GeometryCollection.Add(centreLine);
						}
						// This is set through the property, so the centreline is re-enabled even
						// if it was listed as disabled earlier.
						Centerline = centreLine;
					}
				}
				prop = XmlUtils.SearchProperty(feature.XmlPropertyCollection, "sorted");
				if (prop != null)
				{
					// Normalmente ya deberia de cumplirse esto.
					if (prop.Value == YESValue)
					{
						IsSorted = true;
					}
				}
			}
			// Only "NO" clears the flag. A missing property or any other value leaves it
			// unchanged.
			prop = XmlUtils.SearchProperty(feature.XmlPropertyCollection, EnabledValue);
			if (prop != null)
			{
				// Normalmente ya deberia de cumplirse esto.
				if (prop.Value == NOValue)
				{
					IsEnable=false;
				}
			}
			prop = XmlUtils.SearchProperty(feature.XmlPropertyCollection, VisibleValue);
			if (prop != null)
			{
				if (prop.Value == NOValue)
				{
					IsVisible = false;
				}
			}
			// This runs after the included list is read, so a name that appears in both lists ends
			// up disabled. Unlike the included list, these tokens are looked up untrimmed.
			prop = XmlUtils.SearchProperty(feature.XmlPropertyCollection, DisabledStrLnsValue);
			if (prop != null)
			{
				String[] aligments = prop.Value.Trim(Delimiters).Split(AligmentSep);
				foreach (String aligment in aligments)
				{
					// Validar el nombre de la alineación con el geometryCollection, sino existe
					// ignorar el error.
					XmlAlignment geometry = geometryCollection.Find<XmlAlignment>(aligment);
					if (geometry != null)
					{
						geometry.IsEnable = false;
					}
				}
			}
			ResumeLayerChanged();
		}

		/// <summary>
		/// Asigna las de informaciones de un <see cref="HexagonLandXMLAlignmentsRRStringLineLayer" /> al
		/// objeto RoadLayer.
		/// </summary>
		/// <param name="l"><see cref="HexagonLandXMLAlignmentsRRStringLineLayer" /> del cual
		/// se desea obtener la información.</param>
		/// <param name="geometryCollection">Colección con las geometrías asociadas al archivo XML.</param>
		/// <exception cref="ArgumentNullException">El parámetro <paramref name="l" /> y/o el
		/// parámetro <paramref name="geometryCollection" /> referencian a <b>null</b>.</exception>
		public virtual void FromHexagon(HexagonLandXMLAlignmentsRRStringLineLayer l, XmlGeometryCollection geometryCollection)
		{
			if (l == null || geometryCollection == null)
			{
				throw new ArgumentNullException();
			}

			SuspendLayerChanged();

			// Unlike FromXml, the name is taken unconditionally, and all other fields are read
			// regardless of it.
			Name = l.name;

			String trimmed;

			if (!String.IsNullOrEmpty(l.inclStringlines))
			{
				String[] aligments = l.inclStringlines.Trim(Delimiters).Split(AligmentSep);
				foreach (String aligment in aligments)
				{
					// Empty tokens, such as those from "A,,B", are skipped. No duplicate check is
					// made here, so a repeated name is added twice.
					trimmed = aligment.Trim();
					if (!String.IsNullOrEmpty(trimmed))
					{
						XmlAlignment geometry = geometryCollection.Find<XmlAlignment>(trimmed);
						if (geometry != null)
						{
							geometry.IsEnable = true;
							GeometryCollection.Add(geometry);
						}
					}
				}
			}

			if (!String.IsNullOrEmpty(l.centreLine))
			{
				XmlAlignment geometry = geometryCollection.Find<XmlAlignment>(l.centreLine);
				if (geometry != null)
				{
					if (!GeometryCollection.Contains(geometry))
					{
						GeometryCollection.Add(geometry);
					}
					Centerline = geometry;
				}
			}

			if (!String.IsNullOrEmpty(l.excluded))
				{
				// Exclusions resolve only against alignments already in this layer, so the
				// included list and the centreline must be loaded first.
				String[] aligments = l.excluded.Trim( Delimiters ).Split(AligmentSep);
				foreach (String aligment in aligments)
					{
					trimmed = aligment.Trim();
					if (!String.IsNullOrEmpty(trimmed))
						{
						XmlAlignment geometry = null;
						foreach (XmlAlignment a in GeometryCollection.Gets<XmlAlignment>())
							{
							if (String.Equals(a.Name, trimmed, StringComparison.Ordinal))
								{
								geometry = a;
								break;
								}
							}
						if (geometry != null)
							{
							_ExcludedCollection.Add(geometry);
							}
						}
					}
				}

			// The sorted flag counts only when it is both specified and true. Otherwise the
			// current value is kept.
			if (l.sortedSpecified && l.sorted)
			{
				IsSorted = true;
			}

			ResumeLayerChanged();
		}

		/// <summary>
		/// Crea un <see cref="XmlFeature" /> a partir de un <see cref="RoadLayer" />.
		/// </summary>
		/// <returns><see cref="XmlFeature" /> generado a partir del <see cref="RoadLayer" />.</returns>
		public virtual XmlFeature ToXmlFeature()
		{
			// LineNumber and LinePosition echo the values FromXml stored, and are zero for a layer
			// that was never read from XML.
			XmlFeature feature = new XmlFeature("RR Stringline Layer");

			feature.AddProperty(new XmlProperty("name", Name));

			feature.LineNumber = _XmlLineNumber;
			feature.LinePosition = _XmlLinePosition;

			if (_Centerline != null)
			{
				feature.AddProperty(new XmlProperty("centerline", _Centerline.Name));

				// The centreline is added to the collection before the loop, so it is always
				// written among the alignments.
				if (!GeometryCollection.Contains(_Centerline))
				{
					GeometryCollection.Add(_Centerline);
				}
			}

			StringBuilder stringBuilder = new StringBuilder();
			StringBuilder disStrLns = new StringBuilder();
			foreach (XmlAlignment geometry in GeometryCollection.Gets<XmlAlignment>())
			{
				if (geometry.IsEnable)
				{
					// Each name is prefixed with a separator, and the leading one is removed
					// afterwards. For example, A and B become ",A,B" and then "A,B".
					stringBuilder.Append(AligmentSep);
					stringBuilder.Append(geometry.Name);
				}
				else
				{
					disStrLns.Append(AligmentSep);
					disStrLns.Append(geometry.Name);
				}
			}
			String text = stringBuilder.ToString();
			if (text.Length > 0 && text[0] == AligmentSep)
			{
				text = text.Remove(0, 1);
			}
			feature.Text = text;

			// Las alineaciones skipeadas por que el layer es de un TUNNELING se agregan a la colección.
			foreach (XmlAlignment geometry in _ExcludedCollection)
				{
				// Writing the feature mutates the layer. Excluded alignments missing from the
				// collection are added to it, and sorting is cleared. This runs before "sorted" is
				// emitted, so that flag reflects the change.
				if ( !GeometryCollection.Contains(geometry) )
					{
					GeometryCollection.Add(geometry);
					IsSorted = false; // Si es skipeada, no puede estar ordenada.
					}
				// One "excluded" property is written per alignment, the same shape FromXml reads.
				feature.AddProperty(new XmlProperty("excluded", geometry.Name));
				}


			if (IsSorted)
			{
				feature.AddProperty(new XmlProperty("sorted", YESValue));
			}

			if (!this.IsEnable)
			{
				feature.AddProperty(new XmlProperty(EnabledValue, NOValue));
			}

			if (!this.IsVisible)
			{
				feature.AddProperty(new XmlProperty(VisibleValue, NOValue));
			}

			text = disStrLns.ToString();
			if (text.Length > 0)
			{
				if (text[0] == AligmentSep)
				{
					text = text.Remove(0, 1);
				}
				feature.AddProperty(new XmlProperty(DisabledStrLnsValue, text));
			}

			return feature;
		}

		/// <summary>
		/// Crea un <see cref="HexagonLandXMLAlignmentsRRStringLineLayer" /> a partir de un <see cref="RoadLayer" />.
		/// </summary>
		/// <returns><see cref="HexagonLandXMLAlignmentsRRStringLineLayer" /> generado a partir del <see cref="RoadLayer" />.</returns>
		public virtual HexagonLandXMLAlignmentsRRStringLineLayer ToHexagon()
		{
			HexagonLandXMLAlignmentsRRStringLineLayer l = new HexagonLandXMLAlignmentsRRStringLineLayer();
			l.name = Name;

			if (_Centerline != null)
			{
				// Same side effect as ToXmlFeature: the centreline joins the collection if it is
				// absent.
				l.centreLine = _Centerline.Name;

				if (!GeometryCollection.Contains(_Centerline))
				{
					GeometryCollection.Add(_Centerline);
				}
			}

				StringBuilder stringBuilder = new StringBuilder();
				foreach (XmlAlignment geometry in GeometryCollection.Gets<XmlAlignment>())
				{
					if (geometry.IsEnable)
					{
						stringBuilder.Append(AligmentSep);
						stringBuilder.Append(geometry.Name);
					}
				}
				String aligment = stringBuilder.ToString();
				if (aligment.Length > 0 && aligment[0] == AligmentSep)
				{
					aligment = aligment.Remove(0, 1);
				}
				l.inclStringlines = aligment;

			// The builder is reused for the excluded list, so it is cleared first.
			stringBuilder.Length = 0;
			// Las alineaciones skipeadas por que el layer es de un TUNNELING se agregan a la colección.
			foreach (XmlAlignment geometry in _ExcludedCollection)
				{
				if ( !GeometryCollection.Contains(geometry) )
					{
					GeometryCollection.Add(geometry);
					// As in ToXmlFeature, this clears sorting before l.sorted is decided below.
					IsSorted = false; // Si es skipeada, no puede estar ordenada.
					}
				stringBuilder.Append(AligmentSep);
				stringBuilder.Append(geometry.Name);
				}
			aligment = stringBuilder.ToString();
			if (aligment.Length > 0 && aligment[0] == AligmentSep)
				{
				aligment = aligment.Remove(0, 1);
				}
			l.excluded = aligment;

			// When IsSorted is false, l.sorted is left at its default and sortedSpecified is not
			// touched here.
			if (IsSorted)
			{
				l.sorted = true;
				l.sortedSpecified = true;
			}

			return l;
		}

		#endregion Métodos Públicos
	}
}
