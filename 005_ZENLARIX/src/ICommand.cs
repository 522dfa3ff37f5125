namespace ZENLARIX {
    /// <summary>
    /// Represents a command object
    /// </summary>
    public interface ICommand {
    /// <summary>
    /// Single action run on demand, as ZoomAllCommand does for the canvas.
    /// </summary>
    void Execute();
    }
}
