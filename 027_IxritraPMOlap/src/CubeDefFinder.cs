/*
 * Name lookup for the cube definition lists: CubeDefList.FindByName creates a CubeDefFinder
 * holding the search key and passes its FindName method to List<T>.Find as the match predicate.
 * FindName picks the element's concrete type by runtime type tests and compares that type's name
 * field with the key's ToString text, ignoring case. An element type with no branch makes FindName
 * throw InvalidOperationException.
 */
using System;

namespace Ixritra.PM.Olap
{
	/// <summary>
	/// Finds Cube Definition objects by their names
	/// </summary>
	/// <typeparam name="T"></typeparam>
	internal class CubeDefFinder<T>
	{
		/// <summary>
		/// Hold the object to find
		/// </summary>
		private Object _itemToFind;

        /// <summary>
        /// Constructor
        /// </summary>
		public CubeDefFinder(Object itemToFind)
		{
			// The key is kept as object and its ToString is called on every comparison, so a null
			// key throws NullReferenceException when the first element is tested.
			this._itemToFind = itemToFind;
		}

        /// <summary>
        /// Finds cube definition objects by their names
        /// </summary>
        /// <returns></returns>
        public Boolean FindName(T cubeDefObject)
		{
			// The branches test the runtime type of each element. A null element matches no
			// branch, so it reaches the final else, where GetType throws NullReferenceException.
			if (cubeDefObject is CubeDefDimensionData)
			{
				// The cast goes through Object because C# does not allow a direct cast from an
				// unconstrained T to a class type.
				CubeDefDimensionData dimension = (CubeDefDimensionData)(Object)cubeDefObject;

				// An ordinal ignore-case comparison treats "Sales" and "SALES" as equal. A null
				// Name compares below any non-null key, so it gives false.
				if (String.Compare(dimension.Name, _itemToFind.ToString(), StringComparison.OrdinalIgnoreCase) == 0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
				if (cubeDefObject is CubeDefCubeData)
				{
					CubeDefCubeData cube = (CubeDefCubeData)(Object)cubeDefObject;

					if (String.Compare(cube.Name, _itemToFind.ToString(), StringComparison.OrdinalIgnoreCase) == 0)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				else
					if (cubeDefObject is CubeDefAttributeData)
					{
						CubeDefAttributeData attribute = (CubeDefAttributeData)(Object)cubeDefObject;

						if (String.Compare(attribute.Name, _itemToFind.ToString(), StringComparison.OrdinalIgnoreCase) == 0)
						{
							return true;
						}
						else
						{
							return false;
						}
					}
					else
						if (cubeDefObject is CubeDefCalculationData)
						{
							CubeDefCalculationData calculation = (CubeDefCalculationData)(Object)cubeDefObject;

							if (String.Compare(calculation.Name, _itemToFind.ToString(), StringComparison.OrdinalIgnoreCase) == 0)
							{
								return true;
							}
							else
							{
								return false;
							}
						}
						else
							if (cubeDefObject is CubeDefLevelData)
							{
								CubeDefLevelData level = (CubeDefLevelData)(Object)cubeDefObject;

								if (String.Compare(level.Name, _itemToFind.ToString(), StringComparison.OrdinalIgnoreCase) == 0)
								{
									return true;
								}
								else
								{
									return false;
								}
							}
							else
								if (cubeDefObject is CubeDefMeasureData)
								{
									CubeDefMeasureData measure = (CubeDefMeasureData)(Object)cubeDefObject;

									if (String.Compare(measure.Name, _itemToFind.ToString(), StringComparison.OrdinalIgnoreCase) == 0)
									{
										return true;
									}
									else
									{
										return false;
									}
								}
								else
									if (cubeDefObject is CubeDefModelData)
									{
										CubeDefModelData databaseInDef = (CubeDefModelData)(Object)cubeDefObject;

										// A model is matched on DatabaseName rather than on
										// ModelName.
										if (String.Compare(databaseInDef.DatabaseName, _itemToFind.ToString(), StringComparison.OrdinalIgnoreCase) == 0)
										{
											return true;
										}
										else
										{
											return false;
										}
									}
									else
										if (cubeDefObject is CubeDefRoleData)
										{
											CubeDefRoleData role = (CubeDefRoleData)(Object)cubeDefObject;

											if (String.Compare(role.Name, _itemToFind.ToString(), StringComparison.OrdinalIgnoreCase) == 0)
											{
												return true;
											}
											else
											{
												return false;
											}
										}
										else
											if (cubeDefObject is CubeDefRoleUserData)
											{
												CubeDefRoleUserData user = (CubeDefRoleUserData)(Object)cubeDefObject;

												if (String.Compare(user.Name, _itemToFind.ToString(), StringComparison.OrdinalIgnoreCase) == 0)
												{
													return true;
												}
												else
												{
													return false;
												}
											}
											else
											{
												// This is reached for types such as
												// CubeDefMemberData. An empty list never calls the
												// predicate, so FindByName returns default(T)
												// without throwing.
												throw new InvalidOperationException("Finding objects by name for type " + cubeDefObject.GetType().Name + " has not been implemented yet.");
												
											}
		}
	}
}
