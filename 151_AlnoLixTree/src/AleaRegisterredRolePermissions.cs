using System;
using System.Collections;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
  /// <summary>
  /// Aggregation class of AleaRegisterredRolePermission.
  /// </summary>
  public class AleaRegisterredRolePermissions : DataCollectionBase
  {
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="Parent">
    /// object wich the collection belongs to.
    /// </param>
    /// <param name="ReadOnly">
    /// indicates whether the collection is READONLY.
    /// </param>
    protected internal AleaRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
    {
    }

    /// <summary>
    /// Indicize se rechercher par key auf cette collection
    /// </summary>
    /// <param name="key">
    /// key cherche
    /// </param>
    /// <returns>
    /// AleaRegisterredRolePermission or Nothing
    /// </returns>
    /// <remarks>
    /// See Vb6Colection::this
    /// </remarks>
    public AleaRegisterredRolePermission this[System.Guid key]
    {
      get
      {
        this.CheckTimeStamp();
        this.OnAccess();
        // A missing key gives null, which is returned as is unless the root asks indexers to
        // throw.
        object objAux = m_diction[key];
        if (objAux == null && this.Root().IndexerThrowsException)
          throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
        return (AleaRegisterredRolePermission)objAux;
      }
    }

    /// <summary>
    /// Indicize se rechercher par clef dans la liste par indices.
    /// </summary>
    /// <param name="Index">
    /// clef a retrouver.
    /// </param>
    /// <returns>
    /// element cherche.
    /// </returns>
    public AleaRegisterredRolePermission this[int Index]
    {
      get
      {
        //on passe par ici seulement si on fait un requery de ce tableau (3 methodes) ; sinon,
        //on ne perd pas de temps a remplir le tableau d'indices
        int i = -1;
        AleaRegisterredRolePermission item = null;
        // Without an order list, each call walks the enumerator from the start, so the position
        // follows dictionary enumeration order. An index out of range falls through and returns
        // null.
        if (m_orderlist == null)
        {
          AleaRegisterredRolePermissionsEnumerator itr = this.GetEnumerator();
          while (itr.MoveNext())
          {
            i += 1;
            item = itr.Current;
            if (i == Index)
              return item;
          }
        }
        else
        {
          //dans le cas ou il y aurait des modifications dans la collection, on rajoute un indice pour la ou les nouveaux elements
          if (Index >= m_orderlist.Count)
          {
            // Members added since the order list was built get the next free positions. With 3
            // entries (0..2) and two new members, they take 3 and 4, so existing indices stay
            // stable.
            foreach (DictionaryEntry de in m_diction)
            {
              DataObjectBase DO = (DataObjectBase)de.Value;
              Guid cle = DO.Identification();
              if (!m_orderlist.ContainsValue(cle))
                //l'ordre dans m_orderlist n'implique pas l'ordre de rechargement des objets car ce sont des clefs
                m_orderlist.Add(m_orderlist.Count, DO.Identification());
            }
          }
          if (Index < m_orderlist.Count)
          {
            System.Guid oid = m_orderlist[Index];
            // This goes back through the Guid indexer, so the timestamp check and the
            // IndexerThrowsException rule also apply to positional access.
            return this[oid];
          }
        }
        return null;
      }
    }

    /// <summary>
    /// Surcharge de GetEnumerator() pour typer plus facilement l'enumerateur
    /// de cette collection.
    /// </summary>
    /// <returns>
    /// la liste sous la forme d'un enumerateur
    /// </returns>
    public AleaRegisterredRolePermissionsEnumerator GetEnumerator()
    {
      this.CheckTimeStamp();
      this.OnAccess();
      return new AleaRegisterredRolePermissionsEnumerator(base.GetEnumerator());
    }

    /// <summary>
    /// Retourne un aggregat des éléments de cette collection qui ont été supprimés.
    /// </summary>
    /// <returns>
    /// une instance de AleaRegisterredRolePermissions ne comp??rtant que des
    /// elements obsol??tes (et perdus...) ou Nothing
    /// </returns>
    /// <remarks>
    /// r??cup??rer une instance d'un object ou d'une collection d'objet
    /// est rendu possible lorsqu'on effectue certaines op??rations, notamment
    /// Remove, Delete ou encore RefreshChilds.
    /// le contenu de la corbeille n'est pas dispo-
    /// nible tant qu'une R??actualisation n'est pas effectu??e dessus.
    /// 
    /// Voir l'aide et les commentaires de DataCollectionBase::Refresh
    /// eg
    ///      'on dispose d'un aggr??gat AleaRegisterredRolePermissions
    /// 
    /// 'on veut r??cup??rer les instances supprim??es via Remove ou Delete
    /// Dim AleaRegisterredRolePermissionsRemoved as AleaRegisterredRolePermissions = AleaRegisterredRolePermissions.RummageTrashcan
    /// </remarks>
    public AleaRegisterredRolePermissions RummageTrashcan()
    {
      this.CheckTimeStamp();
      this.OnAccess();
      AleaRegisterredRolePermissions Trash = new AleaRegisterredRolePermissions(null, true);
      Trash.m_isTrash = true;
      Trash.Root(this.Root());
      //on donne le meme where clause que l'agregat principal
      Trash.m_WhereClause = m_WhereClause;
      foreach (System.Collections.DictionaryEntry de in m_trashcan)
      {
        AleaRegisterredRolePermission localContrat = (AleaRegisterredRolePermission)de.Value;
        //test de securit??
        if (localContrat != null)
          Trash.m_diction.Add(localContrat.Identification(), localContrat);
      }
      //si on a le meme filtre pour l'aggr??gat 'Trashcan', on fait un
      //premier r??actualisation pour remplir ce dernier
      if (Trash.Count == 0)
      {
        try
        {
          Trash.Refresh(true);
          //on en profite pour r??actualiser la corbeille principale !
          //on alimente un peu plus le tableau de la corbeille principale au passage
          foreach (DataObjectBase localContrat in Trash)
            this.m_trashcan[localContrat.Identification()] = localContrat;
        }
        catch (Exception ex)
        {
          // A failed refresh is only logged. The trash stays empty and the method returns null.
          LOG.WriteError(ex);
        }
      }
      //un petit contr??le au cas ou le filtre correspond ?? aucun objet ?? l'aggr??gat...
      if (Trash.Count == 0)
        return null;
      return Trash;
    }

    /// <summary>
    /// Retourne le nom de l'objet traite par la collection.
    /// <seealso cref="AlnoLix.Tools.DataObject.DataCollectionBase">Retourne le nom de l'objet traite par la collection.</seealso>
    /// </summary>
    /// <returns>
    /// RegisterredModelRolePermission
    /// </returns>
    public override string ObjectType()
    {
      // This name is passed to the not-found and read-only exceptions.
      return "RegisterredModelRolePermission";
    }

    /// <summary>
    /// Retourne le nom de la colonne identifiant l'objet traite par la collection.
    /// <seealso cref="AlnoLix.Tools.DataObject.DataCollectionBase">Retourne le nom de l'objet traite par la collection.</seealso>
    /// </summary>
    /// <returns>
    /// ID
    /// </returns>
    internal override string IdentificationColumn()
    {
      // CreateMember reads the identifier from this column.
      return "ID";
    }

    /// <summary>
    /// Retourne "false" : la propriete Identifiant n'equivaut pas a une propriete CodeUtilisateur 
    /// </summary>
    internal override bool IsSsoMember()
    {
      return false;
    }

    /// <summary>
    /// Retourne "true" : l'objet traite par la collection dispose de parents ayant un type different.
    /// </summary>
    internal override bool MultipleParentType()
    {
      return true;
    }

    /// <summary>
    /// Returns "True" : l'objet traité par la collection peut être checkouté si 
    /// il l'objet traite la propriete CheckoutEnabled
    /// </summary>
    internal override bool CheckoutEnabled()
    {
      return true;
    }

    /// <summary>
    /// build an object and delegate its construction to a factory. 
    /// if the object is not valid and not checked out, refresh it from the data row.
    /// </summary>
    /// <param name="dr">
    /// data row of an AleaRegisterredRolePermission.
    /// see <see cref="AlnoLix.Tools.DataObject.DataCollectionBase">Generic.DataCollectionBase</see>
    /// </param>
    /// <returns>
    /// AleaRegisterredRolePermission
    /// </returns>
    protected internal override DataObjectBase CreateMember(DataRow dr)
    {
      // A value that is not GUID text throws here, before the factory is called.
      System.Guid ID = new Guid(dr[this.IdentificationColumn()].ToString());
      AleaRegisterredRolePermission retObject = this.Root().Factory.CreateAleaRegisterredRolePermission(ID, this, IsReadOnly);
      // The row is applied only to an object that is not valid and not checked out, so a
      // checked-out instance keeps its local state instead of being overwritten by database
      // values.
      if (retObject != null && !retObject.IsValid && !retObject.IsCheckedout)
        retObject.Refresh(dr);

      //attention a l'ordre : on donne le DataRow a l'objet puis seulement on altere
      //son status
      try
      {
        // Any failure here, such as a missing StampStatus column or a value that does not convert,
        // is swallowed. The object is then returned without InitStatus or PostInitialize.
        EObjectStatus m_StampStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
        //objet directement initialisé en base de donnée
        retObject.InitStatus(m_StampStatus, false);
        retObject.PostInitialize();
      }
      catch (Exception)
      {
      }
      return retObject;
    }

    /// <summary>
    /// force la creation d'un nouvel objet membre de cette collection
    /// </summary>
    /// <returns>
    /// AleaRegisterredRolePermission
    /// <seealso cref="AlnoLix.Tools.DataObject.DataCollectionBase.Add">AleaRegisterredRolePermissions.Add</seealso>
    /// </returns>
    public AleaRegisterredRolePermission Add()
    {
      return this.Add(Guid.NewGuid());
    }

    /// <summary>
    /// force la creation d'un nouvel objet membre de cette collection
    /// </summary>
    /// <param name="id">
    /// GUID a assigner a l'objet nouvellement cree
    /// </param>
    /// <returns>
    /// AleaRegisterredRolePermission
    /// <seealso cref="AlnoLix.Tools.DataObject.DataCollectionBase.Add">AleaRegisterredRolePermissions.Add</seealso>
    /// </returns>
    public AleaRegisterredRolePermission Add(Guid id)
    {
      // Unlike the read paths, Add does not call CheckTimeStamp.
      this.OnAccess();
      AleaRegisterredRolePermission retObject = null;
      // A read-only collection throws. If the factory returns null, null is returned and nothing
      // is added.
      if (!this.IsReadOnly)
      {
        //la creation de l'objet passe par la factory
        retObject = this.Root().Factory.CreateAleaRegisterredRolePermission(id, this, IsReadOnly);
        if (retObject != null)
        {
          //cet objet vient d'être créé, il a pour status EObjectStatus.Inserted
          retObject.InitStatus(EObjectStatus.Inserted, true);
          //a partir d'ici, on passe par l'objet lui-même pour savoir s'il a des parents
          //si c'est le cas, on peut remplir des cles etrangeres qui vont bien
          if (this.m_Parent is AleaRolePermission)
            retObject.AleaRolePermission = (AleaRolePermission)this.m_Parent;
          // PostInitialize runs after the status and parent are set and before the record joins
          // the collection.
          retObject.PostInitialize();
          //ajoute a la famille
          this.AddMemberToCollection(retObject);
        }
      }
      else
        throw new CollectionIsReadOnlyException(this.ObjectType());
      return retObject;
    }


    /// <summary>
    /// See DictionaryEntry.
    /// </summary>
    /// <alias>AleaRegisterredRolePermissionsEnumerator</alias>
    public class AleaRegisterredRolePermissionsEnumerator
    {
      /// <summary>
      /// See DictionaryEntry.
      /// </summary>
      /// <alias>baseEnumerator</alias>
      private IEnumerator baseEnumerator;

      /// <summary>
      /// See DictionaryEntry.
      /// </summary>
      /// <alias>AleaRegisterredRolePermissionsEnumerator</alias>
      public AleaRegisterredRolePermissionsEnumerator(IEnumerator baseEnum)
      {
        this.baseEnumerator = baseEnum;
      }

      /// <summary>
      /// See DictionaryEntry.
      /// </summary>
      /// <alias>MoveNext</alias>
      public bool MoveNext()
      {
        return this.baseEnumerator.MoveNext();
      }

      /// <summary>
      /// See DictionaryEntry.
      /// </summary>
      public AleaRegisterredRolePermission Current
      {
        get
        {
          object enumAux = this.baseEnumerator.Current;
          // The base enumerator yields DictionaryEntry items. A value of another type throws
          // InvalidCastException.
          return (AleaRegisterredRolePermission)((DictionaryEntry)enumAux).Value;
        }
      }

      /// <summary>
      /// See DictionaryEntry.
      /// </summary>
      /// <alias>Reset</alias>
      public void Reset()
      {
        this.baseEnumerator.Reset();
      }
    }
  }
}
