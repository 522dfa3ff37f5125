/*
 * Helpers for the editor views: they choose which layers of a station to draw, give each layer a
 * colour, bound coordinates for GDI+ and paint toolbar images. CheckedLayers and LayerColor both
 * read the layer list held by the shared Model instance. They match a layer to a list item by
 * comparing the layer's Name with the item's ToString text. A layer absent from the list is
 * therefore not yielded, and it gets the first palette colour. MakeGlyph draws each image from
 * fixed shapes on a new transparent bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZENLARIX.LandXml;

namespace Editor
{
  /// <summary>
  /// Drawing helpers shared by the editor views: the checked layers of a station, layer colours
  /// and the toolbar glyphs
  /// </summary>
  internal static class EditorDraw
  {
    /// <summary>
    /// Eight colours reused in turn: list position i gets s_Palette[i % 8], so positions 0 and 8
    /// are both RoyalBlue.
    /// </summary>
    private static readonly Color[] s_Palette = new Color[]
    {
      Color.RoyalBlue, Color.ForestGreen, Color.DarkOrange, Color.Purple,
      Color.Teal, Color.Brown, Color.OliveDrab, Color.DeepPink
    };

    /// <summary>
    /// Kept apart from the palette, which holds no red.
    /// </summary>
    public static readonly Color SelectionColor = Color.Red;

    /// <summary>
    /// The layers of the station that are checked in the layer list, in list order
    /// </summary>
    public static IEnumerable<CrLayer> CheckedLayers(CrChainage chainage)
    {
      // With no station, or no layer list set on the Model, the sequence is empty. The check runs
      // when enumeration starts, not at the call.
      if (chainage == null || Model.Instance.LayersCtrl == null)
      {
        yield break;
      }

      // Walks the checked items in list order, so the output follows the list and not the
      // station's own layer order. A checked name with no matching layer in this station adds
      // nothing.
      foreach (int idx in Model.Instance.LayersCtrl.CheckedIndices)
      {
        string name = Model.Instance.LayersCtrl.Items[idx].ToString();
        foreach (CrLayer layer in chainage.CrLayerCollection)
        {
          if (layer.Name == name)
          {
            yield return layer;
            // Only the first layer of the station with a given name is yielded for each checked
            // item.
            break;
          }
        }
      }
    }

    /// <summary>
    /// Colour of a layer by its place in the layer list
    /// </summary>
    public static Color LayerColor(CrLayer layer)
    {
      // Stays 0 when no list is set or no item text equals the layer name, which gives the first
      // palette colour.
      int idx = 0;
      if (Model.Instance.LayersCtrl != null)
      {
        for (int i = 0; i < Model.Instance.LayersCtrl.Items.Count; i++)
        {
          if (Model.Instance.LayersCtrl.Items[i].ToString() == layer.Name)
          {
            idx = i;
            break;
          }
        }
      }
      // Example: a layer at list index 10 gives 10 % 8 = 2, which is DarkOrange.
      return s_Palette[idx % s_Palette.Length];
    }

    /// <summary>
    /// Keeps a screen coordinate inside the range GDI+ can draw
    /// </summary>
    public static float Clamp(double value)
    {
      // Math.Min and Math.Max pass NaN through, so NaN is mapped to 0 here.
      if (double.IsNaN(value))
      {
        return 0f;
      }
      // Example: 3.5e7 becomes 1e6, and negative infinity becomes -1e6.
      return (float)Math.Max(-1e6, Math.Min(1e6, value));
    }

    #region Glyphs

    /// <summary>
    /// Every value has its own case in MakeGlyph.
    /// </summary>
    public enum Glyph
    {
      First, Back, Play, Next, Last,
      Connect, Disconnect, Continue, Break,
      ConnectAll, DisconnectAll, Rename, Names, Go
    }

    /// <summary>
    /// A 16x16 toolbar image drawn with plain lines and shapes
    /// </summary>
    public static Bitmap MakeGlyph(Glyph glyph)
    {
      // The caller owns the returned bitmap; only the Graphics and the two pens are disposed here.
      Bitmap bmp = new Bitmap(16, 16);
      using (Graphics g = Graphics.FromImage(bmp))
      using (Pen pen = new Pen(Color.Black, 1.6f))
      using (Pen red = new Pen(Color.Firebrick, 1.6f))
      {
        g.SmoothingMode = SmoothingMode.AntiAlias;
        g.Clear(Color.Transparent);
        // A stock brush, so it is not put in a using block.
        Brush b = Brushes.Black;
        switch (glyph)
        {
          case Glyph.First:
            g.FillRectangle(b, 3, 3, 2, 10);
            g.FillPolygon(b, new PointF[] { new PointF(13, 3), new PointF(13, 13), new PointF(5, 8) });
            break;
          case Glyph.Back:
            g.FillPolygon(b, new PointF[] { new PointF(12, 3), new PointF(12, 13), new PointF(4, 8) });
            break;
          case Glyph.Play:
            g.FillPolygon(b, new PointF[] { new PointF(2, 3), new PointF(2, 13), new PointF(8, 8) });
            g.FillRectangle(b, 10, 3, 2, 10);
            g.FillRectangle(b, 13, 3, 2, 10);
            break;
          case Glyph.Next:
            g.FillPolygon(b, new PointF[] { new PointF(4, 3), new PointF(4, 13), new PointF(12, 8) });
            break;
          case Glyph.Last:
            g.FillPolygon(b, new PointF[] { new PointF(3, 3), new PointF(3, 13), new PointF(11, 8) });
            g.FillRectangle(b, 11, 3, 2, 10);
            break;
          case Glyph.Connect:
            g.DrawLine(pen, 4, 12, 12, 4);
            g.FillEllipse(b, 1, 9, 6, 6);
            g.FillEllipse(b, 9, 1, 6, 6);
            break;
          case Glyph.Disconnect:
            g.DrawLine(pen, 4, 12, 7, 9);
            g.DrawLine(pen, 9, 7, 12, 4);
            g.FillEllipse(b, 1, 9, 6, 6);
            g.FillEllipse(b, 9, 1, 6, 6);
            // A red stroke across the gap marks the broken link.
            g.DrawLine(red, 5, 5, 11, 11);
            break;
          case Glyph.Continue:
            g.FillEllipse(b, 1, 5, 6, 6);
            g.DrawLine(pen, 6, 8, 14, 8);
            g.FillPolygon(b, new PointF[] { new PointF(11, 4), new PointF(11, 12), new PointF(15, 8) });
            break;
          case Glyph.Break:
            g.FillEllipse(b, 1, 5, 6, 6);
            g.DrawLine(pen, 6, 8, 10, 8);
            g.DrawLine(red, 12, 2, 12, 14);
            break;
          // Rows are 5 pixels apart, with lines at y = 3, 8 and 13. Each 4-pixel dot starts 2
          // pixels higher, so its centre lies on its line.
          case Glyph.ConnectAll:
            for (int i = 0; i < 3; i++)
            {
              g.DrawLine(pen, 2, 3 + 5 * i, 14, 3 + 5 * i);
              g.FillEllipse(b, 0, 1 + 5 * i, 4, 4);
              g.FillEllipse(b, 12, 1 + 5 * i, 4, 4);
            }
            break;
          case Glyph.DisconnectAll:
            for (int i = 0; i < 3; i++)
            {
              g.FillEllipse(b, 0, 1 + 5 * i, 4, 4);
              g.FillEllipse(b, 12, 1 + 5 * i, 4, 4);
            }
            // A red cross over the three rows of dots.
            g.DrawLine(red, 4, 2, 12, 14);
            g.DrawLine(red, 12, 2, 4, 14);
            break;
          case Glyph.Rename:
            g.DrawRectangle(pen, 1, 4, 14, 8);
            g.DrawLine(pen, 10, 2, 10, 14);
            break;
          case Glyph.Names:
            g.DrawLine(pen, 3, 3, 13, 3);
            g.DrawLine(pen, 8, 3, 8, 13);
            break;
          case Glyph.Go:
            g.DrawLine(pen, 2, 8, 12, 8);
            g.FillPolygon(b, new PointF[] { new PointF(10, 4), new PointF(10, 12), new PointF(15, 8) });
            break;
        }
      }
      return bmp;
    }

    #endregion
  } // class EditorDraw
} // namespace Editor
