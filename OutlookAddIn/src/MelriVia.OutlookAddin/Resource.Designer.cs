using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using System.Net.Http;
using System.Web.Script.Serialization;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Web;
using System.Reflection;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using Newtonsoft.Json;
using Act4Outlook.Config;
using Microsoft.Win32;
using Microsoft.Office.Tools.Outlook;
using Outlook = Microsoft.Office.Interop.Outlook;
using Act4Outlook.Shared;

namespace MelriVia.OutlookAddin
{
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    internal class Resource
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal Resource() {
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new System.Resources.ResourceManager("MelriVia.OutlookAddin.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Icon act4_icon1 {
            get {
                object obj = ResourceManager.GetObject("act4_icon1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        internal static System.Drawing.Icon calendarsync_64 {
            get {
                object obj = ResourceManager.GetObject("calendarsync-64", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        internal static System.Drawing.Icon contactsync_64 {
            get {
                object obj = ResourceManager.GetObject("contactsync-64", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        internal static string eula {
             get {
                return ResourceManager.GetString("eula", resourceCulture);
            }
        }
        internal static System.Drawing.Icon iconArrow1 {
            get {
                object obj = ResourceManager.GetObject("iconArrow1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        internal static System.Drawing.Icon iconContactFields1 {
            get {
                object obj = ResourceManager.GetObject("iconContactFields1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        internal static System.Drawing.Icon iconContactNew1 {
            get {
                object obj = ResourceManager.GetObject("iconContactNew1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        internal static System.Drawing.Icon iconDatabase1 {
            get {
                object obj = ResourceManager.GetObject("iconDatabase1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        internal static System.Drawing.Icon iconGoToContact1 {
            get {
                object obj = ResourceManager.GetObject("iconGoToContact1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        internal static System.Drawing.Icon iconHistory {
            get {
                object obj = ResourceManager.GetObject("iconHistory", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        internal static System.Drawing.Icon iconLightning1 {
            get {
                object obj = ResourceManager.GetObject("iconLightning1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        internal static System.Drawing.Icon iconNewActivity1 {
            get {
                object obj = ResourceManager.GetObject("iconNewActivity1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        internal static System.Drawing.Icon iconSend1 {
            get {
                object obj = ResourceManager.GetObject("iconSend1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap loading {
            get {
                object obj = ResourceManager.GetObject("loading", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        
        internal static System.Drawing.Icon sync_64_2 {
            get {
                object obj = ResourceManager.GetObject("sync-64_2", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
       }

        internal static System.Drawing.Icon syncnow_64 {
            get {
                object obj = ResourceManager.GetObject("syncnow-64", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
    }
}
