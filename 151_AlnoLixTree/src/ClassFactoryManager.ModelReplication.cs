namespace AlnoLix.Tree
{
	// #-----------------------------------------#
	// #      F A B R I C A   D E   O B J E T O S
	// #-----------------------------------------#
	//
	/// <summary>Implementa a Fabrica de objetos escenciais</summary>
	public sealed partial class ClassFactoryManager
	{
	    //
        // #-----------------------------------------#
        // #    M E T O D O S     // S T E P     H I S T O R Y
        // #-----------------------------------------#
        //
        internal ModelDimensionStepHistories CreateModelDimensionStepHistories(Root root, DataObjectBase Parent)
    	{
    		// History containers are built without arguments and wired afterwards by Init. They
    		// are not cached and get no ID here. The count rises only after Init returns, so an
    		// exception in Init leaves the count unchanged.
    		ModelDimensionStepHistories Result = m_FactoryModelling.CreateModelDimensionStepHistories();
    		if (Result != null)
    		{
    			// The root passed in is used, not m_Root, so a history can be attached to a root
    			// other than this factory's.
    			Result.Init(root, Parent);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // T Y P E
        // #-----------------------------------------#
        //
        internal ModelDimensionType CreateModelDimensionType(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            // The cache is checked first. If an object with this ID is already cached, that same
            // instance is returned as it is. Parent and ReadOnly are then ignored and the
            // modelling count is not raised. The explicit cast throws InvalidCastException if the
            // ID is cached under another type.
            ModelDimensionType Result = (ModelDimensionType)m_Root.Cache.GetObject( ID );
            if (Result == null)
            {
                Result = m_FactoryModelling.CreateModelDimensionType(Parent, ReadOnly);
                if (Result != null)
                {
                    // Only objects actually built here are counted. A cache hit or a null from the
                    // factory leaves m_ObjectCountModelling unchanged.
                    m_ObjectCountModelling = m_ObjectCountModelling + 1;
                    Result.Root(m_Root);
                    // The ID is set before AddObject, so the object enters the cache under the
                    // requested ID. A later call with the same ID then gets this instance back
                    // instead of building a duplicate.
                    Result.Identification(ID);
                    m_Root.Cache.AddObject( Result );
                }
            }
            return Result;
        }
        internal ModelDimensionTypes CreateModelDimensionTypes(DataObjectBase Parent, bool ReadOnly)
    	{
    		// Collections never consult the cache. Every call builds a new object with a fresh
    		// Guid and adds one more entry to the cache, so calling twice for the same Parent
    		// gives two distinct collections.
    		ModelDimensionTypes Result = m_FactoryModelling.CreateModelDimensionTypes( Parent, ReadOnly );
    		if (Result != null)
    		{
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    			Result.Root( m_Root );
    			// A new Guid is generated because callers supply no ID for a collection. This
    			// identity is not known before the call and cannot be used to find the collection
    			// again through a create method.
    			Result.Identification( System.Guid.NewGuid() );
    			m_Root.Cache.AddObject( Result );
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // D O C    E X C E L
        // #-----------------------------------------#
        //
        internal ModelDocumentationExcel CreateModelDocumentationExcel(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelDocumentationExcel Result = (ModelDocumentationExcel)m_Root.Cache.GetObject( ID );
            if (Result == null)
            {
                Result = m_FactoryModelling.CreateModelDocumentationExcel(Parent, ReadOnly);
                if (Result != null)
                {
                    m_ObjectCountModelling = m_ObjectCountModelling + 1;
                    Result.Root(m_Root);
                    Result.Identification(ID);
                    m_Root.Cache.AddObject( Result );
                }
            }
            return Result;
        }
        internal ModelDocumentationExcels CreateModelDocumentationExcels(DataObjectBase Parent, bool ReadOnly)
    	{
    		ModelDocumentationExcels Result = m_FactoryModelling.CreateModelDocumentationExcels( Parent, ReadOnly );
    		if (Result != null)
    		{
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    			Result.Root( m_Root );
    			Result.Identification( System.Guid.NewGuid() );
    			m_Root.Cache.AddObject( Result );
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // E X C E L    H I S T O R Y
        // #-----------------------------------------#
        //
        internal ModelDocumentationExcelHistory CreateModelDocumentationExcelHistory(Root root, DataObjectBase Parent)
    	{
    		// Single history records receive Parent at construction and their root through
    		// SetRoot, not through Root. They bypass the cache entirely, so every call yields a
    		// new record even for the same Parent.
    		ModelDocumentationExcelHistory Result = m_FactoryModelling.CreateModelDocumentationExcelHistory(Parent);
    		if (Result != null)
    		{
    			// SetRoot runs before the count is raised, so a record is counted only once its
    			// root is set.
    			Result.SetRoot(root);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        internal ModelDocumentationExcelHistories CreateModelDocumentationExcelHistories(Root root, DataObjectBase Parent)
    	{
    		// Same pattern as the other histories containers: build, then Init with the caller's
    		// root and Parent, then count.
    		ModelDocumentationExcelHistories Result = m_FactoryModelling.CreateModelDocumentationExcelHistories();
    		if (Result != null)
    		{
    			Result.Init(root, Parent);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // S T E P
        // #-----------------------------------------#
        //
        internal ModelDocumentationExcelStep CreateModelDocumentationExcelStep(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelDocumentationExcelStep Result = (ModelDocumentationExcelStep)m_Root.Cache.GetObject( ID );
            if (Result == null)
            {
                Result = m_FactoryModelling.CreateModelDocumentationExcelStep(Parent, ReadOnly);
                if (Result != null)
                {
                    m_ObjectCountModelling = m_ObjectCountModelling + 1;
                    Result.Root(m_Root);
                    Result.Identification(ID);
                    m_Root.Cache.AddObject( Result );
                }
            }
            return Result;
        }
        internal ModelDocumentationExcelSteps CreateModelDocumentationExcelSteps(DataObjectBase Parent, bool ReadOnly)
    	{
    		ModelDocumentationExcelSteps Result = m_FactoryModelling.CreateModelDocumentationExcelSteps( Parent, ReadOnly );
    		if (Result != null)
    		{
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    			Result.Root( m_Root );
    			Result.Identification( System.Guid.NewGuid() );
    			m_Root.Cache.AddObject( Result );
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // S T E P    H I S T O R Y
        // #-----------------------------------------#
        //
        internal ModelDocumentationExcelStepHistory CreateModelDocumentationExcelStepHistory(Root root, DataObjectBase Parent)
    	{
    		ModelDocumentationExcelStepHistory Result = m_FactoryModelling.CreateModelDocumentationExcelStepHistory(Parent);
    		if (Result != null)
    		{
    			Result.SetRoot(root);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        internal ModelDocumentationExcelStepHistories CreateModelDocumentationExcelStepHistories(Root root, DataObjectBase Parent)
    	{
    		ModelDocumentationExcelStepHistories Result = m_FactoryModelling.CreateModelDocumentationExcelStepHistories();
    		if (Result != null)
    		{
    			Result.Init(root, Parent);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // D O C    W O R D
        // #-----------------------------------------#
        //
        internal ModelDocumentationWord CreateModelDocumentationWord(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelDocumentationWord Result = (ModelDocumentationWord)m_Root.Cache.GetObject( ID );
            if (Result == null)
            {
                Result = m_FactoryModelling.CreateModelDocumentationWord(Parent, ReadOnly);
                if (Result != null)
                {
                    m_ObjectCountModelling = m_ObjectCountModelling + 1;
                    Result.Root(m_Root);
                    Result.Identification(ID);
                    m_Root.Cache.AddObject( Result );
                }
            }
            return Result;
        }
        internal ModelDocumentationWords CreateModelDocumentationWords(DataObjectBase Parent, bool ReadOnly)
    	{
    		ModelDocumentationWords Result = m_FactoryModelling.CreateModelDocumentationWords( Parent, ReadOnly );
    		if (Result != null)
    		{
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    			Result.Root( m_Root );
    			Result.Identification( System.Guid.NewGuid() );
    			m_Root.Cache.AddObject( Result );
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // W O R D    H I S T O R Y
        // #-----------------------------------------#
        //
        internal ModelDocumentationWordHistory CreateModelDocumentationWordHistory(Root root, DataObjectBase Parent)
    	{
    		ModelDocumentationWordHistory Result = m_FactoryModelling.CreateModelDocumentationWordHistory(Parent);
    		if (Result != null)
    		{
    			Result.SetRoot(root);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        internal ModelDocumentationWordHistories CreateModelDocumentationWordHistories(Root root, DataObjectBase Parent)
    	{
    		ModelDocumentationWordHistories Result = m_FactoryModelling.CreateModelDocumentationWordHistories();
    		if (Result != null)
    		{
    			Result.Init(root, Parent);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // F I E L D
        // #-----------------------------------------#
        //
        internal ModelField CreateModelField(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelField Result = (ModelField)m_Root.Cache.GetObject( ID );
            if (Result == null)
            {
                // Fields are shared by ID. Repeated calls for one ID return one object, whatever
                // Parent is passed.
                Result = m_FactoryModelling.CreateModelField(Parent, ReadOnly);
                if (Result != null)
                {
                    m_ObjectCountModelling = m_ObjectCountModelling + 1;
                    Result.Root(m_Root);
                    Result.Identification(ID);
                    m_Root.Cache.AddObject( Result );
                }
            }
            return Result;
        }
        internal ModelFields CreateModelFields(DataObjectBase Parent, bool ReadOnly)
    	{
    		ModelFields Result = m_FactoryModelling.CreateModelFields( Parent, ReadOnly );
    		if (Result != null)
    		{
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    			Result.Root( m_Root );
    			Result.Identification( System.Guid.NewGuid() );
    			m_Root.Cache.AddObject( Result );
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // F I E L D    H I S T O R Y
        // #-----------------------------------------#
        //
        internal ModelFieldHistory CreateModelFieldHistory(Root root, DataObjectBase Parent)
    	{
    		ModelFieldHistory Result = m_FactoryModelling.CreateModelFieldHistory(Parent);
    		if (Result != null)
    		{
    			Result.SetRoot(root);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        internal ModelFieldHistories CreateModelFieldHistories(Root root, DataObjectBase Parent)
    	{
    		ModelFieldHistories Result = m_FactoryModelling.CreateModelFieldHistories();
    		if (Result != null)
    		{
    			Result.Init(root, Parent);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // E X P O R T    F I L E
        // #-----------------------------------------#
        //
        internal ModelImportExport CreateModelImportExport(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelImportExport Result = (ModelImportExport)m_Root.Cache.GetObject( ID );
            if (Result == null)
            {
                Result = m_FactoryModelling.CreateModelImportExport(Parent, ReadOnly);
                if (Result != null)
                {
                    m_ObjectCountModelling = m_ObjectCountModelling + 1;
                    Result.Root(m_Root);
                    Result.Identification(ID);
                    m_Root.Cache.AddObject( Result );
                }
            }
            return Result;
        }
        internal ModelImportExports CreateModelImportExports(DataObjectBase Parent, bool ReadOnly)
    	{
    		ModelImportExports Result = m_FactoryModelling.CreateModelImportExports( Parent, ReadOnly );
    		if (Result != null)
    		{
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    			Result.Root( m_Root );
    			Result.Identification( System.Guid.NewGuid() );
    			m_Root.Cache.AddObject( Result );
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // E X P O R T    F I L E    H I S T O R Y
        // #-----------------------------------------#
        //
        internal ModelImportExportHistory CreateModelImportExportHistory(Root root, DataObjectBase Parent)
    	{
    		ModelImportExportHistory Result = m_FactoryModelling.CreateModelImportExportHistory(Parent);
    		if (Result != null)
    		{
    			Result.SetRoot(root);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        internal ModelImportExportHistories CreateModelImportExportHistories(Root root, DataObjectBase Parent)
    	{
    		ModelImportExportHistories Result = m_FactoryModelling.CreateModelImportExportHistories();
    		if (Result != null)
    		{
    			Result.Init(root, Parent);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // C O L U M N
        // #-----------------------------------------#
        //
        internal ModelImportExportColumn CreateModelImportExportColumn(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelImportExportColumn Result = (ModelImportExportColumn)m_Root.Cache.GetObject( ID );
            if (Result == null)
            {
                Result = m_FactoryModelling.CreateModelImportExportColumn(Parent, ReadOnly);
                if (Result != null)
                {
                    m_ObjectCountModelling = m_ObjectCountModelling + 1;
                    Result.Root(m_Root);
                    Result.Identification(ID);
                    m_Root.Cache.AddObject( Result );
                }
            }
            return Result;
        }
        internal ModelImportExportColumns CreateModelImportExportColumns(DataObjectBase Parent, bool ReadOnly)
    	{
    		ModelImportExportColumns Result = m_FactoryModelling.CreateModelImportExportColumns( Parent, ReadOnly );
    		if (Result != null)
    		{
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    			Result.Root( m_Root );
    			Result.Identification( System.Guid.NewGuid() );
    			m_Root.Cache.AddObject( Result );
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // C O L U M N    H I S T O R Y
        // #-----------------------------------------#
        //
        internal ModelImportExportColumnHistory CreateModelImportExportColumnHistory(Root root, DataObjectBase Parent)
    	{
    		ModelImportExportColumnHistory Result = m_FactoryModelling.CreateModelImportExportColumnHistory(Parent);
    		if (Result != null)
    		{
    			Result.SetRoot(root);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        internal ModelImportExportColumnHistories CreateModelImportExportColumnHistories(Root root, DataObjectBase Parent)
    	{
    		ModelImportExportColumnHistories Result = m_FactoryModelling.CreateModelImportExportColumnHistories();
    		if (Result != null)
    		{
    			Result.Init(root, Parent);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // M E M B E R
        // #-----------------------------------------#
        //
        internal ModelMember CreateModelMember(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelMember Result = (ModelMember)m_Root.Cache.GetObject( ID );
            if (Result == null)
            {
                // Members are shared by ID through the cache. Only the first creation counts.
                Result = m_FactoryModelling.CreateModelMember(Parent, ReadOnly);
                if (Result != null)
                {
                    m_ObjectCountModelling = m_ObjectCountModelling + 1;
                    Result.Root(m_Root);
                    Result.Identification(ID);
                    m_Root.Cache.AddObject( Result );
                }
            }
            return Result;
        }
        internal ModelMembers CreateModelMembers(DataObjectBase Parent, bool ReadOnly)
    	{
    		ModelMembers Result = m_FactoryModelling.CreateModelMembers( Parent, ReadOnly );
    		if (Result != null)
    		{
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    			Result.Root( m_Root );
    			Result.Identification( System.Guid.NewGuid() );
    			m_Root.Cache.AddObject( Result );
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // M E M B E R    H I S T O R Y
        // #-----------------------------------------#
        //
        internal ModelMemberHistory CreateModelMemberHistory(Root root, DataObjectBase Parent)
    	{
    		ModelMemberHistory Result = m_FactoryModelling.CreateModelMemberHistory(Parent);
    		if (Result != null)
    		{
    			Result.SetRoot(root);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        internal ModelMemberHistories CreateModelMemberHistories(Root root, DataObjectBase Parent)
    	{
    		ModelMemberHistories Result = m_FactoryModelling.CreateModelMemberHistories();
    		if (Result != null)
    		{
    			Result.Init(root, Parent);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // A T T R I B U T E
        // #-----------------------------------------#
        //
        internal ModelMemberAttributeValue CreateModelMemberAttributeValue(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelMemberAttributeValue Result = (ModelMemberAttributeValue)m_Root.Cache.GetObject( ID );
            if (Result == null)
            {
                Result = m_FactoryModelling.CreateModelMemberAttributeValue(Parent, ReadOnly);
                if (Result != null)
                {
                    m_ObjectCountModelling = m_ObjectCountModelling + 1;
                    Result.Root(m_Root);
                    Result.Identification(ID);
                    m_Root.Cache.AddObject( Result );
                }
            }
            return Result;
        }
        internal ModelMemberAttributeValues CreateModelMemberAttributeValues(DataObjectBase Parent, bool ReadOnly)
    	{
    		ModelMemberAttributeValues Result = m_FactoryModelling.CreateModelMemberAttributeValues( Parent, ReadOnly );
    		if (Result != null)
    		{
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    			Result.Root( m_Root );
    			Result.Identification( System.Guid.NewGuid() );
    			m_Root.Cache.AddObject( Result );
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // A T T R I B U T E    H I S T O R Y
        // #-----------------------------------------#
        //
        internal ModelMemberAttributeValueHistory CreateModelMemberAttributeValueHistory(Root root, DataObjectBase Parent)
    	{
    		ModelMemberAttributeValueHistory Result = m_FactoryModelling.CreateModelMemberAttributeValueHistory(Parent);
    		if (Result != null)
    		{
    			Result.SetRoot(root);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        internal ModelMemberAttributeValueHistories CreateModelMemberAttributeValueHistories(Root root, DataObjectBase Parent)
    	{
    		ModelMemberAttributeValueHistories Result = m_FactoryModelling.CreateModelMemberAttributeValueHistories();
    		if (Result != null)
    		{
    			Result.Init(root, Parent);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // R E L A T I O N
        // #-----------------------------------------#
        //
        internal ModelMemberRelation CreateModelMemberRelation(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelMemberRelation Result = (ModelMemberRelation)m_Root.Cache.GetObject( ID );
            if (Result == null)
            {
                // Relations are resolved by ID first. A cached instance keeps the parent it was
                // first created with.
                Result = m_FactoryModelling.CreateModelMemberRelation(Parent, ReadOnly);
                if (Result != null)
                {
                    m_ObjectCountModelling = m_ObjectCountModelling + 1;
                    Result.Root(m_Root);
                    Result.Identification(ID);
                    m_Root.Cache.AddObject( Result );
                }
            }
            return Result;
        }
        internal ModelMemberRelations CreateModelMemberRelations(DataObjectBase Parent, bool ReadOnly)
    	{
    		ModelMemberRelations Result = m_FactoryModelling.CreateModelMemberRelations( Parent, ReadOnly );
    		if (Result != null)
    		{
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    			Result.Root( m_Root );
    			Result.Identification( System.Guid.NewGuid() );
    			m_Root.Cache.AddObject( Result );
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // R E L A T I O N    H I S T O R Y
        // #-----------------------------------------#
        //
        internal ModelMemberRelationHistory CreateModelMemberRelationHistory(Root root, DataObjectBase Parent)
    	{
    		ModelMemberRelationHistory Result = m_FactoryModelling.CreateModelMemberRelationHistory(Parent);
    		if (Result != null)
    		{
    			Result.SetRoot(root);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        internal ModelMemberRelationHistories CreateModelMemberRelationHistories(Root root, DataObjectBase Parent)
    	{
    		ModelMemberRelationHistories Result = m_FactoryModelling.CreateModelMemberRelationHistories();
    		if (Result != null)
    		{
    			Result.Init(root, Parent);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // P A R A M E T E R
        // #-----------------------------------------#
        //
        internal ModelParameterFile CreateModelParameterFile(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelParameterFile Result = (ModelParameterFile)m_Root.Cache.GetObject( ID );
            if (Result == null)
            {
                // Parameter files follow the same cache-first, count-on-create rule.
                Result = m_FactoryModelling.CreateModelParameterFile(Parent, ReadOnly);
                if (Result != null)
                {
                    m_ObjectCountModelling = m_ObjectCountModelling + 1;
                    Result.Root(m_Root);
                    Result.Identification(ID);
                    m_Root.Cache.AddObject( Result );
                }
            }
            return Result;
        }
        internal ModelParameterFiles CreateModelParameterFiles(DataObjectBase Parent, bool ReadOnly)
    	{
    		ModelParameterFiles Result = m_FactoryModelling.CreateModelParameterFiles( Parent, ReadOnly );
    		if (Result != null)
    		{
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    			Result.Root( m_Root );
    			Result.Identification( System.Guid.NewGuid() );
    			m_Root.Cache.AddObject( Result );
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // P A R A M E T E R    H I S T O R Y
        // #-----------------------------------------#
        //
        internal ModelParameterFileHistory CreateModelParameterFileHistory(Root root, DataObjectBase Parent)
    	{
    		ModelParameterFileHistory Result = m_FactoryModelling.CreateModelParameterFileHistory(Parent);
    		if (Result != null)
    		{
    			Result.SetRoot(root);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        internal ModelParameterFileHistories CreateModelParameterFileHistories(Root root, DataObjectBase Parent)
    	{
    		ModelParameterFileHistories Result = m_FactoryModelling.CreateModelParameterFileHistories();
    		if (Result != null)
    		{
    			Result.Init(root, Parent);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // P R E F E R R E D     R O L E
        // #-----------------------------------------#
        internal ModelPreferredRole CreateModelPreferredRole(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
    	{
    		ModelPreferredRole Result = (ModelPreferredRole)m_Root.Cache.GetObject( ID );
    		if (Result == null)
    		{
    			// Preferred roles come from the project factory and are counted in
    			// m_ObjectCountProject, not in the modelling count.
    			Result = m_FactoryProject.CreateModelPreferredRole(Parent, ReadOnly);
    			if (Result != null)
    			{
    				// A cache hit does not raise the project count, just as in the modelling
    				// methods.
    				m_ObjectCountProject = m_ObjectCountProject + 1;
    				Result.Root(m_Root);
    				Result.Identification(ID);
    				m_Root.Cache.AddObject( Result );
    			}
    		}
    		return Result;
    	}

    	internal ModelPreferredRoles CreateModelPreferredRoles(DataObjectBase Parent, bool ReadOnly)
    	{
    	    // The project factory builds the collection. The count rises in m_ObjectCountProject,
    	    // and a new Guid is assigned on every call.
    	    ModelPreferredRoles Result = m_FactoryProject.CreateModelPreferredRoles( Parent, ReadOnly );
    		if (Result != null)
    		{
    			m_ObjectCountProject = m_ObjectCountProject + 1;
    			Result.Root( m_Root );
    			Result.Identification( System.Guid.NewGuid() );
    			m_Root.Cache.AddObject( Result );
    		}
    		return Result;

    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // H I S T O R Y     P R E F E R R E D     R O L E
        // #-----------------------------------------#
        //
        internal ModelPreferredRoleHistory CreateModelPreferredRoleHistory(Root root, DataObjectBase Parent)
    	{
    		// The history of a preferred role is also counted under the project area.
    		ModelPreferredRoleHistory Result = m_FactoryProject.CreateModelPreferredRoleHistory(Parent);
    		if (Result != null)
    		{
    			Result.SetRoot(root);
    			m_ObjectCountProject = m_ObjectCountProject + 1;
    		}
    		return Result;
    	}
        internal ModelPreferredRoleHistories CreateModelPreferredRoleHistories(Root root, DataObjectBase Parent)
    	{
    		// Project-area histories container: no cache entry and no ID, counted only after Init
    		// succeeds.
    		ModelPreferredRoleHistories Result = m_FactoryProject.CreateModelPreferredRoleHistories();
    		if (Result != null)
    		{
    			Result.Init(root, Parent);
    			m_ObjectCountProject = m_ObjectCountProject + 1;
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // R E G I S T E R     R O L E    P E R M I S S I O N 
        // #----------------------------------------
        internal ModelRegisterredRolePermission CreateModelRegisterredRolePermission(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
    	{
    		// Lookup by ID happens before creation, so permissions already cached keep their
    		// existing Parent and ReadOnly state.
    		ModelRegisterredRolePermission Result = (ModelRegisterredRolePermission)m_Root.Cache.GetObject( ID );
    		if (Result == null)
    		{
    			// Role permissions belong to the security area. They are built by
    			// m_FactorySecurity and counted in m_ObjectCountSecurity.
    			Result = m_FactorySecurity.CreateModelRegisterredRolePermission(Parent, ReadOnly);
    			if (Result != null)
    			{
    				m_ObjectCountSecurity = m_ObjectCountSecurity + 1;
    				Result.Root(m_Root);
    				Result.Identification(ID);
    				m_Root.Cache.AddObject( Result );
    			}
    		}
    		return Result;
    	}

    	internal ModelRegisterredRolePermissions CreateModelRegisterredRolePermissions( DataObjectBase Parent, bool ReadOnly )
    	{
    		// Each call registers a new security collection under a fresh Guid.
    		ModelRegisterredRolePermissions Result = m_FactorySecurity.CreateModelRegisterredRolePermissions( Parent, ReadOnly );
    		if (Result != null)
    		{
    			m_ObjectCountSecurity = m_ObjectCountSecurity + 1;
    			Result.Root( m_Root );
    			Result.Identification( System.Guid.NewGuid() );
    			m_Root.Cache.AddObject( Result );
    		}
    		return Result;

    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // H I S T O R Y  R O L E    P E R M I S S I O N 
        // #-----------------------------------------#
        //
        internal ModelRegisterredRolePermissionHistory CreateModelRegisterredRolePermissionHistory(Root root, DataObjectBase Parent)
    	{
    		// The history of a role permission is counted under security, matching the object it
    		// belongs to.
    		ModelRegisterredRolePermissionHistory Result = m_FactorySecurity.CreateModelRegisterredRolePermissionHistory(Parent);
    		if (Result != null)
    		{
    			Result.SetRoot(root);
    			m_ObjectCountSecurity = m_ObjectCountSecurity + 1;
    		}
    		return Result;
    	}
        internal ModelRegisterredRolePermissionHistories CreateModelRegisterredRolePermissionHistories(Root root, DataObjectBase Parent)
    	{
    		// Security histories container: built without arguments, then given root and Parent
    		// through Init.
    		ModelRegisterredRolePermissionHistories Result = m_FactorySecurity.CreateModelRegisterredRolePermissionHistories();
    		if (Result != null)
    		{
    			Result.Init(root, Parent);
    			m_ObjectCountSecurity = m_ObjectCountSecurity + 1;
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // R E P L I C A T I O N
        // #-----------------------------------------#
        //
        internal ModelReplication CreateModelReplication(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelReplication Result = (ModelReplication)m_Root.Cache.GetObject( ID );
            if (Result == null)
            {
                // Replication objects are modelling-area objects and use the same cache-first
                // rule. An existing ID returns the cached instance untouched.
                Result = m_FactoryModelling.CreateModelReplication(Parent, ReadOnly);
                if (Result != null)
                {
                    m_ObjectCountModelling = m_ObjectCountModelling + 1;
                    Result.Root(m_Root);
                    Result.Identification(ID);
                    m_Root.Cache.AddObject( Result );
                }
            }
            return Result;
        }
        internal ModelReplications CreateModelReplications(DataObjectBase Parent, bool ReadOnly)
    	{
    		// Like every collection here, this never reuses a cached instance.
    		ModelReplications Result = m_FactoryModelling.CreateModelReplications( Parent, ReadOnly );
    		if (Result != null)
    		{
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    			Result.Root( m_Root );
    			Result.Identification( System.Guid.NewGuid() );
    			m_Root.Cache.AddObject( Result );
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // R E P L I C A T I O N    H I S T O R Y 
        // #-----------------------------------------#
        //
        internal ModelReplicationHistory CreateModelReplicationHistory(Root root, DataObjectBase Parent)
    	{
    		ModelReplicationHistory Result = m_FactoryModelling.CreateModelReplicationHistory(Parent);
    		if (Result != null)
    		{
    			Result.SetRoot(root);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        internal ModelReplicationHistories CreateModelReplicationHistories(Root root, DataObjectBase Parent)
    	{
    		ModelReplicationHistories Result = m_FactoryModelling.CreateModelReplicationHistories();
    		if (Result != null)
    		{
    			Result.Init(root, Parent);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // R E P L I C A T I O N    I T E M
        // #-----------------------------------------#
        //
        internal ModelReplicationItem CreateModelReplicationItem(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelReplicationItem Result = (ModelReplicationItem)m_Root.Cache.GetObject( ID );
            if (Result == null)
            {
                Result = m_FactoryModelling.CreateModelReplicationItem(Parent, ReadOnly);
                if (Result != null)
                {
                    m_ObjectCountModelling = m_ObjectCountModelling + 1;
                    Result.Root(m_Root);
                    Result.Identification(ID);
                    m_Root.Cache.AddObject( Result );
                }
            }
            return Result;
        }
        internal ModelReplicationItems CreateModelReplicationItems(DataObjectBase Parent, bool ReadOnly)
    	{
    		ModelReplicationItems Result = m_FactoryModelling.CreateModelReplicationItems( Parent, ReadOnly );
    		if (Result != null)
    		{
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    			Result.Root( m_Root );
    			Result.Identification( System.Guid.NewGuid() );
    			m_Root.Cache.AddObject( Result );
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // R E P L I C A T I O N    I T E M    H I S T O R Y  
        // #-----------------------------------------#
        //
        internal ModelReplicationItemHistory CreateModelReplicationItemHistory(Root root, DataObjectBase Parent)
    	{
    		ModelReplicationItemHistory Result = m_FactoryModelling.CreateModelReplicationItemHistory(Parent);
    		if (Result != null)
    		{
    			Result.SetRoot(root);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        internal ModelReplicationItemHistories CreateModelReplicationItemHistories(Root root, DataObjectBase Parent)
    	{
    		ModelReplicationItemHistories Result = m_FactoryModelling.CreateModelReplicationItemHistories();
    		if (Result != null)
    		{
    			Result.Init(root, Parent);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // R E P L I C A T I O N    I T E M    P A R A M E T E R
        // #-----------------------------------------#
        //
        internal ModelReplicationItemParameter CreateModelReplicationItemParameter(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelReplicationItemParameter Result = (ModelReplicationItemParameter)m_Root.Cache.GetObject( ID );
            if (Result == null)
            {
                Result = m_FactoryModelling.CreateModelReplicationItemParameter(Parent, ReadOnly);
                if (Result != null)
                {
                    m_ObjectCountModelling = m_ObjectCountModelling + 1;
                    Result.Root(m_Root);
                    Result.Identification(ID);
                    m_Root.Cache.AddObject( Result );
                }
            }
            return Result;
        }
        internal ModelReplicationItemParameters CreateModelReplicationItemParameters(DataObjectBase Parent, bool ReadOnly)
    	{
    		ModelReplicationItemParameters Result = m_FactoryModelling.CreateModelReplicationItemParameters( Parent, ReadOnly );
    		if (Result != null)
    		{
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    			Result.Root( m_Root );
    			Result.Identification( System.Guid.NewGuid() );
    			m_Root.Cache.AddObject( Result );
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // R E P L I C A T I O N    I T E M    P A R A M E T E R    H I S T O R Y
        // #-----------------------------------------#
        //
        internal ModelReplicationItemParameterHistory CreateModelReplicationItemParameterHistory(Root root, DataObjectBase Parent)
    	{
    		ModelReplicationItemParameterHistory Result = m_FactoryModelling.CreateModelReplicationItemParameterHistory(Parent);
    		if (Result != null)
    		{
    			Result.SetRoot(root);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        internal ModelReplicationItemParameterHistories CreateModelReplicationItemParameterHistories(Root root, DataObjectBase Parent)
    	{
    		ModelReplicationItemParameterHistories Result = m_FactoryModelling.CreateModelReplicationItemParameterHistories();
    		if (Result != null)
    		{
    			Result.Init(root, Parent);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // R E P L I C A T I O N    I T E M    T Y P E
        // #-----------------------------------------#
        //
        internal ModelReplicationItemType CreateModelReplicationItemType(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelReplicationItemType Result = (ModelReplicationItemType)m_Root.Cache.GetObject( ID );
            if (Result == null)
            {
                // Replication item types follow the cache-first rule. Their collection below is
                // created anew each time.
                Result = m_FactoryModelling.CreateModelReplicationItemType(Parent, ReadOnly);
                if (Result != null)
                {
                    m_ObjectCountModelling = m_ObjectCountModelling + 1;
                    Result.Root(m_Root);
                    Result.Identification(ID);
                    m_Root.Cache.AddObject( Result );
                }
            }
            return Result;
        }
        internal ModelReplicationItemTypes CreateModelReplicationItemTypes(DataObjectBase Parent, bool ReadOnly)
    	{
    		ModelReplicationItemTypes Result = m_FactoryModelling.CreateModelReplicationItemTypes( Parent, ReadOnly );
    		if (Result != null)
    		{
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    			Result.Root( m_Root );
    			Result.Identification( System.Guid.NewGuid() );
    			m_Root.Cache.AddObject( Result );
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // R E P L I C A T I O N    V A L U E
        // #-----------------------------------------#
        //
        internal ModelReplicationVariable CreateModelReplicationVariable(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelReplicationVariable Result = (ModelReplicationVariable)m_Root.Cache.GetObject( ID );
            if (Result == null)
            {
                Result = m_FactoryModelling.CreateModelReplicationVariable(Parent, ReadOnly);
                if (Result != null)
                {
                    m_ObjectCountModelling = m_ObjectCountModelling + 1;
                    Result.Root(m_Root);
                    Result.Identification(ID);
                    m_Root.Cache.AddObject( Result );
                }
            }
            return Result;
        }
        internal ModelReplicationVariables CreateModelReplicationVariables(DataObjectBase Parent, bool ReadOnly)
    	{
    		ModelReplicationVariables Result = m_FactoryModelling.CreateModelReplicationVariables( Parent, ReadOnly );
    		if (Result != null)
    		{
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    			Result.Root( m_Root );
    			Result.Identification( System.Guid.NewGuid() );
    			m_Root.Cache.AddObject( Result );
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // R E P L I C A T I O N    V A L U E    H I S T O R Y
        // #-----------------------------------------#
        //
        internal ModelReplicationVariableHistory CreateModelReplicationVariableHistory(Root root, DataObjectBase Parent)
    	{
    		ModelReplicationVariableHistory Result = m_FactoryModelling.CreateModelReplicationVariableHistory(Parent);
    		if (Result != null)
    		{
    			Result.SetRoot(root);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        internal ModelReplicationVariableHistories CreateModelReplicationVariableHistories(Root root, DataObjectBase Parent)
    	{
    		ModelReplicationVariableHistories Result = m_FactoryModelling.CreateModelReplicationVariableHistories();
    		if (Result != null)
    		{
    			Result.Init(root, Parent);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // R E P L I C A T I O N    V A L U E    S E T
        // #-----------------------------------------#
        //
        internal ModelReplicationVariableSet CreateModelReplicationVariableSet(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
        {
            ModelReplicationVariableSet Result = (ModelReplicationVariableSet)m_Root.Cache.GetObject( ID );
            if (Result == null)
            {
                // Same cache-first rule: a null from the factory returns null without caching or
                // counting.
                Result = m_FactoryModelling.CreateModelReplicationVariableSet(Parent, ReadOnly);
                if (Result != null)
                {
                    m_ObjectCountModelling = m_ObjectCountModelling + 1;
                    Result.Root(m_Root);
                    Result.Identification(ID);
                    m_Root.Cache.AddObject( Result );
                }
            }
            return Result;
        }
        internal ModelReplicationVariableSets CreateModelReplicationVariableSets(DataObjectBase Parent, bool ReadOnly)
    	{
    		ModelReplicationVariableSets Result = m_FactoryModelling.CreateModelReplicationVariableSets( Parent, ReadOnly );
    		if (Result != null)
    		{
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    			Result.Root( m_Root );
    			Result.Identification( System.Guid.NewGuid() );
    			m_Root.Cache.AddObject( Result );
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // R E P L I C A T I O N    V A L U E    S E T    H I S T O R Y
        // #-----------------------------------------#
        //
        internal ModelReplicationVariableSetHistory CreateModelReplicationVariableSetHistory(Root root, DataObjectBase Parent)
    	{
    		ModelReplicationVariableSetHistory Result = m_FactoryModelling.CreateModelReplicationVariableSetHistory(Parent);
    		if (Result != null)
    		{
    			Result.SetRoot(root);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        internal ModelReplicationVariableSetHistories CreateModelReplicationVariableSetHistories(Root root, DataObjectBase Parent)
    	{
    		ModelReplicationVariableSetHistories Result = m_FactoryModelling.CreateModelReplicationVariableSetHistories();
    		if (Result != null)
    		{
    			Result.Init(root, Parent);
    			m_ObjectCountModelling = m_ObjectCountModelling + 1;
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // R O L E
        // #-----------------------------------------#
        //
        internal ModelRole CreateModelRole(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
    	{
    		ModelRole Result = (ModelRole)m_Root.Cache.GetObject( ID );
    		if (Result == null)
    		{
    			// Roles come from the project factory and are counted in m_ObjectCountProject.
    			Result = m_FactoryProject.CreateModelRole(Parent, ReadOnly);
    			if (Result != null)
    			{
    				m_ObjectCountProject = m_ObjectCountProject + 1;
    				Result.Root(m_Root);
    				Result.Identification(ID);
    				m_Root.Cache.AddObject( Result );
    			}
    		}
    		return Result;
    	}

    	internal ModelRoles CreateModelRoles( DataObjectBase Parent, bool ReadOnly )
    	{
    	    // A new roles collection is built on every call, with its own Guid, and added to the
    	    // cache.
    	    ModelRoles Result = m_FactoryProject.CreateModelRoles( Parent, ReadOnly );
    		if (Result != null)
    		{
    			m_ObjectCountProject = m_ObjectCountProject + 1;
    			Result.Root( m_Root );
    			Result.Identification( System.Guid.NewGuid() );
    			m_Root.Cache.AddObject( Result );
    		}
    		return Result;
    	}
        //
        // #-----------------------------------------#
        // #    M E T O D O S     // H I S T O R Y    R O L E
        // #-----------------------------------------#
        //
        internal ModelRoleHistory CreateModelRoleHistory(Root root, DataObjectBase Parent)
    	{
    		// The history of a role is counted under the project area. It is not cached.
    		ModelRoleHistory Result = m_FactoryProject.CreateModelRoleHistory(Parent);
    		if (Result != null)
    		{
    			Result.SetRoot(root);
    			m_ObjectCountProject = m_ObjectCountProject + 1;
    		}
    		return Result;
    	}
	}
}
