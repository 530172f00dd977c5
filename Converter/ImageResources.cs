/*
 * Serves the application's embedded bitmaps, one icon and one string from a single resource table
 * in this assembly, each fetched by a key that comes from Texts. Every accessor goes through the
 * lazily created ResourceManager property and passes the shared culture field, so setting Culture
 * once changes what all later lookups return. The accessors are static and hold no per-call state.
 * The form code reads them directly: FormatItem takes ThumbnailImage as its default picture, and
 * MainForm swaps SelectedImage and PlaceholderImage on its header labels.
 */
namespace Converter
{
    using System;

    /// <summary>
    /// DebuggerNonUserCode makes the debugger step over these members by default; the other two
    /// attributes only tag the class for tools and change nothing at run time.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Runtime.CompilerServices.CompilerGeneratedAttribute(), global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class ImageResources
    {

        /// <summary>
        /// Cached manager, null until the first read of ResourceManager; after that every accessor
        /// shares this one instance.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Culture used by all lookups; while it stays null, ResourceManager falls back to the
        /// current thread's UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// The constructor is empty and only internal, and no member here calls it; every member is
        /// static, so no instance is needed to reach the resources.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ImageResources()
        {
        }

        /// <summary>
        /// EditorBrowsable Advanced hides this property from default member lists in the editor; it
        /// stays fully usable from code.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Reference comparison sidesteps any overloaded equality operator; the manager is
                // built only on the first call, so later calls skip construction.
                if ((object.ReferenceEquals(resourceMan, null)))
                {
                    // The base name from Texts and this class's assembly together locate the
                    // embedded resource table. A wrong base name does not fail here; it fails at
                    // the first GetObject or GetString, which throws
                    // MissingManifestResourceException when no table matches.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(Texts.ImageResourcesBaseName(), typeof(ImageResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                // Returns the raw field, so this reads null until some caller assigns a culture.
                return resourceCulture;
            }
            set
            {
                // The new culture affects only lookups made afterwards; images already handed out,
                // such as the one FormatItem shows, keep the earlier culture's content.
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Every Bitmap member below follows the same two steps: fetch the object stored under its
        /// key, then cast it.
        /// </summary>
        internal static System.Drawing.Bitmap Image01()
        {
            // If the key from Texts is missing from the table for the chosen culture and all of
            // its fallbacks, GetObject returns null.
            object obj = ResourceManager.GetObject(Texts.Image01Key(), resourceCulture);
            // Casting null gives null, so callers must handle a missing image. An entry of another
            // type stored under this key throws InvalidCastException here instead.
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap Image02()
        {
            object obj = ResourceManager.GetObject(Texts.Image02Key(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap SettingsImage()
        {
            object obj = ResourceManager.GetObject(Texts.SettingsImageKey(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap MessageBackgroundImage()
        {
            object obj = ResourceManager.GetObject(Texts.MessageBackgroundImageKey(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap Image05()
        {
            object obj = ResourceManager.GetObject(Texts.Image05Key(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap Image06()
        {
            object obj = ResourceManager.GetObject(Texts.Image06Key(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap AboutImage()
        {
            object obj = ResourceManager.GetObject(Texts.AboutImageKey(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap Image08()
        {
            object obj = ResourceManager.GetObject(Texts.Image08Key(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap LogoImage()
        {
            object obj = ResourceManager.GetObject(Texts.LogoImageKey(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap Image10()
        {
            object obj = ResourceManager.GetObject(Texts.Image10Key(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap Image11()
        {
            object obj = ResourceManager.GetObject(Texts.Image11Key(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap MyAccountImage()
        {
            object obj = ResourceManager.GetObject(Texts.MyAccountImageKey(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap Image13()
        {
            object obj = ResourceManager.GetObject(Texts.Image13Key(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ThumbnailImage()
        {
            // FormatItem's designer code assigns this result as the picture box's initial image.
            // The FormatItem constructor then replaces it when it can read a cached or downloaded
            // file for the format.
            object obj = ResourceManager.GetObject(Texts.ThumbnailImageKey(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap Image15()
        {
            object obj = ResourceManager.GetObject(Texts.Image15Key(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap OpenSubprocessImage()
        {
            object obj = ResourceManager.GetObject(Texts.OpenSubprocessImageKey(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        internal static System.Drawing.Bitmap Image17()
        {
            object obj = ResourceManager.GetObject(Texts.Image17Key(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CreateSubprocessImage()
        {
            object obj = ResourceManager.GetObject(Texts.CreateSubprocessImageKey(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Image19()
        {
            object obj = ResourceManager.GetObject(Texts.Image19Key(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CreateFromSelectionImage()
        {
            object obj = ResourceManager.GetObject(Texts.CreateFromSelectionImageKey(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Image21()
        {
            object obj = ResourceManager.GetObject(Texts.Image21Key(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap PlaceholderImage()
        {
            // MainForm.ClearItems puts this image on the commands header after emptying the item
            // list, and a later SelectItem call swaps it for SelectedImage.
            object obj = ResourceManager.GetObject(Texts.PlaceholderImageKey(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SelectedImage()
        {
            // MainForm sets this image on the categories header in SelectWorkflow and on the
            // commands header in SelectItem, after updating each tile's or item's selection flag.
            object obj = ResourceManager.GetObject(Texts.SelectedImageKey(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Image24()
        {
            object obj = ResourceManager.GetObject(Texts.Image24Key(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Image25()
        {
            object obj = ResourceManager.GetObject(Texts.Image25Key(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DocumentationImage()
        {
            object obj = ResourceManager.GetObject(Texts.DocumentationImageKey(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Image27()
        {
            object obj = ResourceManager.GetObject(Texts.Image27Key(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap HelpImage()
        {
            object obj = ResourceManager.GetObject(Texts.HelpImageKey(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string NewWorkerXslt()
        {
            // Unlike the bitmap accessors, this one uses GetString, which returns the entry as
            // text without a cast. A missing key yields null, and a non-string entry under the key
            // throws InvalidOperationException.
            return ResourceManager.GetString(Texts.NewWorkerXsltKey(), resourceCulture);
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SimulateImage()
        {
            object obj = ResourceManager.GetObject(Texts.SimulateImageKey(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon AppIcon()
        {
            // Same lookup but cast to Icon, so the entry under this key must hold an Icon rather
            // than a Bitmap, or the cast throws.
            object obj = ResourceManager.GetObject(Texts.AppIconKey(), resourceCulture);
            return ((System.Drawing.Icon)(obj));
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap TransformImage()
        {
            object obj = ResourceManager.GetObject(Texts.TransformImageKey(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ValidateImage()
        {
            object obj = ResourceManager.GetObject(Texts.ValidateImageKey(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap VerifyImage()
        {
            object obj = ResourceManager.GetObject(Texts.VerifyImageKey(), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap VisualizeImage()
        {
            object obj = ResourceManager.GetObject(Texts.VisualizeImageKey(), resourceCulture);
            // Like every accessor here, each call runs a new lookup through the manager; this
            // class caches nothing except the manager itself.
            return ((System.Drawing.Bitmap)(obj));
        }
    }
}
