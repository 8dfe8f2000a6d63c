/*
 * Three drop-down-list combo boxes let a user pick an X10 unit code, command or house code. Each
 * constructor fills the items from a static list on the matching type, skips entries whose IsValid
 * is false, then selects a default. A typed property reads the selection and sets it by matching
 * against the item list.
 */
using System;
using System.Windows.Forms;

namespace ZennoNor.X10.UIElements
{
	public class X10UnitCodeSelector : ComboBox
	{
		public X10UnitCodeSelector()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
			Populate();
		}
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			// Items already added in the constructor are then shown by their DisplayName property.
			DisplayMember = "DisplayName";
		}

		private void Populate()
		{
			X10UnitCodes[] allUnitCodes = X10UnitCodes.AllUnitCodes;
			foreach (X10UnitCodes unit in allUnitCodes)
			{
				if (unit.IsValid)
				{
					Items.Add(unit);
				}
			}
			SelectedUnitCode = X10UnitCodes.One;
		}

		public X10UnitCodes SelectedUnitCode
		{
			get { return SelectedItem as X10UnitCodes; }
			set
			{
				// If no item equals value, including null, the current selection stays as it was.
				for (int i = 0; i < Items.Count; i++)
				{
					X10UnitCodes unit = Items[i] as X10UnitCodes;
					if (unit == value)
					{
						SelectedIndex = i;
						return;
					}
				}
			}
		}
		public byte SelectedCode
		{
			get
			{
				byte unitCode = 0;
				X10UnitCodes code = SelectedUnitCode;
				if( code != null )
				{
					// Depends on the unit code's ToString giving a number that fits in a byte; if
					// parsing fails or nothing is selected, the result is 0.
					byte.TryParse(code.ToString(), out unitCode);
				}
				return unitCode;
			}
		}
	}

	public class X10CommandCodeSelector : ComboBox
	{
		public X10CommandCodeSelector()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
			Populate();
		}
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			DisplayMember = "DisplayName";
		}

		private void Populate()
		{
			X10Commands[] allCommands = X10Commands.AllX10Commands;
			foreach (X10Commands command in allCommands)
			{
				// Commands must also have ShowUser set to be offered to the user.
				if (command.IsValid && command.ShowUser)
				{
					Items.Add(command);
				}
			}
			SelectedCommand = X10Commands.On;
		}

		public X10Commands SelectedCommand
		{
			get { return SelectedItem as X10Commands; }
			set
			{
				for (int i = 0; i < Items.Count; i++)
				{
					X10Commands command = Items[i] as X10Commands;
					if (command == value)
					{
						SelectedIndex = i;
						return;
					}
				}
			}
		}

	}

	public class X10HouseCodeSelector : ComboBox
	{
		public X10HouseCodeSelector()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
			Populate();
		}
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			DisplayMember = "DisplayName";
		}

		private void Populate()
		{
			X10HouseCodes[] allHouses = X10HouseCodes.AllHouseCodes;
			foreach (X10HouseCodes house in allHouses)
			{
				if (house.IsValid)
				{
					Items.Add(house);
				}
			}
			// Assigning SelectedItem directly picks house A, which gives the same result as the
			// typed setter when A is listed.
			SelectedItem = X10HouseCodes.A;

		}
		public X10HouseCodes SelectedHouseCode
		{
			get { return SelectedItem as X10HouseCodes; }
			set
			{
				for (int i = 0; i < Items.Count; i++)
				{
					X10HouseCodes house = Items[i] as X10HouseCodes;
					if (house == value)
					{
						SelectedIndex = i;
						return;
					}
				}
			}
		}
	}
}
