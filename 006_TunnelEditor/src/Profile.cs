/*
 * Marks a position along a layer. It holds a chainage and the name of a theoretical profile, and
 * finds that profile through the parent layer's own parent. XmlSerializer stores the chainage and
 * the name as attributes. The TunnelProfile conversion carries only the chainage. On a canvas the
 * profile is drawn as a vertical line at its chainage, spanning the resolved profile's extent, and
 * profiles sort by chainage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;
using ZENLARIX.Forms;
using TunnelEditor.Xml;

namespace TunnelEditor
{
	[Serializable]
	public class Profile : ICanvasItem, ICloneable, IComparable<Profile>
	{
		/// <summary>
		/// Cached lookup result. It is reused only while its Name still equals
		/// TheoreticalProfileName, so renaming either one forces a fresh lookup.
		/// </summary>
		private TheoreticalProfile _theoreticalProfile;

		/// <summary>Kilometer</summary>
		[XmlAttribute("chainage")]
		public double Chainage
		{
			get { return _chainage; }
			set { _chainage = value; }
		}		private double _chainage;

		/// <summary>Name des Polygonzug.</summary>
		[XmlAttribute("theoreticalProfile")]
		public string TheoreticalProfileName
		{
			get { return _theoreticalProfileName; }
			set { _theoreticalProfileName = value; }
		}
		private string _theoreticalProfileName;

		/// <summary>Beziehung auf die Ebene (Layer) zu welcher das Profil gehört.</summary>
		[XmlIgnore]
		public Layer Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}		private Layer _parent;

		#region Konstruktoren
		/// <summary>Initialisiert eine neue Instanz der Tunnel.Profile-Klasse.</summary>
		/// <remarks>Für XmlSerializer notwendig.</remarks>
		public Profile() 
		{
		}
		public Profile(Layer parentLayer)
		{
			_parent = parentLayer;
		}
		/// <summary>
		/// Copies the chainage and name only. Clones therefore have no parent and no cached profile
		/// until Parent is set again.
		/// </summary>
		public Profile(Profile other)
		{
			Chainage = other.Chainage;
			if(!string.IsNullOrEmpty(other.TheoreticalProfileName))
				TheoreticalProfileName = (string) other.TheoreticalProfileName.Clone();
		}
		#endregion

		/// <summary>
		/// Gives the box a small width so it does not collapse to a line.
		/// </summary>
		private float _BoundingBoxMargin = 0.00001f;

		#region Serialization
		
		public void FromTunnelProfile(TunnelProfile xmlProfile)
		{
			Chainage = xmlProfile.Chainage;
		}

		public TunnelProfile ToTunnelProfile()
		{
			return new TunnelProfile
					{ Chainage = Chainage };
		}
		#endregion

		/// <summary>Gibt den Polygonzug mit dem Namen TheoreticalProfileName aus dem
		/// Modell der Ebene zurück</summary>
		public TheoreticalProfile GetTheoreticalProfile()
		{
			// Without a parent layer and design, a new empty profile is returned on every call and
			// nothing is cached.
			if(_theoreticalProfile != null && _theoreticalProfile.Name == TheoreticalProfileName)
				return _theoreticalProfile;
			if(Parent != null && Parent.Parent != null)
			{
				_theoreticalProfile = Parent.Parent.FindTheoreticalProfile(TheoreticalProfileName);
				return _theoreticalProfile;
			}
			return new TheoreticalProfile();
		}
		
		/// <summary>Berechnet die Abmessungen, wird es für ZoomAll verwendet</summary>
		public RectangleF BoundingBox()
		{
			// The chainage becomes X, and the profile's Left and Right become the Y range. For
			// example, chainage 120 with Left -5 and Right 5 gives points (120, -5) and
			// (120.00001, 5).
			RectangleF tp_bb = GetTheoreticalProfile().BoundingBox();
			float x = (float)Chainage;
			return Canvas.BoundingBox(new List<PointF>(2)
				{
					new PointF(x, tp_bb.Left), 
					new PointF(x + _BoundingBoxMargin, tp_bb.Right)
				});
		}

		/// <summary>
		/// Zeichnet das Profil als senkrechte Linie an seiner Kilometrierung.
		/// </summary>
		public void Draw(Graphics g, Canvas canvas)
		{
			// The line runs from Top to Bottom at the box's left edge, which is the chainage.
			RectangleF rect = BoundingBox();
			float x = rect.Left;
			PointF ptTop = new PointF(x, rect.Top);
			PointF ptBottom = new PointF(x, rect.Bottom);
			g.DrawLine(canvas.ItemsPen, ptTop, ptBottom);
		}

		public object Clone()
		{
			return new Profile(this);
		}

		public int CompareTo(Profile other)
		{
			// Orders by chainage alone, so two profiles at the same chainage compare as equal.
			return this.Chainage.CompareTo(other.Chainage);
		}
	}
}
