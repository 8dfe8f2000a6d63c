/*
 * Pairs twelve log4net levels, from Emergency down to Verbose, with a numeric rank and a readable
 * description in a fixed static table. Callers cannot construct instances; they get one through
 * the implicit conversions from an int rank or from a Level, which scan the table and yield null
 * on no match.
 */
using System;
using log4net.Core;

namespace ZennoNor.Logging
{
    public class LogLevelDescription
    {
        private int _order = 0;
        private string _levelName = String.Empty;
        private string _levelDescription = String.Empty;

        /// <summary>
        /// Level.Off is only an initial value; the private constructor overwrites every field.
        /// </summary>
        private log4net.Core.Level _level = Level.Off;

        /// <summary>
        /// LevelName is copied from the level's DisplayName once, at construction.
        /// </summary>
        private LogLevelDescription(Level level, int order, string description)
        {
            this._order = order;
            this._level = level;
            this._levelName = level.DisplayName;
            this._levelDescription = description;
        }

        /// <summary>
        /// Rank 12 is the most severe and 1 the least, following the levels' own severity order.
        /// The ranks are unique, so the int conversion finds at most one entry.
        /// </summary>
        static private LogLevelDescription[] descriptions = {
            new LogLevelDescription(Level.Emergency,12,"You will probably not see any of these, since the application would have crashed."),
            new LogLevelDescription(Level.Fatal,11,"Fatal errors only.  You will be notified only if there are very serious problems."),
            new LogLevelDescription(Level.Alert,10,"Error messages. You will be notified only if there are serious problems."),
            new LogLevelDescription(Level.Critical,9,"Error messages. You will be notified only if there are serious problems."),
            new LogLevelDescription(Level.Severe,8,"Error messages. You will be notified only if there are serious problems."),
            new LogLevelDescription(Level.Error,7,"Error messages. You will be notified only if there are serious problems."),
            new LogLevelDescription(Level.Warn,6,"Warnings and errors. You will be notified only if there is a problem."),
            new LogLevelDescription(Level.Notice,5,"Good balance of informational, warnings and errors. This is the default setting."),
            new LogLevelDescription(Level.Info,4,"Additional information useful when setting up your system."),
            new LogLevelDescription(Level.Debug,3,"Fair amount of information, appropriate for troubleshooting."),
            new LogLevelDescription(Level.Trace,2,"Large amount of information, used for debugging."),
            new LogLevelDescription(Level.Verbose,1,"Everything, not recommended. This level can generate a lot of information.")
            };

        public String LevelName 
        { 
            get { return _levelName; } 
        }

        public String LevelDescription
        {
            get { return _levelDescription; }
        }


        public Level Level
        {
            get
            {
                return _level;
            }
        }


        public int Order
        {
            get { return _order; }
        }

        
        /// <summary>
        /// Linear scan on Order: 5 gives the Notice entry, while 0, 13 or a negative number gives
        /// null, so callers must check the result.
        /// </summary>
        static public implicit operator LogLevelDescription(int order)
        {
            foreach (LogLevelDescription ld in descriptions)
            {
                if (ld.Order == order)
                    return ld;
            }
            return null;
        }


        /// <summary>
        /// Matches on Level.Value, not on name or reference, so a level with another name but the
        /// same value maps to the same entry. A null level returns null.
        /// </summary>
        static public implicit operator LogLevelDescription(Level level)
        {
            if (level == null)
                return null;
            foreach (LogLevelDescription ld in descriptions)
            {
                if (ld.Level.Value == level.Value)
                    return ld;
            }
            return null;
        }

    }
}
