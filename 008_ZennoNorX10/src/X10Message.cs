/*
 * Holds one X10 message, made of a house code, a unit code and a command, and normalizes them on
 * construction. IsMatch compares a message against this one, which may act as a pattern. Address
 * and Command derive the two parts that X10Address and X10Command can encode into bytes.
 */
using System;
using System.Text;

namespace ZennoNor.X10
{
	public class X10Message
	{
		private X10HouseCodes _houseCode;
		private X10UnitCodes _unitCode;
		private X10Commands _command;

		/// <summary>
		/// A null command becomes On, so _command is never null afterwards, and IsMatch relies on
		/// that. A command that needs no unit code forces the unit code to AllUnits.
		/// </summary>
		public X10Message(X10HouseCodes houseCode, X10UnitCodes unitCode, X10Commands command)
		{
			_houseCode = houseCode;
			_unitCode = unitCode;
			_command = command;

			if (_command == null)
			{
				_command = X10Commands.On;
			}

			if (!_command.RequiresUnitCode)
			{
				_unitCode = X10UnitCodes.AllUnits;
			}
		}

		public override string ToString()
		{
			// The house and unit codes are joined without a separator, and a space comes before
			// the command only when something precedes it.
			StringBuilder sv = new StringBuilder();

			if (_houseCode != null && _houseCode != X10HouseCodes.InvalidHouseCode)
			{
				sv.Append(_houseCode.ToString());
			}

			if (_unitCode != null && _unitCode != X10UnitCodes.InvalidUnitCode)
			{
				sv.Append(_unitCode.ToString());
			}

			if (_command != null && _command != X10Commands.InvalidCommand)
			{
				if (sv.Length > 0)
					sv.Append(" ");

				sv.Append(_command.ToString());
			}

			return sv.ToString();
		}

      /// <summary>
      /// House code and command must be equal. After that, the unit is ignored when the command
      /// needs none, or when this message's unit is AllUnits; otherwise the units must be equal.
      /// The wildcard works only on this side, not on the argument.
      /// </summary>
      public Boolean IsMatch(X10Message message)
      {
         if (message._houseCode != _houseCode)
         {
            return false;
         }

         if (message._command != _command)
         {
            return false;
         }

         if (!message._command.RequiresUnitCode)
         {
            return true;
         }

         if (_unitCode == X10UnitCodes.AllUnits)
         {
            return true;
         }

         if (message._unitCode != _unitCode)
         {
            return false;
         }

         return true;
      }

		/// <summary>
		/// A new object is built on each call, and the value is null when either code is null.
		/// </summary>
		public X10Address Address
		{
			get
			{
            X10Address address = null;

				if (_houseCode != null && _unitCode != null)
				{
               address = new X10Address(_houseCode, _unitCode);
				}
				return address;
			}
		}

		public X10Command Command
		{
			get
			{
				X10Command command = null;

				if (_houseCode != null && _command != null)
				{
					command = new X10Command(_houseCode, _command);
				}
				return command;
			}
		}

		public X10HouseCodes X10HouseCode
		{
			get { return _houseCode; }
		}

		public X10UnitCodes X10UnitCode
		{
			get { return _unitCode; }
		}

		public X10Commands X10Command
		{
			get { return _command; }
		}
	}
}
