using System;
using System.Text.RegularExpressions;

namespace ZENLARIX 
{
	/// <summary>
	/// File name helper, checking file name is valid or not.
	/// </summary>
	public static class StringHelper {

		/// <summary>
		/// Rejects reserved device names with or without an extension, names starting with a dot,
		/// and control characters or any of \ ? * : " &gt; &lt; |.
		/// </summary>
		public const string ValidNamePattern = 
            @"^(?!^(PRN|AUX|CLOCK\$|NUL|CON|COM\d|LPT\d|\..*)(\..+)?$)[^\x00-\x1f\\?*:\""><|/]+$";


		/// <summary>valid file name string check.</summary>
		/// <param name="filename">candidate of file name.</param>
		/// <returns>true if name is valid as a file name string, otherwise false.</returns>
		public static bool IsValidFilename( string filename ) {
			return Regex.IsMatch( filename, ValidNamePattern, RegexOptions.IgnoreCase );
		}
					
		/// <summary>Capitalize a string.</summary>
		/// <param name="source">source string.</param>
		/// <returns>the string with its first letter in upper case.</returns>
		public static string Capitalize( string source ) {
			// An empty string or one starting with a non-lowercase character is returned
			// unchanged.
			if ( source.Length > 0 && Char.IsLower( source[ 0 ] ) ) {
				return Char.ToUpper( source[ 0 ] ) + source.Substring( 1, source.Length - 1 );
			}
			return source;
		}

		/// <summary>Count of pattern string in source string.</summary>
		public static int Count( string strSource, string strToCount ) {
			int count = 0;
			int pos = strSource.IndexOf( strToCount );	// string.IndexOf : case sensitive.
			while( pos != -1 ) {	
				count++;
				// Moving on by only one character counts overlapping matches, so "aa" occurs twice
				// in "aaa".
				strSource = strSource.Substring( pos + 1 );
				pos = strSource.IndexOf( strToCount );
			}

			return count;
		}

		/// <summary>Count of pattern string in source string.</summary>
		public static int Count( string strSource, string strToCount, bool ignoreCase ) {
			if ( ignoreCase ) {
				// Case is ignored by lower-casing both strings before counting.
				return Count( strSource.ToLower(), strToCount.ToLower() );
			}
			else {
				return Count( strSource, strToCount );
			}
		}

		/// <summary>
		/// Counts the words before each separator that equal strToCount exactly; text after the
		/// last separator is never checked.
		/// </summary>
		public static int Count( string strSource, string strToCount, string strWordSep ) {
			int count = 0;
			int pos = strSource.IndexOf( strWordSep );	// string.IndexOf : case sensitive.
			while( pos != -1 ) {	
				if ( strSource.Substring( 0, pos ) == strToCount ) {
					count++;
				}
				strSource = strSource.Substring( pos + strWordSep.Length );
				pos = strSource.IndexOf( strWordSep );
			}

			return count;
		}
	}
}
