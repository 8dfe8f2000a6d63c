using System;
using System.Text;
using ZennoNor.Settings;

namespace ZennoNor.Gallalix.Scripting
{
	/// <summary>
	/// A <see cref="DayOfWeekCondition"/> represents one or more days of the week,
	/// which might be a Monday only, or Monday, Tuesday, and Wednesday, for example.
	/// </summary>
	/// <remarks>
	/// The days of the week may also be used for non-contiguous days 
	/// such as Monday and Wednesday, for example. This may or may not be useful. Its support 
	/// is included for that reason.
	/// </remarks>
	public class DayOfWeekCondition : Condition
	{
		#region Fields
		/// <summary>
		/// Indexed by (int)DayOfWeek, Sunday = 0 through Saturday = 6; all days start selected.
		/// </summary>
		private bool[]		_days = new bool[] { true, true, true, true, 
							            true, true, true };
		#endregion
		
		#region Constructors
		/// <summary>
		/// Empty constructor. Exists only for the XmlSerializer.
		/// </summary>
		public DayOfWeekCondition() { }
		/// <summary>
		/// Creates a new instance of the <see cref="DayOfWeekCondition"/> class.
		/// </summary>
		public DayOfWeekCondition(ScriptingItemDescriptor descriptor, 
			ScriptingSourceID source) : base(descriptor, source) { }
		#endregion

		/// <summary>
		/// Returns a value indicating whether the specified day is
		/// included in this <see cref="DayOfWeekCondition"/>.
		/// </summary>
		/// <param name="day">The day of week to evaluate for inclusion.</param>
		public bool IsSelected(DayOfWeek day)
		{
			// A value outside 0 to 6 cast to DayOfWeek throws IndexOutOfRangeException.
			return _days[(int)day];
		}

		#region Properties
		public bool Monday
		{
			get { return _days[(int)DayOfWeek.Monday]; }
			set { _days[(int)DayOfWeek.Monday] = value; }
		}
		public bool Tuesday
		{
			get { return _days[(int)DayOfWeek.Tuesday]; }
			set { _days[(int)DayOfWeek.Tuesday] = value; }
		}
		public bool Wednesday
		{
			get { return _days[(int)DayOfWeek.Wednesday]; }
			set { _days[(int)DayOfWeek.Wednesday] = value; }
		}
		public bool Thursday
		{
			get { return _days[(int)DayOfWeek.Thursday]; }
			set { _days[(int)DayOfWeek.Thursday] = value; }
		}
		public bool Friday
		{
			get { return _days[(int)DayOfWeek.Friday]; }
			set { _days[(int)DayOfWeek.Friday] = value; }
		}
		public bool Saturday
		{
			get { return _days[(int)DayOfWeek.Saturday]; }
			set { _days[(int)DayOfWeek.Saturday] = value; }
		}
		public bool Sunday
		{
			get { return _days[(int)DayOfWeek.Sunday]; }
			set { _days[(int)DayOfWeek.Sunday] = value; }
		}

		#endregion

		#region Overrides
		protected override bool OnLoad(ISettingNode node)
		{
			// Keys are the day names "Sunday" to "Saturday"; a missing day loads as selected.
			for (DayOfWeek d = DayOfWeek.Sunday; d <= DayOfWeek.Saturday; d++)
			{
				_days[(int)d] = node.GetValue<bool>(d.ToString(), true);
			}
			return base.OnLoad(node);
		}

		protected override bool OnSave(ISettingNode node)
		{
			for (DayOfWeek d = DayOfWeek.Sunday; d <= DayOfWeek.Saturday; d++)
			{
				node.SetValue<bool>(d.ToString(), _days[(int)d]);
			}
			return base.OnSave(node);
		}

		public override string DisplayName
		{
			get 
			{
				StringBuilder s = new StringBuilder();
				// Lists days from Sunday, e.g. Monday and Wednesday give "On following days:
				// Monday, Wednesday".
				for (DayOfWeek d = DayOfWeek.Sunday; d <= DayOfWeek.Saturday; d++)
				{
					if (_days[(int)d])
					{
						if (s.Length > 0)
							s.Append(", ");
						else s.Append("On following days: ");
						s.Append(d.ToString());
					}
				}

				// With no day selected the condition never matches, and the text says so.
				if(s.Length == 0)
					s.Append("Never - click here to edit.");

				return s.ToString();
			}
		}
		#endregion
	}
}
