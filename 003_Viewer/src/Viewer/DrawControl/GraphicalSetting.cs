/*
 * Holds the scale switch and the visibility flags of four drawing layers (points, plan features,
 * parcels, alignments), backed by the shared ApplicationStorage. The protected constructor loads
 * them from storage. If no scale key is stored yet, it seeds storage with defaults and saves at
 * once. The public constructor chains to it, then attaches the canvas and coordinate transforms.
 * Current values are written back only in the finalizer, not in Dispose.
 */
using System;
using ZENLARIX;
using ZENLARIX.IO;
using ZENLARIX.LandXml;
using static ZENLARIX.Units;

namespace Viewer.DrawControl
{
	public class GraphicalSetting : IDisposable
	{
        /// <summary>
        /// Mutable static default, read only when nothing has been stored yet.
        /// </summary>
        public struct Default
        {
            public static bool ShowScale = true;
        }
        
		private bool m_ShowScale;
		private LinearUnit _Units;
		private XmlDrawProperties m_XmlDrawProperties;
		private Canvas m_PanelDraw;
		/// <summary>
		/// Storage keys share this prefix, so SCALE is "GraphSetting.Scale".
		/// </summary>
		private const string ROOT = "GraphSetting.";
		private const string SCALE = ROOT + "Scale";
		private const string CGPOINT = ROOT + "CgPoint";
		private const string PLANFEATURE = ROOT + "PlanFeature";
		private const string PARCEL = ROOT + "Parcel";
        private const string ALIGNMENT = ROOT + "Alignment";
    
		public bool ShowScale
		{
			get {return m_ShowScale;}
            set { m_ShowScale = value; }
		}
		
        public LinearUnit Units
        {
            get { return _Units; }
            set { _Units = value; }
        }

		public XmlDrawProperties XmlDrawProperties
		{
			get {return m_XmlDrawProperties;}
            set { m_XmlDrawProperties = value; }
		}
		
		public Canvas PanelDraw
		{
			get {return m_PanelDraw;}
            set { m_PanelDraw = value; }
		}
		
		protected GraphicalSetting()
		{		
			m_XmlDrawProperties = new XmlDrawProperties();
			ApplicationStorage hashtable = ApplicationStorage.Instance();
            // Only the scale key decides which branch runs. In the else branch the other four keys
            // are read without their own check and cast to the visibility enums, so each must hold
            // a value of exactly that type.
            object o = hashtable[SCALE];
			if(o == null)
			{
				m_ShowScale = GraphicalSetting.Default.ShowScale;
				m_XmlDrawProperties.XmlCgPoint.Visibility = DrawPropertyPoint.Default.Visibility;
				m_XmlDrawProperties.XmlPlanFeature.Visibility = DrawPropertySegment.Default.Visibility;
				m_XmlDrawProperties.XmlParcel.Visibility = DrawPropertySegment.Default.Visibility;
				m_XmlDrawProperties.XmlAlignment.Visibility = DrawPropertySegment.Default.Visibility;

                // Saving the seeded defaults right away makes the next construction take the
                // loading branch.
                hashtable[SCALE] = m_ShowScale;
                hashtable[CGPOINT] = m_XmlDrawProperties.XmlCgPoint.Visibility;
                hashtable[PLANFEATURE] = m_XmlDrawProperties.XmlPlanFeature.Visibility;
                hashtable[PARCEL] = m_XmlDrawProperties.XmlParcel.Visibility;
                hashtable[ALIGNMENT] = m_XmlDrawProperties.XmlAlignment.Visibility;
                hashtable.Save();
			}
			else
			{
                m_ShowScale = (bool)hashtable[SCALE];
                m_XmlDrawProperties.XmlCgPoint.Visibility = (DrawPropertyPoint.VisibilityFlags)hashtable[CGPOINT];
                m_XmlDrawProperties.XmlPlanFeature.Visibility = (DrawPropertySegment.VisibilityFlags)hashtable[PLANFEATURE];
                m_XmlDrawProperties.XmlParcel.Visibility = (DrawPropertySegment.VisibilityFlags)hashtable[PARCEL];
                m_XmlDrawProperties.XmlAlignment.Visibility = (DrawPropertySegment.VisibilityFlags)hashtable[ALIGNMENT];
			}		
		}
		
		/// <summary>
		/// ": this()" runs the loading constructor first, so the transforms here are set on the
		/// draw properties it created.
		/// </summary>
		public GraphicalSetting(Canvas panelDraw, TransformCoord transformX, TransformCoord transformY) : this()
		{
			m_PanelDraw = panelDraw;
			m_XmlDrawProperties.TransformX = transformX;
			m_XmlDrawProperties.TransformY = transformY;
		}
		
		/// <summary>
		/// Runs on the finalizer thread at a time the garbage collector chooses, and persists
		/// whatever values the object holds then.
		/// </summary>
		~GraphicalSetting()
		{            
            ApplicationStorage hashtable = ApplicationStorage.Instance();
            hashtable[SCALE] = m_ShowScale;
            hashtable[CGPOINT] = m_XmlDrawProperties.XmlCgPoint.Visibility;
            hashtable[PLANFEATURE] = m_XmlDrawProperties.XmlPlanFeature.Visibility;
            hashtable[PARCEL] = m_XmlDrawProperties.XmlParcel.Visibility;
            hashtable[ALIGNMENT] = m_XmlDrawProperties.XmlAlignment.Visibility;
            hashtable.Save();
		}

        /// <summary>
        /// GC.SuppressFinalize is not called, so the finalizer still runs later and saves the
        /// settings.
        /// </summary>
        public void Dispose()
        {
            if (m_XmlDrawProperties != null)
                m_XmlDrawProperties.Dispose();
        }
	}
}
