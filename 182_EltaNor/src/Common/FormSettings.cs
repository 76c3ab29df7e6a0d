using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;

namespace EltaNor.Common
{
	#region FormSettings class   
	// This class implements object that is userd when storing data relative to some form in Windows registry 
	// This class also provides the object which is workable with user defined DWORDs (CustomDWORDs class)
    public class FormSettings
    {
        private string registryPath;
        private Form form;
        private IApplicationInfo info;
        private CustomDWORDs customDWORDs;

        #region FormSettings Constructor //

        //Constructor: Creates settings for concrete form.
        public FormSettings(IApplicationInfo _info, Form _form)
            : this(_info, _form, 0)
        { }

        //Constructor: Creates settings for concrete form.
        public FormSettings(IApplicationInfo _info, Form _form, int _nOfCustomDWORDs)
        {
            info = _info;
            form = _form;
            // The key is named by the form's type name only. Every instance of one form class, and
            // classes with the same name in different namespaces, share one key.
            registryPath = info.RegistryRoot + "\\Settings" + "\\FormSettings" + "\\" + form.GetType().Name;
            customDWORDs = new CustomDWORDs(registryPath);
        }
        #endregion // FormSettings Constructor //

        #region Location //

        // Stores/retrieves form location to/from user registry
       public Point Location
        {
            get
            {
                // CreateSubKey also creates the key on a read. If no value is stored yet, the
                // form's current position is returned. A stored value of a non-DWORD kind fails
                // the int cast.
                RegistryKey rkStore = Registry.CurrentUser.CreateSubKey(registryPath);
                object x = rkStore.GetValue("XPos",form.Location.X);
                object y = rkStore.GetValue("YPos",form.Location.Y);
                Point pt = new Point((int)x,(int)y);
                rkStore.Close();
                return pt;
            }         
            set
            {
                RegistryKey rkStore = Registry.CurrentUser.CreateSubKey(registryPath);

                // Negative coordinates are clamped before saving, so (-8, 120) is stored as (0,
                // 120). Size has no such clamp.
                if ( value.X < 0 )
                    value.X = 0;
                if ( value.Y < 0 )
                    value.Y = 0;

                object x = value.X;
                object y = value.Y;

                rkStore.SetValue("XPos",x,Microsoft.Win32.RegistryValueKind.DWord);
                rkStore.SetValue("YPos",y,Microsoft.Win32.RegistryValueKind.DWord);
                rkStore.Close();
            }
        }
        #endregion // Location //
        
        #region Size //

        // Stores/retrieves form size to/from user registry
       public Size Size
        {
            get
            {
                RegistryKey rkStore = Registry.CurrentUser.CreateSubKey(registryPath);
                // Missing values fall back to the form's current size, so the first read returns
                // what is on screen.
                object width  = rkStore.GetValue("Width"  ,form.Size.Width );
                object height = rkStore.GetValue("Height" ,form.Size.Height);
                Size sz = new Size((int)width,(int)height);
                rkStore.Close();
                return sz;
            }
            set
            {
                RegistryKey rkStore = Registry.CurrentUser.CreateSubKey(registryPath);
                object width  = value.Width ;
                object height = value.Height;

                rkStore.SetValue("Width" ,width ,Microsoft.Win32.RegistryValueKind.DWord);
                rkStore.SetValue("Height",height,Microsoft.Win32.RegistryValueKind.DWord);
                rkStore.Close();
            }
        }
        #endregion // Size //

        #region CustomDWORD property
        // CustomDWORD : Returns a list of 'user-defined' DWORD values.
        public CustomDWORDs CustomDWORDs
        {
            get
            {
                return customDWORDs;
            }
        }
        #endregion // CustomDWORD property
    }
	#endregion // FormSettings class
	
	#region CustomDWORDs class
	// Provides the object that stores/retrieves user defined DWORDs 
	// to/from Windows registry (operates with the object of type FormSettings.
	public class CustomDWORDs
    {
        private string registryPath;

        #region CustomDWORDs Constructor //
        // Constructor: Constructs a CustomDWORD instance that is linked to 
        //              the specified registry path.			
        protected internal CustomDWORDs(string _registryPath)
        {
            registryPath = _registryPath;
        }
        #endregion

        // Access a CustomDWORD by name;
        #region CustomDWORDs this[] - property //
        public int this[ string name ]
        {
            get
            {
                RegistryKey rkStore = Registry.CurrentUser.CreateSubKey(registryPath);
                // A name that was never written reads as 0.
                object value = rkStore.GetValue( name ,0);
                rkStore.Close();
                
                return (int) value;
            }

            set
            {
                // These names share the form's key with Location and Size, so writing them here
                // would overwrite those values. The check ignores case, so "xpos" is rejected too.
                // Only the setter checks; reading these names is still allowed.
                string[] reservedNames = new string[]{"Width","Height","XPos","YPos"};
                foreach(string reservedName in reservedNames)
                {
                    if ( string.Compare(reservedName, name, true) == 0)
                    {
                        throw new ArgumentException("This key name is reserved. Use other name to: Width, Height, XPos or YPos");
                    }
                }
                RegistryKey rkStore = Registry.CurrentUser.CreateSubKey(registryPath);
                rkStore.SetValue( name,value ,Microsoft.Win32.RegistryValueKind.DWord);
                rkStore.Close();
            }
        }
        #endregion // CustomDWORDs this[] property
    }
	#endregion // CustomDWORDs class
}
