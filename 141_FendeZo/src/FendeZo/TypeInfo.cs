/*
 * Gives COM callers lazy, cached access to three type collections: PermissionTypes,
 * AuthorizationObjectTypes and SsoPropertyDataTypes. Each getter builds its collection through the
 * root's Factory on first read and initializes it with an empty string. The getter then keeps it
 * in a field and returns that same object afterwards. Any failure is rethrown as a
 * COMTreeException.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace FendeZo {
    [Guid("5158D954-2558-44bd-9BD5-C73BF01D6FB9")]
    [ComVisible(true)]
    [Description("This objct will keep all property methods of the different type objects collection within the object tree.")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public sealed class TypeInfo
    {
        /// <summary>
        /// Source of the Factory used to build each collection on first access.
        /// </summary>
        private Root m_Root;

        private FendeZo.PermissionTypes m_PermissionTypes;
        private FendeZo.AuthorizationObjectTypes m_AuthorizationObjectTypes;
        private FendeZo.SsoPropertyDataTypes m_SsoPropertyDataTypes;

        internal TypeInfo(Root root)
        {
            m_Root = root;
        }

        public FendeZo.PermissionTypes PermissionTypes
        {
            [Description("Returns the main PermissionTypes collection. It's containing all permissiontypes defined in the repository.")]
            [DispId(107100)]
            get
            {
                try
                {
                    // Null until the first read; once set, the field is never cleared, so later
                    // reads skip the factory.
                    if (m_PermissionTypes == null)
                    {
                        // The field is set before Init runs, so if Init throws, later reads return
                        // this same collection without calling Init again.
                        m_PermissionTypes = m_Root.Factory.CreatePermissionTypes(null, false);
                        m_PermissionTypes.Init(string.Empty);
                    }
                    return m_PermissionTypes;
                }
                catch (System.Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
        }

        public FendeZo.AuthorizationObjectTypes AuthorizationObjectTypes
        {
            [Description("Returns the main AuthorizationObjectTypes collection. It's containing all authorizationobjecttypes defined in the repository.")]
            [DispId(100800)]
            get
            {
                try
                {
                    if (m_AuthorizationObjectTypes == null)
                    {
                        // As with PermissionTypes, it is created with a null first argument and
                        // false, then loaded via Init(string.Empty) after the field is assigned.
                        m_AuthorizationObjectTypes = m_Root.Factory.CreateAuthorizationObjectTypes(null, false);
                        m_AuthorizationObjectTypes.Init(string.Empty);
                    }
                    return m_AuthorizationObjectTypes;
                }
                catch (System.Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
        }

        public FendeZo.SsoPropertyDataTypes SsoPropertyDataTypes
        {
            [Description("Returns the main SsoPropertyDataTypes collection. It's containing all ssopropertydatatypes defined in the repository.")]
            [DispId(113700)]
            get
            {
                try
                {
                    if (m_SsoPropertyDataTypes == null)
                    {
                        // Same order as the other two getters: assign first, then Init, so the
                        // cached object is kept even if its Init fails.
                        m_SsoPropertyDataTypes = m_Root.Factory.CreateSsoPropertyDataTypes(null, false);
                        m_SsoPropertyDataTypes.Init(string.Empty);
                    }
                    return m_SsoPropertyDataTypes;
                }
                catch (System.Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
        }
    }
}
