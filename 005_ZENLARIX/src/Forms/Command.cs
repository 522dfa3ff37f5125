/*
 * A parameterless command whose work happens entirely in Execute.
 */
namespace ZENLARIX.Forms {
    public interface Command {
        void Execute();
    }
}
