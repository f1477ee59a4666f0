namespace Wellatix.Klex.UI.Wpf.Properties {
    /// <summary>
    ///   Een sterk getypte resourceklasse. Met deze klasse kunt u tekenreeksen opzoeken via hun naam.
    /// </summary>
    // Deze klasse is automatisch gegenereerd door een klasse zoals StronglyTypedResourceBuilder.
    // Voer opnieuw ResGen uit of werk het VS-project bij om de klasse te bewerken of die aan te passen.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Retourneert de in de cache opgeslagen ResourceManager-instantie die wordt gebruikt door deze klasse.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Wellatix.Klex.UI.Wpf.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Hiermee overschrijft u de CurrentUICulture-eigenschap van de huidige thread voor alle
        ///   resource-opzoekbewerkingen met behulp van deze sterk getypte resourceklasse.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Hiermee wordt de lokaliseerde tekenreeks opgezocht die lijkt op ////function Page_Load() { ////var paper_height = 148; ////var paper_width = 105; ////var margin = 0; ////var left = 0; ////var objDocumentArea = null; ////objDocumentArea = document.getElementById("ReportViewerDocumentArea"); ////if (document.getElementById("divreport8") &amp;&amp; objDocumentArea) { ////objDocumentArea.style.marginLeft = left + "mm"; ////objDocumentArea.style.marginRight = left + "mm"; ////objDocumentArea.style.marginTop = left + "mm"; ////objDocumentArea.style.marginBottom = left + "mm"; ////objDocumentArea.style.paddingLeft = margin + "mm"; ////objDocumentArea.style.paddingTop = margin + "mm"; ////objDocumentArea.st [bron integreren]
        /// </summary>
        internal static string test1 {
            get {
                return ResourceManager.GetString("test1", resourceCulture);
            }
        }
    }
}
