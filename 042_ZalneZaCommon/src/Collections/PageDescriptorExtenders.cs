using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Collections
{
	/// <summary>
	/// Extensions for the page descriptor related types.
	/// </summary>
	public static class PageDescriptorExtenders
	{
		/// <summary>
		/// Paginates the specified items using the given <see cref="PageDescriptor"/>.
		/// The items are ordered by the descriptor's sort property when the items type has it,
		/// otherwise by the items themselves.
		/// </summary>
		/// <typeparam name="T">The items type.</typeparam>
		/// <param name="items">The items.</param>
		/// <param name="descriptor">The descriptor.</param>
		/// <returns>The paginated items.</returns>
		public static IEnumerable<T> Paginate<T>(this IEnumerable<T> items, PageDescriptor descriptor)
		{
			// Sorting by property only when the descriptor gives an order and a name; otherwise
			// the items themselves are compared.
			if (descriptor != null && descriptor.SortOrder != SortOrder.None && !string.IsNullOrEmpty(descriptor.SortProperty))
			{
				// Looks the name up on the static type T, so properties only on derived runtime
				// types are not found.
				var sortedProperty = typeof(T).GetProperty(descriptor.SortProperty);
				if (sortedProperty != null)
				{
					return items.Paginate(descriptor, v => sortedProperty.GetValue(v));
				}
			}

			// A null provider makes the overload sort by the items themselves when an order is
			// set.
			return items.Paginate<T, object>(descriptor, null);
		}

		/// <summary>
		/// Paginates the specified query using the given <see cref="PageDescriptor"/>.
		/// </summary>
		/// <param name="items">The items.</param>
		/// <param name="descriptor">The descriptor.</param>
		/// <returns>The paginated items.</returns>
		/// <exception cref="NotSupportedException">If the <paramref name="descriptor"/> specifies a sort order.</exception>
		public static IQueryable<T> PaginateQuery<T>(this IQueryable<T> items, PageDescriptor descriptor)
		{
			if (items == null)
			{
				return null;
			}

			// The cast adds nothing to the declared type; a null descriptor returns the query
			// unchanged.
			PageDescriptor pageDescriptor = descriptor;
			if (pageDescriptor == null)
			{
				return items;
			}

			Validation.Validation.Validate(pageDescriptor);

			long skip = 0;
			var take = pageDescriptor.PageSize;

			if (pageDescriptor.Page > 1)
			{
				if (pageDescriptor.Page != int.MaxValue)
				{
					// Computed in long to avoid int overflow, then capped: PageSize 50, Page 3
					// skips 100 items.
					skip = (long)pageDescriptor.PageSize * (pageDescriptor.Page - 1);

					if (skip > int.MaxValue)
					{
						skip = int.MaxValue;
					}
				}
				else
				{
					// Page int.MaxValue skips int.MaxValue items, which in practice yields an
					// empty page.
					skip = int.MaxValue;
				}
			}

			// Validation and skip are computed first, so an invalid descriptor fails before the
			// sort check.
			if (pageDescriptor.SortOrder != SortOrder.None)
			{
				// Due to the fact we are working with IQueryable generated from Linq-to-XML queries, composite selectors(Table, InfoLine, FieldName) - 
				// it is not supported to apply OrderBy upon IQueryable<T> where T is not Primitive
				throw new NotSupportedException("Ordering of IQueryable source not supported.");
			}

			return items.Skip((int)skip).Take(take);
		}

		/// <summary>
		/// Paginates the specified items using the given <see cref="PageDescriptor"/> and order property provider.
		/// Provide the <paramref name="orderProperyProvider"/> if the <see cref="PageDescriptor.SortProperty"/> does not exist.
		/// </summary>
		/// <typeparam name="T">The items type.</typeparam>
		/// <param name="items">The items.</param>
		/// <param name="descriptor">The descriptor.</param>
		/// <param name="orderProperyProvider">The order propery provider.</param>
		/// <returns>The paginated items.</returns>
		public static IEnumerable<T> Paginate<T, TOrderProperty>(this IEnumerable<T> items, PageDescriptor descriptor,
																 Func<T, TOrderProperty> orderProperyProvider)
		{
			if (items == null)
			{
				// A null sequence gives an empty result rather than null, unlike PaginateQuery.
				return Enumerable.Empty<T>();
			}

			if (descriptor == null)
			{
				return items;
			}

			Validation.Validation.Validate(descriptor);

			long skip = 0;
			var take = descriptor.PageSize;

			if (descriptor.Page > 1)
			{
				if (descriptor.Page != int.MaxValue)
				{
					// Page 1 or less skips nothing; PageSize 20, Page 4 gives skip 60, capped at
					// int.MaxValue.
					skip = (long)descriptor.PageSize * (descriptor.Page - 1);

					if (skip > int.MaxValue)
					{
						skip = int.MaxValue;
					}
				}
				else
				{
					skip = int.MaxValue;
				}
			}

			if (descriptor.SortOrder != SortOrder.None)
			{
				if (orderProperyProvider != null)
				{
					if (descriptor.SortOrder == SortOrder.Ascending)
					{
						items = items.OrderBy(orderProperyProvider);
					}
					else
					{
						items = items.OrderByDescending(orderProperyProvider);
					}
				}
				else
				{
					if (descriptor.SortOrder == SortOrder.Ascending)
					{
						// Sorting by the items themselves needs T to be comparable, or the default
						// comparer fails when enumerated.
						items = items.OrderBy(v => v);
					}
					else
					{
						items = items.OrderByDescending(v => v);
					}
				}
			}

			// Sorting happens before Skip and Take, so the page is cut from the ordered sequence.
			return items.Skip((int)skip).Take(take);
		}
	}
}
