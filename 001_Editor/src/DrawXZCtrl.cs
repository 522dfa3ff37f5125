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
  /// Draws one cross section (offset across, height up) with the vertices of the checked layers
  /// and their connections to the previous station; a click picks the nearest vertex
  /// </summary>
  public class DrawXZCtrl : UserControl
  {
    #region Class-Level Declarations

    private const int c_Border = 12;

    private CrChainage m_CrChainage;
    private RectangleD m_World = RectangleD.Empty;
    private ChangeSelectedVertexEventArgs m_VertexSelected = new ChangeSelectedVertexEventArgs();
    private bool m_ShowNames;

    public event ChangeSelectedVertexHandler SelectedVertexChanged;

    #endregion

    #region Public Properties

    /// <summary>
    /// Station drawn; null clears the view
    /// </summary>
    public CrChainage CrChainage
    {
      get { return m_CrChainage; }
      set
      {
        m_CrChainage = value;
        Invalidate();
      }
    }

    /// <summary>
    /// Vertex selected in this view; its members are null when there is none
    /// </summary>
    public ChangeSelectedVertexEventArgs VertexSelected
    {
      get { return m_VertexSelected; }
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

    public DrawXZCtrl()
    {
      DoubleBuffered = true;
      ResizeRedraw = true;
      BackColor = Color.White;
      BorderStyle = BorderStyle.FixedSingle;
    }

    #region Public Methods

    /// <summary>
    /// Sets the world rectangle (offset left to right, height bottom to top) fitted to the view
    /// </summary>
    public void ResizeWorld(RectangleD world)
    {
      m_World = world;
      Invalidate();
    }

    public void UpdateControls()
    {
      Invalidate();
    }

    public void ChangeSelectedVertex(object sender, ChangeSelectedVertexEventArgs e)
    {
      m_VertexSelected = e ?? new ChangeSelectedVertexEventArgs();
      Invalidate();

      // The main controller listens to the section views only, so a pick made in this line's
      // vertex list or in the plan is passed on as a pick in this view. Its own changes are not.
      if (!(sender is MainCtrl) && e != null && e.CrVertex != null
          && SelectedVertexChanged != null)
      {
        SelectedVertexChanged(this, e);
      }
    }

    #endregion

    #region Drawing

    private bool GetScale(out RectangleD world, out double sx, out double sy)
    {
      world = m_World;
      sx = sy = 0;
      if (!IsValid(world))
      {
        // Without a usable world rectangle the station's own extent is used.
        world = MainCtrl.ComputeBoundRect(m_CrChainage);
        if (!IsValid(world))
        {
          return false;
        }
      }
      int w = ClientSize.Width - 2 * c_Border;
      int h = ClientSize.Height - 2 * c_Border;
      if (w <= 0 || h <= 0)
      {
        return false;
      }
      sx = w / world.Width;
      sy = h / world.Height;
      return true;
    }

    private static bool IsValid(RectangleD r)
    {
      return !r.IsEmpty && r.Width > 0 && r.Height > 0
          && !double.IsInfinity(r.Width) && !double.IsInfinity(r.Height);
    }

    private static PointF ToScreen(RectangleD world, double sx, double sy, double offset, double height)
    {
      return new PointF(
          EditorDraw.Clamp(c_Border + (offset - world.Left) * sx),
          EditorDraw.Clamp(c_Border + (world.Top - height) * sy));
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      Graphics g = e.Graphics;
      if (m_CrChainage == null)
      {
        return;
      }

      g.DrawString(D2F.Connection.FrmVertexChainage + " " + DistanceUnit.ToString(m_CrChainage.Chainage),
          Font, Brushes.Black, 2, 2);

      RectangleD world;
      double sx, sy;
      if (!GetScale(out world, out sx, out sy))
      {
        return;
      }
      g.SmoothingMode = SmoothingMode.AntiAlias;

      using (Pen axis = new Pen(Color.Gray))
      {
        axis.DashStyle = DashStyle.Dash;
        PointF p = ToScreen(world, sx, sy, 0, world.Top);
        g.DrawLine(axis, p.X, 0, p.X, ClientSize.Height);
      }

      foreach (CrLayer layer in EditorDraw.CheckedLayers(m_CrChainage))
      {
        Color color = EditorDraw.LayerColor(layer);
        using (Pen ghost = new Pen(Color.FromArgb(110, color)))
        using (Pen line = new Pen(color, 1.5f))
        using (Brush fill = new SolidBrush(color))
        {
          ghost.DashStyle = DashStyle.Dot;

          // Connections join a vertex of this station to one of the previous station; the
          // previous vertex is shown as a faint circle at its own offset and height.
          foreach (CrVertexConnection cnx in Connections(layer.CrConnections))
          {
            if (cnx.CrVertexBack == null)
            {
              continue;
            }
            PointF back = ToScreen(world, sx, sy, cnx.CrVertexBack.Offset, cnx.CrVertexBack.Height);
            g.DrawEllipse(ghost, back.X - 4, back.Y - 4, 8, 8);
            if (cnx.CrVertexFront != null)
            {
              PointF front = ToScreen(world, sx, sy, cnx.CrVertexFront.Offset, cnx.CrVertexFront.Height);
              g.DrawLine(ghost, back, front);
            }
            else
            {
              // A continued vertex of the previous station: a faint arrow head.
              g.DrawLine(ghost, back.X - 6, back.Y - 6, back.X, back.Y);
              g.DrawLine(ghost, back.X - 6, back.Y + 6, back.X, back.Y);
            }
          }

          List<PointF> points = new List<PointF>(layer.CrVertexCollection.Count);
          foreach (CrVertex v in layer.CrVertexCollection)
          {
            points.Add(ToScreen(world, sx, sy, v.Offset, v.Height));
          }
          if (points.Count > 1)
          {
            g.DrawLines(line, points.ToArray());
          }

          for (int i = 0; i < points.Count; i++)
          {
            CrVertex v = layer.CrVertexCollection[i];
            RectangleF box = new RectangleF(points[i].X - 3, points[i].Y - 3, 6, 6);
            // A vertex joined to the previous station is filled, a free one is hollow.
            if (CrConnections.GetConnectionsRear(v, layer.CrConnections).Count > 0)
            {
              g.FillRectangle(fill, box);
            }
            else
            {
              g.FillRectangle(Brushes.White, box);
              g.DrawRectangle(line, box.X, box.Y, box.Width, box.Height);
            }
            if (m_ShowNames && !string.IsNullOrEmpty(v.Name))
            {
              g.DrawString(v.Name, Font, Brushes.Black, points[i].X + 4, points[i].Y - Font.Height - 2);
            }
          }
        }
      }

      if (m_VertexSelected.CrVertex != null)
      {
        PointF p = ToScreen(world, sx, sy, m_VertexSelected.CrVertex.Offset, m_VertexSelected.CrVertex.Height);
        using (Pen sel = new Pen(EditorDraw.SelectionColor, 2f))
        {
          g.DrawEllipse(sel, p.X - 7, p.Y - 7, 14, 14);
        }
      }
    }

    private static IEnumerable<CrVertexConnection> Connections(CrConnections connections)
    {
      if (connections == null)
      {
        yield break;
      }
      foreach (List<CrVertexConnection> list in new List<CrVertexConnection>[] {
          connections.InterpolateCollection, connections.LinkCollection, connections.ContinueCollection })
      {
        if (list == null)
        {
          continue;
        }
        foreach (CrVertexConnection cnx in list)
        {
          yield return cnx;
        }
      }
    }

    #endregion

    #region Picking

    protected override void OnMouseClick(MouseEventArgs e)
    {
      base.OnMouseClick(e);
      if (e.Button != MouseButtons.Left || m_CrChainage == null)
      {
        return;
      }

      RectangleD world;
      double sx, sy;
      if (!GetScale(out world, out sx, out sy))
      {
        return;
      }

      // The nearest vertex on screen among the checked layers is picked.
      CrVertex best = null;
      CrLayer bestLayer = null;
      double bestDist = double.MaxValue;
      foreach (CrLayer layer in EditorDraw.CheckedLayers(m_CrChainage))
      {
        foreach (CrVertex v in layer.CrVertexCollection)
        {
          PointF p = ToScreen(world, sx, sy, v.Offset, v.Height);
          double d = (p.X - e.X) * (p.X - e.X) + (p.Y - e.Y) * (p.Y - e.Y);
          if (d < bestDist)
          {
            bestDist = d;
            best = v;
            bestLayer = layer;
          }
        }
      }
      if (best == null)
      {
        return;
      }

      m_VertexSelected = new ChangeSelectedVertexEventArgs(best, bestLayer, m_CrChainage);
      Invalidate();
      if (SelectedVertexChanged != null)
      {
        SelectedVertexChanged(this, m_VertexSelected);
      }
    }

    #endregion
  } // class DrawXZCtrl
} // namespace Editor
