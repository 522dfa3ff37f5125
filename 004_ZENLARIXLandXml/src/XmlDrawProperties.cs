/*
 * Holds the drawing settings that Draw methods read, as XmlParcel.Draw does. These are per-kind
 * visibility flags and symbols, two coordinate transforms, pens, a brush, a font, and a palette of
 * pens shared by all instances. DrawPropertyPoint and DrawPropertySegment take their starting
 * values from static Default fields. The XmlDrawProperties copy constructor clones those objects
 * and the GDI+ objects, so a copy can be changed and disposed on its own. Color integers are
 * matched to the palette exactly by GetLGOPen or by rounding each byte by ToLGOPen, and GetPen
 * turns a palette index or a special value into a pen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ZENLARIX.LandXml;
using ZENLARIX.Geometry;
using static ZENLARIX.LandXml.MakeIcons;

namespace ZENLARIX.LandXml
{
  public class DrawPropertyPoint: ICloneable
  {
    /// <summary>
    /// Mutable static starting values read by the parameterless constructor. Changing them affects
    /// only instances created afterwards.
    /// </summary>
    public struct Default
    {
      public static VisibilityFlags Visibility = VisibilityFlags.Visible;
      public static Icons Symbol = Icons.Cross;
    }

    /// <summary>
    /// The bits combine; for example, Visible | Name | Height gives 11.
    /// </summary>
    [FlagsAttribute]
    public enum VisibilityFlags { None = 0, Visible = 1, Name = 2, Code = 4, Height = 8, Desc = 16 };
    
    private VisibilityFlags m_Visibility;
    private MakeIcons.Icons m_Symbol;

    #region Accessors
    public VisibilityFlags Visibility
    {
      get { return m_Visibility; }
      set { m_Visibility = value; }
    }
    public MakeIcons.Icons Symbol
    {
      get { return m_Symbol; }
      set { m_Symbol = value; }
    } 
    #endregion

    #region Constructors
    public DrawPropertyPoint()
    {
      m_Visibility = Default.Visibility;
      m_Symbol = Default.Symbol;
    }

    /// <summary>
    /// Copy Constructor
    /// </summary>
    /// <param name="other"></param>
    public DrawPropertyPoint(DrawPropertyPoint other)
    {
      m_Visibility = other.Visibility;
      m_Symbol = other.Symbol;
    }
    #endregion

    public object Clone()
    {
      return new DrawPropertyPoint(this);
    }
  }

  public class DrawPropertySegment : ICloneable
  {
    public struct Default
    {
      public static VisibilityFlags Visibility = VisibilityFlags.Visible;
      public static MakeIcons.Icons SymbolStart = Icons.Triangle;
      public static MakeIcons.Icons SymbolEnd = Icons.None;
    }

    /// <summary>
    /// Same scheme as the point flags. XmlParcel.Draw draws the parcel name only when the Name bit
    /// is set.
    /// </summary>
    [FlagsAttribute]
    public enum VisibilityFlags { None = 0, Visible = 1, Name = 2, Sta = 4, StartSymbol = 8 };
    
    private VisibilityFlags m_Visibility;
    private MakeIcons.Icons m_SymbolStart;
    private MakeIcons.Icons m_SymbolEnd;

    #region Accessors
    public VisibilityFlags Visibility
    {
      get { return m_Visibility; }
      set { m_Visibility = value; }
    }
    public MakeIcons.Icons SymbolStart
    {
      get { return m_SymbolStart; }
      set { m_SymbolStart = value; }
    }
    public MakeIcons.Icons SymbolEnd
    {
      get { return m_SymbolEnd; }
      set { m_SymbolEnd = value; }
    } 
    #endregion

    #region Constructors
    public DrawPropertySegment()
    {
      m_Visibility = Default.Visibility;
      m_SymbolStart = Default.SymbolStart;
      m_SymbolEnd = Default.SymbolEnd;
    }

    /// <summary>
    /// Copy Constructor
    /// </summary>
    /// <param name="other"></param>
    public DrawPropertySegment(DrawPropertySegment other)
    {
      m_Visibility = other.Visibility;
      m_SymbolStart = other.SymbolStart;
      m_SymbolEnd = other.SymbolEnd;
    }
    #endregion

    public object Clone()
    {
      return new DrawPropertySegment(this);
    }
  }

  public class XmlDrawProperties : IDisposable, ICloneable
  {
    private DrawPropertyPoint m_CgPoint;
    private DrawPropertySegment m_PlanFeature;
    private DrawPropertySegment m_Parcel;
    private DrawPropertySegment m_Alignment;
    private DrawPropertyPoint m_Points;
    private DrawPropertySegment m_Segments;
    private TransformCoord m_TransformX;
    private TransformCoord m_TransformY;
    public double m_Scale;
    private Pen m_Pen;
    private Pen m_PenResalt;
    private Brush m_Brush;
    private Font m_Font;
    /// <summary>
    /// The palette is shared by every instance and built once by the static constructor. No
    /// instance disposes these pens.
    /// </summary>
    private static List<Pen> m_LGOPenCollection;

    #region Accessors
    public DrawPropertyPoint XmlCgPoint
    {
      get { return m_CgPoint; }
      set { m_CgPoint = value; }
    }

    public DrawPropertySegment XmlPlanFeature
    {
      get { return m_PlanFeature; }
      set { m_PlanFeature = value; }
    }

    public DrawPropertySegment XmlParcel
    {
      get { return m_Parcel; }
      set { m_Parcel = value; }
    }

    public DrawPropertySegment XmlAlignment
    {
      get { return m_Alignment; }
      set { m_Alignment = value; }
    }

    /// <summary>
    /// Vertex drawing properties.
    /// </summary>
    public DrawPropertyPoint Points
    {
      get { return m_Points; }
      set { m_Points = value; }
    }

    /// <summary>
    /// Line segment drawing properties.
    /// </summary>
    public DrawPropertySegment Segments
    {
      get { return m_Segments; }
      set { m_Segments = value; }
    }

    public TransformCoord TransformX
    {
      get { return m_TransformX; }
      set { m_TransformX = value; }
    }

    public TransformCoord TransformY
    {
      get { return m_TransformY; }
      set { m_TransformY = value; }
    }

    public double Scale
    {
      get { return m_Scale; }
    }

    public Pen Pen
    {
      get { return m_Pen; }
      set { m_Pen = value; }
    }

    public Pen PenResalt
    {
      get { return m_PenResalt; }
      set { m_PenResalt = value; }
    }

    public static List<Pen> LGOPens
    {
      get { return m_LGOPenCollection; }
    }

    public Brush Brush
    {
      get { return m_Brush; }
      set { m_Brush = value; }
    }

    public Font Font
    {
      get { return m_Font; }
      set { m_Font = value; }
    } 
    #endregion

    static XmlDrawProperties()
    {
      CreateLGOPenCollection();
    }

    #region Constructors
    public XmlDrawProperties()
    {
      m_Points = new DrawPropertyPoint();
      m_Segments = new DrawPropertySegment();
      m_CgPoint = new DrawPropertyPoint();
      m_PlanFeature = new DrawPropertySegment();
      m_Parcel = new DrawPropertySegment();
      m_Alignment = new DrawPropertySegment();

      m_Pen = new Pen(Brushes.Green);
      m_PenResalt = new Pen(Brushes.Magenta);
      // TransformX, TransformY and Brush are left null here. Both transforms must be set before
      // Draw and before this object is copied, because the copy constructor clones them without a
      // null check.
      m_Font = new Font("Arial", 8);
    }

    /// <summary>
    /// Copy Constructor
    /// </summary>
    /// <param name="other"></param>
    public XmlDrawProperties(XmlDrawProperties other)
    {
      // Each member is cloned, so the copy's pens and font can be disposed without affecting the
      // source. The brush and the scale are not copied.
      m_Points = (DrawPropertyPoint)other.Points.Clone();
      m_Segments = (DrawPropertySegment)other.Segments.Clone();
      m_CgPoint = (DrawPropertyPoint)other.XmlCgPoint.Clone();
      m_PlanFeature = (DrawPropertySegment)other.XmlPlanFeature.Clone();
      m_Parcel = (DrawPropertySegment)other.XmlParcel.Clone();
      m_Alignment = (DrawPropertySegment)other.XmlAlignment.Clone();

      m_Pen = (Pen)other.Pen.Clone();
      m_PenResalt = (Pen)other.PenResalt.Clone();
      m_Font = (Font)other.Font.Clone();

      m_TransformX = (TransformCoord)other.TransformX.Clone();
      m_TransformY = (TransformCoord)other.TransformY.Clone();
    } 
    #endregion

    public object Clone()
    {
      return new XmlDrawProperties(this);
    }

    /// <summary>
    /// Disposes only this instance's two pens, its brush and its font; the shared palette pens stay
    /// alive.
    /// </summary>
    public void Dispose()
    {
      if (m_Pen != null)
        m_Pen.Dispose();
      if (m_PenResalt != null)
        m_PenResalt.Dispose();
      if (m_Brush != null)
        m_Brush.Dispose();
      if (m_Font != null)
        m_Font.Dispose();
    }

    /// <summary>
    /// Builds 49 pens: 0–7 grays from 0 to 224 in steps of 32; 8 white; 9–16 red with green rising;
    /// 17 pure green; 18–25 green with red rising from 31 to 255; 26–32 green with blue rising;
    /// 33–40 blue with green rising; 41–47 blue with red rising; 48 magenta.
    /// </summary>
    private static void CreateLGOPenCollection()
    {
      m_LGOPenCollection = new List<Pen>(50);

      for (int i = 0; i <= 224; i += 32)
      {
        m_LGOPenCollection.Add(new Pen(Color.FromArgb(i, i, i)));
      }
      m_LGOPenCollection.Add(new Pen(Color.FromArgb(255, 255, 255)));

      for (int i = 0; i <= 224; i += 32)
      {
        m_LGOPenCollection.Add(new Pen(Color.FromArgb(255, i, 0)));
      }

      m_LGOPenCollection.Add(new Pen(Color.FromArgb(0, 255, 0)));

      for (int i = 31; i <= 255; i += 32)
      {
        m_LGOPenCollection.Add(new Pen(Color.FromArgb(i, 255, 0)));
      }
      for (int i = 32; i <= 224; i += 32)
      {
        m_LGOPenCollection.Add(new Pen(Color.FromArgb(0, 255, i)));
      }
      for (int i = 31; i <= 255; i += 32)
      {
        m_LGOPenCollection.Add(new Pen(Color.FromArgb(0, i, 255)));
      }
      for (int i = 32; i <= 224; i += 32)
      {
        m_LGOPenCollection.Add(new Pen(Color.FromArgb(i, 0, 255)));
      }
      m_LGOPenCollection.Add(new Pen(Color.FromArgb(255, 0, 255)));
    }

    public Pen LGOPen(ulong colorRGB)
    {
      // ToLGOPen always returns a value within the palette's 0–48 range.
      return m_LGOPenCollection[ToLGOPen(colorRGB)];
    }

    public Pen GetPen(int idx)
    {
      // A palette index returns that pen and -2 returns PenResalt. Any other value returns Pen,
      // including the -1 that GetLGOPen returns when nothing matches.
      if (idx >= 0 && idx < XmlDrawProperties.LGOPens.Count)
        return XmlDrawProperties.LGOPens[idx];
      else if (idx == -2)
        return PenResalt;
      else
        return Pen;
    }

    public IEnumerable<Pen> GetLGOPens()
    {
      foreach (Pen p in LGOPens)
        yield return p;
    }

    public static int GetLGOPen(int colorRGB)
    {
      // Matches exactly: the low byte is compared with red, the next byte with green and the third
      // with blue. The first matching palette index is returned, or -1 if none matches. Example:
      // 0x0040FF matches index 11, which is (255, 64, 0).
      int r = (colorRGB) & 0xff;
      int g = (colorRGB >> 8) & 0xff;
      int b = (colorRGB >> 16) & 0xff;
      for (int i = 0; i < LGOPens.Count; ++i)
      {
        Color c = LGOPens[i].Color;
        if (c.R == r && c.B == b && c.G == g)
          return i;
      }
      return -1;
    }

    public static int ToLGOPen(ulong colorRGB)
    {
      // Maps any color to a palette index by rounding. Zero returns 0 and 0xFFFFFF returns 8
      // straight away.
      if (colorRGB == 0)
        return 0;
      if (colorRGB == 0xffffff)
        return 8;

      // The bytes are read from low to high. Gray example: 0x202020 has 32 in every byte, which
      // rounds to 32, and the gray branch returns 32 / 32 = 1. A gray that rounds to 255 adds 1 to
      // 7 and gives 8.
      int R = (int)((colorRGB) & 0xff);
      int G = (int)((colorRGB >> 8) & 0xff);
      int B = (int)((colorRGB >> 16) & 0xff);
      // The low and high bytes trade places here, so rR holds the rounded high byte and rB holds
      // the rounded low byte.
      int rR = RoundColorX20(B);
      int rG = RoundColorX20(G);
      int rB = RoundColorX20(R);
      // grayscale
      if (rR == rG && rR == rB)
        return (rR == 255 ? 1 : 0) + rR / 32;
      // Example: 0x0040FF has low byte 255, middle byte 64 and high byte 0. So rB is 255, rG is
      // 64, rR is 0, and the result is 9 + 64 / 32 = 11. A rounded 255 in rG adds 1 and reaches
      // 17.
      if (rB == 255 && rR == 0)
      {
        // blå - rödt
        return 9 + (rG == 255 ? 1 : 0) + rG / 32;
      }
      if (rG == 255)
      {
        if (rR == 0)
        {
          // grönt - rödt
          return 18 + rB / 32;
        }
        if (rB == 0)
        {
          // blå - grönt
          return 25 + (rR == 255 ? 1 : 0) + rR / 32;
        }
      }
      if (rR == 255)
      {
        if (rB == 0)
        {
          // rött - grönt
          return 34 + rG / 32;
        }
        if (rG == 0)
        {
          // rött - blått
          return 40 + (rB == 255 ? 1 : 0) + rB / 32;
        }
      }
      // Colors that fit no branch fall back to index 0. For example, 0x004040 leaves two bytes at
      // 64 with none at 255.
      return 0;
    }

    /// <summary>
    /// Snaps a byte to a multiple of 32 between 0 and 224, or to 255 when it is above 240. A
    /// remainder of 16 or less rounds down. Examples: 100 gives 96, 120 gives 128, 240 gives 224,
    /// 241 gives 255.
    /// </summary>
    public static int RoundColorX20(int color)
    {
      if (color > 240)
        return 255;
      int rest = color % 32;
      if (rest != 0)
      {
        if (rest <= 32 / 2)
          color -= rest;
        else
          color += 32 - rest;
      }
      if (color > 240)
        return 255;
      return color;
    }
  }
}
