/*
 * Wraps canvas actions as command objects built around a Canvas handed to the base CanvasCommand,
 * so ZoomAllCommand can be created now and its action run later through Execute.
 */
using System;
using ZENLARIX.Geometry;

namespace ZENLARIX.Forms {
	/// <summary>
	/// Zoom all.
	/// </summary>
	public class ZoomAllCommand : CanvasCommand {

		// ---------------------------------------- ZoomAllCommand
		//
		public ZoomAllCommand(Canvas canvas) : base(canvas) {
            this.Canvas = canvas;
		}

		// ---------------------------------------- Execute
		//
		public override void Execute() {
			// All the work is delegated to the canvas; the command keeps no state beyond the
			// Canvas reference.
			Canvas.ZoomAll();
		} // ZoomAllCommand::Execute
	} // ZoomAllCommand



	/// <summary>
	/// Pan.
	/// </summary>
	public class PanCommand : CanvasCommand {

		// ---------------------------------------- PanCommand
		//
		public PanCommand(Canvas canvas, float offsetHz, float offsetVt) : base(canvas) {
		} // PanCommand

		// ---------------------------------------- Execute
		//
		public override void Execute() {
			throw new Exception("The method or operation is not implemented.");
		} // PanCommand::Execute
	} // PanCommand

} // ZENLARIX.Forms
