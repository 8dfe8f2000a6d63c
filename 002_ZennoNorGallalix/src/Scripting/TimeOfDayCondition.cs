using System;
using ZennoNor.Settings;

namespace ZennoNor.Gallalix.Scripting
{
	/// <summary>
	/// A time of day condition represents the elapse of time between two times during
	/// any day (twelve noon to 17:00 for example).
	/// </summary>
	public class TimeOfDayCondition : Condition
	{
		/// <summary>
		/// Both ends start at the current minute, giving an empty range until they are set.
		/// </summary>
		private TimeSpan _timeStart = new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, 0);
		private TimeSpan _timeEnd = new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, 0);

		#region Constructors
		/// <summary>
		/// Empty constructor. Exists only for the XmlSerializer.
		/// </summary>
		public TimeOfDayCondition() { }
		/// <summary>
		/// Creates a new instance of the <see cref="TimeOfDayCondition"/> class.
		/// </summary>
		public TimeOfDayCondition(ScriptingItemDescriptor descriptor, 
			ScriptingSourceID source) : base(descriptor, source) { }
		#endregion

		#region Properties
		public TimeSpan StartTime
		{
			get { return _timeStart; }
			// Seconds and smaller parts are dropped; 13:45:30 is stored as 13:45.
			set { _timeStart = new TimeSpan(value.Hours, value.Minutes, 0); }
		}

		public TimeSpan EndTime
		{
			get { return _timeEnd; }
			set { _timeEnd = new TimeSpan(value.Hours, value.Minutes, 0); }
		}
		#endregion

		#region Overrides
		protected override bool OnLoad(ISettingNode node)
		{
			// Values loaded here bypass the setters, so stored seconds are kept; missing keys give
			// midnight.
			_timeStart = node.GetValue<TimeSpan>("startTime", TimeSpan.Zero);
			_timeEnd = node.GetValue<TimeSpan>("endTime", TimeSpan.Zero);
			return base.OnLoad(node);
		}

		protected override bool OnSave(ISettingNode node)
		{
			node.SetValue<TimeSpan>("startTime", _timeStart);
			node.SetValue<TimeSpan>("endTime", _timeEnd);
			return base.OnSave(node);
		}

		public override string DisplayName
		{
			get 
			{
				// Ticks of a time of day become a date on day one, used only to format the clock
				// time.
				DateTime startTime = new DateTime(_timeStart.Ticks);
				DateTime endTime = new DateTime(_timeEnd.Ticks);
				string s = string.Empty;
				s = string.Format("Between {0} and {1}", 
					startTime.ToShortTimeString(), endTime.ToShortTimeString());

				return s;
			}
		}
		#endregion

		#region Algorithms
		/// <summary>
		/// Determines whether the specified <see cref="DateTime"/> is within the range of
		/// time specified by this <seealso cref="TimeOfDayCondition"/>.
		/// </summary>
		/// <param name="time">The time to evaluate for inclusion.</param>
		/// <returns>True if the <see cref="DateTime"/> is within the range of times if this
		/// instance, otherwise false.</returns>
		public bool IsInRange(DateTime time)
		{
			TimeSpan ts = time.TimeOfDay;
			bool withinTimePeriod = false;
			// Both ends are exclusive. When start is not before end the range wraps past midnight:
			// 22:00 to 06:00 matches 23:00 and 05:00 but not 12:00.
			if (_timeStart < _timeEnd)
				withinTimePeriod = ts > _timeStart && ts < _timeEnd;
			else withinTimePeriod = ts > _timeStart || ts < _timeEnd;
			return withinTimePeriod;
		}
		#endregion

	}
}
