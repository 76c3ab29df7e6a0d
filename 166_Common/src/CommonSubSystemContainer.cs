/*
 * Keeps event subscriptions between a connection's common-subsystem variables and this object's
 * handlers, skipped for framework-type applications. The constructor attaches handlers to the
 * variable collection and to each variable already in it. Detach removes the same handlers by
 * walking the collection again, so it reaches the variables present at that moment.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using EltaNor.Common;
using AlnoLix.ObjectModel;
using QuateTo.ObjectModel;

[StructLayout(LayoutKind.Auto)]
internal unsafe partial class CommonSubSystemContainer
{
    /// <summary>
    /// Read again in Detach to repeat the application-type check and to reach the same variables
    /// collection.
    /// </summary>
    private IApplicationConnection m_pConnection;
    private CMTBridgeCallbacks* m_pCallbacks;

    public unsafe CommonSubSystemContainer(IApplicationConnection pConnection, CMTBridgeCallbacks* pCallbacks)
    {
        m_pConnection = pConnection;
        m_pCallbacks = pCallbacks;

        /// filter for OPFS preview, on client variables are not exist
        if (pConnection.Parent.ApplicationInfo.Type != ApplicationType.FRAMEWORK)
        {
            IVariables pVariables = m_pConnection.CommonSubSystem.Variables;
            pVariables.Added += OnVariableAdded;
            pVariables.Refreshed += OnVariablesRefreshed;

            // Only the variables already in the collection are walked here.
            using (IEnumerator<IVariable> iter = pVariables.GetEnumerator())
            {
                while (iter.MoveNext())
                    SubscribeEvents(iter.Current);
            }
        }
    }

    public void Detach()
    {
        /// filter for OPFS preview, on client variables are not exist
        if (m_pConnection.Parent.ApplicationInfo.Type != ApplicationType.FRAMEWORK)
        {
            IVariables pVariables = m_pConnection.CommonSubSystem.Variables;
            pVariables.Added -= this.OnVariableAdded;
            pVariables.Refreshed -= this.OnVariablesRefreshed;

            using (IEnumerator<IVariable> iter = pVariables.GetEnumerator())
            {
                while (iter.MoveNext())
                    UnSubscribeEvents(iter.Current);
            }
        }
    }

    /// <summary>
    /// Attaches four handlers; UnSubscribeEvents must remove the same four, otherwise the variable
    /// keeps delegates that point back to this object.
    /// </summary>
    private void SubscribeEvents(IVariable pVariable)
    {
        pVariable.Refreshed += OnVariableRefreshed;
        pVariable.Updated += OnVariableUpdated;
        pVariable.Deleted += OnVariableDeleted;
        pVariable.ValueChanged += OnVariableValueChanged;
    }

    private void UnSubscribeEvents(IVariable pVariable)
    {
        pVariable.Refreshed -= OnVariableRefreshed;
        pVariable.Updated -= OnVariableUpdated;
        pVariable.Deleted -= OnVariableDeleted;
        pVariable.ValueChanged -= OnVariableValueChanged;
    }
}
