/*
 * Builds PropertyTable rows that describe geometry objects and LandXml elements for a property
 * view, with numbers formatted through the configured units. The Extract overloads stack: each one
 * starts from the table of a more general overload and appends its own rows, so a clothoid table
 * holds the type, start and end point, length and clothoid rows. For LandXml segments the element
 * rows and the geometry rows are built as two tables and merged with Join. The TopExtract
 * overloads pick the overload at run time, and the geometry one adds slope rows and relabels point
 * coordinates for a vertical profile.
 */
using System;
using System.Collections;
using ZENLARIX;
using ZENLARIX.Forms;
using ZENLARIX.Geometry;
using ZENLARIX.LandXml;

namespace Viewer
{
	/// <summary>
	/// Extract all XML geomentry informations.
	/// </summary>
	public sealed class XmlPropertiesExtractor
	{
		#region properties

		#region file Geometry/IGeometry & ISegment & Desendants

		/// <summary>
		/// Category heading shared by every geometry row. Each label string below is both the
		/// displayed row name and the key under which its value is stored in the table, so two
		/// labels with the same text would share one value.
		/// </summary>
		static private string CatGeometry;

		static public string GeometryType;
		static private string GeometryTypeDesc;

		static private string GeometryX;
		static private string GeometryXDesc;
		static private string GeometryY;
		static private string GeometryYDesc;
		static private string GeometryZ;
		static private string GeometryZDesc;

		static public string GeometryLength;
		static private string GeometryLengthDesc;

		static private string GeometryCoord;
		static private string GeometryCoordDesc;

		static public string GeometryStartPt;
		static private string GeometryStartPtDesc;
		static public string GeometryEndPt;
		static private string GeometryEndPtDesc;

		static public string GeometryCenterPt;
		static private string GeometryCenterPtDesc;

		static public string GeometryRadius;
		static private string GeometryRotation;
		static private string GeometryRotationDesc;
		static private string GeometryRotationCC;
		static private string GeometryRotationCCW;
		static private string GeometryRadiusDesc;

		static public string GeometryParabolaParameter;
		static private string GeometryParabolaParameterDesc;

		static public string GeometryClothoParameter;
		static private string GeometryClothoParameterDesc;

		static public string GeometryRadiusStart;
		static private string GeometryRadiusStartDesc;
		static public string GeometryRadiusEnd;
		static private string GeometryRadiusEndDesc;

		static public string GeometryAzStart;
		static private string GeometryAzStartDesc;
		static public string GeometryAzEnd;
		static private string GeometryAzEndDesc;

		static public string GeometrySlopeIn;
		static private string GeometrySlopeInDesc;
		static public string GeometrySlopeOut;
		static private string GeometrySlopeOutDesc;
		static private string GeometryChainage;
		static private string GeometryChainageDesc;
		static private string GeometryHeight;
		static private string GeometryHeightDesc;
		#endregion file Geometry/IGeometry & ISegment & Desendants

		#region file XmlElement & Desendatns
		/// <summary>
		/// Category heading for rows taken from the LandXml element itself, such as name and
		/// stations, as opposed to rows from its geometry.
		/// </summary>
		private static string CatElement;

		// properties for XmlElement
		public static string Name;
		public static string NameDesc;

		public static string StaStart;
		public static string StaStartDesc;
		public static string StaEnd;
		public static string StaEndDesc;

		public static string SpyType;
		private static string SpyTypeDesc;

		public static string SegmentCount;
		public static string SegmentCountDesc;

		public static string SegmentDirection;
		public static string SegmentDirectionDesc;

		public static string SegmentDirectionEnd;
		public static string SegmentDirectionEndDesc;
		#endregion file XmlElement & Desendatns

		/// <summary>
		/// All distances are visible without the used unit.
		/// </summary>
		private bool _ShowUnits = false;

		/// <summary>
		/// Read by ToDistance, ToAngle and ToGrade on every call, so a change affects only tables
		/// built afterwards.
		/// </summary>
		public bool ShowUnits
		{
			get
			{ return _ShowUnits; }
			set
			{
				_ShowUnits = value;
			}
		}

		#endregion properties

		/// <summary>
		/// Loads every label and description from the D2F.Viewer resources once, before any Extract
		/// call can read them.
		/// </summary>
		static XmlPropertiesExtractor()
		{
			CatGeometry						= D2F.Viewer.XmlPropCatGeometry;
			GeometryType					= D2F.Viewer.XmlPropGeometryType;
			GeometryTypeDesc				= D2F.Viewer.XmlPropGeometryTypeDesc;
			GeometryX						= D2F.Viewer.XmlPropX;
			GeometryXDesc					= D2F.Viewer.XmlPropXDesc;
			GeometryY						= D2F.Viewer.XmlPropY;
			GeometryYDesc					= D2F.Viewer.XmlPropYDesc;
			GeometryZ						= D2F.Viewer.XmlPropZ;
			GeometryZDesc					= D2F.Viewer.XmlPropZDesc;
			GeometryLength					= D2F.Viewer.XmlPropGeometryLength;
			GeometryLengthDesc				= D2F.Viewer.XmlPropGeometryLengthDesc;
			GeometryCoord					= D2F.Viewer.XmlPropGeometryCoord;
			GeometryCoordDesc				= D2F.Viewer.XmlPropGeometryCoordDesc;
			GeometryStartPt					= D2F.Viewer.XmlPropGeometryStartPt;
			GeometryStartPtDesc				= D2F.Viewer.XmlPropGeometryStartPtDesc;
			GeometryEndPt					= D2F.Viewer.XmlPropGeometryEndPt;
			GeometryEndPtDesc				= D2F.Viewer.XmlPropGeometryEndPtDesc;
			GeometryCenterPt				= D2F.Viewer.XmlPropGeometryCenterPt;
			GeometryCenterPtDesc			= D2F.Viewer.XmlPropGeometryCenterPtDesc;
			GeometryRadius					= D2F.Viewer.XmlPropRadius;
			GeometryRadiusDesc				= D2F.Viewer.XmlPropRadiusDesc;
			GeometryRadiusStart				= D2F.Viewer.XmlPropRadiusStart;
			GeometryRadiusStartDesc			= D2F.Viewer.XmlPropRadiusStartDesc;
			GeometryRadiusEnd				= D2F.Viewer.XmlPropRadiusEnd;
			GeometryRadiusEndDesc			= D2F.Viewer.XmlPropRadiusEndDesc;
			GeometryRotation				= D2F.Viewer.XmlPropRotation;
			GeometryRotationDesc			= D2F.Viewer.XmlPropRotationDesc;
			GeometryRotationCC				= D2F.Viewer.XmlPropRotationCC;
			GeometryRotationCCW				= D2F.Viewer.XmlPropRotationCCW;
			GeometryClothoParameter			= D2F.Viewer.XmlPropClothoParameter;
			GeometryClothoParameterDesc		= D2F.Viewer.XmlPropClothoParameterDesc;
			GeometryParabolaParameter		= D2F.Viewer.XmlPropParabolaParameter;
			GeometryParabolaParameterDesc	= D2F.Viewer.XmlPropParabolaParameterDesc;
			GeometryAzStart					= D2F.Viewer.XmlPropAzStart;
			GeometryAzStartDesc				= D2F.Viewer.XmlPropAzStartDesc;
			GeometryAzEnd					= D2F.Viewer.XmlPropAzEnd;
			GeometryAzEndDesc				= D2F.Viewer.XmlPropAzEndDesc;
			GeometrySlopeIn					= D2F.Viewer.XmlPropSlopeIn;
			GeometrySlopeInDesc				= D2F.Viewer.XmlPropSlopeInDesc;
			GeometrySlopeOut				= D2F.Viewer.XmlPropSlopeOut;
			GeometrySlopeOutDesc			= D2F.Viewer.XmlPropSlopeOutDesc;
			GeometryChainage				= D2F.Viewer.XmlPropChainage;
			GeometryChainageDesc			= D2F.Viewer.XmlPropChainageDesc;
			GeometryHeight					= D2F.Viewer.XmlPropHeight;
			GeometryHeightDesc				= D2F.Viewer.XmlPropHeightDesc;

			#region XmlELement & Desendants
			CatElement						= D2F.Viewer.XmlPropCatElement;
			Name							= D2F.Viewer.XmlPropElementName;
			NameDesc						= D2F.Viewer.XmlPropElementNameDesc;
			StaStart						= D2F.Viewer.XmlPropElementStaStart;
			StaStartDesc					= D2F.Viewer.XmlPropElementStaStartDesc;
			StaEnd							= D2F.Viewer.XmlPropElementStaEnd;
			StaEndDesc						= D2F.Viewer.XmlPropElementStaEndDesc;
			SpyType							= D2F.Viewer.XmlPropElementSpyType;
			SpyTypeDesc						= D2F.Viewer.XmlPropElementSpyTypeDesc;
			SegmentCount					= D2F.Viewer.XmlPropSegmentCount;
			SegmentCountDesc				= D2F.Viewer.XmlPropSegmentCountDesc;
			SegmentDirection				= D2F.Viewer.XmlPropSegmentDir;
			SegmentDirectionDesc			= D2F.Viewer.XmlPropSegmentDirDesc;
			SegmentDirectionEnd				= D2F.Viewer.XmlPropSegmentDirEnd;
			SegmentDirectionEndDesc			= D2F.Viewer.XmlPropSegmentDirEndDesc;
			#endregion XmlELement & Desendants
		}

		#region Constructors
		/// <summary>
		/// Defaults to values without unit abbreviations.
		/// </summary>
		public XmlPropertiesExtractor()
			: this(false)
		{
		}

		/// <summary>
		/// The flag becomes the initial ShowUnits value.
		/// </summary>
		public XmlPropertiesExtractor(bool visibleUnitAbbreviation)
		{
			_ShowUnits = visibleUnitAbbreviation;
		}
		#endregion Constructors

		#region public Extract

		#region file Geometry/IGeometry & ISegment & Desendants
		/// <summary>
		/// Base of the geometry chain: one row with the name of the geometry type as text.
		/// </summary>
		public PropertyTable Extract(ZENLARIX.Geometry.IGeometry element)
		{
			PropertyTable ret = new PropertyTable();
			PropertySpec spec;

			spec = new PropertySpec(GeometryType, typeof(string), CatGeometry, GeometryTypeDesc );
			ret.Properties.Add(spec);
			ret[GeometryType] = element.GeometryType.ToString();

			return ret;
		}

		/// <summary>
		/// X is always listed; Y and Z rows are added only when the value is not NaN, so a point
		/// with Z = NaN yields just the X and Y rows.
		/// </summary>
		public PropertyTable Extract(ZENLARIX.Geometry.Point3D element)
		{
			PropertyTable ret = new PropertyTable();
			PropertySpec spec;

			spec = new PropertySpec(GeometryX, typeof(string), CatGeometry, GeometryXDesc );
			ret.Properties.Add(spec);
			ret[GeometryX] = ToDistance( element.X );

			if (!double.IsNaN(element.Y))
			{
				spec = new PropertySpec(GeometryY, typeof(string), CatGeometry, GeometryYDesc );
				ret.Properties.Add(spec);
				ret[GeometryY] = ToDistance( element.Y );
			}
			if (!double.IsNaN(element.Z))
			{
				spec = new PropertySpec(GeometryZ, typeof(string), CatGeometry, GeometryZDesc );
				ret.Properties.Add(spec);
				ret[GeometryZ] = ToDistance( element.Z );
			}
			return ret;
		}

		/// <summary>
		/// Starts from the IGeometry table so the type row comes first; start and end points are
		/// stored as nested tables built by the Point3D overload, each with its own coordinate
		/// rows.
		/// </summary>
		public PropertyTable Extract(ZENLARIX.Geometry.ISegment element)
		{
			PropertyTable ret = Extract( (ZENLARIX.Geometry.IGeometry)element );
			PropertySpec spec;

			spec = new PropertySpec(GeometryStartPt, typeof(PropertyTable), CatGeometry, GeometryStartPtDesc );
			ret.Properties.Add(spec);
			ret[GeometryStartPt] =  Extract( element.PointStart );

			spec = new PropertySpec(GeometryEndPt, typeof(PropertyTable), CatGeometry, GeometryEndPtDesc );
			ret.Properties.Add(spec);
			ret[GeometryEndPt] = Extract( element.PointEnd );

			spec = new PropertySpec(GeometryLength, typeof(string), CatGeometry, GeometryLengthDesc );
			ret.Properties.Add(spec);
			ret[GeometryLength] = ToDistance( element.Length );

			return ret;
		}

		/// <summary>
		/// Adds the center as a nested point table, the radius, and the rotation text chosen from
		/// IsClockwise.
		/// </summary>
		public PropertyTable Extract(ZENLARIX.Geometry.CircularArc element)
		{
			PropertyTable ret = Extract( (ZENLARIX.Geometry.ISegment)element );
			PropertySpec spec;

			spec = new PropertySpec(GeometryCenterPt, typeof(PropertyTable), CatGeometry, GeometryCenterPtDesc );
			ret.Properties.Add(spec);
			ret[GeometryCenterPt] = Extract( element.Center );

			spec = new PropertySpec(GeometryRadius, typeof(string), CatGeometry, GeometryRadiusDesc );
			ret.Properties.Add(spec);
			ret[GeometryRadius] = ToDistance( element.Radius );

			spec = new PropertySpec(GeometryRotation, typeof(string), CatGeometry, GeometryRotationDesc );
			ret.Properties.Add(spec);
			ret[GeometryRotation] = element.IsClockwise ? GeometryRotationCC : GeometryRotationCCW;

			return ret;
		}

		public PropertyTable Extract(ZENLARIX.Geometry.Parabola element)
		{
			PropertyTable ret = Extract( (ZENLARIX.Geometry.ISegment)element );
			PropertySpec spec;

			spec = new PropertySpec(GeometryParabolaParameter, typeof(string), CatGeometry, GeometryParabolaParameterDesc );
			ret.Properties.Add(spec);
			ret[GeometryParabolaParameter] = ToDouble( element.Parameter );

			return ret;
		}

		/// <summary>
		/// Both radii go through ToDistance, so an infinite or NaN radius shows "-".
		/// </summary>
		public PropertyTable Extract(ZENLARIX.Geometry.Clothoid element)
		{
			PropertyTable ret = Extract( (ZENLARIX.Geometry.ISegment)element );
			PropertySpec spec;

			spec = new PropertySpec(GeometryRadiusStart, typeof(string), CatGeometry, GeometryRadiusStartDesc );
			ret.Properties.Add(spec);
			ret[GeometryRadiusStart] = ToDistance( element.RadiusStart );

			spec = new PropertySpec(GeometryRadiusEnd, typeof(string), CatGeometry, GeometryRadiusEndDesc );
			ret.Properties.Add(spec);
			ret[GeometryRadiusEnd] = ToDistance( element.RadiusEnd );

			spec = new PropertySpec(GeometryRotation, typeof(string), CatGeometry, GeometryRotationDesc );
			ret.Properties.Add(spec);
			ret[GeometryRotation] = element.IsClockwise ? GeometryRotationCC : GeometryRotationCCW;

			spec = new PropertySpec(GeometryClothoParameter, typeof(string), CatGeometry, GeometryClothoParameterDesc );
			ret.Properties.Add(spec);
			ret[GeometryClothoParameter] = ToDouble( element.Parameter );

			return ret;
		}

		#endregion file Geometry/IGeometry & ISegment & Desendants

		#region special extract for Propertygrid in "Geradeausichten"-format and Validation
		/// <summary>
		/// The type checks run from the most specific class down; CircularArc and Parabola are also
		/// handled as ISegment by the overloads, so a different order would send them into the
		/// straight-segment branch and lose their radius and parameter rows.
		/// </summary>
		public PropertyTable TopExtract(ZENLARIX.Geometry.IGeometry geometry)
		{
			PropertyTable ret = null;
			PropertySpec spec;

			if (geometry is CircularArc)
			{
				CircularArc crc = geometry as CircularArc;
				ret = Extract( crc );
				// In this view X carries chainage, so the length row is replaced by the chainage
				// span: an arc from chainage 100 to 160 shows 60.
				ret[GeometryLength] = crc.PointEnd.X - crc.PointStart.X;
				// The radius row is overwritten with RadiusPvi instead of Radius.
				ret[GeometryRadius] = ToDistance( crc.RadiusPvi );

				// Arc slopes are passed to ToGrade unchanged.
				spec = new PropertySpec(GeometrySlopeIn, typeof(string), CatGeometry, GeometrySlopeInDesc );
				ret.Properties.Add(spec);
				ret[GeometrySlopeIn] = ToGrade( crc.SlopeIn );

				spec = new PropertySpec(GeometrySlopeOut, typeof(string), CatGeometry, GeometrySlopeOutDesc );
				ret.Properties.Add(spec);
				ret[GeometrySlopeOut] = ToGrade( crc.SlopeOut );
			}
			else if (geometry is Parabola)
			{
				Parabola par = geometry as Parabola;
				ret = Extract( par );

				spec = new PropertySpec(GeometrySlopeIn, typeof(string), CatGeometry, GeometrySlopeInDesc );
				ret.Properties.Add(spec);
				// Parabola slopes are turned into an angle with Math.Atan before formatting,
				// treating them as rise over run.
				ret[GeometrySlopeIn] = ToGrade( Math.Atan( par.SlopeIn) );

				spec = new PropertySpec(GeometrySlopeOut, typeof(string), CatGeometry, GeometrySlopeOutDesc );
				ret.Properties.Add(spec);
				ret[GeometrySlopeOut] = ToGrade( Math.Atan( par.SlopeOut ) );
			}
			else if (geometry is ISegment)
			{
				ISegment seg = geometry as ISegment;
				ret = Extract( seg );

				// A straight segment has one grade, used for both slope rows. From (100, 50) to
				// (200, 52): dx = 100, dy = 2, grade = Atan(0.02), about 0.0200 rad. When dx is
				// zero or negative the grade is set to 0 and no division happens.
				double grade = double.NaN;
				double x = seg.PointEnd.X - seg.PointStart.X;
				if (x > 0.0)
				{
					grade = Math.Atan( (seg.PointEnd.Y - seg.PointStart.Y)/x );
				}
				else
				{
					grade = 0.0;
				}

				spec = new PropertySpec(GeometrySlopeIn, typeof(string), CatGeometry, GeometrySlopeInDesc );
				ret.Properties.Add(spec);
				ret[GeometrySlopeIn] = ToGrade( grade );

				spec = new PropertySpec(GeometrySlopeOut, typeof(string), CatGeometry, GeometrySlopeOutDesc );
				ret.Properties.Add(spec);
				ret[GeometrySlopeOut] = ToGrade( grade );
			}
			else
			{
				// Any other geometry gets only the type row.
				ret = Extract( geometry );
			}

			// Both checks are needed because a table from the IGeometry overload has no point
			// rows.
			if (ret.Table.Contains(GeometryStartPt))
			{
				RenamePointForVt(ret[GeometryStartPt] as PropertyTable);
			}
			if (ret.Table.Contains(GeometryEndPt))
			{
				RenamePointForVt(ret[GeometryEndPt] as PropertyTable);
			}
		
			return ret;
		}

		/// <summary>
		/// The nested table is fetched with "as", so a value that is not a PropertyTable arrives as
		/// null and is skipped.
		/// </summary>
		private static void RenamePointForVt(PropertyTable pointTable)
		{
			if (pointTable == null)
			{
				return;
			}

			// Relabels the X row as chainage and the Y row as height, with their descriptions; a Z
			// row keeps its label.
			pointTable.Set(GeometryX, GeometryChainage, GeometryChainageDesc);
			pointTable.Set(GeometryY, GeometryHeight, GeometryHeightDesc);
		}

		#endregion special extract for Propertygrid in "Geradeausichten"-format and Validation
		#endregion public Extract

		#region file XmlElement & Desendatns
		/// <summary>
		/// Root of the LandXml chain: adds a Name row only when the name is neither null nor empty.
		/// </summary>
		public PropertyTable Extract(ZENLARIX.LandXml.XmlGeometry element)
		{
			PropertyTable ret = new PropertyTable();
			PropertySpec spec;

			if (!string.IsNullOrEmpty(element.Name))
			{
				spec = new PropertySpec(Name, typeof(string), CatElement, NameDesc );
				ret.Properties.Add(spec);
				ret[Name] = element.Name;
			}

			return ret;
		}

		public PropertyTable Extract(ZENLARIX.LandXml.XmlCgPoint element)
		{
			Extract( (ZENLARIX.LandXml.XmlGeometry)element);

			// The returned table starts from the coordinate rows of the point geometry, then gains
			// a row holding the geometry object itself.
			PropertyTable ret = Extract( element.Geometry );
			PropertySpec spec;

			spec = new PropertySpec(GeometryCoord, typeof(PropertyBag), CatGeometry, GeometryCoordDesc );
			ret.Properties.Add(spec);
			ret[GeometryCoord] = element.Geometry;

			return ret;
		}

		/// <summary>
		/// StaEnd is StaStart plus the geometry length, for example 1200 + 85.5 = 1285.5. It is
		/// added only when GetGeometry returns an ISegment.
		/// </summary>
		public PropertyTable Extract(ZENLARIX.LandXml.XmlSegment element)
		{
			PropertyTable ret = Extract( (ZENLARIX.LandXml.XmlGeometry)element );
			PropertySpec spec;

			spec = new PropertySpec(StaStart, typeof(string), CatElement, StaStartDesc );
			ret.Properties.Add(spec);
			ret[StaStart] = ToDistance( element.StaStart );

			ZENLARIX.Geometry.ISegment seg = element.GetGeometry() as ZENLARIX.Geometry.ISegment;
			if (seg != null)
			{
				spec = new PropertySpec(StaEnd, typeof(string), CatElement, StaEndDesc );
				ret.Properties.Add(spec);
				ret[StaEnd] = ToDistance( element.StaStart + seg.Length );
			}

			return ret;
		}

		/// <summary>
		/// ret holds the element rows and elementTable the geometry rows. The azimuths join the
		/// geometry rows, then Join appends the element rows, so the geometry rows come first in
		/// the returned table.
		/// </summary>
		public PropertyTable Extract(ZENLARIX.LandXml.XmlLine element)
		{
			PropertyTable ret = Extract( (ZENLARIX.LandXml.XmlSegment)element );
			PropertyTable elementTable = Extract( (ZENLARIX.Geometry.ISegment)element.Geometry );
			PropertySpec spec;

			spec = new PropertySpec(GeometryAzStart, typeof(string), CatGeometry, GeometryAzStartDesc );
			elementTable.Properties.Add(spec);
			elementTable[GeometryAzStart] = ToAngle( element.Geometry.CalcDirectionAtDist(0.0) );

			spec = new PropertySpec(GeometryAzEnd, typeof(string), CatGeometry, GeometryAzEndDesc );
			elementTable.Properties.Add(spec);
			elementTable[GeometryAzEnd] = ToAngle( element.Geometry.CalcDirectionAtDist(0.0) );

			Join( elementTable, ret);

			return elementTable;
		}

		/// <summary>
		/// Same layout as the XmlLine overload; the end azimuth is taken at the full length of the
		/// geometry.
		/// </summary>
		public PropertyTable Extract(ZENLARIX.LandXml.XmlIrregularLine element)
		{
			PropertyTable ret = Extract( (ZENLARIX.LandXml.XmlSegment)element );
			PropertyTable elementTable = Extract( (ZENLARIX.Geometry.ISegment)element.Geometry );
			PropertySpec spec;

			spec = new PropertySpec(GeometryAzStart, typeof(string), CatGeometry, GeometryAzStartDesc );
			elementTable.Properties.Add(spec);
			elementTable[GeometryAzStart] = ToAngle( element.Geometry.CalcDirectionAtDist(0.0) );

			spec = new PropertySpec(GeometryAzEnd, typeof(string), CatGeometry, GeometryAzEndDesc );
			elementTable.Properties.Add(spec);
			elementTable[GeometryAzEnd] = ToAngle( element.Geometry.CalcDirectionAtDist(element.Geometry.Length) );

			Join( elementTable, ret);

			return elementTable;
		}

		/// <summary>
		/// Same layout as the XmlLine overload; the azimuths come straight from the arc's
		/// AzimuthStart and AzimuthEnd.
		/// </summary>
		public PropertyTable Extract(ZENLARIX.LandXml.XmlCurve element)
		{
			PropertyTable ret = Extract( (ZENLARIX.LandXml.XmlSegment)element );
			PropertyTable elementTable = Extract( element.Geometry );
			PropertySpec spec;

			spec = new PropertySpec(GeometryAzStart, typeof(string), CatGeometry, GeometryAzStartDesc );
			elementTable.Properties.Add(spec);
			elementTable[GeometryAzStart] = ToAngle( element.Geometry.AzimuthStart );

			spec = new PropertySpec(GeometryAzEnd, typeof(string), CatGeometry, GeometryAzEndDesc );
			elementTable.Properties.Add(spec);
			elementTable[GeometryAzEnd] = ToAngle( element.Geometry.AzimuthEnd );

			Join( elementTable, ret);

			return elementTable;
		}

		/// <summary>
		/// The spiral type row goes into the element table, so it follows the geometry rows after
		/// Join; the enum name is passed through StringHelper.Capitalize.
		/// </summary>
		public PropertyTable Extract(ZENLARIX.LandXml.XmlSpiral element)
		{
			PropertyTable ret = Extract( (ZENLARIX.LandXml.XmlSegment)element );
			PropertyTable elementTable = Extract( element.Geometry );
			PropertySpec spec;

			spec = new PropertySpec(SpyType, typeof(string), CatElement, SpyTypeDesc );
			ret.Properties.Add(spec);
			ret[SpyType] = StringHelper.Capitalize( element.SpiType.ToString() );

			spec = new PropertySpec(GeometryAzStart, typeof(string), CatGeometry, GeometryAzStartDesc );
			elementTable.Properties.Add(spec);
			// The start azimuth is the spiral's Direction; the end azimuth is the direction at its
			// full length.
			elementTable[GeometryAzStart] = ToAngle( element.Geometry.Direction );

			spec = new PropertySpec(GeometryAzEnd, typeof(string), CatGeometry, GeometryAzEndDesc );
			elementTable.Properties.Add(spec);
			elementTable[GeometryAzEnd] = ToAngle( element.Geometry.CalcDirectionAtDist(element.Geometry.Length) );

			Join( elementTable, ret);

			return elementTable;
		}

		/// <summary>
		/// Dispatches on the element's Tag text to the most specific overload. An "Alignment" tag
		/// uses the XmlAlignment overload, which adds the direction and count rows.
		/// Any unknown tag gets only the Name row.
		/// </summary>
		public PropertyTable TopExtract(XmlGeometry element)
		{
			// The casts follow the Tag text, so an element whose runtime type does not match its
			// tag throws InvalidCastException. Tag matching is case-sensitive.
			switch (element.Tag) 
			{
				case "CgPoint":
					return Extract( (XmlCgPoint)element );
				case "Line":
					return Extract( (XmlLine)element );
				case "Curve":
					return Extract( (XmlCurve)element ); 
				case "Spiral":
					return Extract( (XmlSpiral)element ); 
				case "IrregularLine":
					return Extract( (XmlIrregularLine)element ); 
				case "Alignment":
					return Extract( (XmlAlignment)element ); 
				default:
					return Extract( element );
			}
		}

		/// <summary>
		/// Builds on the XmlSegment rows. The direction rows come from the first segment of the
		/// first CoordGeom and the last segment of the last CoordGeom. Each is added only when that
		/// entry is an XmlCoordGeom holding an XmlSegment whose geometry is an ISegment.
		/// </summary>
		public PropertyTable Extract(ZENLARIX.LandXml.XmlAlignment element)
		{
			PropertyTable ret = Extract( (ZENLARIX.LandXml.XmlSegment)element );

			// segment directions and count
			PropertySpec spec;

			// With no CoordGeoms both direction rows are omitted, but the count row is still added
			// with 0.
			if (element.CoordGeomCollection.Count > 0)
			{
				XmlCoordGeom coordGeom = element.CoordGeomCollection[0] as XmlCoordGeom;
				if (coordGeom != null &&
					coordGeom.GeometryCollection.Count > 0)
				{
					XmlSegment xmlSegment = coordGeom.GeometryCollection[0] as XmlSegment;
					if (xmlSegment != null)
					{
						ZENLARIX.Geometry.ISegment seg = xmlSegment.GetGeometry() as ZENLARIX.Geometry.ISegment;
						if (seg != null)
						{
							spec = new PropertySpec(SegmentDirection, typeof(string), CatElement, SegmentDirectionDesc);
							ret.Properties.Add(spec);
							ret[SegmentDirection] = ToAngle( seg.CalcDirectionAtDist(0.0) );
						}
					}
				}

				// With a single CoordGeom this is the same entry as above, read from its other
				// end.
				coordGeom = element.CoordGeomCollection[element.CoordGeomCollection.Count-1] as XmlCoordGeom;
				if (coordGeom != null &&
					coordGeom.GeometryCollection.Count > 0)
				{
					XmlSegment xmlSegment = coordGeom.GeometryCollection[coordGeom.GeometryCollection.Count-1] as XmlSegment;
					if (xmlSegment != null)
					{
						ZENLARIX.Geometry.ISegment seg = xmlSegment.GetGeometry() as ZENLARIX.Geometry.ISegment;
						if (seg != null)
						{
							spec = new PropertySpec(SegmentDirectionEnd, typeof(string), CatElement, SegmentDirectionEndDesc);
							ret.Properties.Add(spec);
							ret[SegmentDirectionEnd] = ToAngle( seg.CalcDirectionAtDist(seg.Length) );
						}
					}
				}
			}

			// The count row is typed int, unlike the string rows around it.
			spec = new PropertySpec(SegmentCount, typeof(int), CatElement, SegmentCountDesc);
			ret.Properties.Add(spec);

			// Sums the segments over all CoordGeoms, so counts of 3 and 4 give 7. The foreach
			// casts each entry to XmlCoordGeom, so an entry of any other type throws
			// InvalidCastException.
			int segmentCount = 0;
			foreach (XmlCoordGeom xmlCoordGeom in element.CoordGeomCollection)
			{
				segmentCount += xmlCoordGeom.GeometryCollection.Count;
			}
			ret[SegmentCount] = segmentCount;

			return ret;
		}
		#endregion file XmlElement & Desendatns

		/// <summary>
		/// Appends every spec of table2 to table1, then copies each value under its key. table1 is
		/// changed in place and table2 is left as it is.
		/// </summary>
		private static void Join(PropertyTable table1, PropertyTable table2)
		{
			foreach (PropertySpec spec in table2.Properties)
			{
				table1.Properties.Add(spec);
			}
			foreach (DictionaryEntry entry in table2.Table)
			{
				table1[((string)entry.Key)] = entry.Value;
			}
		}

		/// <summary>
		/// Infinity and NaN show as "-". Other values get four decimals in the current culture, so
		/// 2.5 becomes "2.5000", or "2,5000" under a comma culture.
		/// </summary>
		private static string ToDouble(double value)
		{
			if (double.IsInfinity(value) || double.IsNaN(value))
			{
				return "-";
			}

			return value.ToString( "0.0000" );
		}

		/// <summary>
		/// The same dash is used for Infinity and NaN. Other values are formatted by the configured
		/// distance unit, with its abbreviation when ShowUnits is set.
		/// </summary>
		private string ToDistance(double value)
		{
			if (double.IsInfinity(value) || double.IsNaN(value))
			{
				return "-";
			}
			else
			{
				if (_ShowUnits)
				{
					return UnitConfig.DistanceUnit.ToStringWithAbbreviation(value);
				}
				else
				{
					return UnitConfig.DistanceUnit.ToString(value);
				}
			}
		}

		/// <summary>
		/// Takes radians and passes NaN and Infinity to the horizontal angle unit as they are.
		/// </summary>
		private string ToAngle(double rad)
		{
			if (_ShowUnits)
			{
				return UnitConfig.HzAngleUnit.ToStringWithAbbreviation(rad);
			}
			else
			{
				return UnitConfig.HzAngleUnit.ToString(rad);
			}
		}

		/// <summary>
		/// Takes an elevation angle in radians, converts it with Units.Elevation2Zenith and formats
		/// it with the configured grade format cast to UnitAngle.
		/// </summary>
		private string ToGrade(double rad)
		{
			if (_ShowUnits)
			{
				return ((UnitAngle)UnitConfig.GradeFormat).ToStringWithAbbreviation(Units.Elevation2Zenith(rad));
			}
			else
			{
				return ((UnitAngle)UnitConfig.GradeFormat).ToString(Units.Elevation2Zenith(rad));
			}
		}
	}
}
