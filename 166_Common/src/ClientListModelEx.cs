/*
 * Bridges a managed client list model and a native CClientListData block. It keeps the native
 * pointer plus a separate ClientListModel instance, and converts filter, sorting and
 * attribute-source settings between managed objects and native records. Each native record is
 * treated as a run of CTypedString slots, and each field is written to or read from a fixed slot
 * index. So the managed-to-native and native-to-managed overloads for one record type must use the
 * same numbering. Values read back become TypedString objects whose type is picked from the native
 * eType code.
 */
using System;
using QuaneRa.Executor.ListObjectModel;

internal unsafe partial class ClientListModelEx : QuaneRa.Executor.ListObjectModel.ClientListModel
{
    /// <summary>
    /// Native list data; it is null when the parameterless constructor is used, and then UpdateList
    /// does nothing.
    /// </summary>
    private CClientListData* m_pData;
    /// <summary>
    /// Instance handed out and replaced through Model, kept apart from the base-class part of this
    /// object.
    /// </summary>
    private QuaneRa.Executor.ListObjectModel.ClientListModel m_pModel;

    public unsafe ClientListModelEx(CClientListData* pData)
    {
        m_pData = pData;
        m_pModel = new QuaneRa.Executor.ListObjectModel.ClientListModel();
        // Update is called only from this constructor, so an object built without native data does
        // not call it here.
        this.Update();
    }

    public unsafe ClientListModelEx()
    {
        m_pData = null;
        m_pModel = new QuaneRa.Executor.ListObjectModel.ClientListModel();
    }

    public QuaneRa.Executor.ListObjectModel.ClientListModel Model
    {
        get { return m_pModel; }
        set { m_pModel = value; }
    }

    /// <summary>
    /// Forwards to the overload that takes the native pointer, guarded against the null left by the
    /// parameterless constructor.
    /// </summary>
    public unsafe void UpdateList()
    {
        if (m_pData != null)
            UpdateList(m_pData);
    }

    #region Marshaling
    /// <summary>
    /// Writes eleven settings into slots 0 through 10 by casting the record pointer to
    /// CTypedString* and stepping one slot per field; for example, slot 3 is at pTarget plus three
    /// CTypedString sizes.
    /// </summary>
    private unsafe void Convert(DataSpaceData pSource, CDataSpaceData* pTarget)
    {
        Convert(pSource.Operator1, (CTypedString*)(pTarget) + 0);
        Convert(pSource.Operator2, (CTypedString*)(pTarget) + 1);
        Convert(pSource.CompareWith1, (CTypedString*)(pTarget) + 2);
        Convert(pSource.CompareWith2, (CTypedString*)(pTarget) + 3);
        Convert(pSource.JustExistingCells, (CTypedString*)(pTarget) + 4);
        Convert(pSource.JustRootMembers, (CTypedString*)(pTarget) + 5);
        Convert(pSource.ValueFunction, (CTypedString*)(pTarget) + 6);
        Convert(pSource.TextFilterCube, (CTypedString*)(pTarget) + 7);
        Convert(pSource.TextFilterEnabled, (CTypedString*)(pTarget) + 8);
        Convert(pSource.DataFilterEnabled, (CTypedString*)(pTarget) + 9);
        // DataFilterCube is addressed as slot 10; both directions use this same slot and must
        // change together.
        Convert(pSource.DataFilterCube, (CTypedString*)(pTarget) + 10);
    }

    /// <summary>
    /// Uses the same slot scheme with ten slots, 0 to 9, which the native-to-managed overload below
    /// reads back in the same order.
    /// </summary>
    private unsafe void Convert(SortingData pSource, CSortingData* pTarget)
    {
        Convert(pSource.Type, (CTypedString*)(pTarget) + 0);
        Convert(pSource.Function, (CTypedString*)(pTarget) + 1);
        Convert(pSource.SortBy, (CTypedString*)(pTarget) + 2);
        Convert(pSource.CubeField, (CTypedString*)(pTarget) + 3);
        Convert(pSource.MemberProperty, (CTypedString*)(pTarget) + 4);
        Convert(pSource.Ascending, (CTypedString*)(pTarget) + 5);
        Convert(pSource.JustRootMembers, (CTypedString*)(pTarget) + 6);
        Convert(pSource.DataFilterType, (CTypedString*)(pTarget) + 7);
        Convert(pSource.AliasDuplicity, (CTypedString*)(pTarget) + 8);
        Convert(pSource.IndexDuplicity, (CTypedString*)(pTarget) + 9);
    }
    /// <summary>
    /// Uses slots 0 to 2, matching the reader overload for attribute sources.
    /// </summary>
    private unsafe void Convert(AttributeSourceData pSource, CAttributeSourceData* pTarget)
    {
        Convert(pSource.Field, (CTypedString*)(pTarget) + 0);
        Convert(pSource.Enabled, (CTypedString*)(pTarget) + 1);
        Convert(pSource.Cube, (CTypedString*)(pTarget) + 2);
    }

    /// <summary>
    /// Builds a new DataSpaceData from the eleven slots the writer fills; changing an index here
    /// without changing the writer would swap settings.
    /// </summary>
    private unsafe DataSpaceData Convert(CDataSpaceData* pSource)
    {
        DataSpaceData pTarget = new DataSpaceData();
        pTarget.Operator1 = Convert((CTypedString*)(pSource) + 0);
        pTarget.Operator2 = Convert((CTypedString*)(pSource) + 1);
        pTarget.CompareWith1 = Convert((CTypedString*)(pSource) + 2);
        pTarget.CompareWith2 = Convert((CTypedString*)(pSource) + 3);
        pTarget.JustExistingCells = Convert((CTypedString*)(pSource) + 4);
        pTarget.JustRootMembers = Convert((CTypedString*)(pSource) + 5);
        pTarget.ValueFunction = Convert((CTypedString*)(pSource) + 6);
        pTarget.TextFilterCube = Convert((CTypedString*)(pSource) + 7);
        pTarget.TextFilterEnabled = Convert((CTypedString*)(pSource) + 8);
        pTarget.DataFilterEnabled = Convert((CTypedString*)(pSource) + 9);
        pTarget.DataFilterCube = Convert((CTypedString*)(pSource) + 10);
        return (pTarget);
    }

    /// <summary>
    /// Reads the ten sorting slots back into a new SortingData.
    /// </summary>
    private unsafe SortingData Convert(CSortingData* pSource)
    {
        SortingData pTarget = new SortingData();
        pTarget.Type = Convert((CTypedString*)(pSource) + 0);
        pTarget.Function = Convert((CTypedString*)(pSource) + 1);
        pTarget.SortBy = Convert((CTypedString*)(pSource) + 2);
        pTarget.CubeField = Convert((CTypedString*)(pSource) + 3);
        pTarget.MemberProperty = Convert((CTypedString*)(pSource) + 4);
        pTarget.Ascending = Convert((CTypedString*)(pSource) + 5);
        pTarget.JustRootMembers = Convert((CTypedString*)(pSource) + 6);
        pTarget.DataFilterType = Convert((CTypedString*)(pSource) + 7);
        pTarget.AliasDuplicity = Convert((CTypedString*)(pSource) + 8);
        pTarget.IndexDuplicity = Convert((CTypedString*)(pSource) + 9);
        return (pTarget);
    }
    private unsafe AttributeSourceData Convert(CAttributeSourceData* pSource)
    {
        AttributeSourceData pTarget = new AttributeSourceData();
        pTarget.Field = Convert((CTypedString*)(pSource) + 0);
        pTarget.Enabled = Convert((CTypedString*)(pSource) + 1);
        pTarget.Cube = Convert((CTypedString*)(pSource) + 2);
        return (pTarget);
    }
    /// <summary>
    /// Maps eType 1 to eString and any other code, 0 included, to eExpr; the text is read by
    /// treating the slot pointer itself as a NativeCharBuffer*, so the buffer is read at the
    /// address where the slot starts.
    /// </summary>
    private unsafe TypedString Convert(CTypedString* pSource)
    {
        QuaneRa.Executor.ListObjectModel.ValueType valueType = pSource->eType == 1 ? QuaneRa.Executor.ListObjectModel.ValueType.eString : QuaneRa.Executor.ListObjectModel.ValueType.eExpr;
        TypedString result = new TypedString();
        result.Type = valueType;
        result.Value = new string(NativeInterop.GetString((NativeCharBuffer*)pSource));
        return (result);
    }
    #endregion
}
