namespace D2F
{
    #region Using Directives

    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Reflection;
    using System.Resources;
    using System.Threading;

    #endregion

    [GeneratedCodeAttribute("DMKSoftware.CodeGenerators.Tools.StronglyTypedResourceBuilderEx", "2.6.0.0")]
    [DebuggerNonUserCode()]
    [global::System.Reflection.ObfuscationAttribute(Exclude=true, ApplyToMembers=true)]
public class Common
    {
        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        private static global::System.Resources.ResourceManager _resourceManager;

        private static object _internalSyncObject;

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        private static global::System.Globalization.CultureInfo _resourceCulture;

        public static object InternalSyncObject
        {
            get
            {
                if (object.ReferenceEquals(_internalSyncObject, null))
                {
                    Interlocked.CompareExchange(ref _internalSyncObject, new object(), null);
                }
                return _internalSyncObject;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(_resourceManager, null))
                {
                    Monitor.Enter(InternalSyncObject);
                    try
                    {
                        if (object.ReferenceEquals(_resourceManager, null))
                        {
                            Interlocked.Exchange(ref _resourceManager, new global::System.Resources.ResourceManager("D2F.Common", typeof(Common).Assembly));
                        }
                    }
                    finally
                    {
                        Monitor.Exit(InternalSyncObject);
                    }
                }
                return _resourceManager;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return _resourceCulture;
            }
            set
            {
                _resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to &lt;Alignment&gt;.
        /// </summary>
public static string Alignment
        {
            get
            {
                return ResourceManager.GetString("Alignment", _resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to &#38;Cancel.
        /// </summary>
        public static string BtnCancel
        {
            get
            {
                return ResourceManager.GetString("BtnCancel", _resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to &#38;OK.
        /// </summary>
        public static string BtnOK
        {
            get
            {
                return ResourceManager.GetString("BtnOK", _resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Attention.
        /// </summary>
        public static string ErrAttention
        {
            get
            {
                return ResourceManager.GetString("ErrAttention", _resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Error.
        /// </summary>
        public static string ErrError
        {
            get
            {
                return ResourceManager.GetString("ErrError", _resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Line {0}, Column {1}: Unable to parse value &quot;{2}&quot;..
        /// </summary>
        public static string ErrFileParsingLandXML
        {
            get
            {
                return ResourceManager.GetString("ErrFileParsingLandXML", _resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Value for {0} unhandled.
        /// </summary>
        public static string ErrFileUnhandled
        {
            get
            {
                return ResourceManager.GetString("ErrFileUnhandled", _resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Point {0} is out of acceptable range ({1}). Choose a different point..
        /// </summary>
        public static string ErrTtInvalidRange
        {
            get
            {
                return ResourceManager.GetString("ErrTtInvalidRange", _resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Invalid value..
        /// </summary>
        public static string ErrTtInvalidValue
        {
            get
            {
                return ResourceManager.GetString("ErrTtInvalidValue", _resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Plain text|*.txt|All files|*.*.
        /// </summary>
        public static string FilterAscii
        {
            get
            {
                return ResourceManager.GetString("FilterAscii", _resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to XML files|*.xml|All files|*.*.
        /// </summary>
        public static string FilterLandXML
        {
            get
            {
                return ResourceManager.GetString("FilterLandXML", _resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to A file named &quot;{0}&quot; already exists.\r\n\r\nDo you want to replace the existing file?.
        /// </summary>
        public static string MsgFileExist
        {
            get
            {
                return ResourceManager.GetString("MsgFileExist", _resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Double-click to change.
        /// </summary>
        public static string TtAngleDoubleClickToChange
        {
            get
            {
                return ResourceManager.GetString("TtAngleDoubleClickToChange", _resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Exclude or include certain layers of the drawing from view or export..
        /// </summary>
        public static string TtLayers
        {
            get
            {
                return ResourceManager.GetString("TtLayers", _resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Show or hide this layer..
        /// </summary>
        public static string TtLayerShowHide
        {
            get
            {
                return ResourceManager.GetString("TtLayerShowHide", _resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to View only these layers..
        /// </summary>
        public static string TtLayerSolo
        {
            get
            {
                return ResourceManager.GetString("TtLayerSolo", _resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Zoom to show the entire drawing..
        /// </summary>
        public static string TtZoomAll
        {
            get
            {
                return ResourceManager.GetString("TtZoomAll", _resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Zoom in..
        /// </summary>
        public static string TtZoomIn
        {
            get
            {
                return ResourceManager.GetString("TtZoomIn", _resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Zoom out..
        /// </summary>
        public static string TtZoomOut
        {
            get
            {
                return ResourceManager.GetString("TtZoomOut", _resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to meter.
        /// </summary>
        public static string UnitMeter
        {
            get
            {
                return ResourceManager.GetString("UnitMeter", _resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Version.
        /// </summary>
        public static string Version
        {
            get
            {
                return ResourceManager.GetString("Version", _resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Line {0}, Column {1}: Unable to parse value &quot;{2}&quot;..
        /// </summary>
        public static string ErrFileParsingLandXMLFormat(object arg0, object arg1, object arg2)
        {
            return string.Format(_resourceCulture, ErrFileParsingLandXML, new object[] {arg0, arg1, arg2});
        }
        
        /// <summary>
        /// Looks up a localized string similar to Point {0} is out of acceptable range ({1}). Choose a different point..
        /// </summary>
        public static string ErrTtInvalidRangeFormat(object arg0, object arg1)
        {
            return string.Format(_resourceCulture, ErrTtInvalidRange, new object[] {arg0, arg1});
        }
        
        /// <summary>
        /// Looks up a localized string similar to A file named &quot;{0}&quot; already exists.\r\n\r\nDo you want to replace the existing file?.
        /// </summary>
        public static string MsgFileExistFormat(object arg0)
        {
            return string.Format(_resourceCulture, MsgFileExist, new object[] {arg0});
        }

        public class ResourceNames
        {
            public const string Alignment = "Alignment";

            public const string BtnCancel = "BtnCancel";

            public const string BtnOK = "BtnOK";

            public const string ErrAttention = "ErrAttention";

            public const string ErrError = "ErrError";

            public const string ErrFileParsingLandXML = "ErrFileParsingLandXML";

            public const string ErrFileUnhandled = "ErrFileUnhandled";

            public const string ErrTtInvalidRange = "ErrTtInvalidRange";

            public const string ErrTtInvalidValue = "ErrTtInvalidValue";

            public const string FilterAscii = "FilterAscii";

            public const string FilterLandXML = "FilterLandXML";

            public const string MsgFileExist = "MsgFileExist";

            public const string TtAngleDoubleClickToChange = "TtAngleDoubleClickToChange";

            public const string TtLayers = "TtLayers";

            public const string TtLayerShowHide = "TtLayerShowHide";

            public const string TtLayerSolo = "TtLayerSolo";

            public const string TtZoomAll = "TtZoomAll";

            public const string TtZoomIn = "TtZoomIn";

            public const string TtZoomOut = "TtZoomOut";

            public const string UnitMeter = "UnitMeter";

            public const string Version = "Version";
        }
    }
}
