/*
 * Abstract base deriving from ClientCollection that overrides its server, identity, creation,
 * validation and update hooks with placeholders. Each one returns null, the type's default or
 * false, or does nothing, and derived types override the hooks they need.
 */
using System.Threading;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Collections
{
	internal abstract class ClientCollectionContract<TId, TAdmin, TContract> : ClientCollection<TId, TAdmin, TContract> 
        where TAdmin : class
	{
		protected ClientCollectionContract()
			: base(null, LockRecursionPolicy.SupportsRecursion)
		{
		}

        protected override System.Collections.Generic.IEnumerable<TContract> ServerEnumerable {
			get { return null; }
        }

        protected override TAdmin GetLocal(TContract data)
		{
			return default(TAdmin);
		}

		protected override TId GetId(TContract data)
		{
			return default(TId);
		}

		protected override TId AddServer(TContract data)
		{
            return default(TId);
        }

		protected override void RemoveServer(TAdmin obj)
		{
		}

		protected override TAdmin Create(TContract data)
		{
			return default(TAdmin);
		}

		/// <summary>
		/// Every change is reported as invalid unless a subclass overrides this.
		/// </summary>
		protected override bool IsChangeDataValid(TContract data)
		{
			return false;
		}

		protected override void SetId(TContract data, TId id)
		{
		}

		protected override void UpdateLocal(TAdmin obj, TContract data)
		{
		}
	}
}
