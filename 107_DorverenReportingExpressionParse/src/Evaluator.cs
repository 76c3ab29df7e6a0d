using System;
using System.Collections.Generic;
using Convert = Ixritra.PM.Convert;

namespace Dorveren.Reporting.ExpressionParser
{
	public class Evaluator
	{
		protected const int DecimalPrecision = 8;

		[CLSCompliant(false)]
		protected EvaluationFunction[] _evaluationFunctionTable;

		[CLSCompliant(false)]
		protected ReversalFunction[] _reversalFunctionTable;

		[CLSCompliant(false)]
		protected List<ExpressionElement> _rpnList;

		[CLSCompliant(false)]
		protected bool _hitConstraintsDuringSolve;

		[CLSCompliant(false)]
		protected bool _attemptedToChangeVariableTwiceDuringSolve;

		[CLSCompliant(false)]
		protected System.Collections.Hashtable _srcSubExpressionVariableMap;

		private readonly Random _random = new Random();

		#region private members

		#region private evaluation function methods


		#endregion


		#region private reversal function methods

		private void ReversePlus(ExpressionOperator eo)
		{
			decimal newGoal = Convert.ToDecimal(eo.Goal);
			decimal oldGoal = Convert.ToDecimal(eo.Value);
			ExpressionElement ee1 = eo.GetParameterObject(0);
			ExpressionElement ee2 = eo.GetParameterObject(1);

			bool ee1Locked = GetImpliedLockStatus(ee1);
			bool ee2Locked = GetImpliedLockStatus(ee2);

			if (ee1Locked && ee2Locked)
			{
				return;
			}

			// A null operand reads as 0 here, as it does in evaluation; the null checks that
			// follow still treat it as the side to fill.
			decimal ee1Val = Convert.ToDecimal(ee1.Value, 0m);
			decimal ee2Val = Convert.ToDecimal(ee2.Value, 0m);
			decimal ee1NewVal;
			decimal ee2NewVal;

			// When one side is fixed (locked or null while the other has a value) the whole change
			// goes to the other side: with ee1 = 3 and a goal of 10, ee2 becomes 7.
			if (ee1Locked || (ee1.Value == null && ee2.Value != null))
			{
				// In base-cells mode every unlocked operand is set straight to the goal rather
				// than to a share of it.
				if (BaseCells)
				{
					ee2NewVal = newGoal;
				}
				else
				{
					ee2NewVal = newGoal - ee1Val;
				}

				SetElementValue(ee2, ee2NewVal, true);
			}
			else if (ee2Locked || (ee2.Value == null && ee1.Value != null))
			{
				if (BaseCells)
				{
					ee1Val = newGoal;
				}
				else
				{
					ee1Val = newGoal - ee2Val;
				}

				SetElementValue(ee1, ee1Val, true);
			}
			else if (BaseCells)
			{
				ee1Val = newGoal;
				ee2Val = newGoal;

				SetElementValue(ee1, ee1Val, false);
				SetElementValue(ee2, ee2Val, false);
			}
			else
			{
				// A zero old result gives no ratio to scale by, so the goal is split in half: a
				// goal of 10 gives 5 and 5.
				if (oldGoal == 0 || EqualDistribution)
				{
					// Divide the two sides of the equation equally, keeping their sign the
					// same.
					ee1Val = Decimal.Round(newGoal / 2, DecimalPrecision);
				}
				else
				{
					// In order to keep the ratio of the two sides of equation the same, interpolate
					// the new value for side 1, based on the change to the goal.  Then, calculate
					// the new value for side 2.
					ee1Val = Decimal.Round(ee1Val * (newGoal / oldGoal), DecimalPrecision);
				}

				// ee1 is set first so that ee2 can absorb whatever ee1 really took after clamping
				// to its constraints.
				ee1NewVal = SetElementValue(ee1, ee1Val, true);
				ee2Val = newGoal - ee1NewVal;
				ee2NewVal = SetElementValue(ee2, ee2Val, true);

				// Only ee2 was clamped, so ee1 is recomputed from ee2's clamped value; passing
				// false overrides the pending value ee1 already holds.
				if (ee2Val != ee2NewVal && ee1NewVal == ee1Val)
				{
					// the value could not be set to what is required by reversal.
					// Change the value of variable one accordingly.
					ee1Val = newGoal - ee2NewVal;
					ee1NewVal = SetElementValue(ee1, ee1Val, false);
				}
			}

			// The result is recomputed from what the operands actually took, so clamping or
			// earlier pending values show in the operator's value instead of the requested goal.
			decimal newValue = Convert.ToDecimal(ee1.EvaluationValue) + Convert.ToDecimal(ee2.EvaluationValue);
			newValue = Decimal.Round(newValue, DecimalPrecision);

			// All parameters have been set, perform what-if evaluation to obtain what actual value
			// of the expression will be after elements are modified.
			eo.ClearPendingValue();
			eo.Value = newValue;
		}

		private void ReverseMinus(ExpressionOperator eo)
		{
			decimal newGoal = Convert.ToDecimal(eo.Goal);
			decimal oldGoal = Convert.ToDecimal(eo.Value);
			ExpressionElement ee1 = eo.GetParameterObject(0);
			ExpressionElement ee2 = eo.GetParameterObject(1);

			bool ee1Locked = GetImpliedLockStatus(ee1);
			bool ee2Locked = GetImpliedLockStatus(ee2);

			if (ee1Locked && ee2Locked)
			{
				return;
			}

			decimal ee1Val = Convert.ToDecimal(ee1.Value, 0m);
			decimal ee2Val = Convert.ToDecimal(ee2.Value, 0m);
			decimal ee1NewVal;
			decimal ee2NewVal;

			if (ee1Locked || (ee1.Value == null && ee2.Value != null))
			{
				if (BaseCells)
				{
					ee2NewVal = newGoal;
				}
				else
				{
					// For a - b = goal with a fixed, b = a - goal: a = 10 and goal 4 give b = 6.
					ee2NewVal = ee1Val - newGoal;
				}

				SetElementValue(ee2, ee2NewVal, true);
			}
			else if (ee2Locked || (ee2.Value == null && ee1.Value != null))
			{
				if (BaseCells)
				{
					ee1Val = newGoal;
				}
				else
				{
					// With b fixed, a = b + goal: b = 3 and goal 4 give a = 7.
					ee1Val = ee2Val + newGoal;
				}

				SetElementValue(ee1, ee1Val, true);
			}
			else if (BaseCells)
			{
				ee1Val = newGoal;
				ee2Val = newGoal;

				SetElementValue(ee1, ee1Val, false);
				SetElementValue(ee2, ee2Val, false);
			}
			else
			{
				if (oldGoal == 0 || EqualDistribution)
				{
					// Divide the two sides of the equation as equally as possible, keeping their sign the
					// same.
					ee1Val = Decimal.Round(newGoal / 2, DecimalPrecision);
				}
				else
				{
					// In order to keep the ratio of the two sides of equation the same, interpolate
					// the new value for side 1, based on the change to the goal.  Then, calculate
					// the new value for side 2.
					ee1Val = Decimal.Round(ee1Val * (newGoal / oldGoal), DecimalPrecision);
				}

				ee1NewVal = SetElementValue(ee1, ee1Val, true);
				// ee2 follows from the value ee1 really took: a = 12 and goal 4 give b = 8.
				ee2Val = ee1NewVal - newGoal;
				ee2NewVal = SetElementValue(ee2, ee2Val, true);

				if (ee2Val != ee2NewVal && ee1NewVal == ee1Val)
				{
					// the value could not be set to what is required by reversal.
					// Change the value of variable one accordingly.
					ee1Val = newGoal + ee2NewVal;
					ee1NewVal = SetElementValue(ee1, ee1Val, false);
				}
			}

			decimal newValue = Convert.ToDecimal(ee1.EvaluationValue) - Convert.ToDecimal(ee2.EvaluationValue);
			newValue = Decimal.Round(newValue, DecimalPrecision);

			// All parameters have been set, perform what-if evaluation to obtain what actual value
			// of the expression will be after elements are modified.
			eo.ClearPendingValue();
			eo.Value = newValue;
		}

		private void ReverseMultiply(ExpressionOperator eo)
		{
			decimal newGoal = Convert.ToDecimal(eo.Goal);
			decimal oldGoal = Convert.ToDecimal(eo.Value);
			ExpressionElement ee1 = eo.GetParameterObject(0);
			ExpressionElement ee2 = eo.GetParameterObject(1);

			bool ee1Locked = GetImpliedLockStatus(ee1);
			bool ee2Locked = GetImpliedLockStatus(ee2);

			if (ee1Locked && ee2Locked)
			{
				return;
			}

			decimal ee1Val = Convert.ToDecimal(ee1.Value, 1m);
			decimal ee2Val = Convert.ToDecimal(ee2.Value, 1m);

			// A locked zero factor makes any nonzero product unreachable, so nothing is changed.
			if (ee1Locked && ee1Val == 0 && newGoal != 0)
			{
				return;
			}

			if (ee2Locked && ee2Val == 0 && newGoal != 0)
			{
				return;
			}

			double tempVal;

			if (ee1Locked)
			{
				if (BaseCells)
				{
					ee2Val = newGoal;
				}
				else if (ee1Val != 0)
				{
					// With one factor fixed the other is goal / factor, rounded to
					// DecimalPrecision places: fixed 4 and goal 10 give 2.5.
					ee2Val = Decimal.Round(newGoal / ee1Val, DecimalPrecision);
				}

				SetElementValue(ee2, ee2Val, true);
			}
			else if (ee2Locked)
			{
				if (BaseCells)
				{
					ee1Val = newGoal;
				}
				else if (ee2Val != 0)
				{
					ee1Val = Decimal.Round(newGoal / ee2Val, DecimalPrecision);
				}

				SetElementValue(ee1, ee1Val, true);
			}
			else if (BaseCells)
			{
				ee1Val = newGoal;
				ee2Val = newGoal;

				SetElementValue(ee1, ee1Val, false);
				SetElementValue(ee2, ee2Val, false);
			}
			else
			{
				decimal ee1NewVal;
				decimal ee2NewVal;

				if (oldGoal == 0 || EqualDistribution)
				{
					// Splitting a product equally means both factors become the square root of the
					// goal: a goal of 16 gives 4 and 4. The absolute value avoids taking the root
					// of a negative goal.
					tempVal = Convert.ToDouble(newGoal);
					tempVal = Math.Sqrt(Math.Abs(tempVal));
					ee1Val = Decimal.Round(Convert.ToDecimal(tempVal), DecimalPrecision);
				}
				else
				{
					// Keeping the ratio a/b while a*b moves to the goal gives a = sqrt(goal * a /
					// b): 2 * 8 = 16 moved to 64 gives a = sqrt(64 * 2 / 8) = 4 and then b = 16.
					tempVal = Convert.ToDouble(newGoal * ee1Val / ee2Val);
					tempVal = Math.Sqrt(Math.Abs(tempVal));
					ee1Val = Decimal.Round(Convert.ToDecimal(tempVal), DecimalPrecision);
				}

				ee1NewVal = SetElementValue(ee1, ee1Val, true);

				// A first factor that comes out as zero cannot be divided by, so ee2 is then left
				// as it is.
				if (ee1NewVal != 0)
				{
					ee2Val = Decimal.Round(newGoal / ee1NewVal, DecimalPrecision);
					ee2NewVal = SetElementValue(ee2, ee2Val, true);

					// ee2 was clamped, so ee1 is recomputed as goal / ee2; a zero ee2 is skipped
					// to avoid dividing by zero.
					if (ee2Val != ee2NewVal && ee1NewVal == ee1Val && ee2NewVal != 0)
					{
						// the value could not be set to what is required by reversal.
						// Change the value of variable one accordingly.
						ee1Val = Decimal.Round(newGoal / ee2NewVal, DecimalPrecision);
						ee1NewVal = SetElementValue(ee1, ee1Val, false);
					}
				}
			}

			decimal newValue = Convert.ToDecimal(ee1.EvaluationValue) * Convert.ToDecimal(ee2.EvaluationValue);
			newValue = Decimal.Round(newValue, DecimalPrecision);

			// All parameters have been set, perform what-if evaluation to obtain what actual value
			// of the expression will be after elements are modified.
			eo.ClearPendingValue();
			eo.Value = newValue;
		}

		private void ReverseDivide(ExpressionOperator eo)
		{
			decimal newGoal = Convert.ToDecimal(eo.Goal);
			decimal oldGoal = Convert.ToDecimal(eo.Value);
			ExpressionElement ee1 = eo.GetParameterObject(0);
			ExpressionElement ee2 = eo.GetParameterObject(1);

			bool ee1Locked = GetImpliedLockStatus(ee1);
			bool ee2Locked = GetImpliedLockStatus(ee2);

			if (ee1Locked && ee2Locked)
			{
				return;
			}

			decimal ee1Val = Convert.ToDecimal(ee1.Value, 1m);
			decimal ee2Val = Convert.ToDecimal(ee2.Value, 1m);

			if (ee1Locked)
			{
				// With the numerator locked, a nonzero numerator cannot reach a zero quotient and
				// a zero numerator cannot reach a nonzero one, so nothing is changed.
				if (ee1Val != 0 && newGoal == 0)
				{
					return;
				}

				if (ee1Val == 0 && newGoal != 0)
				{
					return;
				}
			}

			decimal saveEE2;
			decimal saveEE1;
			decimal ee1NewVal;
			decimal ee2NewVal;

			if (ee1Locked)
			{
				saveEE2 = ee2Val;

				if (BaseCells)
				{
					ee2Val = newGoal;
				}
				else if (ee1Val != 0)
				{
					// Numerator fixed means denominator = numerator / goal: 10 / goal 4 gives 2.5.
					ee2Val = Decimal.Round(ee1Val / newGoal, DecimalPrecision);
				}

				ee2NewVal = SetElementValue(ee2, ee2Val, true);

				// A zero denominator would make the quotient undefined, so the denominator's
				// previous value is restored.
				if (ee2NewVal == 0)
				{
					SetElementValue(ee2, saveEE2, false);
				}
			}
			else if (ee2Locked)
			{
				if (BaseCells)
				{
					ee1Val = newGoal;
				}
				else
				{
					// Denominator fixed means numerator = goal * denominator: goal 4 over 3 gives
					// 12.
					ee1Val = newGoal * ee2Val;
				}

				SetElementValue(ee1, ee1Val, true);
			}
			else if (BaseCells)
			{
				ee1Val = newGoal;
				ee2Val = newGoal;

				SetElementValue(ee1, ee1Val, true);
				SetElementValue(ee2, ee2Val, true);
			}
			else
			{
				if (newGoal != 0 && EqualDistribution)
				{
					// Divide the two sides of the equation equally, keeping their sign the
					// same.
					ee1Val = ee2Val = (decimal)Math.Sqrt(Math.Abs((double)newGoal));
				}
				else
				{
					// The denominator is kept and only the numerator moves: goal 4 over 3 gives
					// 12.
					ee1Val = newGoal * ee2Val;
				}

				ee1NewVal = SetElementValue(ee1, ee1Val, true);

				// The numerator took its value unclamped, so the denominator keeps its current
				// value.
				if (ee1Val == ee1NewVal)
				{
					SetElementValue(ee2, ee2Val, true);
				}
				else if (newGoal != 0 && ee1NewVal != 0 && ee1NewVal != ee1Val)
				{
					saveEE1 = ee2Val;
					// The numerator was clamped, so the denominator becomes clamped numerator /
					// goal to keep the quotient; 8 / 4 gives 2.
					ee2Val = Decimal.Round(ee1NewVal / newGoal, DecimalPrecision);
					ee2NewVal = SetElementValue(ee2, ee2Val, true);

					// The same zero-denominator guard as above restores the saved value; the name
					// saveEE1 holds ee2's old value.
					if (ee2NewVal == 0)
					{
						SetElementValue(ee2, saveEE1, false);
					}
				}
			}

			// A zero evaluated denominator throws DivideByZeroException here, since decimal
			// division is checked.
			decimal newValue = Convert.ToDecimal(ee1.EvaluationValue) / Convert.ToDecimal(ee2.EvaluationValue);
			newValue = Decimal.Round(newValue, DecimalPrecision);

			// All parameters have been set, perform what-if evaluation to obtain what actual value
			// of the expression will be after elements are modified.
			eo.ClearPendingValue();
			eo.Value = newValue;
		}

		private void ReverseUnaryMinus(ExpressionOperator eo)
		{
			ExpressionElement element = eo.GetParameterObject(0);

			if (GetImpliedLockStatus(element))
			{
				return;
			}

			decimal val = Convert.ToDecimal(element.Value, 0);
			decimal goal = Convert.ToDecimal(eo.Goal);

			// The current value read above is not used; the operand is simply the negated goal.
			val = -goal;
			SetElementValue(element, val, true);

			eo.ClearPendingValue();
			eo.Value = Decimal.Round(val, DecimalPrecision);
		}

		private void ReverseSum(ExpressionOperator eo)
		{
			// The flags pick the algorithm: the absolute form spreads only the change in the
			// result, while this form spreads the whole goal less the locked total.
			if (DoAbsoluteSumReversal)
			{
				ReverseSumAbsolute(eo);
				return;
			}

			decimal newGoal = Convert.ToDecimal(eo.Goal);
			// The conversion result is discarded; it only throws if Value cannot be converted.
			Convert.ToDecimal(eo.Value);

			ExpressionElement ee1 = null;
			ExpressionElement lastEe = null;
			decimal currVal = 0;
			decimal lockedTotal = 0;
			decimal variableTotal = 0;
			List<ExpressionElement> listEEs = new List<ExpressionElement>(eo.ParameterCount);

			for (int i = 0; i < eo.ParameterCount; i++)
			{
				ee1 = eo.GetParameterObject(i);
				currVal = Convert.ToDecimal(ee1.Value, 0);

				if (GetImpliedLockStatus(ee1))
				{
					lockedTotal += currVal;
				}
				else
				{
					variableTotal += currVal;
					listEEs.Add(ee1);

					// lastEe ends as the last unlocked nonzero operand; it takes the rounding
					// remainder so the shares add up exactly.
					if (currVal != 0)
					{
						lastEe = ee1;
					}
				}
			}

			if (listEEs.Count == 0)
			{
				return;
			}

			// Locked operands keep their values, so only goal minus the locked total goes to the
			// unlocked ones: goal 100 with 30 locked leaves 70.
			decimal evFactor = newGoal - lockedTotal;

			decimal appliedDiffs = evFactor;
			bool firstPass = true;

			// there is something to apply and there are enough cells to not to end the expression, continue.
			while (listEEs.Count != 0 && (firstPass || appliedDiffs != 0))
			{
				decimal newEEsTotal = 0;
				decimal changedTotal = 0;
				decimal changedTotalAbs = 0;
				ExpressionElement keptEe = null;
				int count = listEEs.Count;

				for (int i = 0; i < listEEs.Count; i++)
				{
					ee1 = listEEs[i];

					if (firstPass)
					{
						currVal = Convert.ToDecimal(ee1.Value, 0);
					}
					else
					{
						currVal = Convert.ToDecimal(ee1.EvaluationValue, 0);
					}

					decimal changes;

					if (BaseCells)
					{
						changes = newGoal;
					}
					else if (ee1 == lastEe)
					{
						// Adjust this amount by the mismatch.
						changes = appliedDiffs - newEEsTotal;
					}
					else if (variableTotal == 0 || EqualDistribution)
					{
						// With no proportions to follow (all zero) or when equal distribution is
						// asked for, each operand gets amount / count: 70 over 2 gives 35.
						changes = Decimal.Round(appliedDiffs / count, DecimalPrecision);
					}
					else if (firstPass)
					{
						// On the first pass each operand's share follows its signed part of the
						// total: 20 of 40 with 70 to apply gives 35.
						changes = Decimal.Round(appliedDiffs * currVal / variableTotal, DecimalPrecision);
					}
					else
					{
						// Later passes weight by absolute size because variableTotal is then a sum
						// of absolute values.
						changes = Decimal.Round(appliedDiffs * Math.Abs(currVal) / variableTotal, DecimalPrecision);
					}

					if (!firstPass) // subsequent change, add current value to get to this new starting value before setting.
					{
						changes += currVal; // going from  0.219 -> 0.544008 must be by .325 -> 0.544
					}

					// The first pass keeps any pending value an operand already has; later passes
					// overwrite the values this loop set itself.
					decimal newEeVal = SetElementValue(ee1, changes, firstPass);

					// A clamped operand can take no more, so it is removed and i is stepped back
					// so the next element is not skipped.
					if (changes != newEeVal)
					{
						listEEs.RemoveAt(i);
						--i;
					}
					else
					{
						changedTotalAbs += Math.Abs(changes);

						if (changes != 0)
						{
							keptEe = ee1;
						}
					}

					if (firstPass)
					{
						changedTotal += newEeVal;
						newEEsTotal += changes; // Want to know the total as we've applied them.
					}
					else
					{
						changedTotal += newEeVal - currVal;
						newEEsTotal += changes - currVal; // Want to know the total as we've applied them.
					}
				}

				variableTotal = changedTotalAbs; // total of abs values of each element.
				// Whatever clamping kept from being applied carries over to the next pass.
				appliedDiffs -= changedTotal; // Total over diff = outstanding diff.
				// The remainder goes to an operand that took a nonzero change, so a share rounded
				// to zero does not swallow it.
				lastEe = keptEe; // One that didn't get rounded off to zero.
				firstPass = false;

				if (BaseCells)
				{
					// In base-cells mode one pass is enough; the goal becomes the total actually
					// set, so the loop is left with nothing unapplied.
					newGoal = changedTotal;
					eo.Goal = newGoal;
					appliedDiffs = 0;

					break;
				}
			}

			eo.ClearPendingValue();
			// The operator shows the goal less whatever could not be placed, which is the value
			// the operands now add up to.
			eo.Value = Decimal.Round(newGoal - appliedDiffs, DecimalPrecision);
		}

		/// <summary>
		/// Solve a sum expression using an absolute value based algorithm.
		/// </summary>
		/// <param name="eo">The expression operator containing the sum function</param>
		private void ReverseSumAbsolute(ExpressionOperator eo)
		{
			decimal newGoal = Convert.ToDecimal(eo.Goal);
			decimal oldGoal = Convert.ToDecimal(eo.Value);
			ExpressionElement ee1;
			ExpressionElement lastEe = null;
			decimal currVal;
			decimal variableTotal = 0;

			// Make a list of the unlocked elements.
			List<ExpressionElement> listEEs = new List<ExpressionElement>(eo.ParameterCount);
			for (int i = 0; i < eo.ParameterCount; i++)
			{
				ee1 = eo.GetParameterObject(i);
				currVal = Convert.ToDecimal(ee1.Value, 0);

				if (!GetImpliedLockStatus(ee1))
				{
					// Weights are absolute values, so mixed signs do not cancel: 30 and -10 weigh
					// 30 of 40 and 10 of 40.
					variableTotal += Math.Abs(currVal);
					listEEs.Add(ee1);

					if (currVal != 0)
					{
						lastEe = ee1;
					}
				}
			}

			// Exit out if all of the elements are locked.
			if (listEEs.Count == 0)
			{
				return;
			}

			// Calculate how much we need to re-distribute over the unlocked cells.
			decimal evFactor = newGoal - oldGoal;

			// Used to know when all of the re-distribution has been accomplished.
			decimal unappliedEvFactor = evFactor;

			bool firstPass = true;
			while (listEEs.Count != 0 && (firstPass || unappliedEvFactor != 0))
			{
				// Used to find out the difference between the calculated and actual changed values.
				decimal newEEsTotal = 0;
				decimal changedTotal = 0;
				decimal changedTotalAbs = 0;
				ExpressionElement keptEe = null;
				int count = listEEs.Count;

				for (int i = 0; i < listEEs.Count; i++)
				{
					ee1 = listEEs[i];

					if (firstPass)
					{
						currVal = Convert.ToDecimal(ee1.Value, 0);
					}
					else
					{
						currVal = Convert.ToDecimal(ee1.EvaluationValue, 0);
					}

					decimal changes;

					if (BaseCells)
					{
						changes = newGoal;
					}
					else if (ee1 == lastEe)
					{
						// Adjust this amount by the mismatch.
						changes = unappliedEvFactor - newEEsTotal;
					}
					else if (variableTotal == 0 || EqualDistribution)
					{
						changes = Decimal.Round(unappliedEvFactor / count, DecimalPrecision);
					}
					else
					{
						changes = Decimal.Round(unappliedEvFactor * Math.Abs(currVal) / variableTotal, DecimalPrecision);
					}

					// Every pass adds the share to the operand's current value, so on the first
					// pass too the share is a change, not a new value.
					changes += currVal;
					decimal newEeVal = SetElementValue(ee1, changes, firstPass);

					if (changes != newEeVal)
					{
						listEEs.RemoveAt(i);
						--i;
					}
					else
					{
						changedTotalAbs += Math.Abs(changes);

						if (changes != 0)
						{
							keptEe = ee1;
						}
					}

					changedTotal += newEeVal - currVal;
					newEEsTotal += changes - currVal; // Want to know the total as we've applied them.
				}

				variableTotal = changedTotalAbs; // total of abs values of each element.
				unappliedEvFactor -= changedTotal; // Total over diff = outstanding diff.
				lastEe = keptEe; // One that didn't get rounded off to zero.
				firstPass = false;

				if (BaseCells)
				{
					newGoal = changedTotal;
					eo.Goal = newGoal;
					unappliedEvFactor = 0;

					break;
				}
			}

			eo.ClearPendingValue();
			eo.Value = Decimal.Round(newGoal - unappliedEvFactor, DecimalPrecision);
		}

		#endregion private reversal function methods

		#endregion private members


		#region public methods
		#region constructors

		public Evaluator(List<ExpressionElement> rpnList)
		{
			_rpnList = rpnList;
			_hitConstraintsDuringSolve = false;
			_attemptedToChangeVariableTwiceDuringSolve = false;
			_srcSubExpressionVariableMap = new System.Collections.Hashtable();

			// Both tables are indexed by operator ID and sized by the number of names in
			// SupportedOperators; operators left without an entry fall back to their stored value
			// or are not reversed.
			_evaluationFunctionTable = new EvaluationFunction[_maxOperatorID];
			_reversalFunctionTable = new ReversalFunction[_maxOperatorID];

			_evaluationFunctionTable[(int)Expression.SupportedOperators.UnaryMinus] = EvaluateUnaryMinus;
			_evaluationFunctionTable[(int)Expression.SupportedOperators.Multiply] = EvaluateMultiply;
			_evaluationFunctionTable[(int)Expression.SupportedOperators.Divide] = EvaluateDivide;
			_evaluationFunctionTable[(int)Expression.SupportedOperators.StringConcat] = EvaluateStringConcat;
			_evaluationFunctionTable[(int)Expression.SupportedOperators.Plus] = EvaluatePlus;
			_evaluationFunctionTable[(int)Expression.SupportedOperators.Minus] = EvaluateMinus;
			_evaluationFunctionTable[(int)Expression.SupportedOperators.Sum] = EvaluateSum;

			// StrConcat has no reversal, so solving never changes the operands of a concatenation.
			_reversalFunctionTable[(int)Expression.SupportedOperators.UnaryMinus] = ReverseUnaryMinus;
			_reversalFunctionTable[(int)Expression.SupportedOperators.Multiply] = ReverseMultiply;
			_reversalFunctionTable[(int)Expression.SupportedOperators.Divide] = ReverseDivide;
			_reversalFunctionTable[(int)Expression.SupportedOperators.Plus] = ReversePlus;
			_reversalFunctionTable[(int)Expression.SupportedOperators.Minus] = ReverseMinus;
			_reversalFunctionTable[(int)Expression.SupportedOperators.Sum] = ReverseSum;
		}

		#endregion constructors

		#region public properties

		public bool DoAbsoluteSumReversal
		{
			get { return (_flags & Expression.GoalSeekFlags.SumAbsolute) == Expression.GoalSeekFlags.SumAbsolute; }
		}

		public bool Allocate
		{
			get { return (_flags & Expression.GoalSeekFlags.Allocate) == Expression.GoalSeekFlags.Allocate; }
		}

		public bool Alter
		{
			get { return (_flags & Expression.GoalSeekFlags.Alter) == Expression.GoalSeekFlags.Alter; }
		}

		public bool BaseCells
		{
			get { return (_flags & Expression.GoalSeekFlags.BaseCells) == Expression.GoalSeekFlags.BaseCells; }
		}

		public bool EqualDistribution
		{
			get { return (_flags & Expression.GoalSeekFlags.EqualDistribution) == Expression.GoalSeekFlags.EqualDistribution; }
		}

		private Expression.GoalSeekFlags _flags;
		public Expression.GoalSeekFlags Flags
		{
			set { _flags = value; }
		}

		#endregion

		#region public methods

		/// <summary>
		/// Simple calculation with no pending values, locking, goals, or anything.
		/// </summary>
		/// <returns>result of evaluation, an Double or decimal</returns>
		public virtual Object Evaluate()
		{
			Object retVal = null;
			ExpressionElement ee = null;

			// A single element has no operators, so its own evaluation value is the result.
			if (_rpnList.Count == 1)
			{
				ee = _rpnList[0];
				retVal = ee.EvaluationValue;
			}
			else
			{
				for (int i = 0; i < _rpnList.Count; i++)
				{
					ee = _rpnList[i];

					if (ee.Type == ExpressionElement.ElementTypes.Operator)
					{
						ExpressionOperator currOp = (ExpressionOperator)ee;

						// Obtain the correct evaluation value (changed or natural) based on locks and goals.
						PushPullOperatorLocks(currOp);

						// A pending value on an operator, set during a solve, takes the place of
						// its computed value.
						if (currOp.HasPendingValue())
						{
							retVal = currOp.PendingValue;
						}
						else
						{
							retVal = EvaluateOperator(currOp);
						}
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Change a single data point in the expression and then reverse the resulting change
		/// throughout the rest of the elements of the expression so the result of the
		/// expression is as close as possible to the original expected value.
		/// </summary>
		/// <param name="newValue">The goal value that the goal seek process should try to reach.</param>
		/// <param name="result">The value that the goal seek resulted in.</param>
		/// <returns>The result/status of the solve process.</returns>
		public Expression.SolveStatus Solve(decimal newValue, out decimal result)
		{
			ExpressionElement ee = null;
			_hitConstraintsDuringSolve = false;
			_attemptedToChangeVariableTwiceDuringSolve = false;
			decimal oldRes = 0.0M;

			if (_rpnList.Count == 1)
			{
				ee = _rpnList[0];

				if (!ee.IsLocked())
				{
					// A single unlocked element is just set to the target, within its constraints.
					SetElementValue(ee, newValue, false);
				}
			}
			else
			{
				// Old pending changes are cleared so the starting result comes from committed
				// values only.
				ClearPendingChanges();
				oldRes = Convert.ToDecimal(Evaluate(), 0);
				bool setGoal = false;

				// The RPN list is walked backwards so each operator is reversed before the
				// operands it feeds; the root, met first, takes the target as its goal.
				for (int i = _rpnList.Count - 1; i >= 0; i--)
				{
					ee = _rpnList[i];

					if (ee.Type == ExpressionElement.ElementTypes.Operator)
					{
						ExpressionOperator currOp = (ExpressionOperator)ee;

						if (!setGoal)
						{
							currOp.Goal = newValue;
							setGoal = true;
						}

						if (!GetImpliedLockStatus(ee))
						{
							ReverseOperator(currOp);
						}

						// After reversal a named sub-expression records its value, so later
						// operators that share that name count as locked and are not changed
						// again.
						if (currOp.SubExpressionSourceVariableName != null && 
							 currOp.SubExpressionSourceVariableName != String.Empty)
						{
							SetSubExpressionValue(currOp.SubExpressionSourceVariableName, currOp.Value);
						}
					}
				}
			}

			// Operator pending values are cleared so the final Evaluate recomputes from the
			// variables' pending values.
			ClearPendingOperatoreValues();
			// Decimal.MinValue stands for a null result, which can never match a real target.
			result = Convert.ToDecimal(Evaluate(), Decimal.MinValue);

			Expression.SolveStatus retVal = Expression.SolveStatus.GoalReachedBySolve;

			// The reason for a miss is reported in order of priority: a variable changed twice,
			// then a constraint hit, otherwise unknown.
			if (result != newValue)
			{
				if (_attemptedToChangeVariableTwiceDuringSolve)
				{
					retVal = Expression.SolveStatus.GoalMissedRepeatedVariable;
				}
				else if (_hitConstraintsDuringSolve)
				{
					retVal = Expression.SolveStatus.GoalMissedConstraintHit;
				}
				else if (BaseCells == false && Alter == false)
				{
					retVal = Expression.SolveStatus.GoalMissedUnknown;
				}
			}

			// A target counts as reached when it matches exactly, in base-cells mode while the
			// status is still zero, or in alter mode when old result plus target equals the result
			// after rounding to whole numbers.
			if (result == newValue || (BaseCells && retVal == 0 || (Alter && Decimal.Round(oldRes + newValue) == Decimal.Round(result))))
			{
				if (_attemptedToChangeVariableTwiceDuringSolve)
				{
					retVal = Expression.SolveStatus.GoalReachedRepeatedVariable;
				}
				else if (_hitConstraintsDuringSolve)
				{
					retVal = Expression.SolveStatus.GoalReachedConstraintHit;
				}
			}

			return retVal;
		}

		/// <summary>
		/// This will generate a collection of the percentage change in the result of the expression
		/// if a variable is changed to a sampling of values of various percentages of its current value.
		/// </summary>
		/// <param name="factorSamplePoints">An array of percentages by which to change the variables
		/// with in the expression (ex. .5, .8, 1, 1.5, 2)</param>
		/// <returns>A Dictionary of decimals, with the variable's name as the key and an array of
		/// variable factors as the value.  Each index of the array contains the percentage change of
		/// the expression's output when the variable contained at the same index as the factorSamplePoints
		/// contains that point.</returns>
		public System.Collections.Generic.Dictionary<string, decimal[]> EvaluateSensitivity(decimal[] factorSamplePoints)
		{
			if (factorSamplePoints == null || factorSamplePoints.Length == 0)
			{
				// An empty sample array is rejected with the same exception as null.
				throw new ArgumentNullException("factorSamplePoints");
			}

			List<int> variableList = this.CreateVariableList(true, true);
			System.Collections.Generic.Dictionary<string, decimal[]> retVal = new System.Collections.Generic.Dictionary<string, decimal[]>();
			decimal baseResult;

			this.ClearPendingChanges();
			baseResult = Convert.ToDecimal(this.Evaluate(), 0);

			// Committed values are copied so they can be put back after each variable is probed.
			decimal[] originalValues = this.CopyVariableValues(variableList, false);

			for (int i = 0; i < variableList.Count; i++)
			{
				decimal[] factorList = new decimal[factorSamplePoints.Length];
				int index = variableList[i];
				ExpressionElement currEe = _rpnList[index];
				decimal currEeValue = Convert.ToDecimal(currEe.Value, 0);
				decimal newEeValue;
				decimal newResult;

				for (int j = 0; j < factorSamplePoints.Length; j++)
				{
					// Each sample point scales the variable's current value: factor 1.5 on 20
					// gives 30.
					newEeValue = currEeValue * factorSamplePoints[j];

					currEe.PendingValue = newEeValue;
					newResult = Convert.ToDecimal(this.Evaluate(), 0);

					if (baseResult != 0m)
					{
						// The change is relative to the base result: 100 going to 120 gives 0.2.
						factorList[j] = (newResult - baseResult) / baseResult;
					}
					else
					{
						// A zero base has no relative change, so the new result divided by 100 is
						// stored instead.
						factorList[j] = newResult / (decimal)100;
					}
				}

				string currEeName;

				if (currEe.Type == ExpressionElement.ElementTypes.Variable)
				{
					currEeName = ((ExpressionVariable)currEe).Name;
				}
				else
				{
					currEeName = ((ExpressionOperator)currEe).SubExpressionSourceVariableName;
				}

				// Variables that share a name keep only the first entry.
				if (!retVal.ContainsKey(currEeName))
				{
					retVal.Add(currEeName, factorList);
				}

				currEe.ClearPendingValue();
				// Values are written back as committed values after each probe so the next
				// variable starts from the original state.
				this.SetVariableValuesFromList(variableList, originalValues, 0, -1, false);
			}
			
			// This gets the object model to an un-mangled state.
			this.Evaluate();

			return retVal;
		}

		/// <summary>
		/// Gets a list of the unlocked variables with non-null values that can be manipulated
		/// through Goal Seek.
		/// </summary>
		/// <returns>The names of the variables to be manipulated by Goal Seek.</returns>
		public string[] GetGoalSeekVariableList()
		{
			// Only unlocked variables with values are listed; named sub-expressions are left out.
			List<int> idxVarList = this.CreateVariableList(false, false);

			if (idxVarList == null || idxVarList.Count == 0)
			{
				throw new ArgumentNullException("variableList");
			}

			string[] retVal = new String[idxVarList.Count];

			for (int i = 0; i < idxVarList.Count; i++)
			{
				ExpressionElement currVar = _rpnList[idxVarList[i]];

				if (currVar == null || currVar.Type != ExpressionElement.ElementTypes.Variable)
				{
					throw new ArgumentNullException("ee");
				}

				retVal[i] = ((ExpressionVariable)currVar).Name;
			}

			return retVal;
		}

		/// <summary>
		/// This will run the goal seek process.  It takes the list of variables from CreateVariableList() and
		/// attempts to adjust them such that the result of evaluating the expression comes as close to
		/// the goal value as possible.  The algorithm is a simple genetic mutation process with reproductive
		/// selection added in.  (Winners are the closest to the goal.)  The parameter maxGenerations sets
		/// how far to run the genetic algorithm.  Each generation creates a number of new datasets that
		/// represent the variable values and sees how well they perform.  The better ones are kept as
		/// a base for the next generation, the others are thrown away.
		/// </summary>
		/// <param name="goal">The target value that the goal seek process should try to reach.</param>
		/// <param name="maxGenerations">The maximum number of iterations through the generation loop.</param>
		/// <param name="result">The value that the goal seek resulted in.</param>
		/// <returns>The result/status of the GoalSeek process.</returns>
		public Expression.SolveStatus GoalSeek(decimal goal, int maxGenerations, out decimal result)
		{
			List<int> variableList = this.CreateVariableList(false, false);
			
			if (variableList == null || variableList.Count == 0)
			{
				result = Convert.ToDecimal(this.Evaluate(), 0);
				return Expression.SolveStatus.GoalMissedNoChangeableValues;
			}

			decimal[] lowerLimits = new decimal[variableList.Count];
			decimal[] upperLimits = new decimal[variableList.Count];

			// Without limits each variable may take any decimal; the random mutations then move an
			// unlimited variable by at most 100 either way.
			for (int i = 0; i < upperLimits.Length; i++)
			{
				upperLimits[i] = Decimal.MaxValue;
			}

			for (int i = 0; i < lowerLimits.Length; i++)
			{
				lowerLimits[i] = Decimal.MinValue;
			}

			return this.GoalSeek(goal, maxGenerations, lowerLimits, upperLimits, out result);
		}

		/// <summary>
		/// This will run the goal seek process.  It takes the list of variables from CreateVariableList() and
		/// attempts to adjust them such that the result of evaluating the expression comes as close to
		/// the goal value as possible.  The algorithm is a simple genetic mutation process with reproductive
		/// selection added in.  (Winners are the closest to the goal.)  The parameter maxGenerations sets
		/// how far to run the genetic algorithm.  Each generation creates a number of new datasets that
		/// represent the variable values and sees how well they perform.  The better ones are kept as
		/// a base for the next generation, the others are thrown away.
		/// </summary>
		/// <param name="lowerLimits">An array with a value for each variable in the variable list.  The
		/// values set the minimum value that each variable can be assigned.</param>
		/// <param name="upperLimits">An array with a value for each variable in the variable list.  The
		/// values set the maximum value that each variable can be assigned.</param>
		/// <param name="goal">The target value that the goal seek process should try to reach.</param>
		/// <param name="maxGenerations">The maximum number of iterations through the generation loop.</param>
		/// <param name="result">The value that the goal seek resulted in.</param>
		/// <returns>The result/status of the GoalSeek process.</returns>
		public Expression.SolveStatus GoalSeek(decimal goal, int maxGenerations, decimal[] lowerLimits, decimal[] upperLimits, out decimal result)
		{
			Expression.SolveStatus retVal = Expression.SolveStatus.GoalReachedBySolve;
			decimal outputValue;
			decimal[] storedVariableValues = null;
			decimal[] prevVariableValues = null;
			List<decimal[]> variableValueList = new List<decimal[]>();

			this.ClearPendingChanges();
			decimal baseResult = Convert.ToDecimal(this.Evaluate(), 0);

			List<int> variableList = this.CreateVariableList(false, false);

			if (variableList == null || variableList.Count == 0)
			{
				result = Convert.ToDecimal(this.Evaluate(), 0);
				return Expression.SolveStatus.GoalMissedNoChangeableValues;
			}

			decimal[] originalVariableValues = this.CopyVariableValues(variableList, false);

			if (lowerLimits == null || lowerLimits.Length != variableList.Count)
			{
				throw new ArgumentNullException("lowerLimits");
			}

			if (upperLimits == null || upperLimits.Length != variableList.Count)
			{
				throw new ArgumentNullException("upperLimits");
			}

			// Goal is to see if the answer we're trying to get
			// is dead on with a completely different algorithm.
			// If it is, then the GeneticAlgorithm below won't really need
			// to do anything but validate this answer.
			if (goal != Decimal.MinValue && goal != Decimal.MaxValue)
			{
				retVal = this.Solve(goal, out outputValue);
				// The solved values are read from evaluation values, which include the pending
				// values Solve set.
				storedVariableValues = this.CopyVariableValues(variableList, true);

				// This algorithm is pretty crude.  It doesn't understand distances between points
				// or gradient following, so there's a very good chance that it misses the ideal
				// solution.  This code is useful when the goal seek should be very easy and the more 
				// complex algorithms below would take forever to run.
				if ((retVal == 0 ||
					 retVal == Expression.SolveStatus.GoalReachedConstraintHit ||
					 retVal == Expression.SolveStatus.GoalReachedRepeatedVariable) &&
					 this.DatasetWithinLimits(storedVariableValues, lowerLimits, upperLimits))
				{
					result = outputValue;
					return retVal;
				}
			}
			else
			{
				outputValue = baseResult;
				// So that we generate a generation with values close to where the expression started off.
				storedVariableValues = originalVariableValues;
			}

			// Pending changes from the direct solve are cleared; storedVariableValues still holds
			// them as the search seed.
			this.ClearPendingChanges();

			// This is an implementation of a genetic algorithm that uses a vector of
			// variable values for each element of a generation.  Extra mutations are
			// added when the last generation brought no improvement, and every tenth generation.
			bool improvedLastGeneration = true;
			for (int j = 0; j < maxGenerations; j++)
			{
				// Extra wide mutations are added after a generation with no improvement and every
				// tenth generation, so the search can leave a local area.
				bool addExtraMutations = !improvedLastGeneration || (j + 1) % 10 == 0;

				variableValueList.Clear();
				this.GenerateAGeneration(variableValueList, storedVariableValues, prevVariableValues, lowerLimits, upperLimits, addExtraMutations);
				improvedLastGeneration = false;

				for (int i = 0; i < variableValueList.Count; i++)
				{
					this.ClearPendingChanges();
					// Candidates go in as pending values so the committed values stay untouched
					// until a winner is chosen.
					this.SetVariableValuesFromList(variableList, variableValueList[i], 0, -1, true);
					decimal currResult = Convert.ToDecimal(this.Evaluate(), 0);
					bool usedOutput = false;

					if (goal == Decimal.MinValue)
					{
						if (currResult < outputValue)
						{
							usedOutput = true;
						}
					}
					else if (goal == Decimal.MaxValue)
					{
						if (currResult > outputValue)
						{
							usedOutput = true;
						}
					}
					else
					{
						// A candidate wins if it lands closer to the target than the best so far.
						decimal origGoalDiff = Math.Abs(goal - outputValue);
						decimal currGoalDiff = Math.Abs(goal - currResult);

						if (currGoalDiff < origGoalDiff)
						{
							usedOutput = true;
						}
					}

					if (usedOutput)
					{
						// A candidate that pushes any element past its min or max constraint is
						// rejected even if closer.
						usedOutput = !this.ExpressionConstraintExceeded();
					}

					if (usedOutput)
					{
						// The previous best is kept so the next generation can carry on in the
						// same direction.
						prevVariableValues = storedVariableValues;
						outputValue = currResult;
						storedVariableValues = variableValueList[i];
						improvedLastGeneration = true;

						if (currResult == goal)
						{
							break;
						}
					}
				}

				// Done if we found the goal, otherwise let the thing run
				// its tortured course without exceeding maxGenerations.
				if (outputValue == goal)
				{
					break;
				}
			}

			// Set the winning combination of variable values into the expression
			// model for later evaluations, and do the final Evaluate and return
			// to complete the GoalSeek process.
			if (storedVariableValues != null)
			{
				// The winner stays as pending values; committed values are not changed.
				this.SetVariableValuesFromList(variableList, storedVariableValues, 0, -1, true);
				result = outputValue;

				// Goal seek counts as reaching the target within 0.01; the exact check above only
				// ends the search early.
				if (outputValue == goal || (goal != Decimal.MinValue && goal != Decimal.MaxValue && Math.Abs(outputValue - goal) < 0.01m))
				{
					retVal = Expression.SolveStatus.GoalReachedByGoalSeek;
				}
				else if (retVal == 0)
				{
					retVal = Expression.SolveStatus.GoalMissedUnknown;
				}
			}
			else
			{
				this.ClearPendingChanges();
				result = baseResult;

				if (retVal == 0)
				{
					retVal = Expression.SolveStatus.GoalMissedUnknown;
				}
			}

			return retVal;
		}

		#endregion

		#endregion public methods

		#region protected members

		[CLSCompliant(false)]
		protected delegate Object EvaluationFunction(ExpressionOperator eo);

		[CLSCompliant(false)]
		protected delegate void ReversalFunction(ExpressionOperator eo);

		/// <summary>
		/// Stores the index of the ending index for the Operator Evaluation and Reversal Function
		/// tables.
		/// </summary>
		[CLSCompliant(false)]
		protected int _maxOperatorID = Enum.GetNames(typeof(Expression.SupportedOperators)).Length;

		#endregion protected methods

		#region private methods

		#region private expression solve methods

		/// <summary>
		/// Loops through all of the operators in the RPN list and clears the pending value setting.
		/// </summary>
		private void ClearPendingOperatoreValues()
		{
			ExpressionElement ee = null;

			for (int i = 0; i < _rpnList.Count; i++)
			{
				ee = _rpnList[i];

				if (ee.Type == ExpressionElement.ElementTypes.Operator)
				{
					ee.ClearPendingValue();
				}
			}

			// This is a new solve so we can forget what we knew about sub-expression values.
			ClearSubExpressionValues();
		}

		/// <summary>
		/// Change the value of a variable or an operator within an expression to the exact
		/// value passed in as newVal.
		/// </summary>
		/// <param name="ee">The ExpressionElement to change.</param>
		/// <param name="newVal">The value to change the element to.</param>
		/// <param name="leavePendingValues">Whether or not to leave pending value for the element.
		/// Pending values could be as a result of another element changing.</param>
		/// <returns>The value of the element after the set has occurred.</returns>
		private decimal SetElementValue(ExpressionElement ee, decimal newVal, bool leavePendingValues)
		{
			// This value was already changed during a backwards reversal, so just 
			// leave well enough alone and send back this value.
			if (leavePendingValues && ee.HasPendingValue())
			{
				// It's OK for the values to be altered by multiple operators because rounding error might
				// need to cause this to happen.
				_attemptedToChangeVariableTwiceDuringSolve = true;
				return Convert.ToDecimal(ee.PendingValue);
			}

			// Missing constraints mean no bound on that side.
			decimal min = Convert.ToDecimal(ee.MinConstraint, Decimal.MinValue);
			decimal max = Convert.ToDecimal(ee.MaxConstraint, Decimal.MaxValue);

			decimal retVal = newVal;
			// Values outside the constraints are clamped, and the caller sees the clamp by
			// comparing the value returned with the one asked for.
			if (newVal < min)
			{
				retVal = min;
				_hitConstraintsDuringSolve = true;
			}
			else if (newVal > max)
			{
				retVal = max;
				_hitConstraintsDuringSolve = true;
			}

			// Set the value(s) and any pass down information required so
			// the expression can reverse properly, based on this being a variable or
			// operator.
			if (ee.Type == ExpressionElement.ElementTypes.Variable)
			{
				ExpressionVariable ev = (ExpressionVariable)ee;
				ev.PendingValue = retVal;
			}
			else if (ee.Type == ExpressionElement.ElementTypes.Operator)
			{
				ExpressionOperator eo = (ExpressionOperator)ee;
				// An operator gets its value as both goal and pending value, so it is later
				// reversed toward it and, until then, evaluates to it.
				eo.Goal = retVal;
				eo.PendingValue = retVal;
			}

			return retVal;
		}

		/// <summary>
		/// Check to see if the expression element is locked or not.
		/// </summary>
		/// <param name="ee">The element to check</param>
		/// <returns>true if the element should not be modified, false if the element
		/// can be modified as needed.</returns>
		private bool GetImpliedLockStatus(ExpressionElement ee)
		{
			bool retVal = false;

			if (ee.IsLocked())
			{
				retVal = true;
			}
			else if (ee.Type == ExpressionElement.ElementTypes.Operator)
			{
				ExpressionOperator op = (ExpressionOperator)ee;

				// A sub-expression whose value has already been recorded counts as locked, so the
				// reversal only changes it once.
				if (op.SubExpressionSourceVariableName != null &&
					 op.SubExpressionSourceVariableName != String.Empty &&
					 _srcSubExpressionVariableMap.Contains(op.SubExpressionSourceVariableName))
				{
					retVal = true;
				}
			}
			else if (ee.HasPendingValue())
			{
				retVal = true;
			}
			else if (ee.Value == null)
			{
				retVal = true;
			}

			return retVal;
		}

		/// <summary>
		/// Adds or modifies a sub-expression's name and value in a hashtable for
		/// easier use as the solve pipe down operation continues.
		/// </summary>
		/// <param name="name">The name of the variable that the sub-expression shares.</param>
		/// <param name="val">The current value of the sub-expression.</param>
		private void SetSubExpressionValue(string name, Object val)
		{
			if (name == null || name == String.Empty)
			{
				throw new ArgumentNullException("name");
			}

			if (_srcSubExpressionVariableMap.Contains(name))
			{
				_srcSubExpressionVariableMap[name] = val;
			}
			else
			{
				_srcSubExpressionVariableMap.Add(name, val);
			}
		}

		/// <summary>
		/// Empty out the collection of sub-expression names and values
		/// </summary>
		private void ClearSubExpressionValues()
		{
			_srcSubExpressionVariableMap.Clear();
		}

		#endregion private expression solve methods

		#region private goal seek methods

		/// <summary>
		/// Create a list of variables to manipulate for a GoalSeek operation.  Algorithm will then
		/// try to change them such that Evaluate() is closer to the target goal value.
		/// </summary>
		/// <param name="includeSubExpressions">Whether or not to include variables that
		/// are actually sub expressions represented by operators.</param>
		/// <param name="includeLockedVars">Include locked variables as well as unlocked variables in the list.</param>
		/// <returns></returns>
		private List<int> CreateVariableList(bool includeSubExpressions, bool includeLockedVars)
		{
			if (_rpnList == null || _rpnList.Count == 0)
			{
				throw new ArgumentNullException("_rpnList");
			}

			List<int> retVal = null;
			Dictionary<string, int> seenSubExpression = null;
			ExpressionElement currEE = null;

			for (int i = 0; i < _rpnList.Count; i++)
			{
				currEE = _rpnList[i];

				// add it if it's unlocked, a variable type, and has a value.
				if (includeLockedVars || !currEE.Locked)
				{
					if (currEE.Type == ExpressionElement.ElementTypes.Variable && currEE.Value != null ||
						 includeSubExpressions && currEE.Type == ExpressionElement.ElementTypes.Operator &&
						 ((ExpressionOperator)currEE).SubExpressionSourceVariableName != null &&
						 ((ExpressionOperator)currEE).SubExpressionSourceVariableName != String.Empty)
					{
						if (retVal == null)
						{
							retVal = new List<int>(_rpnList.Count);
							seenSubExpression = new Dictionary<string, int>(_rpnList.Count);
						}

						String name;

						if (currEE.Type == ExpressionElement.ElementTypes.Variable)
						{
							name = ((ExpressionVariable)currEE).Name;
						}
						else
						{
							name = ((ExpressionOperator)currEE).SubExpressionSourceVariableName;
						}

						// Elements that share a name are listed once, at their first index, so a
						// shared variable is changed only once.
						if (!seenSubExpression.ContainsKey(name))
						{
							retVal.Add(i);
							seenSubExpression.Add(name, i);
						}
					}
				}
			}

			// Returns null, not an empty list, when nothing qualifies; callers check for both.
			return retVal;
		}

		/// <summary>
		/// Create a copy of the variable values for the Goal Seek list.
		/// </summary>
		/// <param name="variableList">The list describing the variables to copy.</param>
		/// <param name="useEvalValue">If true, use the EvaluationValue from the ExpressionElement, 
		/// else use the Value.</param>
		/// <returns>An array of values with the appropriate values from the expression.</returns>
		private decimal[] CopyVariableValues(List<int> variableList, bool useEvalValue)
		{
			if (variableList == null || variableList.Count == 0)
			{
				throw new ArgumentNullException("variableList");
			}

			decimal[] retVal = new decimal[variableList.Count];
			ExpressionElement currEle = null;

			for (int i = 0; i < variableList.Count; i++)
			{
				int index = variableList[i];
				currEle = _rpnList[index];

				if (useEvalValue)
				{
					retVal[i] = Convert.ToDecimal(currEle.EvaluationValue, 0);
				}
				else
				{
					retVal[i] = Convert.ToDecimal(currEle.Value, 0);
				}
			}

			return retVal;
		}

		/// <summary>
		/// Set the appropriate values into the expression based on the description in
		/// variableList and a matching list of values for that list.
		/// </summary>
		/// <param name="variableList">The list describing the variables in the expression</param>
		/// <param name="variableValues">The values to assign to the appropriate variables
		/// in the expression</param>
		/// <param name="index">The index in the variableList/variableValues arrays to start at.</param>
		/// <param name="useEvalValue">If true, use the EvaluationValue from the ExpressionElement, 
		/// else use the Value.</param>
		private void SetVariableValuesFromList(List<int> variableList, decimal[] variableValues, int index, bool useEvalValue)
		{
			SetVariableValuesFromList(variableList, variableValues, index, index, useEvalValue);
		}

		/// <summary>
		/// Set the appropriate values into the expression based on the description in
		/// variableList and a matching list of values for that list.
		/// </summary>
		/// <param name="variableList">The list describing the variables in the expression</param>
		/// <param name="variableValues">The values to assign to the appropriate variables
		/// in the expression</param>
		/// <param name="startIndex">The index in the variableList/variableValues arrays to start at.</param>
		/// <param name="endIndex">The index in the variableList/variableValues arrays to end at.</param>
		/// <param name="useEvalValue">If true, use the EvaluationValue from the ExpressionElement, 
		/// else use the Value.</param>
		private void SetVariableValuesFromList(List<int> variableList, decimal[] variableValues, int startIndex, int endIndex, bool useEvalValue)
		{
			if (variableList == null || variableList.Count == 0)
			{
				throw new ArgumentNullException("variableList");
			}

			if (variableValues == null || variableValues.Length == 0)
			{
				throw new ArgumentNullException("variableValues");
			}

			if (variableValues.Length != variableList.Count)
			{
				throw new ArgumentException("Can't set variable values because the variable list and value list are different lengths.");
			}

			// -1 as the end index means through the last element.
			if (endIndex == -1)
			{
				endIndex = variableList.Count - 1;
			}

			if (startIndex < 0 || startIndex > endIndex || endIndex >= variableList.Count)
			{
				throw new ArgumentException("Can't set variable values because the index is out of range.");
			}

			ExpressionElement currEle = null;

			for (int i = startIndex; i <= endIndex; i++)
			{
				int index = variableList[i];
				currEle = _rpnList[index];

				if (useEvalValue)
				{
					// This is used for GoalSeek.  Don't want to actually change the value yet.
					currEle.PendingValue = variableValues[i];
				}
				else
				{
					// Writing Value commits the change; pending values are kept for trial values
					// during goal seek.
					currEle.Value = variableValues[i];
				}
			}
		}

		/// <summary>
		/// Create a new generation of variable values based on a base generation thrown at a scalefactor.
		/// </summary>
		/// <param name="variableValues">The base variable values to mutate from.</param>
		/// <param name="scaleFactor">How much to mutate the variables by.</param>
		/// <returns>A new vector of mutated variable values.</returns>
		private decimal[] GenerateVariableValues(decimal[] variableValues, decimal scaleFactor)
		{
			if (variableValues == null || variableValues.Length == 0)
			{
				throw new ArgumentNullException("variableValues");
			}

			decimal[] retVal = new decimal[variableValues.Length];

			for (int i = 0; i < variableValues.Length; i++)
			{
				// Every value is scaled by the same factor: 1.05 on 20 gives 21.
				retVal[i] = Decimal.Round(variableValues[i] * scaleFactor, DecimalPrecision);
			}

			return retVal;
		}

		/// <summary>
		/// Create a new generation of variable values based on a base generation mutated by some percentage
		/// up or down.
		/// </summary>
		/// <param name="variableValues">The base values to start from.</param>
		/// <param name="scaleFactor">The amount to mutate the data by.</param>
		/// <returns>A new vector of mutated variable values.</returns>
		private decimal[] GenerateRandomVariableValues(decimal[] variableValues, decimal scaleFactor)
		{
			if (variableValues == null || variableValues.Length == 0)
			{
				throw new ArgumentNullException("variableValues");
			}

			decimal[] retVal = new decimal[variableValues.Length];
			Random r = _random;

			for (int i = 0; i < variableValues.Length; i++)
			{
				// The change is a random fraction of (scaleFactor - 1), with a random sign: 1.05
				// gives up to 5% up or down.
				decimal changeFactor = Convert.ToDecimal(r.NextDouble()) * (scaleFactor - 1);

				if (r.NextDouble() > .5)
				{
					changeFactor = -changeFactor;
				}

				// Scaling zero would keep it at zero forever, so the change itself becomes the new
				// value and zeros can move.
				if (variableValues[i] == 0)
				{
					// Special case - zero times something is still zero.
					retVal[i] = changeFactor;
				}
				else
				{
					retVal[i] = Decimal.Round((variableValues[i] * changeFactor) + variableValues[i], DecimalPrecision);
				}
			}

			return retVal;
		}

		/// <summary>
		/// Randomly generate a new dataset based on the current values and their upper and lower limits.
		/// </summary>
		/// <param name="variableValues">The seed values for the new dataset generation</param>
		/// <param name="lowerLimits">The array of minimum values for each dataset variable</param>
		/// <param name="upperLimits">The array of maximum values for each dataset variable</param>
		/// <returns>The newly randomly generated dataset.</returns>
		private decimal[] GenerateRandomVariableValues(decimal[] variableValues, decimal[] lowerLimits, decimal[] upperLimits)
		{
			if (variableValues == null || variableValues.Length == 0)
			{
				throw new ArgumentNullException("variableValues");
			}

			if (lowerLimits == null || lowerLimits.Length != variableValues.Length)
			{
				throw new ArgumentNullException("lowerLimits");
			}

			if (upperLimits == null || upperLimits.Length != variableValues.Length)
			{
				throw new ArgumentNullException("upperLimits");
			}

			decimal[] retVal = new decimal[variableValues.Length];
			Random r = _random;

			for (int i = 0; i < variableValues.Length; i++)
			{
				decimal randomFactor = Convert.ToDecimal(r.NextDouble());

				decimal difference;
				if (upperLimits[i] == Decimal.MaxValue)
				{
					// An unlimited variable may move up to 100 in either direction.
					difference = 100;
				}
				else
				{
					difference = upperLimits[i] - variableValues[i];
				}

				decimal lowerDifference;
				if (lowerLimits[i] == Decimal.MinValue)
				{
					lowerDifference = 100;
				}
				else
				{
					lowerDifference = variableValues[i] - lowerLimits[i];
				}

				decimal newDifference;
				// The smaller distance to a limit sets the range, so the new value falls in [value
				// - d, value + d] and stays inside both limits: value 10 with limits 0 and 14
				// gives d = 4 and a range of 6 to 14.
				if (difference < lowerDifference)
				{
					newDifference = difference;
				}
				else
				{
					newDifference = lowerDifference;
				}
				decimal adjustment = randomFactor * (2 * newDifference);

				retVal[i] = Decimal.Round(variableValues[i] - newDifference + adjustment, DecimalPrecision);
			}

			return retVal;
		}

		/// <summary>
		/// Build a new dataset so that the mutation will follow the base vector, if the generated vector
		/// produces results that are closer to the goal value for the expression.
		/// </summary>
		/// <param name="variableValues">The values to seed the direction mutation from.</param>
		/// <param name="previousValues">The values of the previous generation datasets.</param>
		/// <returns>A vector of values that extend and mutate in the direction of the input vectors.</returns>
		private decimal[] GenerateDirectionVariableValues(decimal[] variableValues, decimal[] previousValues)
		{
			if (variableValues == null || variableValues.Length == 0)
			{
				throw new ArgumentNullException("variableValues");
			}

			if (previousValues == null || previousValues.Length == 0)
			{
				throw new ArgumentNullException("previousValues");
			}

			decimal[] retVal = new decimal[variableValues.Length];

			for (int i = 0; i < variableValues.Length; i++)
			{
				decimal extender;

				if (previousValues[i] == 0)
				{
					extender = 1;
				}
				else
				{
					// The relative step from the previous to the current value is repeated: 8 to
					// 10 gives 1.25, so the next value is 12.5.
					extender = 1 + ((variableValues[i] - previousValues[i]) / Math.Abs(previousValues[i]));
				}

				retVal[i] = Decimal.Round(variableValues[i] * extender, DecimalPrecision);
			}

			return retVal;
		}

		/// <summary>
		/// For a dataset, create new datasets by generating others that follow the dataset's path
		/// and datasets that mutate the seed dataset.
		/// </summary>
		/// <param name="datasetList">A list to which the new datasets should be added.  This holds all
		/// of the datasets from generation to generation.</param>
		/// <param name="baseValues">A dataset to use as the starting point for the
		/// latest round of genetic algorithm mutations.</param>
		/// <param name="prevValues">A dataset from the previous generation.  Can be null if baseValues
		/// has no parent.</param>
		/// <param name="lowerLimits">The array of minimum values for each dataset variable</param>
		/// <param name="upperLimits">The array of maximum values for each dataset variable</param>
		private void GenerateAGeneration(List<decimal[]> datasetList, decimal[] baseValues, decimal[] prevValues,
			decimal[] lowerLimits, decimal[] upperLimits, bool addExtraMutations)
		{
			decimal[] newDataSet = null;
			bool outOfRange = false;

			// Do some generic things to force the algorithm to look the
			// most critical regions of the decimal space.
			newDataSet = GenerateVariableValues(baseValues, 1.05m);
			outOfRange = this.LimitADataset(ref newDataSet, lowerLimits, upperLimits);
			datasetList.Add(newDataSet);

			if (!outOfRange)
			{
				newDataSet = GenerateVariableValues(baseValues, 1.1m);
				outOfRange = this.LimitADataset(ref newDataSet, lowerLimits, upperLimits);
				datasetList.Add(newDataSet);
			}

			newDataSet = GenerateVariableValues(baseValues, .95m);
			outOfRange = this.LimitADataset(ref newDataSet, lowerLimits, upperLimits);
			datasetList.Add(newDataSet);

			if (!outOfRange)
			{
				newDataSet = GenerateVariableValues(baseValues, .9m);
				outOfRange = this.LimitADataset(ref newDataSet, lowerLimits, upperLimits);
				datasetList.Add(newDataSet);
			}

			newDataSet = GenerateRandomVariableValues(baseValues, 1.05m);
			outOfRange = this.LimitADataset(ref newDataSet, lowerLimits, upperLimits);
			datasetList.Add(newDataSet);

			newDataSet = GenerateRandomVariableValues(baseValues, 1.05m);
			outOfRange = this.LimitADataset(ref newDataSet, lowerLimits, upperLimits);
			datasetList.Add(newDataSet);

			if (prevValues != null)
			{
				newDataSet = GenerateDirectionVariableValues(baseValues, prevValues);
				outOfRange = this.LimitADataset(ref newDataSet, lowerLimits, upperLimits);
				datasetList.Add(newDataSet);
			}

			if (addExtraMutations)
			{
				newDataSet = GenerateRandomVariableValues(baseValues, 2.05m);
				outOfRange = this.LimitADataset(ref newDataSet, lowerLimits, upperLimits);
				datasetList.Add(newDataSet);
			}
		}

		/// <summary>
		/// A first pass at the algorithm doesn't understand boundaries.
		/// So let's bring the values back into the defined set.
		/// </summary>
		/// <param name="values">The set of values that are corrupt that need to be limited.</param>
		/// <param name="lowerLimits">The array of minimum values for each dataset variable</param>
		/// <param name="upperLimits">The array of maximum values for each dataset variable</param>
		/// <returns>A set of limited values.</returns>
		private bool LimitADataset(ref decimal[] values, decimal[] lowerLimits, decimal[] upperLimits)
		{
			// This returns true if any value was already within limits, not that all were; values
			// outside are clamped to the nearest limit.
			bool inLimits = false;

			for (int i = 0; i < values.Length; i++)
			{
				if (values[i] < lowerLimits[i])
				{
					values[i] = lowerLimits[i];
				}
				else if (values[i] > upperLimits[i])
				{
					values[i] = upperLimits[i];
				}
				else
				{
					inLimits = true;
				}
			}

			return inLimits;
		}

		/// <summary>
		/// Test to see if a dataset is within the specified boundaries.
		/// </summary>
		/// <param name="values">The dataset to check the limits of.</param>
		/// <param name="lowerLimits">The array of minimum values for each dataset variable</param>
		/// <param name="upperLimits">The array of maximum values for each dataset variable</param>
		/// <returns>true if all of the variables are within specified limits, false otherwise</returns>
		private bool DatasetWithinLimits(decimal[] values, decimal[] lowerLimits, decimal[] upperLimits)
		{
			for (int i = 0; i < values.Length; i++)
			{
				if (values[i] < lowerLimits[i])
				{
					return false;
				}

				if (values[i] > upperLimits[i])
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Check to see if a sub-expression or overall expression violates its
		/// constraints.
		/// </summary>
		/// <returns>true if a constraint has been exceeded, false otherwise</returns>
		private bool ExpressionConstraintExceeded()
		{
			ExpressionElement currEle = null;

			for (int i = 0; i < _rpnList.Count; i++)
			{
				currEle = _rpnList[i];

				// Only elements that have both a value and some constraint are checked; the first
				// one out of range decides.
				if (currEle.EvaluationValue != null && 
					 (currEle.MinConstraint != null || currEle.MaxConstraint != null))
				{
					decimal value = Convert.ToDecimal(currEle.EvaluationValue, 0);
					decimal min = Convert.ToDecimal(currEle.MinConstraint, Decimal.MinValue);
					decimal max = Convert.ToDecimal(currEle.MaxConstraint, Decimal.MaxValue);

					if (value < min || value > max)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Loops through all of the elements in the RPN list and clears
		/// any pending changes made to them.
		/// </summary>
		private void ClearPendingChanges()
		{
			ExpressionElement currEle = null;

			for (int i = 0; i < _rpnList.Count; i++)
			{
				currEle = _rpnList[i];
				currEle.ClearPendingValue();
			}

			ClearSubExpressionValues();
		}

		#endregion private goal seek methods

		#region private build element tables methods

		/// <summary>
		/// Sets the Locked status correctly for an operator based on the
		/// locked status of its parameters.
		/// </summary>
		/// <param name="eo">The operator to manipulate</param>
		private void PushPullOperatorLocks(ExpressionOperator eo)
		{
			ExpressionElement currEE;
			int currIndex;
			int endIndex = eo.ParameterCount;

			// This puts the locked state of the operator upon its parameters so the logic
			// below works normally and does not get confused by this special case.
			if (eo.Locked)
			{
				// A locked operator passes its lock on to every parameter, and the lock stays on
				// them.
				for (currIndex = 0; currIndex < endIndex; currIndex++)
				{
					currEE = eo.GetParameterObject(currIndex);
					currEE.Locked = true;
				}
			}
			else
			{
				for (currIndex = 0; currIndex < endIndex; currIndex++)
				{
					currEE = eo.GetParameterObject(currIndex);

					if (!currEE.Locked)
					{
						break;
					}
				}

				// If the loop ran to the end every parameter is locked, so the operator is locked
				// too.
				if (currIndex == endIndex)
				{
					eo.Locked = true;
				}
			}
		}

		#endregion private build element tables methods

		#region private pending value helper methods

		/// <summary>
		/// Evaluates an operator for Expression.Value purposes.  OK to use EvaluationValue, as that is the
		/// preferred usage of EvaluationValue anyway.  Calls the appropriate child function from
		/// the ECL if one exists.
		/// </summary>
		/// <param name="eo">The operator to evaluate</param>
		/// <returns>What the operation is currently evaluating to.</returns>
		protected Object EvaluateOperator(ExpressionOperator eo)
		{
			if (eo == null)
			{
				throw new System.ArgumentNullException("eo");
			}

			int id = (int)eo.ID;

			// IDs outside the table, or without an entry, return the operator's stored value.
			if (id >= 0 && id < _maxOperatorID && _evaluationFunctionTable[id] != null)
			{
				// Evaluation functions use ExpressionElement.EvaluationValue exclusively, because
				// they must evaluate with pending values and it is so easy to get at the correct
				// value within them.
				return _evaluationFunctionTable[id](eo);
			}
			else
			{
				// The default, if no evaluation exists, is to state the value that the operator
				// maintains, which it has already calculated from its parameter values.
				return eo.Value;
			}
		}

		/// <summary>
		/// Reverses an operator for a Expression.Solve() call.  Accesses what-ifs in the
		/// Expression.EvaluationValue field, but does most of its manipulations using what it knows
		/// about Expression.Value.  This is because solve could use recursive solving and does not
		/// want to confuse the goal seek vectors with what-if generated values.
		/// </summary>
		/// <param name="eo">The operator to reverse</param>
		protected void ReverseOperator(ExpressionOperator eo)
		{
			if (eo == null)
			{
				throw new System.ArgumentNullException("eo");
			}

			int id = (int)eo.ID;

			if (id >= 0 && id < _maxOperatorID && _reversalFunctionTable[id] != null)
			{
				// Reversal functions use Value to get most of their reversal information.
				_reversalFunctionTable[(int)eo.ID](eo);
			}
		}

		/// <summary>
		/// Take the sum of its parameters and set that value to be the
		/// new value of the operator.
		/// </summary>
		/// <param name="eo">The operator to evaluate</param>
		/// <returns>The result of the evaluation</returns>
		private Object EvaluatePlus(ExpressionOperator eo)
		{
			ExpressionElement ee1 = eo.GetParameterObject(0);
			ExpressionElement ee2 = eo.GetParameterObject(1);

			decimal newVal = Convert.ToDecimal(ee1.EvaluationValue, 0) + Convert.ToDecimal(ee2.EvaluationValue, 0);
			newVal = decimal.Round(newVal, DecimalPrecision);

			eo.Value = newVal;

			if (ee1.IsLocked() && ee2.IsLocked())
			{
				eo.Locked = true;
			}
			else
			{
				// Unlocked, at least one of the children can be manipulated.
				eo.Locked = false;
			}

			return newVal;
		}

		/// <summary>
		/// Take the left parameter subtract the right parameter and set
		/// that value to be the new value of the operator.
		/// </summary>
		/// <param name="eo">The operator to evaluate</param>
		/// <returns>The result of the evaluation</returns>
		private Object EvaluateMinus(ExpressionOperator eo)
		{
			ExpressionElement ee1 = eo.GetParameterObject(0);
			ExpressionElement ee2 = eo.GetParameterObject(1);

			decimal newVal = Convert.ToDecimal(ee1.EvaluationValue, 0) - Convert.ToDecimal(ee2.EvaluationValue, 0);
			newVal = decimal.Round(newVal, DecimalPrecision);

			eo.Value = newVal;

			if (ee1.IsLocked() && ee2.IsLocked())
			{
				eo.Locked = true;
			}
			else
			{
				// Unlocked, at least one of the children can be manipulated.
				eo.Locked = false;
			}

			return newVal;
		}

		/// <summary>
		/// Take the product of its parameters and set that value to be the
		/// new value of the operator.
		/// </summary>
		/// <param name="eo">The operator to evaluate</param>
		/// <returns>The result of the evaluation</returns>
		private Object EvaluateMultiply(ExpressionOperator eo)
		{
			ExpressionElement ee1 = eo.GetParameterObject(0);
			ExpressionElement ee2 = eo.GetParameterObject(1);

			decimal newVal =
						 Convert.ToDecimal(ee1.EvaluationValue, 0) *
						 Convert.ToDecimal(ee2.EvaluationValue, 0);

			newVal = decimal.Round(newVal, DecimalPrecision);

			eo.Value = newVal;

			if (ee1.IsLocked() && ee2.IsLocked())
			{
				eo.Locked = true;
			}
			else
			{
				// Unlocked, at least one of the children can be manipulated.
				eo.Locked = false;
			}

			return newVal;
		}

		/// <summary>
		/// Take the left parameter divided by the right parameter and set
		/// that value to be the new value of the operator.
		/// </summary>
		/// <param name="eo">The operator to evaluate</param>
		/// <returns>The result of the evaluation</returns>
		private Object EvaluateDivide(ExpressionOperator eo)
		{
			ExpressionElement ee1 = eo.GetParameterObject(0);
			ExpressionElement ee2 = eo.GetParameterObject(1);

			// A null denominator reads as 1, but a real zero still throws DivideByZeroException.
			decimal newVal = Convert.ToDecimal(ee1.EvaluationValue, 0) / Convert.ToDecimal(ee2.EvaluationValue, 1m);
			newVal = decimal.Round(newVal, DecimalPrecision);

			eo.Value = newVal;

			if (ee1.IsLocked() && ee2.IsLocked())
			{
				eo.Locked = true;
			}
			else
			{
				// Unlocked, at least one of the children can be manipulated.
				eo.Locked = false;
			}

			return newVal;
		}

		/// <summary>
		/// Take the negative version of the parameter and set
		/// that value to be the new value of the operator.
		/// </summary>
		/// <param name="eo">The operator to evaluate</param>
		/// <returns>The result of the evaluation</returns>
		private Object EvaluateUnaryMinus(ExpressionOperator eo)
		{
			ExpressionElement ee = eo.GetParameterObject(0);

			decimal newVal = -Convert.ToDecimal(ee.EvaluationValue, 0);
			newVal = decimal.Round(newVal, DecimalPrecision);

			eo.Value = newVal;

			if (ee.IsLocked())
			{
				eo.Locked = true;
			}
			else
			{
				// Unlocked, at least one of the children can be manipulated.
				eo.Locked = false;
			}

			return newVal;
		}

		/// <summary>
		/// Take the sum over all of the parameters of the function and set that value to 
		/// be the new value of the operator.
		/// </summary>
		/// <param name="eo">The operator to evaluate</param>
		/// <returns>The result of the evaluation</returns>
		private Object EvaluateSum(ExpressionOperator eo)
		{
			decimal total = 0;
			// The sum starts locked and turns unlocked as soon as any parameter is unlocked; no
			// parameters means it stays locked with a total of zero.
			eo.Locked = true;

			for (int i = 0; i < eo.ParameterCount; i++)
			{
				ExpressionElement ee = eo.GetParameterObject(i);
				total += Convert.ToDecimal(ee.EvaluationValue, 0);

				if (ee.IsLocked() == false)
				{
					eo.Locked = false;
				}
			}

			total = decimal.Round(total, DecimalPrecision);
			eo.Value = total;

			return total;
		}

		/// <summary>
		/// Display string representation of all the parameters of the stringConcat superfunction together. 
		/// </summary>
		/// <param name="eo">The operator to evaluate</param>
		/// <returns>The result of the evaluation</returns>
		private Object EvaluateStringConcat(ExpressionOperator eo)
		{
			ExpressionElement ee1 = eo.GetParameterObject(0);
			ExpressionElement ee2 = eo.GetParameterObject(1);

			// EvaluationValue is not checked for null here, so a null operand throws
			// NullReferenceException.
			string newVal = ee1.EvaluationValue.ToString() + ee2.EvaluationValue.ToString();
			eo.Value = newVal;

			if (ee1.IsLocked() && ee2.IsLocked())
			{
				eo.Locked = true;
			}
			else
			{
				// Unlocked, at least one of the children can be manipulated.
				eo.Locked = false;
			}

			return newVal;
		}

		#endregion

		#endregion private methods
	}
}
