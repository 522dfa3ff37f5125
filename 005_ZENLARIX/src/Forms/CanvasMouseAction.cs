/*
 * The mouse modes a canvas control can be switched between, one at a time.
 */
namespace ZENLARIX.Forms {
    public enum CanvasMouseAction {
        None = 0,
        Select = 1,
        Pan = 2,
        ZoomIn = 3,
        ZoomOut = 4,
    }
}
