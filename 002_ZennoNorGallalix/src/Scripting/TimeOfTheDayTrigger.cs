using System;

using ZennoNor.Settings;

namespace ZennoNor.Gallalix.Scripting
{
   /// <summary>
   /// Trigger that fires based on time of day
   /// </summary>
   public class TimeOfTheDayTrigger : Trigger
   {
      private int _vary = 0;
      /// <summary>
      /// The default is the moment of construction, seconds included, because the setter is not
      /// used here.
      /// </summary>
      private TimeSpan _time = DateTime.Now.TimeOfDay;

      /// <summary>
      /// default constructor - use Load to configure
      /// </summary>
      public TimeOfTheDayTrigger()
         : base()
      {
      }

      /// <summary>
      /// Public constructor for manager-created instances
      /// </summary>
      /// <param name="descriptor">item descriptor</param>
      /// <param name="source">item source</param>
      public TimeOfTheDayTrigger(ScriptingItemDescriptor descriptor, ScriptingSourceID source)
         : base(descriptor, source)
      {
      }

      /// <summary>
      /// The time of day
      /// NOTE: The seconds are always truncated - 05:15:00-05:15:59 are all the same
      /// </summary>
      public TimeSpan Time
      {
         get
         {
            return _time;
         }
         set
         {
            // Seconds, milliseconds and whole days are dropped. 05:15:42 becomes 05:15:00, and
            // 25:00 becomes 01:00.
            _time = new TimeSpan(value.Hours, value.Minutes, 0);
         }
      }

      /// <summary>
      /// Vary time of day by X minutes
      /// </summary>
      public int Vary
      {
         get
         {
            return _vary;
         }
         set
         {
            _vary = value;
         }
      }

      //------------------------
      protected override bool OnLoad(ISettingNode node)
      {
         // Loading skips the setter, so a stored value is kept exactly as stored. A missing one
         // becomes midnight.
         _time = node.GetValue<TimeSpan>("time", TimeSpan.Zero);
         _vary = node.GetValue<int>("vary", 0);
         return base.OnLoad(node);
      }

      //------------------------
      protected override bool OnSave(ISettingNode node)
      {
         node.SetValue<TimeSpan>("time", _time);
         node.SetValue<int>("vary", _vary);
         return base.OnSave(node);
      }

      /// <summary>
      /// returns the trigger's friendly display string
      /// </summary>
      public override string DisplayName
      {
         get
         {
            // "hh:mm t" is 12-hour with a one-letter designator, so 13:30 shows "01:30 P". Vary is
            // shown as a clock time: 90 minutes shows "01:30", and 2000 minutes wraps to "09:20".
            DateTime timeOfDay = new DateTime(_time.Ticks);
            DateTime varyTime = DateTime.Today.AddMinutes(_vary);

            string s = string.Empty;

            if (_vary > 0)
            {
               s = string.Format("At {0} ± {1}", timeOfDay.ToString("hh:mm t"), varyTime.ToString("HH:mm"));
            }
            else
            {
               s = string.Format("At {0}", timeOfDay.ToString("hh:mm t"));
            }

            return s;
         }
      }
   }

}
