using System;
using System.Data;
using AlnoLix.Tools;
using System.Collections.Generic;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree {
	/// <summary>
	/// Collection of ModelDimensionAttributeTable objects; members are built through the root
	/// factory so that a subclassed factory can supply its own types.
	/// </summary>
	public class ModelDimensionAttributeTables : DataCollectionBase<ModelDimensionAttributeTable> {
		/* Constructor */
		protected internal ModelDimensionAttributeTables(DataObjectBase Parent, Boolean ReadOnly) : base(Parent, ReadOnly) {
		}
		/// <summary>
		/// Gibt alle Model DimensionAttribute Tables im Papierkorb wieder und aktualisiert ggf. den Papierkorb.
		/// </summary>
		public ModelDimensionAttributeTables RummageTrashcan() {
			CheckTimeStamp();
			OnAccess();

			// Liste mit Model DimensionAttribute Tables im Papierkorb erzeugen
			ModelDimensionAttributeTables trash = new ModelDimensionAttributeTables(null, true);
			trash.IsTrash = true;
			trash.Root(Root());
			trash.WhereClause = WhereClause;
			// Entries cached in TrashCan are reused first; null values are skipped so they never
			// reach the result dictionary.
			foreach (KeyValuePair<Guid, ModelDimensionAttributeTable> pair in TrashCan) {
				if (pair.Value != null) {
					trash.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
				}
			}

			// Den Papierkorb ggf. initialisieren
			if (trash.Count == 0) {
				// The database is read only when the cache gave nothing. A failed read is logged
				// and not rethrown, so the caller simply receives null.
				try {
					trash.Refresh(true);
					foreach (ModelDimensionAttributeTable Member in trash) {
						// The indexer assignment overwrites entries, so an identification already
						// present in TrashCan does not throw.
						TrashCan[Member.Identification()] = Member;
					}
				} catch (Exception E) {
					ApplicationContext.Log.Error(GetType(), E);
				}
			}

			// Auf Ergebnis prüfen
			if (trash.Count == 0) {
				// An empty trash is reported as null rather than as an empty collection, so
				// callers must check for null.
				return null;
			}

			return trash;
		}

		/* Methods */
		public override string ObjectType() {
			return "ModelDimensionAttributeTable";
		}
		internal override string IdentificationColumn() {
			return "ID";
		}
		internal override bool IsSsoMember() {
			return false;
		}
		internal override bool MultipleParentType() {
			return true;
		}
		internal override bool CheckoutEnabled() {
			return true;
		}
		protected internal override ModelDimensionAttributeTable CreateMember(DataRow dr) {
			// The ID column must hold text that parses as a Guid; otherwise the Guid constructor
			// throws before any member is created.
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
			ModelDimensionAttributeTable member = Root().Factory.CreateModelDimensionAttributeTable(id, this, IsReadOnly);

			// Die Datensätze, die von den eben erzeugten ModelDimensionAttributeTable-Objekte umgeben sind, werden anstelle der Datenbank verwendet
			if (member != null && !member.IsValid && !member.IsCheckedout) {
				member.Refresh(dr);
			}
			// Den Status der erzeugten Objekte aktualisieren
			try {
				// If StampStatus is missing or not numeric, the exception is swallowed and the
				// member is returned without InitStatus or PostInitialize having run.
				EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				member.InitStatus(status, false);
				member.PostInitialize();
			} catch (Exception) {
				// nothing to do
			}
			return member;
		}
		/// <summary>
		/// Erzeugt einen neuen ModelDimensionAttributeTable.
		/// </summary>
		/// <returns>Der neu erzeugte ModelDimensionAttributeTable.</returns>	
		public ModelDimensionAttributeTable Add() {
			return Add(Guid.NewGuid());
		}
		/// <summary>
		/// Erzeugt einen neuen ModelDimensionAttributeTable.
		/// </summary>
		/// <returns>Der neu erzeugte ModelDimensionAttributeTable.</returns>	
		public ModelDimensionAttributeTable Add(Guid id) {
			// Set Access
			OnAccess();

			// Neuen Member erzeugen
			ModelDimensionAttributeTable newMember = null;
			// A read-only collection throws instead of returning null; null is returned only when
			// the factory yields no member.
			if (!IsReadOnly) {
				ModelDimensionAttributeTable member = Root().Factory.CreateModelDimensionAttributeTable(id, this, IsReadOnly);
				if (member != null) {
					// Os setzen
					member.InitStatus(EObjectStatus.Inserted, true);

					// Props setzen
					if (ParentObject is ModelDimension) {
						member.ModelDimension = (ModelDimension)ParentObject;
					}
					member.PostInitialize();

					// Hinzufügen
					AddMemberToCollection(member);

					// Result
					newMember = member;
				}
			} else {
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			return newMember;
		}
	}
}
