namespace ZENLARIX.Forms {
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("DMKSoftware.CodeGenerators.Tools.StronglyTypedResourceBuilderEx", "2.6.0.0")]
	[global::System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=true)]
	public class Icons {
		private static global::System.Resources.ResourceManager _resourceManager;

		private static object _internalSyncObject;

		private static global::System.Globalization.CultureInfo _resourceCulture;

		public Icons() {
		}

		/// <summary>
		/// Gets the internal synchronization object used by this instance.
		/// </summary>
		public static object InternalSyncObject {
			get {
				if (object.ReferenceEquals(_internalSyncObject, null)) {
					object o = new object();
					System.Threading.Interlocked.CompareExchange(ref _internalSyncObject, o, null);
				}
				return _internalSyncObject;
			}
		}

		/// <summary>
		/// Returns the cached ResourceManager instance used by this class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(_resourceManager, null)) {
					lock(InternalSyncObject) {
						if (object.ReferenceEquals(_resourceManager, null)) {
							System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZENLARIX.Forms.Icons", typeof(Icons).Assembly);
							System.Threading.Interlocked.Exchange(ref _resourceManager, temp);
						}
					}
				}
				return _resourceManager;
			}
		}
		
		/// <summary>
		/// Overrides the current thread's CurrentUICulture property for all
		/// resource lookups using this strongly typed resource class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Globalization.CultureInfo Culture {
			get {
				return _resourceCulture;
			}
			set {
				_resourceCulture = value;
			}
		}
		
		
		public static System.Drawing.Icon About {
			get {
				return ((System.Drawing.Icon)(ResourceManager.GetObject("About", _resourceCulture)));
			}
		}
		
		public static System.Drawing.Icon Check {
			get {
				return ((System.Drawing.Icon)(ResourceManager.GetObject("Check", _resourceCulture)));
			}
		}
		
		public static System.Drawing.Icon Close {
			get {
				return ((System.Drawing.Icon)(ResourceManager.GetObject("Close", _resourceCulture)));
			}
		}
		
		public static System.Drawing.Icon Copy {
			get {
				return ((System.Drawing.Icon)(ResourceManager.GetObject("Copy", _resourceCulture)));
			}
		}
		
		public static System.Drawing.Icon Cut {
			get {
				return ((System.Drawing.Icon)(ResourceManager.GetObject("Cut", _resourceCulture)));
			}
		}
		
		public static System.Drawing.Icon Delete {
			get {
				return ((System.Drawing.Icon)(ResourceManager.GetObject("Delete", _resourceCulture)));
			}
		}
		
		public static System.Drawing.Icon DeleteTableCol {
			get {
				return ((System.Drawing.Icon)(ResourceManager.GetObject("DeleteTableCol", _resourceCulture)));
			}
		}
		
		public static System.Drawing.Icon DeleteTableRow {
			get {
				return ((System.Drawing.Icon)(ResourceManager.GetObject("DeleteTableRow", _resourceCulture)));
			}
		}
		
		public static System.Drawing.Icon EditAdd {
			get {
				return ((System.Drawing.Icon)(ResourceManager.GetObject("EditAdd", _resourceCulture)));
			}
		}
		
		public static System.Drawing.Icon Help {
			get {
				return ((System.Drawing.Icon)(ResourceManager.GetObject("Help", _resourceCulture)));
			}
		}
		
		public static System.Drawing.Icon InsertTableCol {
			get {
				return ((System.Drawing.Icon)(ResourceManager.GetObject("InsertTableCol", _resourceCulture)));
			}
		}
		
		public static System.Drawing.Icon InsetTableRow {
			get {
				return ((System.Drawing.Icon)(ResourceManager.GetObject("InsetTableRow", _resourceCulture)));
			}
		}
		
		public static System.Drawing.Icon New {
			get {
				return ((System.Drawing.Icon)(ResourceManager.GetObject("New", _resourceCulture)));
			}
		}
		
		public static System.Drawing.Icon Open {
			get {
				return ((System.Drawing.Icon)(ResourceManager.GetObject("Open", _resourceCulture)));
			}
		}
		
		public static System.Drawing.Icon Paste {
			get {
				return ((System.Drawing.Icon)(ResourceManager.GetObject("Paste", _resourceCulture)));
			}
		}
		
		public static System.Drawing.Icon Print {
			get {
				return ((System.Drawing.Icon)(ResourceManager.GetObject("Print", _resourceCulture)));
			}
		}
		
		public static System.Drawing.Icon PrintPreview {
			get {
				return ((System.Drawing.Icon)(ResourceManager.GetObject("PrintPreview", _resourceCulture)));
			}
		}
		
		public static System.Drawing.Icon PrintSetup {
			get {
				return ((System.Drawing.Icon)(ResourceManager.GetObject("PrintSetup", _resourceCulture)));
			}
		}
		
		public static System.Drawing.Icon Save {
			get {
				return ((System.Drawing.Icon)(ResourceManager.GetObject("Save", _resourceCulture)));
			}
		}
		
		public static System.Drawing.Icon SaveAs {
			get {
				return ((System.Drawing.Icon)(ResourceManager.GetObject("SaveAs", _resourceCulture)));
			}
		}
		
		public static System.Drawing.Icon Settings {
			get {
				return ((System.Drawing.Icon)(ResourceManager.GetObject("Settings", _resourceCulture)));
			}
		}
		
		public static System.Drawing.Icon WhatIs {
			get {
				return ((System.Drawing.Icon)(ResourceManager.GetObject("WhatIs", _resourceCulture)));
			}
		}
		
		public static System.Drawing.Icon Zoom100 {
			get {
				return ((System.Drawing.Icon)(ResourceManager.GetObject("Zoom100", _resourceCulture)));
			}
		}
		
		public static System.Drawing.Icon ZoomIn {
			get {
				return ((System.Drawing.Icon)(ResourceManager.GetObject("ZoomIn", _resourceCulture)));
			}
		}
		
		public static System.Drawing.Icon ZoomOut {
			get {
				return ((System.Drawing.Icon)(ResourceManager.GetObject("ZoomOut", _resourceCulture)));
			}
		}
		
		/// <summary>
		/// This is a helper class used to store resource name definitions.
		/// </summary>
		public class ResourceNames {
			public const string About = "About";
			public const string Check = "Check";
			public const string Close = "Close";
			public const string Copy = "Copy";
			public const string Cut = "Cut";
			public const string Delete = "Delete";
			public const string DeleteTableCol = "DeleteTableCol";
			public const string DeleteTableRow = "DeleteTableRow";
			public const string EditAdd = "EditAdd";
			public const string Help = "Help";
			public const string InsertTableCol = "InsertTableCol";
			public const string InsetTableRow = "InsetTableRow";
			public const string New = "New";
			public const string Open = "Open";
			public const string Paste = "Paste";
			public const string Print = "Print";
			public const string PrintPreview = "PrintPreview";
			public const string PrintSetup = "PrintSetup";
			public const string Save = "Save";
			public const string SaveAs = "SaveAs";
			public const string Settings = "Settings";
			public const string WhatIs = "WhatIs";
			public const string Zoom100 = "Zoom100";
			public const string ZoomIn = "ZoomIn";
			public const string ZoomOut = "ZoomOut";
		}
	}
}
