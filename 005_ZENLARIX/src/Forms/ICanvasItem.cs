using System.Drawing;

namespace ZENLARIX.Forms
{
    /// <summary>
    /// An abstract object which can be drawn onto a canvas. The object
    /// can supply a rectangle of its graphic context, which can be used
    /// during canvas to selection to determine whether the item should be selected
    /// </summary>
    public interface ICanvasItem
    {
        /// <summary>
        /// Implementors need to be able to provide a bounding box for the item.
        /// This can be used by the canvas to determine whether to select an item
        /// when a selection rectangle is drawn onto the canvas.
        /// </summary>
        /// <returns>Bounding box of item</returns>
        RectangleF BoundingBox();

        /// <summary>
        /// Draws the item onto the canvas.
        /// </summary>
        /// <param name="g">The graphics context onto which the item will be drawn</param>
        /// <param name="canvas">Canvas where we are going to paint</param>
        void Draw(Graphics g, Canvas canvas);
    }
}
