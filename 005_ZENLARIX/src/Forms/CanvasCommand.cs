namespace ZENLARIX.Forms {
	/// <summary>
	/// For All commands that interact with the Canvas class.
	/// </summary>
	public abstract class CanvasCommand : Command {
		private Canvas              _Canvas;

		protected Canvas            Canvas              { get { return(_Canvas); } set { _Canvas = value; } }

		// -- Execute.
		//
		public abstract void Execute();

		// ---------------------------------------- CanvasCommand
		//
        public CanvasCommand(Canvas canvas) {
            // Stores the canvas that every derived command acts on; derived constructors hand it
            // over through base.
            _Canvas = canvas;
        }    } // CanvasCommand

} // ZENLARIX.Forms
