namespace D2F
{
    using System;
    
    
    [global::System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=true)]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DMKSoftware.CodeGenerators.Tools.StronglyTypedResourceBuilderEx", "2.6.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Tunnel
    {
        
        private static global::System.Resources.ResourceManager _resourceManager;
        
        private static object _internalSyncObject;

        private static global::System.Globalization.CultureInfo _resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public Tunnel()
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
                            global::System.Threading.Interlocked.Exchange(ref _resourceManager, new global::System.Resources.ResourceManager("D2F.Tunnel", typeof(Tunnel).Assembly));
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
        public static string AppName
        {
            get
            {
                return ResourceManager.GetString("AppName",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Vertex.
        /// </summary>
        public static string ContextMenuAdd
        {
            get
            {
                return ResourceManager.GetString("ContextMenuAdd",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy data.
        /// </summary>
        public static string ContextMenuCopy
        {
            get
            {
                return ResourceManager.GetString("ContextMenuCopy",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Vertex.
        /// </summary>
        public static string ContextMenuDelete
        {
            get
            {
                return ResourceManager.GetString("ContextMenuDelete",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert Vertex.
        /// </summary>
        public static string ContextMenuInsert
        {
            get
            {
                return ResourceManager.GetString("ContextMenuInsert",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pan.
        /// </summary>
        public static string ContextMenuPan
        {
            get
            {
                return ResourceManager.GetString("ContextMenuPan",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select node.
        /// </summary>
        public static string ContextMenuSelect
        {
            get
            {
                return ResourceManager.GetString("ContextMenuSelect",  _resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Layer.
        /// </summary>
        public static string DefaultLayerName
        {
            get
            {
                return ResourceManager.GetString("DefaultLayerName",  _resourceCulture);
            }
        }
        
        public static string DefaultName
        {
            get
            {
                return ResourceManager.GetString("DefaultName",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profile.
        /// </summary>
        public static string DefaultProfileName
        {
            get
            {
                return ResourceManager.GetString("DefaultProfileName",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Table Rotation.
        /// </summary>
        public static string DefaultRotationName
        {
            get
            {
                return ResourceManager.GetString("DefaultRotationName",  _resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Chainage.
        /// </summary>
        public static string Layer_ColChainage
        {
            get
            {
                return ResourceManager.GetString("Layer_ColChainage",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profile.
        /// </summary>
        public static string Layer_ColProfile
        {
            get
            {
                return ResourceManager.GetString("Layer_ColProfile",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string Layers_ColDescription
        {
            get
            {
                return ResourceManager.GetString("Layers_ColDescription",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string Layers_ColName
        {
            get
            {
                return ResourceManager.GetString("Layers_ColName",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rotate.
        /// </summary>
        public static string Layers_ColRotate
        {
            get
            {
                return ResourceManager.GetString("Layers_ColRotate",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rotation Table.
        /// </summary>
        public static string Layers_ColRotationTable
        {
            get
            {
                return ResourceManager.GetString("Layers_ColRotationTable",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show.
        /// </summary>
        public static string Layers_ColShow
        {
            get
            {
                return ResourceManager.GetString("Layers_ColShow",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        public static string Layers_ColType
        {
            get
            {
                return ResourceManager.GetString("Layers_ColType",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Layers.
        /// </summary>
        public static string LayersOverview
        {
            get
            {
                return ResourceManager.GetString("LayersOverview",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Linear.
        /// </summary>
        public static string LinearUnit
        {
            get
            {
                return ResourceManager.GetString("LinearUnit",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to About.
        /// </summary>
        public static string Main_About
        {
            get
            {
                return ResourceManager.GetString("Main_About",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Degrees.
        /// </summary>
        public static string Main_Degrees
        {
            get
            {
                return ResourceManager.GetString("Main_Degrees",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the profile file to import.
        /// </summary>
        public static string Main_DlgImportProfiles
        {
            get
            {
                return ResourceManager.GetString("Main_DlgImportProfiles",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the file to open.
        /// </summary>
        public static string Main_DlgOpenFile
        {
            get
            {
                return ResourceManager.GetString("Main_DlgOpenFile",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save File As.
        /// </summary>
        public static string Main_DlgSaveFileAs
        {
            get
            {
                return ResourceManager.GetString("Main_DlgSaveFileAs",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exit.
        /// </summary>
        public static string Main_Exit
        {
            get
            {
                return ResourceManager.GetString("Main_Exit",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export to LandXML.
        /// </summary>
        public static string Main_ExportToLandXml
        {
            get
            {
                return ResourceManager.GetString("Main_ExportToLandXml",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File.
        /// </summary>
        public static string Main_File
        {
            get
            {
                return ResourceManager.GetString("Main_File",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Help.
        /// </summary>
        public static string Main_Help
        {
            get
            {
                return ResourceManager.GetString("Main_Help",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import From.
        /// </summary>
        public static string Main_ImportFrom
        {
            get
            {
                return ResourceManager.GetString("Main_ImportFrom",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Layers.
        /// </summary>
        public static string Main_Layers
        {
            get
            {
                return ResourceManager.GetString("Main_Layers",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Linear.
        /// </summary>
        public static string Main_LinearUnits
        {
            get
            {
                return ResourceManager.GetString("Main_LinearUnits",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Project.
        /// </summary>
        public static string Main_New
        {
            get
            {
                return ResourceManager.GetString("Main_New",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open Project.
        /// </summary>
        public static string Main_Open
        {
            get
            {
                return ResourceManager.GetString("Main_Open",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Options.
        /// </summary>
        public static string Main_Options
        {
            get
            {
                return ResourceManager.GetString("Main_Options",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Percent.
        /// </summary>
        public static string Main_Percent
        {
            get
            {
                return ResourceManager.GetString("Main_Percent",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profiles.
        /// </summary>
        public static string Main_Profiles
        {
            get
            {
                return ResourceManager.GetString("Main_Profiles",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rotations.
        /// </summary>
        public static string Main_Rotations
        {
            get
            {
                return ResourceManager.GetString("Main_Rotations",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rotation.
        /// </summary>
        public static string Main_RotationUnits
        {
            get
            {
                return ResourceManager.GetString("Main_RotationUnits",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save Project.
        /// </summary>
        public static string Main_Save
        {
            get
            {
                return ResourceManager.GetString("Main_Save",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tunnel.
        /// </summary>
        public static string Main_Tunnel
        {
            get
            {
                return ResourceManager.GetString("Main_Tunnel",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chainage {0} is repeated.
        /// </summary>
        public static string MsgChRepeated
        {
            get
            {
                return ResourceManager.GetString("MsgChRepeated",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The element is repeated.
        /// </summary>
        public static string MsgElementRepeated
        {
            get
            {
                return ResourceManager.GetString("MsgElementRepeated",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Empty element.
        /// </summary>
        public static string MsgEmptyItem
        {
            get
            {
                return ResourceManager.GetString("MsgEmptyItem",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Param {0} don&apos;t inform the length unit.
        /// </summary>
        public static string MsgLandxmlWithoutUnit
        {
            get
            {
                return ResourceManager.GetString("MsgLandxmlWithoutUnit",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LandXML alignment imported to the &apos;{0}&apos; layer.
        ///Please, select the centerline alignment table.
        ///If the CL data are also informed, there will be two layers.
        ///
        ///Notes:
        ///- The inclination unit informed in LandXML is used also to display the data in the layer.
        ///- The created layer is maintained with the path table to finish the proper linking and also to send to other systems.
        ///- The D2F will not create profiles, only the alignment.
        ///If the profile information is desirable, please, contact your Technical Support.
        ///
        /// </summary>
        public static string MsgLayerImported
        {
            get
            {
                return ResourceManager.GetString("MsgLayerImported",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please, inform the same number of offsets for all items of the same vertex.
        /// </summary>
        public static string MsgNoIgualNumberOfVertex
        {
            get
            {
                return ResourceManager.GetString("MsgNoIgualNumberOfVertex",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profile {0} with length {1} already exists in a layer.
        ///Select another profile or empty the input field.
        /// </summary>
        public static string MsgProfileInLayers
        {
            get
            {
                return ResourceManager.GetString("MsgProfileInLayers",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} new profiles imported.
        /// </summary>
        public static string MsgProfilesImported
        {
            get
            {
                return ResourceManager.GetString("MsgProfilesImported",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profile is not linked to an existing  Theoretical profile (CL).
        ///Verify the centerline data if you have profile &quot;0&quot;.
        /// </summary>
        public static string MsgProfileWithoutTheoreticalProfile
        {
            get
            {
                return ResourceManager.GetString("MsgProfileWithoutTheoreticalProfile",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rotation {0} with chainage {1} already exists in a layer.
        ///Select another rotation or empty the input field.
        /// </summary>
        public static string MsgRotationTableInLayers
        {
            get
            {
                return ResourceManager.GetString("MsgRotationTableInLayers",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} new rotations imported.
        /// </summary>
        public static string MsgRotationTablesImported
        {
            get
            {
                return ResourceManager.GetString("MsgRotationTablesImported",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to save changes to File {0}?.
        /// </summary>
        public static string MsgSaveChangesToFile
        {
            get
            {
                return ResourceManager.GetString("MsgSaveChangesToFile",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can we export the data now?.
        /// </summary>
        public static string MsgSaveDatas
        {
            get
            {
                return ResourceManager.GetString("MsgSaveDatas",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to XC.
        /// </summary>
        public static string Profile_ColCenterX
        {
            get
            {
                return ResourceManager.GetString("Profile_ColCenterX",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to YC.
        /// </summary>
        public static string Profile_ColCenterY
        {
            get
            {
                return ResourceManager.GetString("Profile_ColCenterY",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Length.
        /// </summary>
        public static string Profile_ColLength
        {
            get
            {
                return ResourceManager.GetString("Profile_ColLength",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radius.
        /// </summary>
        public static string Profile_ColRadius
        {
            get
            {
                return ResourceManager.GetString("Profile_ColRadius",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        public static string Profile_ColType
        {
            get
            {
                return ResourceManager.GetString("Profile_ColType",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to X.
        /// </summary>
        public static string Profile_ColX
        {
            get
            {
                return ResourceManager.GetString("Profile_ColX",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Y.
        /// </summary>
        public static string Profile_ColY
        {
            get
            {
                return ResourceManager.GetString("Profile_ColY",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Horizontal Profile.
        /// </summary>
        public static string ProfileHorizontal
        {
            get
            {
                return ResourceManager.GetString("ProfileHorizontal",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cross Sections.
        /// </summary>
        public static string ProfilePerpendicular
        {
            get
            {
                return ResourceManager.GetString("ProfilePerpendicular",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string Profiles_ColDescription
        {
            get
            {
                return ResourceManager.GetString("Profiles_ColDescription",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string Profiles_ColName
        {
            get
            {
                return ResourceManager.GetString("Profiles_ColName",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show.
        /// </summary>
        public static string Profiles_ColShow
        {
            get
            {
                return ResourceManager.GetString("Profiles_ColShow",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profiles.
        /// </summary>
        public static string ProfilesOverview
        {
            get
            {
                return ResourceManager.GetString("ProfilesOverview",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vertical Profile.
        /// </summary>
        public static string ProfileVertical
        {
            get
            {
                return ResourceManager.GetString("ProfileVertical",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chainage.
        /// </summary>
        public static string Rotations_ColChainage
        {
            get
            {
                return ResourceManager.GetString("Rotations_ColChainage",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string Rotations_ColName
        {
            get
            {
                return ResourceManager.GetString("Rotations_ColName",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to X.
        /// </summary>
        public static string Rotations_ColOffsetHz
        {
            get
            {
                return ResourceManager.GetString("Rotations_ColOffsetHz",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Y.
        /// </summary>
        public static string Rotations_ColOffsetVt
        {
            get
            {
                return ResourceManager.GetString("Rotations_ColOffsetVt",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rotation.
        /// </summary>
        public static string Rotations_ColRotation
        {
            get
            {
                return ResourceManager.GetString("Rotations_ColRotation",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rotations.
        /// </summary>
        public static string RotationsOverview
        {
            get
            {
                return ResourceManager.GetString("RotationsOverview",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Curve.
        /// </summary>
        public static string SegmentCurve
        {
            get
            {
                return ResourceManager.GetString("SegmentCurve",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Line.
        /// </summary>
        public static string SegmentLine
        {
            get
            {
                return ResourceManager.GetString("SegmentLine",  _resourceCulture);
            }
        }

        public static string Unit_Centimeters
        {
            get
            {
                return ResourceManager.GetString("Unit_Centimeters",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Feet.
        /// </summary>
        public static string Unit_Feet
        {
            get
            {
                return ResourceManager.GetString("Unit_Feet",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gons.
        /// </summary>
        public static string Unit_Gons
        {
            get
            {
                return ResourceManager.GetString("Unit_Gons",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inches.
        /// </summary>
        public static string Unit_Inches
        {
            get
            {
                return ResourceManager.GetString("Unit_Inches",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kilometers.
        /// </summary>
        public static string Unit_Kilometers
        {
            get
            {
                return ResourceManager.GetString("Unit_Kilometers",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Meters.
        /// </summary>
        public static string Unit_Meters
        {
            get
            {
                return ResourceManager.GetString("Unit_Meters",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Miles.
        /// </summary>
        public static string Unit_Miles
        {
            get
            {
                return ResourceManager.GetString("Unit_Miles",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Millimeters.
        /// </summary>
        public static string Unit_Millimeters
        {
            get
            {
                return ResourceManager.GetString("Unit_Millimeters",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to US Feet.
        /// </summary>
        public static string Unit_USFeet
        {
            get
            {
                return ResourceManager.GetString("Unit_USFeet",  _resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chainage {0} is repeated.
        /// </summary>
        public static string MsgChRepeatedFormat(object arg0)
        {
            return string.Format(_resourceCulture, MsgChRepeated, arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The element is repeated.
        /// </summary>
        public static string MsgElementRepeatedFormat(object arg0)
        {
            return string.Format(_resourceCulture, MsgElementRepeated, arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Param {0} don&apos;t inform the length unit.
        /// </summary>
        public static string MsgLandxmlWithoutUnitFormat(object arg0)
        {
            return string.Format(_resourceCulture, MsgLandxmlWithoutUnit, arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profile {0} with length {1} already exists in a layer.
        ///Select another profile or empty the input field.
        /// </summary>
        public static string MsgProfileInLayersFormat(object arg0, object arg1)
        {
            return string.Format(_resourceCulture, MsgProfileInLayers, arg0, arg1);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rotation {0} with chainage {1} already exists in a layer.
        ///Select another rotation or empty the input field.
        /// </summary>
        public static string MsgRotationTableInLayersFormat(object arg0, object arg1)
        {
            return string.Format(_resourceCulture, MsgRotationTableInLayers, arg0, arg1);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to save changes to File {0}?.
        /// </summary>
        public static string MsgSaveChangesToFileFormat(object arg0)
        {
            return string.Format(_resourceCulture, MsgSaveChangesToFile, arg0);
        }
        
        public class ResourceNames
        {
            
            public const string AppName = "AppName";
            
            public const string ContextMenuAdd = "ContextMenuAdd";
            
            public const string ContextMenuCopy = "ContextMenuCopy";
            
            public const string ContextMenuDelete = "ContextMenuDelete";
            
            public const string ContextMenuInsert = "ContextMenuInsert";
            
            public const string ContextMenuPan = "ContextMenuPan";
            
            public const string ContextMenuSelect = "ContextMenuSelect";
            
            public const string DefaultLayerName = "DefaultLayerName";
            
            public const string DefaultName = "DefaultName";
            
            public const string DefaultProfileName = "DefaultProfileName";
            
            public const string DefaultRotationName = "DefaultRotationName";
            
            public const string Layer_ColChainage = "Layer_ColChainage";
            
            public const string Layer_ColProfile = "Layer_ColProfile";
            
            public const string Layers_ColDescription = "Layers_ColDescription";
            
            public const string Layers_ColName = "Layers_ColName";
            
            public const string Layers_ColRotate = "Layers_ColRotate";
            
            public const string Layers_ColRotationTable = "Layers_ColRotationTable";
            
            public const string Layers_ColShow = "Layers_ColShow";
            
            public const string Layers_ColType = "Layers_ColType";
            
            public const string LayersOverview = "LayersOverview";
            
            public const string LinearUnit = "LinearUnit";
            
            public const string Main_About = "Main_About";
            
            public const string Main_Degrees = "Main_Degrees";
            
            public const string Main_DlgImportProfiles = "Main_DlgImportProfiles";
            
            public const string Main_DlgOpenFile = "Main_DlgOpenFile";
            
            public const string Main_DlgSaveFileAs = "Main_DlgSaveFileAs";
            
            public const string Main_Exit = "Main_Exit";
            
            public const string Main_ExportToLandXml = "Main_ExportToLandXml";
            
            public const string Main_File = "Main_File";
            
            public const string Main_Help = "Main_Help";
            
            public const string Main_ImportFrom = "Main_ImportFrom";
            
            public const string Main_Layers = "Main_Layers";
            
            public const string Main_LinearUnits = "Main_LinearUnits";
            
            public const string Main_New = "Main_New";
            
            public const string Main_Open = "Main_Open";
            
            public const string Main_Options = "Main_Options";
            
            public const string Main_Percent = "Main_Percent";
            
            public const string Main_Profiles = "Main_Profiles";
            
            public const string Main_Rotations = "Main_Rotations";
            
            public const string Main_RotationUnits = "Main_RotationUnits";
            
            public const string Main_Save = "Main_Save";
            
            public const string Main_Tunnel = "Main_Tunnel";
            
            public const string MsgChRepeated = "MsgChRepeated";
            
            public const string MsgElementRepeated = "MsgElementRepeated";
            
            public const string MsgEmptyItem = "MsgEmptyItem";
            
            public const string MsgLandxmlWithoutUnit = "MsgLandxmlWithoutUnit";
            
            public const string MsgLayerImported = "MsgLayerImported";
            
            public const string MsgNoIgualNumberOfVertex = "MsgNoIgualNumberOfVertex";
            
            public const string MsgProfileInLayers = "MsgProfileInLayers";
            
            public const string MsgProfilesImported = "MsgProfilesImported";
            
            public const string MsgProfileWithoutTheoreticalProfile = "MsgProfileWithoutTheoreticalProfile";
            
            public const string MsgRotationTableInLayers = "MsgRotationTableInLayers";
            
            public const string MsgRotationTablesImported = "MsgRotationTablesImported";
            
            public const string MsgSaveChangesToFile = "MsgSaveChangesToFile";
            
            public const string MsgSaveDatas = "MsgSaveDatas";
            
            public const string Profile_ColCenterX = "Profile_ColCenterX";
            
            public const string Profile_ColCenterY = "Profile_ColCenterY";
            
            public const string Profile_ColLength = "Profile_ColLength";
            
            public const string Profile_ColRadius = "Profile_ColRadius";
            
            public const string Profile_ColType = "Profile_ColType";
            
            public const string Profile_ColX = "Profile_ColX";
            
            public const string Profile_ColY = "Profile_ColY";
            
            public const string ProfileHorizontal = "ProfileHorizontal";
            
            public const string ProfilePerpendicular = "ProfilePerpendicular";
            
            public const string Profiles_ColDescription = "Profiles_ColDescription";
            
            public const string Profiles_ColName = "Profiles_ColName";
            
            public const string Profiles_ColShow = "Profiles_ColShow";
            
            public const string ProfilesOverview = "ProfilesOverview";
            
            public const string ProfileVertical = "ProfileVertical";
            
            public const string Rotations_ColChainage = "Rotations_ColChainage";
            
            public const string Rotations_ColName = "Rotations_ColName";
            
            public const string Rotations_ColOffsetHz = "Rotations_ColOffsetHz";
            
            public const string Rotations_ColOffsetVt = "Rotations_ColOffsetVt";
            
            public const string Rotations_ColRotation = "Rotations_ColRotation";
            
            public const string RotationsOverview = "RotationsOverview";
            
            public const string SegmentCurve = "SegmentCurve";
            
            public const string SegmentLine = "SegmentLine";
            
            public const string Unit_Centimeters = "Unit_Centimeters";
            
            public const string Unit_Feet = "Unit_Feet";
            
            public const string Unit_Gons = "Unit_Gons";
            
            public const string Unit_Inches = "Unit_Inches";
            
            public const string Unit_Kilometers = "Unit_Kilometers";
            
            public const string Unit_Meters = "Unit_Meters";
            
            public const string Unit_Miles = "Unit_Miles";
            
            public const string Unit_Millimeters = "Unit_Millimeters";
            
            public const string Unit_USFeet = "Unit_USFeet";
        }
    }
}
