/*
 * Draws a plan of the three stations given as CrChainage1 to CrChainage3. It shows each checked
 * layer's section line and vertices, the connection lines, rings on continued vertices, optional
 * names, one station label, and a ring per line for the selected vertex. A selection for a line
 * arrives through ChangeSelectedVertex1 to 3, or comes from a left click, which stores it and
 * raises the event for that line. The world-to-screen fit is recomputed on every paint and click,
 * so picking uses exactly the positions drawn.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ZENLARIX.Geometry;
using ZENLARIX.LandXml;
using static ZENLARIX.UnitConfig;

namespace Editor
{
  /// <summary>
  /// Plan of the three stations shown by the editor: the vertices of the checked layers at their
  /// plan position and the connections between the stations; a click picks the nearest vertex
  /// </summary>
  public class DrawXYCtrl : UserControl
  {
    #region Class-Level Declarations

    /// <summary>
    /// Margin in pixels on every side of the fitted plan. It also leaves room for the station label
    /// drawn to the right of a section.
    /// </summary>
    private const int c_Border = 40;

    private CrChainage[] m_CrChainages = new CrChainage[3];
    /// <summary>
    /// No entry is ever null: SetSelected replaces a null argument with empty args, so OnPaint can
    /// read CrVertex directly.
    /// </summary>
    private ChangeSelectedVertexEventArgs[] m_Selected = new ChangeSelectedVertexEventArgs[]
    {
      new ChangeSelectedVertexEventArgs(), new ChangeSelectedVertexEventArgs(), new ChangeSelectedVertexEventArgs()
    };
    private bool m_ShowNames;

    /// <summary>
    /// One event per line lets a listener know which of the three stations the pick belongs to.
    /// </summary>
    public event ChangeSelectedVertexHandler SelectedVertexChanged1;
    public event ChangeSelectedVertexHandler SelectedVertexChanged2;
    public event ChangeSelectedVertexHandler SelectedVertexChanged3;

    #endregion

    #region Public Properties

    public CrChainage CrChainage1
    {
      get { return m_CrChainages[0]; }
      set { SetChainage(0, value); }
    }

    public CrChainage CrChainage2
    {
      get { return m_CrChainages[1]; }
      set { SetChainage(1, value); }
    }

    public CrChainage CrChainage3
    {
      get { return m_CrChainages[2]; }
      set { SetChainage(2, value); }
    }

    public bool ShowNames
    {
      get { return m_ShowNames; }
      set
      {
        m_ShowNames = value;
        Invalidate();
      }
    }

    #endregion

    public DrawXYCtrl()
    {
      DoubleBuffered = true;
      ResizeRedraw = true;
      BackColor = Color.White;
      BorderStyle = BorderStyle.FixedSingle;
    }

    #region Public Methods

    public void ChangeSelectedVertex1(object sender, ChangeSelectedVertexEventArgs e)
    {
      SetSelected(0, e);
    }

    public void ChangeSelectedVertex2(object sender, ChangeSelectedVertexEventArgs e)
    {
      SetSelected(1, e);
    }

    public void ChangeSelectedVertex3(object sender, ChangeSelectedVertexEventArgs e)
    {
      SetSelected(2, e);
    }

    #endregion

    #region Non-Public Methods

    private void SetChainage(int line, CrChainage chainage)
    {
      m_CrChainages[line] = chainage;
      Invalidate();
    }

    private void SetSelected(int line, ChangeSelectedVertexEventArgs e)
    {
      m_Selected[line] = e ?? new ChangeSelectedVertexEventArgs();
      Invalidate();
    }

    /// <summary>
    /// Plan position of a vertex: its computed point, or offset across and station along when it
    /// has none
    /// </summary>
    private static PointD2 PlanPoint(CrVertex v, CrChainage chainage)
    {
      // For example, a vertex with no Point at offset -3.5 on station 120 plots at (-3.5, 120).
      if (v.Point != null)
      {
        return new PointD2(v.Point.X, v.Point.Y);
      }
      return new PointD2(v.Offset, chainage.Chainage);
    }

    private struct PointD2
    {
      public readonly double X;
      public readonly double Y;
      public PointD2(double x, double y)
      {
        X = x;
        Y = y;
      }
    }

    /// <summary>
    /// Same-scale fit of the three stations into the view
    /// </summary>
    private bool GetTransform(out double left, out double top, out double scale)
    {
      // Every path must assign the out values, so they start at zero.
      left = top = scale = 0;
      // The bounds start inverted, so any vertex overwrites them. If there are no vertices, minX
      // stays above maxX and the method returns false.
      double minX = double.MaxValue, maxX = double.MinValue, minY = double.MaxValue, maxY = double.MinValue;
      foreach (CrChainage ch in m_CrChainages)
      {
        foreach (CrLayer layer in EditorDraw.CheckedLayers(ch))
        {
          foreach (CrVertex v in layer.CrVertexCollection)
          {
            PointD2 p = PlanPoint(v, ch);
            minX = Math.Min(minX, p.X);
            maxX = Math.Max(maxX, p.X);
            minY = Math.Min(minY, p.Y);
            maxY = Math.Max(maxY, p.Y);
          }
        }
      }
      if (minX > maxX)
      {
        return false;
      }

      // At least one world unit per axis, so a single point or a section that is flat in one
      // direction still gives a finite scale.
      double w = Math.Max(maxX - minX, 1.0);
      double h = Math.Max(maxY - minY, 1.0);
      int cw = ClientSize.Width - 2 * c_Border;
      int chh = ClientSize.Height - 2 * c_Border;
      if (cw <= 0 || chh <= 0)
      {
        return false;
      }
      // One scale for both axes keeps plan distances true. For example, cw 520, chh 400, w 100 and
      // h 20 give min(5.2, 20) = 5.2.
      scale = Math.Min(cw / w, chh / h);
      // Centred in the view.
      left = (minX + maxX) / 2 - (cw / scale) / 2;
      // Screen Y grows downward, so top is the world Y at the upper margin. For minY 0 and maxY
      // 20: 10 + (400/5.2)/2 ≈ 48.5, centring the 20 units vertically.
      top = (minY + maxY) / 2 + (chh / scale) / 2;
      return true;
    }

    /// <summary>
    /// Subtracting p.Y from top flips the world Y axis to screen Y.
    /// </summary>
    private static PointF ToScreen(double left, double top, double scale, PointD2 p)
    {
      return new PointF(
          EditorDraw.Clamp(c_Border + (p.X - left) * scale),
          EditorDraw.Clamp(c_Border + (top - p.Y) * scale));
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      Graphics g = e.Graphics;
      double left, top, scale;
      // Nothing is drawn when no checked layer has a vertex or the view is smaller than the
      // margins.
      if (!GetTransform(out left, out top, out scale))
      {
        return;
      }
      g.SmoothingMode = SmoothingMode.AntiAlias;

      for (int k = 0; k < 3; k++)
      {
        CrChainage ch = m_CrChainages[k];
        // Each station is labelled once, beside the last vertex of its first checked layer that
        // has vertices.
        bool labelled = false;
        foreach (CrLayer layer in EditorDraw.CheckedLayers(ch))
        {
          Color color = EditorDraw.LayerColor(layer);
          using (Pen section = new Pen(Color.FromArgb(90, color)))
          using (Pen link = new Pen(color, 1.5f))
          using (Pen cont = new Pen(color))
          using (Brush fill = new SolidBrush(color))
          {
            cont.DashStyle = DashStyle.Dash;
            // Kept parallel to CrVertexCollection: points[i] is vertex i, which the name loop
            // below relies on.
            List<PointF> points = new List<PointF>(layer.CrVertexCollection.Count);
            foreach (CrVertex v in layer.CrVertexCollection)
            {
              points.Add(ToScreen(left, top, scale, PlanPoint(v, ch)));
            }
            // DrawLines needs at least two points.
            if (points.Count > 1)
            {
              g.DrawLines(section, points.ToArray());
            }

            // Interpolations and links run from the previous station to this one; the previous
            // station's point is taken from the vertex itself.
            DrawConnections(g, link, layer.CrConnections.InterpolateCollection, left, top, scale, ch);
            DrawConnections(g, link, layer.CrConnections.LinkCollection, left, top, scale, ch);

            // A continued vertex of the previous station gets a dashed ring.
            if (layer.CrConnections.ContinueCollection != null)
            {
              foreach (CrVertexConnection cnx in layer.CrConnections.ContinueCollection)
              {
                if (cnx.CrVertexBack != null)
                {
                  PointF b = ToScreen(left, top, scale, PlanPoint(cnx.CrVertexBack, ch));
                  // A 10-pixel ring centred on the vertex; it is larger than the 5-pixel dot, so
                  // both stay visible.
                  g.DrawEllipse(cont, b.X - 5, b.Y - 5, 10, 10);
                }
              }
            }

            for (int i = 0; i < points.Count; i++)
            {
              g.FillEllipse(fill, points[i].X - 2.5f, points[i].Y - 2.5f, 5, 5);
              string name = layer.CrVertexCollection[i].Name;
              if (m_ShowNames && !string.IsNullOrEmpty(name))
              {
                g.DrawString(name, Font, Brushes.Black, points[i].X + 3, points[i].Y + 1);
              }
            }
            if (!labelled && points.Count > 0)
            {
              labelled = true;
              PointF last = points[points.Count - 1];
              g.DrawString(DistanceUnit.ToString(ch.Chainage), Font, Brushes.DimGray,
                  last.X + 6, last.Y - Font.Height / 2);
            }
          }
        }
      }

      // Drawn after all layers so the selection rings lie on top.
      using (Pen sel = new Pen(EditorDraw.SelectionColor, 2f))
      {
        for (int k = 0; k < 3; k++)
        {
          ChangeSelectedVertexEventArgs s = m_Selected[k];
          if (s.CrVertex != null)
          {
            // Uses the station carried by the selection, or this line's station when it carries
            // none.
            PointF p = ToScreen(left, top, scale, PlanPoint(s.CrVertex, s.CrChainage ?? m_CrChainages[k]));
            g.DrawEllipse(sel, p.X - 6, p.Y - 6, 12, 12);
          }
        }
      }
    }

    /// <summary>
    /// A null list is skipped, and so is any connection missing either end.
    /// </summary>
    private static void DrawConnections(Graphics g, Pen pen, List<CrVertexConnection> connections,
        double left, double top, double scale, CrChainage chainage)
    {
      if (connections == null)
      {
        return;
      }
      foreach (CrVertexConnection cnx in connections)
      {
        if (cnx.CrVertexBack == null || cnx.CrVertexFront == null)
        {
          continue;
        }
        g.DrawLine(pen,
            ToScreen(left, top, scale, PlanPoint(cnx.CrVertexBack, chainage)),
            ToScreen(left, top, scale, PlanPoint(cnx.CrVertexFront, chainage)));
      }
    }

    protected override void OnMouseClick(MouseEventArgs e)
    {
      base.OnMouseClick(e);
      double left, top, scale;
      // Only the left button picks, and only when a fit exists, the same condition under which
      // OnPaint draws.
      if (e.Button != MouseButtons.Left || !GetTransform(out left, out top, out scale))
      {
        return;
      }

      // The nearest vertex of the three stations is picked, and reported for its line.
      int bestLine = -1;
      CrVertex best = null;
      CrLayer bestLayer = null;
      double bestDist = double.MaxValue;
      for (int k = 0; k < 3; k++)
      {
        foreach (CrLayer layer in EditorDraw.CheckedLayers(m_CrChainages[k]))
        {
          foreach (CrVertex v in layer.CrVertexCollection)
          {
            PointF p = ToScreen(left, top, scale, PlanPoint(v, m_CrChainages[k]));
            // The squared screen distance is enough for comparing. There is no maximum, so any
            // click with vertices present picks one.
            double d = (p.X - e.X) * (p.X - e.X) + (p.Y - e.Y) * (p.Y - e.Y);
            // A strict comparison keeps the first of equally near vertices, in line, layer and
            // vertex order.
            if (d < bestDist)
            {
              bestDist = d;
              bestLine = k;
              best = v;
              bestLayer = layer;
            }
          }
        }
      }
      if (best == null)
      {
        return;
      }

      ChangeSelectedVertexEventArgs args =
          new ChangeSelectedVertexEventArgs(best, bestLayer, m_CrChainages[bestLine]);
      // The selection is stored and redrawn even when no one listens to the event.
      SetSelected(bestLine, args);
      ChangeSelectedVertexHandler handler =
          bestLine == 0 ? SelectedVertexChanged1
          : bestLine == 1 ? SelectedVertexChanged2
          : SelectedVertexChanged3;
      if (handler != null)
      {
        handler(this, args);
      }
    }

    #endregion
  } // class DrawXYCtrl
} // namespace Editor
