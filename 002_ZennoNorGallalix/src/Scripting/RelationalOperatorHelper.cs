/*
 * Converts between RelationalOperator values, their text symbols and English descriptions. Unknown
 * input never throws: an unrecognised symbol maps to EQ, and an unrecognised operator maps to "="
 * or "equal to".
 */
using ZennoNor.Logging;
using ZennoNor.Utilities;

namespace ZennoNor.Gallalix.Scripting
{
	public class RelationalOperatorHelper
	{
		/// <summary>
		/// Holds the same six symbols as the switches below, in the order EQ, GT, LT, GE, LE, NE.
		/// </summary>
		private static string[] _allSymbols = new string[] { "=", ">", "<", ">=", "<=", "<>" };

		public static RelationalOperator FromString(string symbol)
		{
			switch (symbol)
			{
				case "=":
					return RelationalOperator.EQ;
				case ">":
					return RelationalOperator.GT;
				case "<":
					return RelationalOperator.LT;
				case ">=":
					return RelationalOperator.GE;
				case "<=":
					return RelationalOperator.LE;
				case "<>":
					return RelationalOperator.NE;
			}

			// Also reached for null or padded input, since matching is exact; " >" becomes EQ.
			return RelationalOperator.EQ;
		}

		public static string FromOperator(RelationalOperator op)
		{
			switch (op)
			{
				case RelationalOperator.EQ:
					return "=";
				case RelationalOperator.GT:
					return ">";
				case RelationalOperator.LT:
					return "<";
				case RelationalOperator.GE:
					return ">=";
				case RelationalOperator.LE:
					return "<=";
				case RelationalOperator.NE:
					return "<>";
				default:
					return "=";
			}
		}

		public static string GetDescription(RelationalOperator op)
		{
			switch (op)
			{
				case RelationalOperator.EQ:
					return "equal to";
				case RelationalOperator.GT:
					return "greater than";
				case RelationalOperator.LT:
					return "less than";
				case RelationalOperator.GE:
					return "greater than or equal to";
				case RelationalOperator.LE:
					return "less than or equal to";
				case RelationalOperator.NE:
					return "not equal to";
				default:
					return "equal to";
			}
		}

		public static string[] GetAllSymbols()
		{
			return _allSymbols;
		}
	}
}
