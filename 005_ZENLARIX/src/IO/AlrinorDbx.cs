/*
 * Holds name-length limits and shortens a name to fit a limit by keeping its last characters.
 */
using System.Windows.Forms;

namespace ZENLARIX.IO
{
	public class AlrinorDbx {

		#region struct Tunnel
		public static class Tunnel {
			public const int MaxLayerName = 16;
			public const int MaxProfileName = 16;
			public const int MaxRotationName = MaxLayerName;
		}
		#endregion

		public static string GetShortName( string name, int maxSize ) {
			if ( name.Length <= maxSize ) {
				return name;
			}
			// The tail is kept: GetShortName("ABCDEFGHIJ", 4) takes Substring(6) and returns
			// "GHIJ".
			var s = name.Substring( name.Length - maxSize );
			return s;
		}
	}
}
