namespace D2F
{
    [global::System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=true)]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DMKSoftware.CodeGenerators.Tools.StronglyTypedResourceBuilderEx", "2.6.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Connection
    {
        
        private static global::System.Resources.ResourceManager _resourceManager;
        
        private static object _internalSyncObject;

        private static global::System.Globalization.CultureInfo _resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public Connection()
        {
        }
        
        public static object InternalSyncObject
        {
            get
            {
                if (object.ReferenceEquals(_internalSyncObject, null))
                {
                    global::System.Threading.Interlocked.CompareExchange(ref _internalSyncObject, new object(), null);
               }
                
                return _internalSyncObject;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(_resourceManager, null)) 
                {
                    lock (InternalSyncObject)
                    {
                        if (object.ReferenceEquals(_resourceManager, null))
                        {
                            global::System.Threading.Interlocked.Exchange(ref _resourceManager, new global::System.Resources.ResourceManager("D2F.Connection", typeof(Connection).Assembly));
                        }
                    }
                }
                
                return _resourceManager;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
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
        ///   Looks up a localized string similar to Profile &amp; Cross
        ///Sections Designer.
        ///
        ///If these files were created with the D2F software then, please, email the snapshot of the error, indicating in what project phase this error occurs.
        ///
        ///We will resolve the issue as son as possible.
        ///
        ///Thanks for the help from you. [rest of string was truncated]&quot;;.
        /// </summary>
        public static string Frm
        {
            get
            {
                return ResourceManager.GetString("Frm",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Connections.
        /// </summary>
        public static string FrmSelCh
        {
            get
            {
                return ResourceManager.GetString("FrmSelCh",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to From.
        /// </summary>
        public static string FrmSelChFrom
        {
            get
            {
                return ResourceManager.GetString("FrmSelChFrom",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To.
        /// </summary>
        public static string FrmSelChTo
        {
            get
            {
                return ResourceManager.GetString("FrmSelChTo",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vertex Rename.
        /// </summary>
        public static string FrmSelChVertexRename
        {
            get
            {
                return ResourceManager.GetString("FrmSelChVertexRename",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chainage.
        /// </summary>
        public static string FrmVertexChainage
        {
            get
            {
                return ResourceManager.GetString("FrmVertexChainage",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Height.
        /// </summary>
        public static string FrmVertexHeight
        {
            get
            {
                return ResourceManager.GetString("FrmVertexHeight",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string FrmVertexName
        {
            get
            {
                return ResourceManager.GetString("FrmVertexName",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Offset.
        /// </summary>
        public static string FrmVertexOffset
        {
            get
            {
                return ResourceManager.GetString("FrmVertexOffset",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete all information displayed on screen?.
        /// </summary>
        public static string MgsNamesDel
        {
            get
            {
                return ResourceManager.GetString("MgsNamesDel",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &amp;By Name.
        /// </summary>
        public static string MoByNameMenuItem
        {
            get
            {
                return ResourceManager.GetString("MoByNameMenuItem",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to By &amp;Rules.
        /// </summary>
        public static string MoByRulesMenuItem
        {
            get
            {
                return ResourceManager.GetString("MoByRulesMenuItem",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete all connections?.
        /// </summary>
        public static string MsgConnectionDel
        {
            get
            {
                return ResourceManager.GetString("MsgConnectionDel",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please, connect a vertex first, to be able to remove the connection.
        /// </summary>
        public static string MsgConnectionDelCur
        {
            get
            {
                return ResourceManager.GetString("MsgConnectionDelCur",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} vertices have been renamed.
        /// </summary>
        public static string MsgVertexRenamed
        {
            get
            {
                return ResourceManager.GetString("MsgVertexRenamed",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connect All.
        /// </summary>
        public static string TtAutoConnectAll
        {
            get
            {
                return ResourceManager.GetString("TtAutoConnectAll",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Autorename.
        /// </summary>
        public static string TtAutorename
        {
            get
            {
                return ResourceManager.GetString("TtAutorename",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Break to previous vertex.
        /// </summary>
        public static string TtBreak
        {
            get
            {
                return ResourceManager.GetString("TtBreak",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selection Color.
        /// </summary>
        public static string TtBtnColor
        {
            get
            {
                return ResourceManager.GetString("TtBtnColor",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connect vertices in different cross sections.
        /// </summary>
        public static string TtBtnConnectAcrossCL
        {
            get
            {
                return ResourceManager.GetString("TtBtnConnectAcrossCL",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Previous cross section.
        /// </summary>
        public static string TtChBack
        {
            get
            {
                return ResourceManager.GetString("TtChBack",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last cross section.
        /// </summary>
        public static string TtChEnd
        {
            get
            {
                return ResourceManager.GetString("TtChEnd",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to First cross section.
        /// </summary>
        public static string TtChFirst
        {
            get
            {
                return ResourceManager.GetString("TtChFirst",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Next cross section.
        /// </summary>
        public static string TtChNext
        {
            get
            {
                return ResourceManager.GetString("TtChNext",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Play/Pause.
        /// </summary>
        public static string TtChPlay
        {
            get
            {
                return ResourceManager.GetString("TtChPlay",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connect vertices in the displayed cross sections.
        /// </summary>
        public static string TtConnect
        {
            get
            {
                return ResourceManager.GetString("TtConnect",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Continue connection.
        /// </summary>
        public static string TtContinue
        {
            get
            {
                return ResourceManager.GetString("TtContinue",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disconnect vertices in the displayed cross sections.
        /// </summary>
        public static string TtDisconnect
        {
            get
            {
                return ResourceManager.GetString("TtDisconnect",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disconnect all.
        /// </summary>
        public static string TtDisconnectAll
        {
            get
            {
                return ResourceManager.GetString("TtDisconnectAll",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Autorenames vertices by their name, independently of the connections.
        /// </summary>
        public static string TtMoByNameMenuItem
        {
            get
            {
                return ResourceManager.GetString("TtMoByNameMenuItem",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Autorenames vertices by the connection rules.
        /// </summary>
        public static string TtMoByRulesMenuItem
        {
            get
            {
                return ResourceManager.GetString("TtMoByRulesMenuItem",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show vertice names.
        /// </summary>
        public static string TtShowNames
        {
            get
            {
                return ResourceManager.GetString("TtShowNames",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} vertices have been renamed.
        /// </summary>
        public static string MsgVertexRenamedFormat(object arg0)
        {
            return string.Format(_resourceCulture, MsgVertexRenamed, arg0);
        }
        
        public class ResourceNames
        {
            
            public const string Frm = "Frm";
            
            public const string FrmSelCh = "FrmSelCh";
            
            public const string FrmSelChFrom = "FrmSelChFrom";
            
            public const string FrmSelChTo = "FrmSelChTo";
            
            public const string FrmSelChVertexRename = "FrmSelChVertexRename";
            
            public const string FrmVertexChainage = "FrmVertexChainage";
            
            public const string FrmVertexHeight = "FrmVertexHeight";
            
            public const string FrmVertexName = "FrmVertexName";
            
            public const string FrmVertexOffset = "FrmVertexOffset";
            
            public const string MgsNamesDel = "MgsNamesDel";
            
            public const string MoByNameMenuItem = "MoByNameMenuItem";
            
            public const string MoByRulesMenuItem = "MoByRulesMenuItem";
            
            public const string MsgConnectionDel = "MsgConnectionDel";
            
            public const string MsgConnectionDelCur = "MsgConnectionDelCur";
            
            public const string MsgVertexRenamed = "MsgVertexRenamed";
            
            public const string TtAutoConnectAll = "TtAutoConnectAll";
            
            public const string TtAutorename = "TtAutorename";
            
            public const string TtBreak = "TtBreak";
            
            public const string TtBtnColor = "TtBtnColor";
            
            public const string TtBtnConnectAcrossCL = "TtBtnConnectAcrossCL";
            
            public const string TtChBack = "TtChBack";
            
            public const string TtChEnd = "TtChEnd";
            
            public const string TtChFirst = "TtChFirst";
            
            public const string TtChNext = "TtChNext";
            
            public const string TtChPlay = "TtChPlay";
            
            public const string TtConnect = "TtConnect";
            
            public const string TtContinue = "TtContinue";
            
            public const string TtDisconnect = "TtDisconnect";
            
            public const string TtDisconnectAll = "TtDisconnectAll";
            
            public const string TtMoByNameMenuItem = "TtMoByNameMenuItem";
            
            public const string TtMoByRulesMenuItem = "TtMoByRulesMenuItem";
            
            public const string TtShowNames = "TtShowNames";
        }
    }
}
