using System;
using System.Collections;
using System.Collections.Generic;
using Ixritra.PM.Diagnostics;

namespace Ixritra.PM
{
	public class Evaluator
	{
		/// <summary>
		/// Function pointer to Evaluation delegate;
		/// </summary>
		/// <param name="eo"></param>
		/// <returns></returns>
		protected delegate object EvaluationFunction(ExpressionOperator eo);

		private object EvaluatePlus(ExpressionOperator eo)
		{
			ExpressionElement ee1 = eo.GetParameterObject(0);
			ExpressionElement ee2 = eo.GetParameterObject(1);

			decimal result = (Convert.ToDecimal(ee1.EvaluationValue, 0) + Convert.ToDecimal(ee2.EvaluationValue,0));
			// All arithmetic results are rounded to 8 places, matching DecimalPrecision, so later
			// exact comparisons agree with the reversal math.
			result = decimal.Round(result, 8);
			eo.Value = result;
			// The result counts as locked only when both operands are locked, as in the other
			// binary operators.
			if (ee1.IsLocked() && ee2.IsLocked())
			{
				eo.Locked = true;
			}
			else
			{
				eo.Locked = false;
			}
			return result;
		}

		private object EvaluateMinus(ExpressionOperator eo)
		{
			ExpressionElement ee1 = eo.GetParameterObject(0);
			ExpressionElement ee2 = eo.GetParameterObject(1);

			decimal result = (Convert.ToDecimal(ee1.EvaluationValue, 0) - Convert.ToDecimal(ee2.EvaluationValue, 0));
			result = decimal.Round(result, 8);
			eo.Value = result;
			if (ee1.IsLocked() && ee2.IsLocked())
			{
				eo.Locked = true;
			}
			else
			{
				eo.Locked = false;
			}
			return result;
		}

		private object EvaluateMultiply(ExpressionOperator eo)
		{
			ExpressionElement ee1 = eo.GetParameterObject(0);
			ExpressionElement ee2 = eo.GetParameterObject(1);

			decimal result = (Convert.ToDecimal(ee1.EvaluationValue, 0) * Convert.ToDecimal(ee2.EvaluationValue, 0));
			result = decimal.Round(result, 8);
			eo.Value = result;
			if (ee1.IsLocked() && ee2.IsLocked())
			{
				eo.Locked = true;
			}
			else
			{
				eo.Locked = false;
			}
			return result;
		}

		private object EvaluateDivide(ExpressionOperator eo)
		{
			ExpressionElement ee1 = eo.GetParameterObject(0);
			ExpressionElement ee2 = eo.GetParameterObject(1);

			decimal result = (Convert.ToDecimal(ee1.EvaluationValue, 0) / Convert.ToDecimal(ee2.EvaluationValue,1));
			result = decimal.Round(result, 8);
			eo.Value = result;
			if (ee1.IsLocked() && ee2.IsLocked())
			{
				eo.Locked = true;
			}
			else
			{
				eo.Locked = false;
			}
			return result;
		}

		private object EvaluateUnaryMinus(ExpressionOperator eo)
		{
			ExpressionElement ee1 = eo.GetParameterObject(0);

			decimal result = (-Convert.ToDecimal(ee1.EvaluationValue, 0));
			result = decimal.Round(result, 8);
			eo.Value = result;
			if (ee1.IsLocked())
			{
				eo.Locked = true;
			}
			else
			{
				eo.Locked = false;
			}
			return result;
		}

		private object EvaluateSum(ExpressionOperator eo)
		{
			decimal result = 0;
			// A sum starts locked and becomes unlocked as soon as one parameter is unlocked. With
			// no parameters it stays locked with value 0.
			eo.Locked = true;
			for (int i = 0; i < eo.ParameterCount; i++)
			{
				ExpressionElement ee1 = eo.GetParameterObject(i);

				result += Convert.ToDecimal(ee1.EvaluationValue, 0);
				if (ee1.IsLocked() == false)
				{
					eo.Locked = false;
				}
			}
			result = decimal.Round(result, 8);
			eo.Value = result;
			return result;
		}

		private object EvaluateStringConcat(ExpressionOperator eo)
		{
			ExpressionElement ee1 = eo.GetParameterObject(0);
			ExpressionElement ee2 = eo.GetParameterObject(1);

			// Joins the text form of each value. The operator counts as locked only when both
			// parts are locked.
			string result = ee1.EvaluationValue.ToString() + ee2.EvaluationValue.ToString();
			eo.Value = result;
			if (ee1.IsLocked() && ee2.IsLocked())
			{
				eo.Locked = true;
			}
			else
			{
				eo.Locked = false;
			}
			return result;
		}

		/// <summary>
		/// Function pointer to Evaluation delegate;
		/// </summary>
		/// <param name="eo"></param>
		/// <returns></returns>
		protected delegate void ReversalFunction(ExpressionOperator eo);

		/// <summary>
		/// Reversal function for adding
		/// </summary>
		/// <param name="eo">Expression Operator to reverse</param>
		private void ReversePlus(ExpressionOperator eo)
		{
			decimal goal = Convert.ToDecimal(eo.Goal);
			decimal result = Convert.ToDecimal(eo.Value);
			ExpressionElement ee1 = eo.GetParameterObject(0);
			ExpressionElement ee2 = eo.GetParameterObject(1);
			bool locked1 = GetImpliedLockStatus(ee1);
			bool locked2 = GetImpliedLockStatus(ee2);

			if (locked1)
			{
				if (locked2)
				{
					// no point trying to do anything if we can't change elements within the operator
					return;
				}
			}

			decimal p1 = Convert.ToDecimal(ee1.Value, 0);
			decimal p2 = Convert.ToDecimal(ee2.Value, 0);

			TraceFormat.Info("Reversing addition with goal of " + goal.ToString() + " and current value of " + result.ToString() +
				" : P1=" + p1.ToString() + "locked:" + locked1.ToString() + " P2=" + p2.ToString() + "locked:" + locked2.ToString(), "Expression");

			decimal actualVal, attemptVal, valLeftOver;
			// With ee1 locked or the only one without a value, ee2 takes all of the change.
			// Example: p1=3, goal 10 gives p2=7.
			if (locked1 || (ee1.Value == null && ee2.Value != null))
			{
				// try and set parameter 2 first - first parameter either locked or not initialised
				p2 = goal - p1;
				SetElementValue(ee2, p2, true);
			}
			else if (locked2 || (ee2.Value == null && ee1.Value != null))
			{
				// try and set parameter 1 first - second parameter either locked or not initialised
				p1 = goal - p2;
				SetElementValue(ee1, p1, true);
			}
			else
			{
				// attempt to set proportional to original value
				if (result == 0)
				{
					// With a zero result there is no ratio to keep, so the first parameter gets
					// half of the goal.
					p1 = decimal.Round(goal / 2, 8);
				}
				else
				{
					// Both parameters scale by goal/result so their ratio is kept. Example: p1=3,
					// p2=7, result 10, goal 20 gives p1=6, then p2=14.
					p1 = decimal.Round(p1 * (goal / result), 8);
				}
				attemptVal = SetElementValue(ee1, p1, true);
				// p2 is worked out from the value ee1 really accepted, which may be clamped or an
				// earlier pending value.
				p2 = goal - attemptVal;
				actualVal = SetElementValue(ee2, p2, true);
				// if constraint was hit, try re-balancing
				if (p2 != actualVal && attemptVal == p1)
				{
					// NB - 2nd pass disallows partial changes - all or nothing.
					valLeftOver = goal - actualVal;
					attemptVal = SetElementValue(ee1, valLeftOver, false);	// constraints might have changed due to dependancies somewhere
				}
			}
			// Stored value is recomputed from what the children really hold, not from the goal, so
			// the root comparison sees any shortfall.
			decimal val = Convert.ToDecimal(ee1.EvaluationValue) + Convert.ToDecimal(ee2.EvaluationValue);
			val = decimal.Round(val, 8);
			eo.ClearPendingValue();
			eo.Value = val;
			TraceFormat.Info("Returning from addition reversal with " + eo.Value.ToString(), "Expression");
		}

		/// <summary>
		/// Reversal function for subtraction
		/// </summary>
		/// <param name="eo">Expression Operator to reverse</param>
		private void ReverseMinus(ExpressionOperator eo)
		{
			decimal goal = Convert.ToDecimal(eo.Goal);
			decimal result = Convert.ToDecimal(eo.Value);
			ExpressionElement ee1 = eo.GetParameterObject(0);
			ExpressionElement ee2 = eo.GetParameterObject(1);
			bool locked1 = GetImpliedLockStatus(ee1);
			bool locked2 = GetImpliedLockStatus(ee2);

			if (locked1)
			{
				if (locked2)
				{
					// no point trying to do anything if we can't change elements within the operator
					return;
				}
			}

			decimal p1 = Convert.ToDecimal(ee1.Value, 0);
			decimal p2 = Convert.ToDecimal(ee2.Value, 0);

			TraceFormat.Info("Reversing subtraction with goal of " + goal.ToString() + " and current value of " + result.ToString() +
				" : P1=" + p1.ToString() + "locked:" + locked1.ToString() + " P2=" + p2.ToString() + "locked:" + locked2.ToString(), "Expression");

			decimal actualVal, attemptVal, valLeftOver;
			if (locked1 || (ee1.Value == null && ee2.Value != null))
			{
				// try and set parameter 2 first - first parameter either locked or not initialised
				p2 = p1 - goal;
				SetElementValue(ee2, p2, true);
			}
			else if (locked2 || (ee2.Value == null && ee1.Value != null))
			{
				// try and set parameter 1 first - second parameter either locked or not initialised
				p1 = p2 + goal;
				SetElementValue(ee1, p1, true);
			}
			else
			{
				// attempt to set proportional to original value
				if (result == 0)
				{
					p1 = decimal.Round(goal / 2, 8);
				}
				else
				{
					p1 = decimal.Round(p1 * (goal / result), 8);
				}
				attemptVal = SetElementValue(ee1, p1, true);
				// p2 is derived from ee1's accepted value so that attemptVal - p2 equals the goal.
				p2 = attemptVal - goal;
				actualVal = SetElementValue(ee2, p2, true);
				// if constraint was hit, try re-balancing
				if (p2 != actualVal && attemptVal == p1)
				{
					// NB - 2nd pass disallows partial changes - all or nothing.
					valLeftOver = goal + actualVal;
					attemptVal = SetElementValue(ee1, valLeftOver, false);	// constraints might have changed due to dependancies somewhere
				}
			}
			decimal val = Convert.ToDecimal(ee1.EvaluationValue) - Convert.ToDecimal(ee2.EvaluationValue);
			val = decimal.Round(val, 8);
			eo.ClearPendingValue();
			eo.Value = val;
			TraceFormat.Info("Returning from subtraction reversal with " + eo.Value.ToString(), "Expression");
		}

		/// <summary>
		/// Reversal function for multiplication
		/// </summary>
		/// <param name="eo">Expression Operator to reverse</param>
		private void ReverseMultiply(ExpressionOperator eo)
		{
			decimal goal = Convert.ToDecimal(eo.Goal);
			decimal result = Convert.ToDecimal(eo.Value);
			ExpressionElement ee1 = eo.GetParameterObject(0);
			ExpressionElement ee2 = eo.GetParameterObject(1);
			bool locked1 = GetImpliedLockStatus(ee1);
			bool locked2 = GetImpliedLockStatus(ee2);

			if (locked1)
			{
				if (locked2)
				{
					// exit if subexpr cant be changed
					return;
				}
			}

			decimal p1 = Convert.ToDecimal(ee1.Value, 1);
			decimal p2 = Convert.ToDecimal(ee2.Value, 1);

			TraceFormat.Info("Reversing multiply with goal of " + goal.ToString() + " and current value of " + result.ToString() +
				" : P1=" + p1.ToString() + "locked:" + locked1.ToString() + " P2=" + p2.ToString() + "locked:" + locked2.ToString(), "Expression");

			// if p1 is 0 and goal <> 0, not much we can do.
			if (locked1 && (p1 == 0) && (goal != 0))
			{
				// exit if cant change first param and goal <> 0
				return;
			}
			// if p2 is 0 and goal <> 0, not much we can do.
			if (locked2 && (p2 == 0) && (goal != 0))
			{
				return;
			}

			decimal actualVal, attemptVal;
			double sqrt;
			if (locked1)
			{
				// first param is locked
				if (p1 != 0)
				{
					// With p1 locked and zero (goal also zero, else the method returned above), p2
					// keeps its value. Otherwise p2 = goal/p1.
					p2 = decimal.Round(goal / p1, 8);
				}
				SetElementValue(ee2, p2, true);
			}
			else if (locked2)
			{
				// try and set parameter 1 first - second parameter either locked 
				if (p2 != 0)
				{
					p1 = decimal.Round(goal / p2, 8);
				}
				SetElementValue(ee1, p1, true);
			}
			else
			{
				// attempt to set proportional to original value
				if (result == 0)
				{
					// avoid division by zero - change both equally
					sqrt = Convert.ToDouble(goal);
					sqrt = System.Math.Sqrt(System.Math.Abs(sqrt));
					p1 = decimal.Round(Convert.ToDecimal(sqrt), 8);
				}
				else
				{
					// change both but in the previous ratio
					sqrt = Convert.ToDouble(goal * p1 / p2);
					sqrt = System.Math.Sqrt(System.Math.Abs(sqrt));
					p1 = decimal.Round(Convert.ToDecimal(sqrt), 8);
				}
				attemptVal = SetElementValue(ee1, p1, true);
				// try to set p2
				// careful - attempt to change p1 might have been ignored, leaving attempt value = 0 (pa), and actual val = p1.
				// in this case the actual value of p1 will be used for setting p2.
				if (attemptVal != 0)
				{
					p2 = decimal.Round(goal / attemptVal, 8);
					actualVal = SetElementValue(ee2, p2, true);
					// if constraint was hit, try re-balancing
					// careful - attempt to change p1 might have been ignored, leaving attempt value = p1 (pa), and actual val = 0.
					if (p2 != actualVal && attemptVal == p1 && actualVal != 0)
					{
						// NB - 2nd pass disallows partial changes - all or nothing.
						p1 = decimal.Round(goal / actualVal, 8);
						attemptVal = SetElementValue(ee1, p1, false);	// constraints might have changed due to dependancies somewhere
					}
				}

			}
			decimal val = Convert.ToDecimal(ee1.EvaluationValue) * Convert.ToDecimal(ee2.EvaluationValue);
			val = decimal.Round(val, 8);
			eo.ClearPendingValue();
			eo.Value = val;
			TraceFormat.Info("Returning from multiply reversal with " + eo.Value.ToString(), "Expression");
		}

		/// <summary>
		/// Reversal function for division
		/// </summary>
		/// <param name="eo">Expression Operator to reverse</param>
		private void ReverseDivide(ExpressionOperator eo)
		{
			decimal goal = Convert.ToDecimal(eo.Goal);
			decimal result = Convert.ToDecimal(eo.Value);
			ExpressionElement ee1 = eo.GetParameterObject(0);
			ExpressionElement ee2 = eo.GetParameterObject(1);
			bool locked1 = GetImpliedLockStatus(ee1);
			bool locked2 = GetImpliedLockStatus(ee2);

			if (locked1)
			{
				if (locked2)
				{
					// dont change anything
					return;
				}
			}


			decimal p1 = Convert.ToDecimal(ee1.Value, 1);
			decimal p2 = Convert.ToDecimal(ee2.Value, 1);

			TraceFormat.Info("Reversing division with goal of " + goal.ToString() + " and current value of " + result.ToString() +
				" : P1=" + p1.ToString() + "locked:" + locked1.ToString() + " P2=" + p2.ToString() + "locked:" + locked2.ToString(), "Expression");

			// if p1 is not zero and goal is zero, the goal can't be reached
			if (locked1 && (p1 != 0) && (goal == 0))
			{
				// exit if cant change first param; cant fulfil goal of zero, and cant avoid div/zero
				return;
			}
			// if p1 is 0 and goal is not 0, nothing we can do
			if (locked1 && (p1 == 0) && (goal != 0))
			{
				// exit if cant change first param but goal is <> 0; and cant fix div/zero.
				return;
			}


			decimal actualVal;
			decimal attemptVal;
			decimal val;
			decimal pa_p2;
			if (locked1)
			{
				// first param is locked; try setting p2

				// set pa_p2 in preparation for a retry
				pa_p2 = p2;
				if (p1 != 0)
				{
					// With p1 locked, p2 = p1/goal. Example: p1=20, goal 4 gives p2=5. goal is
					// non-zero here because the checks above returned.
					p2 = decimal.Round(p1 / goal, 8);
				}

				attemptVal = SetElementValue(ee2, p2, true);
				// A zero accepted divisor is put back to its previous value, with pending checks
				// off, so the final evaluation does not divide by zero.
				if (attemptVal == 0)
				{
					// nothing happening so a retry might work
					SetElementValue(ee2, pa_p2, false);
				}
			}
			else if (locked2)
			{
				// first param is not locked but second is; set p1
				p1 = goal * p2;
				SetElementValue(ee1, p1, true);
			}
			else
			{
				p1 = goal * p2;
				attemptVal = SetElementValue(ee1, p1, true);
				// careful - attempt to change p1 might have been ignored, leaving attempt value = 0 (pa), and actual val = p1.
				// in this case the actual value of p1 will be used for setting p2.
				if (p1 == attemptVal)
				{
					// attempt to limit p2 only : 2nd part of reversing is to try and get p2 to balance
					SetElementValue(ee2, p2, true);
				}
				else
				{
					// ee1 was clamped or already pending: p2 is rebalanced to attemptVal/goal.
					// Skipped when the goal or the accepted p1 is zero, which would give a zero
					// divisor.
					if ((goal != 0) && (attemptVal != 0) && (attemptVal != p1))
					{
						// constraint might have been hit, try re-balancing
						// NB - 2nd pass disallows partial changes - all or nothing.
						pa_p2 = p2;		// will recover from null (div/zero) result
						p2 = decimal.Round(attemptVal / goal, 8);
						val = SetElementValue(ee2, p2, true);
						// A zero accepted divisor is undone the same way as in the
						// locked-numerator branch.
						if (val == 0)
						{
							// retry
							SetElementValue(ee2, pa_p2, false);
						}
					}
				}
			}
			val = Convert.ToDecimal(ee1.EvaluationValue) / Convert.ToDecimal(ee2.EvaluationValue);
			val = decimal.Round(val, 8);
			eo.ClearPendingValue();
			eo.Value = val;
			TraceFormat.Info("Returning from division reversal with " + eo.Value.ToString(), "Expression");
		}

		private void ReverseUnaryMinus(ExpressionOperator eo)
		{
			ExpressionElement ee1 = eo.GetParameterObject(0);
			if (GetImpliedLockStatus(ee1))
			{
				return;
			}

			decimal p1 = Convert.ToDecimal(ee1.Value, 0);
			decimal goal = Convert.ToDecimal(eo.Goal);

			TraceFormat.Info("Reversing unary minus with goal of " + goal.ToString() + " : P1=" + p1.ToString(), "Expression");

			// Negation reversed exactly. Example: goal 5 gives p1 = -5.
			p1 = -goal;
			SetElementValue(ee1, p1, true);
			eo.ClearPendingValue();
			// Stored from the request, not from what ee1 accepted, so a clamped or pending p1 is
			// not reflected until re-evaluation.
			eo.Value = decimal.Round(p1, 8);
			TraceFormat.Info("Returning from unary minus reversal with " + eo.Value.ToString(), "Expression");
		}

		private void ReverseSum(ExpressionOperator eo)
		{
			if (_doAbsoluteSumReversal)
			{
				ReverseSumAbsolute(eo);
				return;
			}


			decimal goal = Convert.ToDecimal(eo.Goal);
			decimal result = Convert.ToDecimal(eo.Value);
			ExpressionElement ee = null;
			ExpressionElement eeRealtive = null;
			decimal attobj = 0;
			decimal lockedVal = 0;
			decimal totalVal = 0;
			List<ExpressionElement> changeableParams = new List<ExpressionElement>(eo.ParameterCount);

			// sum current result values and there proportion of the whole, identify changeable values
			for (int i = 0; i < eo.ParameterCount; i++)
			{
				ee = eo.GetParameterObject(i);
				attobj = Convert.ToDecimal(ee.Value, 0);
				if (GetImpliedLockStatus(ee))
				{
					lockedVal += attobj;
				}
				else
				{
					// changeable var
					totalVal += attobj;
					changeableParams.Add(ee);
					if (attobj != 0)
					{
						eeRealtive = ee;
					}
				}
			}

			if (changeableParams.Count == 0)
			{
				return;		// exit if no changable values
			}

			// Locked parameters keep their values, so only the remainder is spread. Example: goal
			// 30, locked total 5, changeable a=10 and b=5 gives adjustedGoal 25.
			decimal adjustedGoal = goal - lockedVal;
			decimal remainingGoal = adjustedGoal;

			TraceFormat.Info("Reversing sum with goal of " + goal.ToString() + " and current value of " + result.ToString(), "Expression");
			TraceFormat.Info("  Unlocked goal of " + adjustedGoal.ToString() + " with " + changeableParams.Count.ToString() +
				" of " + eo.ParameterCount.ToString() + "params changeable", "Expression");

			// attempt to change changeable values in proportion to the amount required: continue until can't change anymore
			bool firstPass = true;
			// Always run one pass, then keep going while some goal is left and some parameter can
			// still move. A parameter is dropped as soon as it gets clamped, so the loop ends.
			while ((changeableParams.Count > 0) && (firstPass || (remainingGoal != 0)))
			{
				decimal actualTotal = 0;
				decimal attPropTotal = 0;
				decimal attPropLocked = 0;
				decimal changedTotal = 0;
				decimal pa_locked_rem;
				ExpressionElement lastChanged = null;
				decimal totalNumParams = changeableParams.Count;
				for (int i = 0; i < changeableParams.Count; i++)
				{
					ee = changeableParams[i];
					if (firstPass)
					{
						attobj = Convert.ToDecimal(ee.Value, 0);
					}
					else
					{
						attobj = Convert.ToDecimal(ee.EvaluationValue, 0);
					}

					// calc size of goal to be changed by represented by this parameter
					if (ee == eeRealtive)
					{
						attPropLocked = remainingGoal - attPropTotal;		// NB will be 0 except for the largest param
					}
					else if (totalVal == 0)
					{
						attPropLocked = decimal.Round(remainingGoal / Convert.ToDecimal(totalNumParams), 8);
					}
					else
					{
						// 2nd and subsequent passes have to may negative adjustments as well as positives (can't use positive-only on special param)
						if (firstPass)
						{
							// can't handle negative adjustments to special param
							attPropLocked = decimal.Round((remainingGoal * attobj / totalVal), 8);
						}
						else
						{
							// Later passes use the magnitude against changedTotal. Combined with
							// adding attobj below, this turns each share into a signed delta.
							attPropLocked = decimal.Round((remainingGoal * System.Math.Abs(attobj) / totalVal), 8);
						}

					}

					//add in current val, if not first pass
					if (firstPass == false)
					{
						// may be negative
						attPropLocked += attobj;
					}
					// attempt to set the val
					pa_locked_rem = SetElementValue(ee, attPropLocked, firstPass);
					if (TraceFormat.TraceVerbose)
					{
						// generate element id string (for debug purposes) - may not exist until set (for calcs)
						string traceName;
						if (ee.Type == ExpressionElement.ElementTypes.Variable)
						{
							// variable name
							traceName = ((ExpressionVariable)ee).Name;
						}
						else
						{
							// calculation - does it have a variable name yet?
							traceName = ((ExpressionOperator)ee).SubExpressionSourceVariableName;
						}
						TraceFormat.Info("Changed " + traceName + " from " + attobj + " to " + attPropLocked + " and was allowed " + pa_locked_rem, "Expression");
					}
					// A clamped parameter is removed for later passes, but its clamped amount
					// still counts in actualTotal.
					if (attPropLocked != pa_locked_rem)
					{
						// can't keep param - constrained out.
						changeableParams.RemoveAt(i);
						i--;
					}
					else
					{
						// keep param for next iteration - maybe something else will be available
						changedTotal += System.Math.Abs(attPropLocked);		// for later use
						if (attPropLocked != 0)
						{
							lastChanged = ee;
						}
					}

					// On the first pass the targets are absolute, so the whole set value counts.
					// Later passes count only the change made.
					if (firstPass)
					{
						actualTotal += pa_locked_rem;		// param was worked out from original vals so use real val set here
						attPropTotal += attPropLocked;		// for later use
					}
					else
					{
						// may be changing value in either direction.
						actualTotal += (pa_locked_rem - attobj);		// difference between param and actual value - could be in either direction
						attPropTotal += (attPropLocked - attobj);	// for later use
					}
				}

				// for reversal purposes the special param is the one has been reduced to zero; if 0 number now than original was 0 number.
				totalVal = changedTotal;		// = 0, except for last param - that can be treated like and orig param of 0
				adjustedGoal -= actualTotal;
				remainingGoal -= (actualTotal);

				eeRealtive = lastChanged;
				firstPass = false;
			}
			eo.ClearPendingValue();
			// Reported value is the goal less what could not be placed. Example: if 2 of the 25
			// could not be placed, the value is 28.
			eo.Value = decimal.Round((goal - adjustedGoal), 8);
			TraceFormat.Info("Returning from sum reversal with " + eo.Value.ToString(), "Expression");
		}

		private void ReverseSumAbsolute(ExpressionOperator eo)
		{
			decimal goal = Convert.ToDecimal(eo.Goal);
			decimal result = Convert.ToDecimal(eo.Value);
			ExpressionElement ee = null;
			ExpressionElement eeRealtive = null;
			decimal attobj = 0;
			decimal totalVal = 0;
			List<ExpressionElement> changeableParams = new List<ExpressionElement>(eo.ParameterCount);

			// sum current result values and there proportion of the whole, identify changeable values
			for (int i = 0; i < eo.ParameterCount; i++)
			{
				ee = eo.GetParameterObject(i);
				attobj = Convert.ToDecimal(ee.Value, 0);
				if (GetImpliedLockStatus(ee) == false)
				{
					// changeable var
					totalVal += System.Math.Abs(attobj);
					changeableParams.Add(ee);
					if (attobj != 0)
					{
						eeRealtive = ee;
					}
				}
			}

			if (changeableParams.Count == 0)
			{
				return;		// exit if no changable values
			}

			// Unlike ReverseSum, locked values are not subtracted. The shortfall goal - result is
			// spread as deltas. Example: values 4 and -6, result -2, goal 20 gives 22 to spread.
			decimal remainingGoal = goal - result;

			TraceFormat.Info("Reversing sum with goal of " + goal.ToString() + " and current value of " + result.ToString(), "Expression");
			TraceFormat.Info("  Unlocked goal of " + remainingGoal.ToString() + " with " + changeableParams.Count.ToString() +
				" of " + eo.ParameterCount.ToString() + "params changeable", "Expression");

			// attempt to change changeable values in proportion to the amount required: continue until can't change anymore
			bool firstPass = true;
			while ((changeableParams.Count > 0) && (firstPass || (remainingGoal != 0)))
			{
				decimal actualTotal = 0;
				decimal attPropTotal = 0;
				decimal attPropLocked = 0;
				decimal changedTotal = 0;
				decimal pa_locked_rem;
				ExpressionElement lastChanged = null;
				decimal totalNumParams = changeableParams.Count;
				for (int i = 0; i < changeableParams.Count; i++)
				{
					ee = changeableParams[i];
					if (firstPass)
					{
						attobj = Convert.ToDecimal(ee.Value, 0);
					}
					else
					{
						attobj = Convert.ToDecimal(ee.EvaluationValue, 0);
					}

					// calc size of goal to be changed by represented by this parameter
					if (ee == eeRealtive)
					{
						// Example continued: totalVal is |4|+|-6|=10. The first parameter gets
						// 22*4/10=8.8, giving 12.8. The second, as eeRealtive, gets 22-8.8=13.2,
						// giving 7.2. The sum is 20.
						attPropLocked = remainingGoal - attPropTotal;		// NB will be 0 except for the largest param
					}
					else if (totalVal == 0)
					{
						attPropLocked = decimal.Round(remainingGoal / Convert.ToDecimal(totalNumParams), 8);
					}
					else
					{
						// Weighting by magnitude means a negative parameter still moves in the
						// same direction as the goal, which avoids the sign flips of proportional
						// reversal.
						attPropLocked = decimal.Round((remainingGoal * System.Math.Abs(attobj) / totalVal), 8);
					}

					//add in current val
					attPropLocked += attobj;

					// attempt to set the val
					pa_locked_rem = SetElementValue(ee, attPropLocked, firstPass);
					if (TraceFormat.TraceVerbose)
					{
						// generate element id string (for debug purposes)
						string traceName;
						if (ee.Type == ExpressionElement.ElementTypes.Variable)
						{
							traceName = ((ExpressionVariable)ee).Name;	// variable name
						}
						else
						{
							// may not be named as sub expression yet.
							traceName = ((ExpressionOperator)ee).SubExpressionSourceVariableName;
						}
						TraceFormat.Info("Changed " + traceName + " from " + attobj + " to " + attPropLocked + " and was allowed " + pa_locked_rem, "Expression");
					}
					if (attPropLocked != pa_locked_rem)
					{
						// can't keep param - constrained out.
						changeableParams.RemoveAt(i);
						i--;
					}
					else
					{
						// keep param for next iteration - maybe something else will be available
						changedTotal += System.Math.Abs(attPropLocked);		// for later use
						if (attPropLocked != 0)
						{
							lastChanged = ee;
						}
					}

					// Accepted change, which may be smaller than requested after clamping. The
					// next pass tries to place the difference.
					actualTotal += (pa_locked_rem - attobj);		// difference between param and actual value - could be in either direction
					attPropTotal += (attPropLocked - attobj);	// for later use
				}

				// for reversal purposes the special param is the one has been reduced to zero; if 0 number now than original was 0 number.
				totalVal = changedTotal;		// = 0, except for last param - that can be treated like and orig param of 0
				remainingGoal -= actualTotal;

				eeRealtive = lastChanged;
				firstPass = false;
			}
			eo.ClearPendingValue();
			// Value is the goal minus the part that could not be placed.
			eo.Value = decimal.Round((goal - remainingGoal), 8);
			TraceFormat.Info("Returning from sum reversal with " + eo.Value.ToString(), "Expression");
		}

		protected const int DecimalPrecision = 8;
		protected int _maxOperatorID = Enum.GetNames(typeof(Expression.SupportedOperators)).Length;
		protected EvaluationFunction[] _evaluationFunctionTable;
		protected ReversalFunction[] _reversalFunctionTable;
		protected List<ExpressionElement> _rpnList;
		protected bool _hitConstraintsDuringSolve;
		protected bool _attemptedToChangeVariableTwiceDuringSolve;
		protected Hashtable _srcSubExpressionVariableMap;		// sub expr source / operator value
		private bool _doAbsoluteSumReversal = false;

		/// <summary>
		/// Creates an Evaluator.  ExpressionParser has a wrapper around this api.
		/// </summary>
		/// 
		/// <param name="rpnList"> A list of RPN order ExpressionElements </param>
		public Evaluator(List<ExpressionElement> rpnList)
		{
			_rpnList = rpnList;
			_hitConstraintsDuringSolve = false;
			_attemptedToChangeVariableTwiceDuringSolve = false;
			_srcSubExpressionVariableMap = new Hashtable();
			// Both tables are indexed by the SupportedOperators value and sized by the number of
			// names in that enum.
			_evaluationFunctionTable = new EvaluationFunction[_maxOperatorID];
			_reversalFunctionTable = new ReversalFunction[_maxOperatorID];
			_evaluationFunctionTable[(int)Expression.SupportedOperators.UnaryMinus] = EvaluateUnaryMinus;
			_evaluationFunctionTable[(int)Expression.SupportedOperators.Multiply] = EvaluateMultiply;
			_evaluationFunctionTable[(int)Expression.SupportedOperators.Divide] = EvaluateDivide;
			_evaluationFunctionTable[(int)Expression.SupportedOperators.StringConcat] = EvaluateStringConcat;
			_evaluationFunctionTable[(int)Expression.SupportedOperators.Plus] = EvaluatePlus;
			_evaluationFunctionTable[(int)Expression.SupportedOperators.Minus] = EvaluateMinus;
			_evaluationFunctionTable[(int)Expression.SupportedOperators.Sum] = EvaluateSum;
			_reversalFunctionTable[(int)Expression.SupportedOperators.UnaryMinus] = ReverseUnaryMinus;
			_reversalFunctionTable[(int)Expression.SupportedOperators.Multiply] = ReverseMultiply;
			_reversalFunctionTable[(int)Expression.SupportedOperators.Divide] = ReverseDivide;
			_reversalFunctionTable[(int)Expression.SupportedOperators.Plus] = ReversePlus;
			_reversalFunctionTable[(int)Expression.SupportedOperators.Minus] = ReverseMinus;
			_reversalFunctionTable[(int)Expression.SupportedOperators.Sum] = ReverseSum;
		}

		/// <summary>
		/// 
		/// Property to add ability to change how sum is reversed.  It changes the sum from a
		/// proportional reversal (which can result in negative numbers) and a reversal based
		/// on the absolute value of the elements of the sum.  This option is useful for specifying
		/// that the sum should be positive.
		/// 
		/// </summary>
		public bool DoAbsoluteSumReversal
		{
			get
			{
				return _doAbsoluteSumReversal;
			}
			set
			{
				_doAbsoluteSumReversal = value;
			}
		}

		/// <summary>
		/// Evaluates an expression using the _rpnList and returns the result of the evaluation.
		/// </summary>
		/// 
		/// <returns> The result of the expression. </returns>
		public virtual object Evaluate()
		{
			object returnVal = null;
			ExpressionElement ee = null;
			// A single element is a bare variable or constant, with no operator to run.
			if (this._rpnList.Count == 1)
			{
				ee = this._rpnList[0];
				returnVal = ee.EvaluationValue;
			}
			else
			{
				for (int i = 0; i < this._rpnList.Count; i++)
				{
					ee = this._rpnList[i];
					if (ee.Type == ExpressionElement.ElementTypes.Operator)
					{
						ExpressionOperator eo = (ExpressionOperator)ee;
						// Children come before their parent in RPN order, so locks pulled up from
						// children are already settled when the parent is reached.
						PushPullOperatorLocks(eo);
						// An operator given a pending value during reversal reports it as is, so
						// its children are not recomputed.
						if (eo.HasPendingValue())
						{
							returnVal = eo.PendingValue;
						}
						else
						{
							returnVal = EvaluateOperator(eo);
						}
					}
				}
			}
			// The root is last in RPN order, so the value returned is the root's.
			return returnVal;
		}

		/// <summary>
		/// 
		/// Solves an expression (using the _rpnList) such that the result of the
		/// expression will be newValue. Note that not all expressions will be able to 
		/// produce the values you expect for the varibales due to the reverse proportional
		/// allocation algorithm used.
		/// 
		/// Reverse Proportional allocation occurs by the algorithm choosing to split a goal
		/// such that each sub expression's value will maintain it's proportion of it's original
		/// Value.  The Plus operator when reversed will try to maintain that elements of the 
		/// plus operator are proportional to their orignial values.  The Mult and Sum operators
		/// take a different proportional arithmetic called power proportional.  This means
		/// the sum (or product) will keep its own proportion of the goal. 
		/// (p1-value = (p1*p2)^(1/2)).
		/// 
		/// Problems occur when proportional allocation results in negative values.  When 
		/// this occurs we will attempt to use the absolute value of the item at the root 
		/// of the power proportional expressionas the master elemenet for allocation.  
		/// Even with this method negative values can occur if for instance you add to 
		/// variables, when there value is not proportional to the range set by their 
		/// constraints.
		/// 
		/// Once reverse allocation has allocation all the goals, we test for validity by 
		/// re-evaluating the expression.  An Expression Status code is returned to specify
		/// what happened during the solve.
		/// 
		/// Values Returned
		/// 
		/// GoalReachedBySolve				If the new result of the expression equals the newValue
		/// GoalMissedRepeatedVariable		Variable was affected more than once by reverse allocation
		/// GoalMissedConstraintHit			Reverse allocatio hit a constraint during the solve
		/// GoalMissedUnknown				Some other unknown cause
		/// 
		/// </summary>
		/// 
		/// <param name="newValue">Value to set the expression value to</param>
		/// <param name="result">returns the result of evaluating the expression.</param>
		/// <returns>A Solve Status (specified above)</returns>
		public Expression.SolveStatus Solve(decimal newValue, out decimal result)
		{
			ExpressionElement ee = null;

			_hitConstraintsDuringSolve = false;
			_attemptedToChangeVariableTwiceDuringSolve = false;
			if (this._rpnList.Count == 1)
			{
				ee = this._rpnList[0];
				// Single-element expressions ignore implied locks and set the value with pending
				// checks off.
				if (ee.IsLocked() == false)
				{
					SetElementValue(ee, newValue, false);
				}
			}
			else
			{
				// capture current state of evaluations
				ClearPendingChanges();
				decimal val = Convert.ToDecimal(this.Evaluate(), 0);

				// iterate backwards thru RPN list (parse tree)
				bool hitGoal = false;
				// Walk the RPN list from the end. The last operator is the root, so it gets the
				// goal first, and every reversal pushes goals into its children before they are
				// visited.
				for (int i = this._rpnList.Count - 1; i >= 0; i--)
				{
					ee = this._rpnList[i];
					if (ee.Type == ExpressionElement.ElementTypes.Operator)
					{
						ExpressionOperator eo = (ExpressionOperator)ee;
						// Only the first operator met (the root) takes newValue as its goal. Lower
						// operators get their goals from SetElementValue, which writes Goal and
						// PendingValue together.
						if (hitGoal == false)
						{
							// set goal in lowest most operator.
							eo.Goal = newValue;
							hitGoal = true;
						}
						// Reverse only operators that are not implicitly locked. Even a skipped
						// operator still records its value under its sub-expression name below.
						if (GetImpliedLockStatus(eo) == false)
						{
							ReverseOperator(eo);
						}
						// Recording the value here makes later operators with the same source name
						// read as locked in GetImpliedLockStatus. The map is cleared again before
						// the final Evaluate.
						if (!String.IsNullOrEmpty(eo.SubExpressionSourceVariableName))
						{
							// enable sub variabled created by PrepareSubVariables()
							SetSubExpressionValue(eo.SubExpressionSourceVariableName, eo.Value);
						}
					}
				}
			}

			// Clear operator pending values and the sub-expression map so the re-evaluation
			// computes operators from the variables' pending values rather than from the goals
			// assigned during reversal.
			ClearPendingOperatoreValues();
			// The match against newValue is exact. A result that is off by rounding at the 8th
			// decimal place is reported as missed.
			result = Convert.ToDecimal(this.Evaluate(), decimal.MinValue);
			Expression.SolveStatus solveStatus = Expression.SolveStatus.GoalReachedBySolve;

			// A missed goal reports the repeated-variable cause before the constraint cause when
			// both flags are set.
			if (result != newValue)
			{
				if (_attemptedToChangeVariableTwiceDuringSolve)
				{
					solveStatus = Expression.SolveStatus.GoalMissedRepeatedVariable;
				}
				else if (_hitConstraintsDuringSolve)
				{
					solveStatus = Expression.SolveStatus.GoalMissedConstraintHit;
				}
				else
				{
					solveStatus = Expression.SolveStatus.GoalMissedUnknown;
				}
			}
			else if (_attemptedToChangeVariableTwiceDuringSolve)
			{
				solveStatus = Expression.SolveStatus.GoalReachedRepeatedVariable;
			}
			else if (_hitConstraintsDuringSolve)
			{
				solveStatus = Expression.SolveStatus.GoalReachedConstraintHit;
			}

			TraceFormat.Info("Returning from Solve with result of " + result.ToString() +
				" and status of " + solveStatus.ToString(), "Expression");

			return solveStatus;
		}

		/// <summary>
		/// This function is used to test the sensitivity of the expression to changes in 
		/// the different variables that make up the expression.  We are trying to 
		/// answer the question " If this variable changes by X amount how much will
		/// that affect the result of the expression.  This algorithm works by sampling
		/// each variable by a set of factors and then returning the effect on the expression
		/// result of that factor.  This means the sensitivity curves you get back are
		/// for each variable based on the value that it is currently have.  This means
		/// that a different sensitivity curve would be obtained if the existing value of 
		/// that variable were changed.  Locked values are not excluded
		/// from the analysis.
		/// 
		/// The factors are passed in as a set of values e.g. {.75, .80, .90, 1.1, 1.2, 1.3}
		/// which indicates that each variable should be factored by those amounts.
		/// 
		/// The factor sensitivity algorithm worked as follows:
		/// Let a0 be the initial value of the expression
		/// Start working thru each variable
		///    Get variable av0
		///    Quantify the possible sensitivity samples as {av0*.75 --> av0*1.3}
		///    Save av0
		///    Set variable = av0 * .75
		///    calc result g1 = a0 + ( a0 - av => avf ) 
		///    .
		///    .
		///    .
		///    Set variable = av0
		///    Calc result gn = a0 + ( a0 - avf => av0 )
		///    Set variable = av0
		/// 
		/// At the end of this process the algorithm converts the set of results 
		/// (G1, G2, G3)  to percentages of the original value (or a flat percentage 
		/// if division by zero is attempted)
		/// </summary>
		/// 
		/// <param name="factorSamplePoints">The points to sample each variable at</param>
		/// <returns>A dictionary of value indexed by the variables name.</returns>
		public Dictionary<String, decimal[]> EvaluateSensitivity(decimal[] factorSamplePoints)
		{
			if (factorSamplePoints == null || factorSamplePoints.Length == 0)
			{
				// An empty sample array is rejected as well as null.
				throw new ArgumentNullException("factorSamplePoints");
			}

			// Includes locked variables and named sub-expressions, as the summary says.
			List<int> variableList = CreateVariableList(true, true);

			Dictionary<String, decimal[]> varSensMap = new Dictionary<string, decimal[]>();

			//capture current state of evaluations
			ClearPendingChanges();
			decimal baseValue = Convert.ToDecimal(Evaluate(), 0);

			//Save orig values
			decimal[] variableValues = CopyVariableValues(variableList, false);

			//Iterate thru each variable
			for (int j = 0; j < variableList.Count; j++)
			{
				//Allocate results for this variable
				decimal[] results = new decimal[factorSamplePoints.Length];
				ExpressionElement ee = _rpnList[variableList[j]];
				decimal ev = Convert.ToDecimal(ee.Value, 0);

				//Iterate thru each factor value
				for (int i = 0; i < factorSamplePoints.Length; i++)
				{
					//Set its value
					ee.PendingValue = ev * factorSamplePoints[i];

					//Evaluate expression
					decimal evalValue = Convert.ToDecimal(Evaluate(), 0);

					//Find relatve change
					if (baseValue != 0)
					{
						// Relative change from the base. Example: base 200, sampled 220 gives 0.1.
						results[i] = (evalValue - baseValue) / baseValue;
					}
					else
					{
						// A zero base would divide by zero, so the raw result scaled by 1/100 is
						// used instead.
						results[i] = evalValue / 100;	//try to give a plausible result for the case that allows division by zero
					}
				}
				String varName;

				if (ee.Type == ExpressionElement.ElementTypes.Variable)
				{
					varName = ((ExpressionVariable)ee).Name;
				}
				else
				{
					varName = ((ExpressionOperator)ee).SubExpressionSourceVariableName;
				}

				//save results
				if (!varSensMap.ContainsKey(varName))
				{
					varSensMap.Add(varName, results);
				}
				ee.ClearPendingValue();
				//Set this variables value back to its orig value
				SetVariableValuesFromList(variableList, variableValues, 0, -1, false);
			}
			// Final evaluation reflects the restored values.
			Evaluate();
			return varSensMap;
		}

		/// <summary>
		/// Returns a list of the variables in the equation that are changeable
		/// for GoalSeek (employs an evolutionary algorithm) along with their
		/// min and max values set in base object.
		/// </summary>
		/// 
		/// <returns>An array of variable names</returns>
		public string[] GetGoalSeekVariableList()
		{
			List<int> variableList = CreateVariableList(false, false);

			if (variableList == null || variableList.Count == 0)
			{
				// No changeable variables throws here. GoalSeek reports the same case as a status
				// instead.
				throw new ArgumentNullException("variableList");
			}

			String[] retVals = new String[variableList.Count];
			ExpressionElement ee;
			for (Int32 i = 0; i < variableList.Count; i++)
			{
				ee = _rpnList[variableList[i]];
				if (ee == null || ee.Type != ExpressionElement.ElementTypes.Variable)
				{
					throw new ArgumentNullException("ee");
				}
				else
				{
					retVals[i] = ((ExpressionVariable)ee).Name;
				}
			}
			return retVals;
		}

		/// <summary>
		/// 
		/// GoalSeek this will employ an evolutionary algorithm to attempt to solve the
		/// expression.  By setting the variables in the expression to a combintation 
		/// of values that when calculated come as close to the goal as possible.
		/// 
		/// The Goal Seek Status Returned
		/// 
		/// GoalReachedConstraintHit			We reached the goal but hit some constraints
		/// GoalReachedRepeatedVariable			We reached the goal but had to change variables more than once to acheive this
		/// GoalReachedByGoalSeek				We reached the goal
		/// GoalMissedNoChangeableValues		No value in the expression was unlocked and hence we cannot solve it
		/// GoalMissedUnknown					Some other undefined cause
		/// 
		/// 
		/// </summary>
		/// 
		/// <param name="goal">The result that we should wish to get</param>
		/// <param name="maxGenerations">The maximum number of generations we should run the algorithm for.</param>
		/// <param name="result">The value the function should return.</param>
		/// <returns>The Status of the solve.</returns>
		public Expression.SolveStatus GoalSeek(decimal goal, int maxGenerations, out decimal result)
		{
			List<int> variableList = CreateVariableList(false, false);

			// CreateVariableList returns null, not an empty list, when nothing matches.
			if (variableList == null || variableList.Count == 0)
			{
				result = Convert.ToDecimal(Evaluate(), 0);
				return Expression.SolveStatus.GoalMissedNoChangeableValues;
			}

			decimal[] lowerLimits = new decimal[variableList.Count];
			decimal[] upperLimits = new decimal[variableList.Count];
			for (int i = 0; i < upperLimits.Length; i++)
			{
				//No upper limit
				upperLimits[i] = decimal.MaxValue;
			}

			for (int j = 0; j < lowerLimits.Length; j++)
			{
				//No lower limit
				lowerLimits[j] = decimal.MinValue;
			}

			// Limits at the decimal extremes so clamping never changes a value.
			return GoalSeek(goal, maxGenerations, lowerLimits, upperLimits, out result);
		}

		/// <summary>
		/// 
		/// GoalSeek here will employ an evolutionary algorithm in which we try to tweak 
		/// parameters of the expression until we solve it (or get close as possible in 
		/// the time allowed for).  We are given the freedom to specify limits on the 
		/// variables as well (outside of any constraints on the variables which we do
		/// not change).  We use the existing approach of varying the recipe ( var = var
		/// +/-.05,.10) but in addition we also try to steer the algorithm towards 
		/// solutions that provide acceptable results with regard to the gudiance of the 
		/// variable limits.  Most important is that the final solution must fall within 
		/// those limits that the client has suppled us through the parms.  Second choice 
		/// is to try to find a solution that sits within those limits .
		/// 
		/// The Goal Seek Status Returned
		/// 
		/// GoalReachedConstraintHit			We reached the goal but hit some constraints
		/// GoalReachedRepeatedVariable			We reached the goal but had to change variables more than once to acheive this
		/// GoalReachedByGoalSeek				We reached the goal
		/// GoalMissedNoChangeableValues		No value in the expression was unlocked and hence we cannot solve it
		/// GoalMissedUnknown					Some other undefined cause
		/// 
		/// 
		/// </summary>
		/// <param name="goal">The result that we should wish to get</param>
		/// <param name="maxGenerations">The maximum number of generations we should run the algorithm for.</param>
		/// <param name="lowerLimits">array of the lower limit for all changeable variables</param>
		/// <param name="upperLimits">array of the upper limit for all changeable variables</param>
		/// <param name="result">The value the function should return.</param>
		/// <returns>The status of the solve</returns>
		public Expression.SolveStatus GoalSeek(decimal goal, int maxGenerations, decimal[] lowerLimits, decimal[] upperLimits, out decimal result)
		{
			Expression.SolveStatus solveStatus;
			decimal best;
			decimal[] bestDataset = null;
			decimal[] prevDataset = null;
			decimal origValue;
			decimal[] origValues;
			List<decimal[]> datasetList = new List<decimal[]>();

			//capture current state of evaluations
			ClearPendingChanges();
			origValue = Convert.ToDecimal(Evaluate(), 0);

			//Save the current
			List<int> variableList = CreateVariableList(false, false);

			if (variableList == null || variableList.Count == 0)
			{
				result = Convert.ToDecimal(Evaluate(), 0);
				return Expression.SolveStatus.GoalMissedNoChangeableValues;
			}
			origValues = CopyVariableValues(variableList, false);

			// There must be one limit per changeable variable, in variable-list order.
			if (lowerLimits == null || lowerLimits.Length != variableList.Count)
			{
				throw new ArgumentNullException("lowerLimits");
			}

			if (upperLimits == null || upperLimits.Length != variableList.Count)
			{
				throw new ArgumentNullException("upperLimits");
			}

			//Call solve first
			if ((goal != decimal.MaxValue) && (goal != decimal.MinValue))
			{
				solveStatus = Solve(goal, out best);
				// Uses evaluation values, so the pending values Solve left behind become the seed
				// even when Solve missed.
				bestDataset = CopyVariableValues(variableList, true);

				TraceFormat.Info("GoalSeek Solve attempt first with result of " + best.ToString(), "Expression");

				if (
					(solveStatus == Expression.SolveStatus.GoalReachedBySolve)
					||
					(solveStatus == Expression.SolveStatus.GoalReachedConstraintHit)
					||
					(solveStatus == Expression.SolveStatus.GoalReachedRepeatedVariable)
					)
				{
					// An analytic answer is accepted only if every variable falls inside the
					// caller's limits. Otherwise the search starts from it.
					if (DatasetWithinLimits(bestDataset, lowerLimits, upperLimits))
					{
						result = best;
						return solveStatus;
					}
				}
			}
			else
			{
				best = origValue;
				bestDataset = origValues;
			}
			// Discard Solve's pending values. Each candidate is applied fresh below.
			ClearPendingChanges();

			//Otherwise GoalSeek
			TraceFormat.Info("GoalSeek entering generation loop.", "Expression");

			bool lastGenWasBest = true;
			// evolve by generations
			for (int generation = 0; generation < maxGenerations; generation++)
			{
				// while improving, restrict the extra random mutation to every 10 gens - helps with constrained solutions
				bool addExtraRandoms;
				// While generations keep improving, the wide mutation is added only on every 10th
				// generation (0-based 9, 19, ...). After a generation with no improvement it is
				// added every time.
				if (lastGenWasBest)
				{
					if (((generation + 1) % 10) == 0)
					{
						addExtraRandoms = true;
					}
					else
					{
						addExtraRandoms = false;
					}
				}
				else
				{
					addExtraRandoms = true;
				}
				datasetList.Clear();
				GenerateAGeneration(datasetList, bestDataset, prevDataset, lowerLimits, upperLimits, addExtraRandoms);
				lastGenWasBest = false;

				for (int i = 0; i < datasetList.Count; i++)
				{
					ClearPendingChanges();
					SetVariableValuesFromList(variableList,
						datasetList[i],
						0, -1, true);
					decimal r = Convert.ToDecimal(Evaluate(), 0);
					bool isBest = false;
					// Minimise or maximise mode: better means strictly lower or strictly higher,
					// with no target to stop at.
					if (goal == decimal.MinValue)
					{
						if (r < best)
						{
							isBest = true;
						}
					}
					else if (goal == decimal.MaxValue)
					{
						if (r > best)
						{
							isBest = true;
						}
					}
					else
					{
						// Closer to the goal wins. Ties keep the earlier best.
						if (System.Math.Abs(goal - r) < System.Math.Abs(goal - best))
						{
							isBest = true;
						}
					}

					//Check constraints on whole thing
					if (isBest)
					{
						// A candidate that pushes any element outside its own min/max constraint
						// is rejected even when it is closer.
						isBest = !ExpressionConstraintExceeded();
					}

					if (isBest)
					{
						//move on to a new generation
						prevDataset = bestDataset;
						best = r;
						bestDataset = datasetList[i];
						lastGenWasBest = true;

						if (TraceFormat.TraceVerbose)
						{
							TraceFormat.Info("New best found in generation " + generation.ToString() + " : " + best.ToString(), "Expression");
							String values = String.Empty;
							for (int j = 0; j < bestDataset.Length; j++)
							{
								if (j > 0)
								{
									values += ", ";
								}
								ExpressionElement ee = this._rpnList[variableList[j]];
								if (ee.Type == ExpressionElement.ElementTypes.Variable)
								{
									values += ((ExpressionVariable)ee).Name;
								}
								else
								{
									values += ((ExpressionOperator)ee).SubExpressionSourceVariableName;
								}
								values += "=";
								values += bestDataset[j].ToString();
							}
							TraceFormat.Info("Params: " + values, "Expression");
						}
						//already best possible result
						if (r == goal)
						{
							break;
						}

					}
				}
				//already best possible result, stop
				if (best == goal)
				{
					break;
				}

			}
			if (bestDataset != null)
			{
				//Set best ret value in expression
				TraceFormat.Info("Returning best value: " + best.ToString(), "Expression");
				// The winning values are left as pending values, not committed to Value.
				SetVariableValuesFromList(variableList,
					bestDataset,
					0, -1, true);
				result = best;
				// Success needs only to be within 0.01 of the goal, unlike Solve's exact match.
				if (best == goal || ((goal != decimal.MaxValue) && (goal != decimal.MinValue) && System.Math.Abs(best - goal) < 0.01m))
				{
					solveStatus = Expression.SolveStatus.GoalReachedByGoalSeek;
				}
				else
				{
					solveStatus = Expression.SolveStatus.GoalMissedUnknown;
				}
			}
			else
			{
				ClearPendingChanges();
				//Didn't find an improvement just return orig value
				result = origValue;
				TraceFormat.Info("Returning original value: " + result.ToString(), "Expression");
				solveStatus = Expression.SolveStatus.GoalMissedUnknown;
			}

			return solveStatus;
		}

		#region Private Methods

		#region Evaluation

		/// <summary>
		/// Evalutes an operator.  This will evalute any operator that has an evaluation function
		/// in the _evaluationFunctionTable and if that fails simply return the Expression Element's
		/// value, or locked value.
		/// </summary>
		/// 
		/// <remarks> See SetValues for locked elements and defaults </remarks>
		/// 
		/// <param name="eo">An operator to be evaulated</param>
		/// <returns>The evaluation of the expression</returns>
		protected object EvaluateOperator(ExpressionOperator eo)
		{
			if (eo == null)
			{
				throw (new ArgumentNullException("eo"));
			}

			int eoID = (int)eo.ID;

			// Operators with no table entry, or with an ID outside the table, evaluate to their
			// stored Value.
			if (eoID >= 0 && eoID < _maxOperatorID && _evaluationFunctionTable[eoID] != null )
				return _evaluationFunctionTable[eoID](eo);
			
			//Simple operand
			return eo.Value;
		}
		#endregion

		#region Reversing

		/// <summary>
		/// Reverses an operator.  This will reverse any operator that has a reversal function
		/// in the _reversalFunctionTable.  If nothing gets reversed then we did nothing; oh well.
		/// </summary>
		///
		/// <remarks> this will throw an exception if null parameter </remarks>
		/// 
		/// <param name="eo">An operator to be reversed</param>
		protected void ReverseOperator(ExpressionOperator eo)
		{
			if (eo == null)
			{
				throw (new ArgumentNullException("eo"));
			}

			int eoID = (int)eo.ID;
			// call appropriate algorithm if there is one
			if (eoID >= 0 && eoID < _maxOperatorID && _reversalFunctionTable[(int)eo.ID] != null )
			{
				// call the function thru the table	
				_reversalFunctionTable[(int)eo.ID](eo);
			}
		}
		#endregion

		#region Sub Expression Management

		/// <summary>
		/// Clears pending operator changes (these are decimal changes) that have occurred
		/// during a Solve
		/// </summary>
		private void ClearPendingOperatoreValues()
		{
			ExpressionElement ee = null;
			for (int i = 0; i < this._rpnList.Count; i++)
			{
				ee = this._rpnList[i];
				if (ee.Type == ExpressionElement.ElementTypes.Operator)
				{
					ee.ClearPendingValue();
				}
			}
			// Clearing the map here also removes the implied locks that sub-expression names gave
			// during the solve.
			ClearSubExpressionValues();
		}

		/// <summary>
		/// SetElementValue is used by the reversal algorithms to attempt to set new value of the
		/// variable or expression.  The function implements the constraints on those values so that
		/// if you attempt to set the value outside the constraint then the appropiate min or max value
		/// will be set.  This mechanism is the only thing in the parser that allows it to exceed the
		/// constraint. If the value of the element is locked then no value will be set (and the locked
		/// value is returned).  Lastly depending on the leavePendingValues value the function will
		/// attempt to reset the value currently contains a pending value.  This flag is true if it is
		/// the first pass thru the reversal algorithms, then that flag is false on subsequent passes
		/// (based on SubVariable naming).
		/// </summary>
		/// <param name="ee">The expression criteria being evaluated.</param>
		/// <param name="newVal">The new value for the expression</param>
		/// <param name="leavePendingValues">A flag to indicate that this is the first pass thru the SubExpressions.</param>
		/// <returns>The resulting value for the expression criteria</returns>
		private decimal SetElementValue(ExpressionElement ee, decimal newVal, bool leavePendingValues)
		{
			// Return actual value if already changed, ignoring attempt to change it
			if (leavePendingValues && ee.HasPendingValue())
			{
				_attemptedToChangeVariableTwiceDuringSolve = true;
				return Convert.ToDecimal(ee.PendingValue);
			}

			// An element without constraints is bounded only by the decimal range.
			decimal minVal = Convert.ToDecimal(ee.MinConstraint, decimal.MinValue);
			decimal maxVal = Convert.ToDecimal(ee.MaxConstraint, decimal.MaxValue);

			//Apply constraint
			decimal val = newVal;
			// Out-of-range requests are clamped, not rejected, and the solve is flagged. The
			// caller sees the clamp because the returned value differs from the request.
			if (newVal < minVal)
			{
				val = minVal;
				this._hitConstraintsDuringSolve = true;
			}
			else if (newVal > maxVal)
			{
				val = maxVal;
				this._hitConstraintsDuringSolve = true;
			}

			if (ee.Type == ExpressionElement.ElementTypes.Variable)
			{
				ExpressionVariable ev = (ExpressionVariable)ee;
				ev.PendingValue = val;
			}
			else if (ee.Type == ExpressionElement.ElementTypes.Operator)
			{
				// Operators take the value as their new goal as well, so their own reversal aims
				// at it when reached further down the list.
				ExpressionOperator eo = (ExpressionOperator)ee;
				eo.Goal = val;
				eo.PendingValue = val;
			}
			return val;
		}

		/// <summary>
		/// An lock property of an expression element can specify that this element should not
		/// be changed when doing Solve.  There are implied locks when the value has already been
		/// can for instance.  When we are reversing an Expression Operator it is best to lock it
		/// but that causes display issues.
		/// </summary>
		/// <param name="ee">An Expression Element whose lock status you wish to determine</param>
		/// <returns>A boolean that specifies whether the element is implicitly locked.</returns>
		private bool GetImpliedLockStatus(ExpressionElement ee)
		{
			bool isLocked = false;
			if (ee.IsLocked())
			{
				isLocked = true;
			}
			else if (ee.Type == (ExpressionElement.ElementTypes.Operator))
			{
				ExpressionOperator eo = (ExpressionOperator)ee;
				// An operator whose sub-expression source name is already in the map has had its
				// value fixed earlier in this Solve. It is treated as locked, so the same source
				// is not reversed to two different values.
				if (!String.IsNullOrEmpty(eo.SubExpressionSourceVariableName) && _srcSubExpressionVariableMap.Contains(eo.SubExpressionSourceVariableName))
				{
					isLocked = true;
				}
			}
			else if (ee.HasPendingValue())
			{
				//already been changed, treat it as locked
				isLocked = true;
			}
			else if (ee.Value == null)
			{
				//Assume its initial value is zero - can't change it.
				isLocked = true;
			}
			return isLocked;
		}

		private void SetSubExpressionValue(String name, Object val)
		{
			if (String.IsNullOrEmpty(name))
				throw new ArgumentNullException("name");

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
		/// Clears the collecting of all sub expression values used while doing a solve
		/// </summary>
		private void ClearSubExpressionValues()
		{
			_srcSubExpressionVariableMap.Clear();
		}
		#endregion

		#region VariableList Managment
		/// <summary>
		/// Creates a list of index values into the rpnList which identify all the variables
		/// used in the expression to be evaluated.  Optionally any sub expressions
		/// </summary>
		/// <param name="includeSubExpressions">Whether the list should include subexpresions</param>
		/// <param name="includeLockedVars">Whether the list should include locked variables</param>
		/// <returns>A list of indices into the RPN List indentifying variables in the epression.</returns>
		private List<int> CreateVariableList(bool includeSubExpressions, bool includeLockedVars)
		{
			if (_rpnList == null || _rpnList.Count == 0)
			{
				throw new ArgumentNullException("_rpnList");
			}

			List<Int32> variableList = null;
			Dictionary<String, Int32> addedVariables = null;
			ExpressionElement ee = null;
			for (int i = 0; i < _rpnList.Count; i++)
			{
				// Each variable or sub-expression name is listed once, at its first position in
				// RPN order.
				ee = _rpnList[i];
				// This checks the Locked property only, not implied locks.
				if (includeLockedVars || !ee.Locked)
				{
					//Screen out variables that do not have a defined value.
					if ((ee.Type == ExpressionElement.ElementTypes.Variable && ee.Value != null)
						||
						(includeSubExpressions && ee.Type == ExpressionElement.ElementTypes.Operator && !String.IsNullOrEmpty(((ExpressionOperator)ee).SubExpressionSourceVariableName))
						)
					{

						// List stays null when nothing qualifies, and callers test for null.
						if (variableList == null)
						{
							variableList = new List<int>(_rpnList.Count);
							addedVariables = new Dictionary<string, int>(_rpnList.Count);
						}

						String name;
						if (ee.Type == ExpressionElement.ElementTypes.Variable)
						{
							name = ((ExpressionVariable)ee).Name;
						}
						else
						{
							name = ((ExpressionOperator)ee).SubExpressionSourceVariableName;
						}
						if (!addedVariables.ContainsKey(name))
						{
							variableList.Add(i);
							addedVariables.Add(name, i);
						}
					}
				}
			}
			return variableList;
		}

		/// <summary>
		/// Copys the variable values into an array.
		/// </summary>
		/// <param name="variableList">list of indices into the rpn list which point to 
		/// the variables and operators (with sub expressions enabled) of the expression</param>
		/// <param name="useEvalValue">Whether to return the Evaluation Value</param>
		/// <returns>An array of variable values</returns>
		private decimal[] CopyVariableValues(List<int> variableList, bool useEvalValue)
		{
			if (variableList == null || variableList.Count == 0)
			{
				throw new ArgumentNullException("variableList");
			}

			decimal[] newarr = new decimal[variableList.Count];
			ExpressionElement ee = null;
			for (int i = 0; i < variableList.Count; i++)
			{
				int index = variableList[i];
				ee = _rpnList[index];
				if (useEvalValue)
				{
					newarr[i] = Convert.ToDecimal(ee.EvaluationValue, 0);
				}
				else
				{
					newarr[i] = Convert.ToDecimal(ee.Value, 0);
				}
			}
			return newarr;
		}

		/// <summary>
		/// Sets the values of the variables from a given list.
		/// </summary>
		/// <param name="variableList">list of indices into the rpn list which point to 
		/// the variables and operators (with sub expressions enabled) of the expression</param>
		/// <param name="variableValues">An array of value to be set</param>
		/// <param name="startIndex">Specify start index into the variable list, first value is index 0</param>
		/// <param name="endIndex">Specify end index into the variable list, use -1 for last value in list</param>
		/// <param name="useEvalValue">Whether to use the pending value.</param>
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

			// -1 means the last index, so 0 and -1 cover the whole list.
			if (endIndex == -1)
			{
				endIndex = variableList.Count - 1;
			}

			if (startIndex < 0 || startIndex > endIndex || endIndex >= variableList.Count)
			{
				throw new ArgumentException("Can't set variable values because the index is out of range.");
			}

			ExpressionElement ee;
			for (int i = startIndex; i <= endIndex; i++)
			{
				int index = variableList[i];
				ee = _rpnList[index];
				// True writes PendingValue, which ClearPendingChanges discards. False writes
				// Value.
				if (useEvalValue)
				{
					ee.PendingValue = variableValues[i];
				}
				else
				{
					ee.Value = variableValues[i];
				}
			}
		}

		#endregion

		#region GoalSeek Algorithm
		/// <summary>
		/// Generates the next generation for a goal seek algorithm.  The approach is to 
		/// generate a set of populations that loosely by the properties of genetic 
		/// algorithms (in that we allow a small amount of random mutation to occur).
		/// Because our approach is not a true hill climbing algorithm we do need to provide
		/// a securtiy net by ensuring that all the results of the previous generations
		/// are returned (even if we have to make a variable less sensitve that we
		/// would like).
		/// 
		/// The approach taken is a recipe based approach.  For each value we specify a 
		/// rate of change that moves the value -10%,-5%, +5%, +10%
		/// In addition we now try to be opportunistic regarding which direction
		/// we are goign by establishing a direction vector based on where we are and where we were.
		/// 
		/// Note that we try to steer the GoalSeek algorithm towards providing variable values
		/// that meet with the client requirements (e.g.don't go negative).
		/// 
		/// </summary>
		/// <param name="datasetList">A list of arrays of the current list of best values</param>
		/// <param name="baseValues">An array of current set of values</param>
		/// <param name="prevValues">An array of the previous generation</param>
		/// <param name="lowerLimits">An array of lower limits for each variable</param>
		/// <param name="upperLimits">An array of the upper limits for each variable</param>
		/// <param name="addExtraMutations">Whether to add more mutations.</param>
		private void GenerateAGeneration(List<decimal[]> datasetList, decimal[] baseValues, decimal[] prevValues, decimal[] lowerLimits, decimal[] upperLimits, bool addExtraMutations)
		{

			decimal[] newValues = null;
			Boolean withinLimits = false;

			//Try Percentage adjustments enhance to break out of -10,10 single element population generation.- this allows several variable to change in the right direction, rather than a single variable, intially in the wrong direction, bearing the brunt of the work
			//+5% on all
			newValues = GenerateVariableValues(baseValues, 1.05m);
			withinLimits = LimitADataset(ref newValues, lowerLimits, upperLimits);
			//Add set to the ggeneration
			datasetList.Add(newValues);
			// When clamping happened, a second set at double the step is also tried.
			if (!withinLimits)
			{
				//Generate new value set - source being ourselves if we were found outside limits
				newValues = GenerateVariableValues(baseValues, 1.1M);
				withinLimits = LimitADataset(ref newValues, lowerLimits, upperLimits);
				//Add set to the ggeneration
				datasetList.Add(newValues);
			}

			//-5% on all
			newValues = GenerateVariableValues(baseValues, 0.95M);
			withinLimits = LimitADataset(ref newValues, lowerLimits, upperLimits);
			//Add set to the ggeneration
			datasetList.Add(newValues);
			if (!withinLimits)
			{
				//Generate new value set - source being ourselves if we were found outside limits
				newValues = GenerateVariableValues(baseValues, 0.9M);
				withinLimits = LimitADataset(ref newValues, lowerLimits, upperLimits);
				//Add set to the ggeneration
				datasetList.Add(newValues);
			}

			//Base +/-5% One each set - kicker to get something to progress
			newValues = GenerateRandomVariableValues(baseValues, 1.05M);
			withinLimits = LimitADataset(ref newValues, lowerLimits, upperLimits);
			//Add set to the ggeneration
			datasetList.Add(newValues);

			//Again
			newValues = GenerateRandomVariableValues(baseValues, 1.05M);
			withinLimits = LimitADataset(ref newValues, lowerLimits, upperLimits);
			//Add set to the ggeneration
			datasetList.Add(newValues);

			//Generate a 'directional' guide - only if prev values were set previously.
			if (prevValues != null)
			{
				// Repeats the last step's growth. See GenerateDirectionVariableValues.
				newValues = GenerateDirectionVariableValues(baseValues, prevValues);
				withinLimits = LimitADataset(ref newValues, lowerLimits, upperLimits);
				//Add set to the ggeneration
				datasetList.Add(newValues);
			}

			// when requested (see GoalSeek calling code), add an extra random to get a boost in a local min/max
			if (addExtraMutations)
			{
				//Base +/-105% at a time
				newValues = GenerateRandomVariableValues(baseValues, 2.05M);
				withinLimits = LimitADataset(ref newValues, lowerLimits, upperLimits);
				//Add set to the ggeneration
				datasetList.Add(newValues);
			}

		}

		/// <summary>
		/// Clamps in place. Returns true when at least one value needed no clamping, not only when
		/// all are in range.
		/// </summary>
		private static bool LimitADataset(ref decimal[] values, decimal[] lowerLimits, decimal[] upperLimits)
		{
			bool isInRange = false;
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
					isInRange = true;
				}
			}
			return isInRange;
		}

		/// <summary>
		/// Checks without clamping. Every value must be inside its limits.
		/// </summary>
		private static bool DatasetWithinLimits(decimal[] values, decimal[] lowerLimits, decimal[] upperLimits)
		{
			for (int i = 0; i < values.Length; i++)
			{
				if (values[i] < lowerLimits[i])
				{
					return false;
				}
				else if (values[i] > upperLimits[i])
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Constraints are checked on every element, operators included. Elements with no
		/// evaluation value, or with neither bound, are skipped.
		/// </summary>
		private bool ExpressionConstraintExceeded()
		{
			ExpressionElement ee = null;
			for (int i = 0; i < this._rpnList.Count; i++)
			{
				ee = this._rpnList[i];

				if (ee.EvaluationValue != null)
				{
					if (ee.MinConstraint != null || ee.MaxConstraint != null)
					{
						decimal currentValue = Convert.ToDecimal(ee.EvaluationValue, 0);
						decimal minVal = Convert.ToDecimal(ee.MinConstraint, decimal.MinValue);
						decimal maxVal = Convert.ToDecimal(ee.MaxConstraint, decimal.MaxValue);
						if (currentValue < minVal || currentValue > maxVal)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		private static decimal[] GenerateVariableValues(decimal[] variableValues, decimal scaleFactor)
		{
			if (variableValues == null || variableValues.Length == 0)
			{
				throw new ArgumentNullException("variableValues");
			}

			decimal[] newarr = new decimal[variableValues.Length];

			for (int i = 0; i < variableValues.Length; i++)
			{
				newarr[i] = decimal.Round(variableValues[i] * scaleFactor, 8);
			}
			return newarr;
		}

		private static decimal[] GenerateRandomVariableValues(decimal[] variableValues, decimal scaleFactor)
		{
			if (variableValues == null || variableValues.Length == 0)
			{
				throw new ArgumentNullException("variableValues");
			}

			decimal[] newarr = new decimal[variableValues.Length];
			Random random = new Random();
			for (int i = 0; i < variableValues.Length; i++)
			{
				// Mutation fraction in (-(scale-1), scale-1). Example: a scale of 1.05 gives up to
				// ±0.05, so 100 becomes between 95 and 105.
				decimal steeringMutation = (Convert.ToDecimal(random.NextDouble()) * (scaleFactor - 1));
				if (random.NextDouble() > 0.5)
				{
					steeringMutation = -steeringMutation;
				}
				// A zero value cannot be scaled, so the fraction itself becomes the new value,
				// letting zero variables move off zero.
				if (variableValues[i] == 0)
				{
					// nothing to adjust, so just adjust the mutation instead.
					newarr[i] = steeringMutation;
				}
				else
				{
					newarr[i] = decimal.Round((variableValues[i] * steeringMutation) + variableValues[i], 8);
				}
			}
			return newarr;
		}

		private static decimal[] GenerateDirectionVariableValues(decimal[] variableValues, decimal[] previousValues)
		{
			if (variableValues == null || variableValues.Length == 0)
			{
				throw new ArgumentNullException("variableValues");
			}

			if (previousValues == null || previousValues.Length == 0)
			{
				throw new ArgumentNullException("previousValues");
			}

			decimal[] newarr = new decimal[variableValues.Length];

			decimal growthRate;

			for (int i = 0; i < variableValues.Length; i++)
			{
				if (previousValues[i] == 0)
				{
					growthRate = 1;
				}
				else
				{
					// Growth repeats the last relative step. Example: previous 100, now 110 gives
					// 1.1, so the next value is 121. Dividing by |previous| keeps the direction
					// right for negatives. A zero previous value gives no growth.
					growthRate = ((variableValues[i] - previousValues[i]) / System.Math.Abs(previousValues[i])) + 1;
				}
				newarr[i] = decimal.Round(variableValues[i] * growthRate, 8);
			}
			return newarr;
		}
		#endregion

		#endregion

		#region Misc Methods

		/// <summary>
		/// Clears all pending changes back to their original state before doing 
		/// any evaluation.
		/// </summary>
		void ClearPendingChanges()
		{
			ExpressionElement ee = null;
			for (int i = 0; i < this._rpnList.Count; i++)
			{
				ee = this._rpnList[i];
				ee.ClearPendingValue();
			}
			// Resets the sub-expression map as well as every element's pending value, so the next
			// evaluation starts from committed values.
			ClearSubExpressionValues();
		}
		#endregion

		#region Lock Methods

		/// <summary>
		/// This method was added to fix the issue with implied locking.  Operators
		/// can have fully locked implied children.  For instance the sum operator
		/// implies a time span and the variables implied by that span are automatically
		/// locks as members of a sum are constant.  However this rule needs to be applied
		/// throughout the expression recursively (so that sub expressions on a constant
		/// variables are also locked).
		/// 
		/// The other time to be used is in the case of a sum operator which is one of the
		/// other member's of a parents sum.  When the first sum is locked the parent sum
		/// should now see all of those elements as locked (similar to the plus operator)
		/// 
		/// </summary>
		/// 
		/// <param name="eo">An operator whose paramemter should be locked if the operator
		/// is locked, or if all the parameters are locked then the operator should be
		/// implicitly locked like the parameters</param>

		private static void PushPullOperatorLocks(ExpressionOperator eo)
		{
			ExpressionElement child;
			int maxparams = eo.ParameterCount;
			// A locked operator locks all its parameters, and that lock then reaches deeper
			// parameters as their own operators are visited.
			if (eo.Locked)
			{
				// push lock from operator to all parameters
				for (int i = 0; i < maxparams; i++)
				{
					child = eo.GetParameterObject(i);
					child.Locked = true;
				}
			}
			else
			{
				// find out if all parameters are locked, then lock implicitly
				int i;
				for (i = 0; i < maxparams; i++)
				{
					child = eo.GetParameterObject(i);
					if (!child.Locked)
						break;
				}
				// Every parameter locked, including the case of no parameters, locks the operator.
				if (i == maxparams)
				{
					eo.Locked = true;
				}
			}
		}

		#endregion
	}
}
