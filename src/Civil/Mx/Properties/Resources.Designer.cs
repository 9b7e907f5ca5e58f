using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Autodesk.Civil.Mx.Properties
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Autodesk.Civil.Mx.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        private static Bitmap LoadBitmap(string name)
        {
            return (Bitmap)ResourceManager.GetObject(name, resourceCulture);
        }

        private static Icon LoadIcon(string name)
        {
            return (Icon)ResourceManager.GetObject(name, resourceCulture);
        }

        internal static Bitmap Debug_Info { get { return LoadBitmap("Debug_Info"); } }

        internal static Icon Element_Is_Invalid { get { return LoadIcon("Element_Is_Invalid"); } }

        internal static Icon Element_Is_Unsupported { get { return LoadIcon("Element_Is_Unsupported"); } }

        internal static Icon Element_OK { get { return LoadIcon("Element_OK"); } }

        internal static Icon Element_OK_Selected { get { return LoadIcon("Element_OK_Selected"); } }

        internal static Bitmap Error_Form_Image { get { return LoadBitmap("Error_Form_Image"); } }

        internal static Icon Event_Error { get { return LoadIcon("Event_Error"); } }

        internal static Icon Event_Found { get { return LoadIcon("Event_Found"); } }

        internal static Icon Event_Found_Dupe { get { return LoadIcon("Event_Found_Dupe"); } }

        internal static Icon Event_Found_Part { get { return LoadIcon("Event_Found_Part"); } }

        internal static Icon Event_OK { get { return LoadIcon("Event_OK"); } }

        internal static Bitmap Find { get { return LoadBitmap("Find"); } }

        internal static Bitmap Folder { get { return LoadBitmap("Folder"); } }

        internal static Icon Form_Exception { get { return LoadIcon("Form_Exception"); } }

        internal static Icon Form_Icon { get { return LoadIcon("Form_Icon"); } }

        internal static Bitmap Global { get { return LoadBitmap("Global"); } }

        internal static Bitmap Import { get { return LoadBitmap("Import"); } }

        internal static Bitmap Invalid_Hide { get { return LoadBitmap("Invalid_Hide"); } }

        internal static Bitmap Invalid_Show { get { return LoadBitmap("Invalid_Show"); } }

        internal static Bitmap Model { get { return LoadBitmap("Model"); } }

        internal static Icon Model_Complete_Empty { get { return LoadIcon("Model_Complete_Empty"); } }

        internal static Icon Model_Complete_Invalid { get { return LoadIcon("Model_Complete_Invalid"); } }

        internal static Icon Model_Complete_Unsupported { get { return LoadIcon("Model_Complete_Unsupported"); } }

        internal static Icon Model_Mixed { get { return LoadIcon("Model_Mixed"); } }

        internal static Icon Model_Mixed_Selected { get { return LoadIcon("Model_Mixed_Selected"); } }

        internal static Icon Model_OK { get { return LoadIcon("Model_OK"); } }

        internal static Icon Model_OK_Selected { get { return LoadIcon("Model_OK_Selected"); } }

        internal static Bitmap Refresh { get { return LoadBitmap("Refresh"); } }

        internal static Bitmap Save { get { return LoadBitmap("Save"); } }

        internal static Bitmap Select_All { get { return LoadBitmap("Select_All"); } }

        internal static Bitmap Select_Mask_Add { get { return LoadBitmap("Select_Mask_Add"); } }

        internal static Bitmap Select_Mask_Remove { get { return LoadBitmap("Select_Mask_Remove"); } }

        internal static Bitmap Select_None { get { return LoadBitmap("Select_None"); } }

        internal static Bitmap String { get { return LoadBitmap("String"); } }
    }
}
