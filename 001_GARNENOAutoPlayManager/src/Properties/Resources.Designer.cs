namespace GARNENO.AutoPlayManager.Properties {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert.
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        internal Resources() {
        }
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GARNENO.AutoPlayManager.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen
        ///   Threads für alle Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {0} Item(s) ähnelt.
        /// </summary>
        public static string fstr_Items {
            get {
                return ResourceManager.GetString("fstr_Items", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Shuffle [{0}] ähnelt.
        /// </summary>
        public static string fstr_Shuffle {
            get {
                return ResourceManager.GetString("fstr_Shuffle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Player Calendar ähnelt.
        /// </summary>
        public static string str_AutoPlayManager {
            get {
                return ResourceManager.GetString("str_AutoPlayManager", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Calendar ähnelt.
        /// </summary>
        public static string str_Calendar {
            get {
                return ResourceManager.GetString("str_Calendar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Clear list ähnelt.
        /// </summary>
        public static string str_ClearList {
            get {
                return ResourceManager.GetString("str_ClearList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Clear schedule ähnelt.
        /// </summary>
        public static string str_ClearSchedule {
            get {
                return ResourceManager.GetString("str_ClearSchedule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Delete schedule? ähnelt.
        /// </summary>
        public static string str_ClearScheduleCaption {
            get {
                return ResourceManager.GetString("str_ClearScheduleCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Delete ähnelt.
        /// </summary>
        public static string str_DeleteCaption {
            get {
                return ResourceManager.GetString("str_DeleteCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Delete preview file from disk ähnelt.
        /// </summary>
        public static string str_DeleteFromDisk {
            get {
                return ResourceManager.GetString("str_DeleteFromDisk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Do you really want to delete these items? ähnelt.
        /// </summary>
        public static string str_DeleteText {
            get {
                return ResourceManager.GetString("str_DeleteText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die End time ähnelt.
        /// </summary>
        public static string str_EndTime {
            get {
                return ResourceManager.GetString("str_EndTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die enter the Playlist&apos;s name ähnelt.
        /// </summary>
        public static string str_EnterFileName {
            get {
                return ResourceManager.GetString("str_EnterFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die enter the preview file&apos;s name without Extension ähnelt.
        /// </summary>
        public static string str_Extension {
            get {
                return ResourceManager.GetString("str_Extension", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Edit ähnelt.
        /// </summary>
        public static string str_fmt_Edit {
            get {
                return ResourceManager.GetString("str_fmt_Edit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The Playlist you want to select does not exist. The default Playlist will be selected instead. ähnelt.
        /// </summary>
        public static string str_InvalidePlaylist {
            get {
                return ResourceManager.GetString("str_InvalidePlaylist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please enter a subject ähnelt.
        /// </summary>
        public static string str_InvalideSubject {
            get {
                return ResourceManager.GetString("str_InvalideSubject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Label ähnelt.
        /// </summary>
        public static string str_Label {
            get {
                return ResourceManager.GetString("str_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name ähnelt.
        /// </summary>
        public static string str_Name {
            get {
                return ResourceManager.GetString("str_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die New appointment ähnelt.
        /// </summary>
        public static string str_NewAppointment {
            get {
                return ResourceManager.GetString("str_NewAppointment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die No more playlists scheduled for today ähnelt.
        /// </summary>
        public static string str_NoNextPlaylist {
            get {
                return ResourceManager.GetString("str_NoNextPlaylist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ok ähnelt.
        /// </summary>
        public static string str_Ok {
            get {
                return ResourceManager.GetString("str_Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die on the fly ähnelt.
        /// </summary>
        public static string str_OnTheFly {
            get {
                return ResourceManager.GetString("str_OnTheFly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Options ähnelt.
        /// </summary>
        public static string str_OptionsTitle {
            get {
                return ResourceManager.GetString("str_OptionsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die some files already exist—sure overwriting? ähnelt.
        /// </summary>
        public static string str_OverwriteWarning {
            get {
                return ResourceManager.GetString("str_OverwriteWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Playlist ähnelt.
        /// </summary>
        public static string str_Playlist {
            get {
                return ResourceManager.GetString("str_Playlist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Preview ähnelt.
        /// </summary>
        public static string str_Preview {
            get {
                return ResourceManager.GetString("str_Preview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Recurrence ähnelt.
        /// </summary>
        public static string str_Recurrence {
            get {
                return ResourceManager.GetString("str_Recurrence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Save ähnelt.
        /// </summary>
        public static string str_Save {
            get {
                return ResourceManager.GetString("str_Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Save list ähnelt.
        /// </summary>
        public static string str_Savelist {
            get {
                return ResourceManager.GetString("str_Savelist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Shuffle ähnelt.
        /// </summary>
        public static string str_Shuffle {
            get {
                return ResourceManager.GetString("str_Shuffle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Step back ähnelt.
        /// </summary>
        public static string str_SkipBack {
            get {
                return ResourceManager.GetString("str_SkipBack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Step forward ähnelt.
        /// </summary>
        public static string str_SkipFore {
            get {
                return ResourceManager.GetString("str_SkipFore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Start ähnelt.
        /// </summary>
        public static string str_Start {
            get {
                return ResourceManager.GetString("str_Start", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Start time ähnelt.
        /// </summary>
        public static string str_StartTime {
            get {
                return ResourceManager.GetString("str_StartTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Status ähnelt.
        /// </summary>
        public static string str_Status {
            get {
                return ResourceManager.GetString("str_Status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stop ähnelt.
        /// </summary>
        public static string str_Stop {
            get {
                return ResourceManager.GetString("str_Stop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lua Script ähnelt.
        /// </summary>
        public static string str_User {
            get {
                return ResourceManager.GetString("str_User", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die This item will be played in less than {0:F0} minutes ähnelt.
        /// </summary>
        public static string strf_TimeToStart {
            get {
                return ResourceManager.GetString("strf_TimeToStart", resourceCulture);
            }
        }
    }
}
