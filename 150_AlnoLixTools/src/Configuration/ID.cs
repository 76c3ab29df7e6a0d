/*
 * Holds a log-filter ID that is either a single value (To is 0) or an inclusive From–To range, and
 * tests whether a log object's ID falls inside it. Text such as "7", "3-9" or "*" goes through
 * TryParse into DisplayValue, which feeds the validating From and To setters. Save and Load move
 * the pair to and from XML, and Load writes the fields directly without those checks.
 */
using System;
using System.Text.RegularExpressions;
using ZalneZa.Common.Xml;
using AlnoLix.LogAPI;
using AlnoLix.Tools.Configuration.Exceptions.Log;

namespace AlnoLix.Tools.Configuration
{
	public class ID
	{
		private int _from;
		private int _to;

		internal ID()
		{ }

		public ID(int from, int to)
		{
			From = from;
			To = to;
		}

		public ID(int from)
		{
			From = from;
			To = 0;
		}

		public int From
		{
			get
			{
				return _from;
			}
			set
			{
				// A negative From is rejected, and so is one above a To that is set (nonzero);
				// while To is 0 there is no upper bound to check.
				if (value < 0 || (_to > 0 && value > _to))
				{
					throw new DWCoreToolsConfigurationBadLogFilterValueException();
				}
				_from = value;
			}
		}

		public int To
		{
			get
			{
				return _to;
			}
			set
			{
				// To is always allowed to be 0, which turns the ID back into a single value; for
				// example, with From 5, a To of 3 throws but a To of 0 or 8 is kept.
				if (value < 0 || (_from > 0 && value != 0 && value < _from))
				{
					throw new DWCoreToolsConfigurationBadLogFilterValueException();
				}
				_to = value;
			}
		}

		public String DisplayValue
		{
			get
			{
				if (_from == 0 && _to >= Int32.MaxValue)
				{
					return "*";
				}
				if (_to > 0 && _from != _to)
				{
					return String.Format("{0}-{1}", _from, _to);
				}
				return _from.ToString();
			}
			set
			{
				Int32 from = 0;
				Int32 to = 0;
				TryParse(value.Trim(), ref from, ref to);
				// Clearing _to first lets a new range pass the From check: when changing 10-20 to
				// 30-40, setting From to 30 against the old To of 20 would throw.
				_to = 0;
				From = from;
				To = to;
			}
		}

		public bool InRange(ILogObject logObject)
		{
			if (_to == 0)
			{
				if (logObject.ID == _from)
				{
					return true;
				}
			}
			else
			{
				if (logObject.ID >= _from && logObject.ID <= _to)
				{
					return true;
				}
			}
			return false;
		}

		internal ID DeepCopy()
		{
			return new ID(_from, _to);
		}

		internal void Save(XmlBuilder builder)
		{
			builder.BeginElement("ID");

			builder.AddElement("From", From);
			builder.AddElement("To", To);

			builder.EndElement();
		}

		internal bool Load(XmlLoader loader)
		{
			loader.ReadElement("From", out _from);
			loader.ReadElement("To", out _to);

			return !(loader.CustomVersion <= 2 && _from > _to);
		}

		internal static void TryParse(String id, ref Int32 from, ref Int32 to)
		{
			if (id == "*")
			{
				from = 0;
				to = Int32.MaxValue;
				return;
			}

			MatchCollection doesIDContainNumber = Regex.Matches(id, "[0-9]+");
			if (doesIDContainNumber.Count == 1)
			{
				try
				{
					from = Convert.ToInt32(id);
					to = 0;
				}
				catch (Exception ex)
				{
					throw new DWCoreToolsConfigurationFilterIDOverflowException(ex);
				}
			}
			else
			{
				doesIDContainNumber = Regex.Matches(id, "[0-9]+\\-[0-9]+");
				if (doesIDContainNumber.Count == 1)
				{
					try
					{
						from = Convert.ToInt32(doesIDContainNumber[0].Value.Substring(0, doesIDContainNumber[0].Value.IndexOf("-")));
					}
					catch (Exception ex)
					{
						throw new DWCoreToolsConfigurationFilterIDOverflowException(ex);
					}
					try
					{
						to = Convert.ToInt32(doesIDContainNumber[0].Value.Substring(doesIDContainNumber[0].Value.IndexOf("-") + 1));
					}
					catch (Exception ex)
					{
						throw new DWCoreToolsConfigurationFilterIDOverflowException(ex);
					}
					// The new ID is not kept; building it runs the setters, so a range such as 5-3
					// throws here.
					new ID(from, to);
				}
				else
				{
					throw new DWCoreToolsConfigurationFilterIDInvalidException(id);
				}
			}
		}
	}
}
