/*
 * Writes timestamped diagnostic lines and multi-line exception reports to the
 * System.Diagnostics.Trace listeners.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace ZENLARIX.Diagnostic {
	public static class Log {
		
        /// <summary>
        /// Only the header goes through Message and gets a timestamp; the detail lines after it are
        /// raw, and the final Flush pushes the whole report to the listeners together.
        /// </summary>
        public static void Error(Exception e, string method) {
			Message( string.Format(" ======== Error in {0} ========", method ) );
			Trace.WriteLine("Source        : " + e.Source.ToString().Trim());
			Trace.WriteLine("Method        : " + e.TargetSite.Name.ToString());
			Trace.WriteLine("Message       : " + e.Message.ToString().Trim());
			if ( e.InnerException != null ) {
				Trace.WriteLine("InnerMessage  : " + e.InnerException.Message.ToString().Trim() );
			}
			Trace.WriteLine("Stack Trace   : " + e.StackTrace.ToString().Trim());
			Trace.Flush();			
		}


        public static void Message( string msg ) {
			// The "o" round-trip format writes the local time with fractional seconds and offset.
			Trace.WriteLine( string.Format( "[{0:o}] {1}", DateTime.Now, msg ) );
		}

		private static string GetDateTime() {
			return string.Format( "[{0:o}]", DateTime.Now );
		}
	}

}
