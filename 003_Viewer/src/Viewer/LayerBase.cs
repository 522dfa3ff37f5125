/*
 * A named layer holding a geometry collection plus visibility and enable flags, which reports
 * changes to its parent LayerCollection unless notifications are suspended. Equality and hashing
 * use only the name, compared ordinally, so renaming goes through the parent's ChangeKey to keep
 * keyed lookups consistent. A sealed subclass fixes the name to "0" and draws its geometry
 * whatever its visibility.
 */
using System;
using System.Drawing;
using System.Linq;
using ZENLARIX.Controls;
using ZENLARIX.LandXml;

namespace Viewer
{
	public class LayerBase : ILayer, IObjectVisibleEnable, IEquatable<ILayer>
	{		
		#region Members

		bool _IsSuspended;

		LayerCollection _Parent;

		string _Name;

		XmlGeometryCollection _GeometryCollection =
				new XmlGeometryCollection();

		bool _IsVisible = true;

		bool _IsEnable = true;
		#endregion


		#region Constructors

		/// <summary>
		/// Initializes a new layer.
		/// </summary>
		protected LayerBase()
		{ }

		public LayerBase(string name)
		{
			this._Name = name;
		}
		#endregion


		#region Properties

		public XmlGeometryCollection GeometryCollection
		{
			get { return _GeometryCollection; }
		}

		public LayerCollection Parent
		{
			get { return _Parent; }
			set { _Parent = value; }
		}

		public virtual void Draw(Graphics g, XmlDrawProperties defaultProperties)
		{
			System.Diagnostics.Stopwatch s = new System.Diagnostics.Stopwatch();
			s.Start();

			// Hidden layers skip drawing; geometries draw in collection order with the shared
			// default properties.
			if(!this._IsVisible) { return; }
			foreach(XmlGeometry item in this.GeometryCollection)
			{
				item.Draw(g, defaultProperties);
			}
			
			s.Stop();
		}
		#endregion

		#region ILayer Members

		public string Name
		{
			get { return _Name; }
			set 
			{
				// Null or empty names are ignored, and a name already in the parent makes the set
				// a silent no-op, so this setter refuses duplicates.
				if(!String.IsNullOrEmpty(value))
				{
					if(_Parent != null)
					{
						if(_Parent.Contains(value))
							return;

						// The parent rekeys the layer before the field changes, then the
						// name-change and general change notifications follow.
						_Parent.ChangeKey(this, value);
					}

					string oldName = _Name;
					_Name = value;
					OnLayerNameChanged(oldName, _Name);
					OnLayerChanged();
				}
			}
		}

		public bool IsVisible
		{
			get { return _IsVisible; }
			set
			{
				_IsVisible = value;
				OnLayerChanged();
			}
		}

		public bool IsEnable
		{
			get { return _IsEnable; }
			set
			{
				_IsEnable = value;
				OnLayerChanged();
			}
		}


		#endregion

		protected void OnLayerChanged()
		{
			// Suspension mutes only general change notices; name changes still reach the parent.
			if(_Parent != null && !_IsSuspended)
			{
				_Parent.WhenLayerChanged(this);
			}
		}

		protected void OnLayerNameChanged(string oldName, string newName)
		{
			if(_Parent != null)
			{
				_Parent.WhenLayerNameChanged(this, oldName, newName);
			}
		}

		public void SuspendLayerChanged()
		{
			_IsSuspended = true;
		}

		public void ResumeLayerChanged()
		{
			_IsSuspended = false;
		}

		#region IEquatable<ILayer> Members

		public bool Equals(ILayer other)
		{
			if(other == null) return false;
			// The comparison is case-sensitive, so 'Road' and 'road' are different layers.
			return this._Name.Equals(other.Name, StringComparison.Ordinal);
		}

		public override bool Equals(object obj)
		{
			ILayer other = obj as ILayer;
			return other != null && this.Equals(other);
		}

		public override int GetHashCode()
		{
			return this._Name.GetHashCode();
		}

		#endregion		

		#region Overrides

		public override string ToString()
		{
			return _Name;
		}
		#endregion
	}

	public sealed class LayerZero : LayerBase
	{
		#region Fields
		#endregion


		#region Constructors

		public LayerZero() : base("0") { }
		#endregion


		#region Properties

		/// <summary>
		/// Indicates to Job collection that this layer can not be renamed.
		/// </summary>
		new public string Name 
		{
			// Only code typed as LayerZero reaches this throwing setter; through a LayerBase or
			// ILayer reference, the base setter still runs.
			set { throw new InvalidOperationException(); }
		}
		#endregion

		/// <summary>
		/// Unlike the base, this draws regardless of IsVisible.
		/// </summary>
		public override void Draw (Graphics g, XmlDrawProperties defaultProperties)
		{
			foreach(XmlGeometry geom in this.GeometryCollection)
			{
				geom.Draw(g, defaultProperties);
			}
		}
	}
}
