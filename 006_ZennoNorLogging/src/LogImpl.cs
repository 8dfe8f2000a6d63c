/*
 * Adds Emergency, Alert, Critical, Severe, Notice, Trace and Verbose logging on top of log4net's
 * standard LogImpl. Each level has a plain overload, an exception overload, formatted overloads
 * and an enabled check. ReloadLevels caches the Level objects these calls use by resolving each
 * built-in level through the repository's LevelMap. The base class runs it when the wrapper is
 * built and again when the repository is reconfigured. Every write goes to the wrapped logger's
 * Log with this class as the stack boundary, and the format overloads test the level first so a
 * disabled level does no formatting work.
 */
using System;
using log4net;
using log4net.Core;
using log4net.Util;

namespace ZennoNor.Logging
{
    /// <summary>
    /// The Debug, Info, Warn, Error and Fatal members are inherited from the log4net base class;
    /// this class only supplies the extra severities that the ILog interface it implements
    /// requires.
    /// </summary>
    public class LogImpl : log4net.Core.LogImpl, ILog
    {
        # region Private Static Fields

        /// <summary>
        /// Passed to Logger.Log as the stack boundary. log4net walks the call stack to the frame
        /// just above this type when it records caller location, so class, method and line
        /// information point at the code that called Emergency, Trace and so on rather than at this
        /// wrapper. It must name the class that actually contains the Logger.Log calls.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Macro is Standard MS.")]
        private static readonly Type ThisDeclaringType = typeof(LogImpl);
        # endregion Private Static Fields

        #region Member Variables

        /// <summary>
        /// Cached Level objects for the extra severities, one per field; they are null until
        /// ReloadLevels runs and are replaced on each reload.
        /// </summary>
        private Level m_levelEmergency;
        private Level m_levelAlert;
        private Level m_levelCritical;
        private Level m_levelSevere;
        private Level m_levelNotice;
        private Level m_levelTrace;
        private Level m_levelVerbose;

        #endregion

        /// <summary>
        /// Only forwards the logger to the base. The base constructor is what calls ReloadLevels,
        /// so the level fields are already set when this body runs.
        /// </summary>
        public LogImpl(ILogger logger)
          : base(logger)
        {
            
        }

        /// <summary>
        /// Re-resolves every cached level against the given repository. LookupWithDefault finds the
        /// level registered under the same name, so a configuration that redefines a level such as
        /// NOTICE with another value or display name is honoured. When the name is not mapped, the
        /// built-in Level is used.
        /// </summary>
        protected override void ReloadLevels(log4net.Repository.ILoggerRepository repository)
        {
            // The base reload must run first so the inherited Debug to Fatal levels are refreshed
            // from the same repository; without it they would keep values from an older
            // configuration.
            base.ReloadLevels(repository);

            LevelMap levelMap = repository.LevelMap;

            // The object returned here, not the static Level.X, is what later calls pass to
            // IsEnabledFor and Log, so thresholds compare against the configured values.
            m_levelEmergency = levelMap.LookupWithDefault(Level.Emergency);
            m_levelAlert = levelMap.LookupWithDefault(Level.Alert);
            m_levelCritical = levelMap.LookupWithDefault(Level.Critical);
            m_levelSevere = levelMap.LookupWithDefault(Level.Severe);
            m_levelNotice = levelMap.LookupWithDefault(Level.Notice);
            m_levelTrace = levelMap.LookupWithDefault(Level.Trace);
            m_levelVerbose = levelMap.LookupWithDefault(Level.Verbose);
        }
     	
        #region Implementation of ILog

		#region Emergency
        /// <summary>
        /// No IsEmergencyEnabled pre-check is needed in the unformatted writes, because Logger.Log
        /// applies the level threshold itself.
        /// </summary>
        virtual public void Emergency(object message)
        {
            Logger.Log(ThisDeclaringType, m_levelEmergency, message, null);
        }
        /// <summary>
        /// Attaches the exception to the logging event so layouts can print its details; otherwise
        /// identical to the single-argument overload.
        /// </summary>
        virtual public void Emergency(object message, Exception exception)
        {
            Logger.Log(ThisDeclaringType, m_levelEmergency, message, exception);
        }
        /// <summary>
        /// Checks the level before building the SystemStringFormat, so a disabled level costs no
        /// allocation. Formatting uses InvariantCulture, so numbers and dates look the same
        /// whatever the thread culture: EmergencyFormat("disk {0} at {1:0.0}%", "C", 99.5) gives
        /// "disk C at 99.5%" even on a comma-decimal machine.
        /// </summary>
        virtual public void EmergencyFormat(string format, params object[] args)
        {
            if (IsEmergencyEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelEmergency, new SystemStringFormat(System.Globalization.CultureInfo.InvariantCulture, format, args), null);
            }
        }
        /// <summary>
        /// The one-, two- and three-argument overloads avoid the params array allocation and
        /// otherwise behave like the params form.
        /// </summary>
        virtual public void EmergencyFormat(string format, object arg0)
        {
            if (IsEmergencyEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelEmergency, new SystemStringFormat(System.Globalization.CultureInfo.InvariantCulture, format, arg0), null);
            }
        }
        virtual public void EmergencyFormat(string format, object arg0, object arg1)
        {
            if (IsEmergencyEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelEmergency, new SystemStringFormat(System.Globalization.CultureInfo.InvariantCulture, format, arg0, arg1), null);
            }
        }
        virtual public void EmergencyFormat(string format, object arg0, object arg1, object arg2)
        {
            if (IsEmergencyEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelEmergency, new SystemStringFormat(System.Globalization.CultureInfo.InvariantCulture, format, arg0, arg1, arg2), null);
            }
        }
        /// <summary>
        /// The only overload where the caller chooses the culture; the provider goes straight into
        /// SystemStringFormat.
        /// </summary>
        virtual public void EmergencyFormat(IFormatProvider provider, string format, params object[] args)
        {
            if (IsEmergencyEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelEmergency, new SystemStringFormat(provider, format, args), null);
            }
        }
        /// <summary>
        /// Asks the logger using the cached configured level, so the answer follows the logger's
        /// effective threshold. Callers can test it before building an expensive message for
        /// Emergency(object).
        /// </summary>
        virtual public bool IsEmergencyEnabled
        {
            get
            {
                return Logger.IsEnabledFor(m_levelEmergency);
            }
        }
		#endregion
		
		#region Alert
        /// <summary>
        /// Alert follows the Emergency pattern exactly with m_levelAlert; its plain overloads also
        /// rely on Logger.Log's own threshold check.
        /// </summary>
        virtual public void Alert(object message)
        {
            Logger.Log(ThisDeclaringType, m_levelAlert, message, null);
        }
        virtual public void Alert(object message, Exception exception)
        {
            Logger.Log(ThisDeclaringType, m_levelAlert, message, exception);
        }
        /// <summary>
        /// Guarded by IsAlertEnabled so the arguments are not wrapped when the level is off;
        /// InvariantCulture applies here as well.
        /// </summary>
        virtual public void AlertFormat(string format, params object[] args)
        {
            if (IsAlertEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelAlert, new SystemStringFormat(System.Globalization.CultureInfo.InvariantCulture, format, args), null);
            }
        }
        virtual public void AlertFormat(string format, object arg0)
        {
            if (IsAlertEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelAlert, new SystemStringFormat(System.Globalization.CultureInfo.InvariantCulture, format, arg0), null);
            }
        }
        virtual public void AlertFormat(string format, object arg0, object arg1)
        {
            if (IsAlertEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelAlert, new SystemStringFormat(System.Globalization.CultureInfo.InvariantCulture, format, arg0, arg1), null);
            }
        }
        virtual public void AlertFormat(string format, object arg0, object arg1, object arg2)
        {
            if (IsAlertEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelAlert, new SystemStringFormat(System.Globalization.CultureInfo.InvariantCulture, format, arg0, arg1, arg2), null);
            }
        }
        virtual public void AlertFormat(IFormatProvider provider, string format, params object[] args)
        {
            if (IsAlertEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelAlert, new SystemStringFormat(provider, format, args), null);
            }
        }
        /// <summary>
        /// Reflects the Alert level as resolved at the last ReloadLevels.
        /// </summary>
        virtual public bool IsAlertEnabled
        {
            get
            {
                return Logger.IsEnabledFor(m_levelAlert);
            }
        }
		#endregion
		
		#region Critical
        /// <summary>
        /// Critical has the same structure. Nothing in this class ranks it against Alert or Severe;
        /// that ordering comes only from the Level values held by the repository.
        /// </summary>
        virtual public void Critical(object message)
        {
            Logger.Log(ThisDeclaringType, m_levelCritical, message, null);
        }
        virtual public void Critical(object message, Exception exception)
        {
            Logger.Log(ThisDeclaringType, m_levelCritical, message, exception);
        }
        /// <summary>
        /// As with the other format methods, a disabled Critical level returns before any
        /// formatting object is created.
        /// </summary>
        virtual public void CriticalFormat(string format, params object[] args)
        {
            if (IsCriticalEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelCritical, new SystemStringFormat(System.Globalization.CultureInfo.InvariantCulture, format, args), null);
            }
        }
        virtual public void CriticalFormat(string format, object arg0)
        {
            if (IsCriticalEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelCritical, new SystemStringFormat(System.Globalization.CultureInfo.InvariantCulture, format, arg0), null);
            }
        }
        virtual public void CriticalFormat(string format, object arg0, object arg1)
        {
            if (IsCriticalEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelCritical, new SystemStringFormat(System.Globalization.CultureInfo.InvariantCulture, format, arg0, arg1), null);
            }
        }
        virtual public void CriticalFormat(string format, object arg0, object arg1, object arg2)
        {
            if (IsCriticalEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelCritical, new SystemStringFormat(System.Globalization.CultureInfo.InvariantCulture, format, arg0, arg1, arg2), null);
            }
        }
        virtual public void CriticalFormat(IFormatProvider provider, string format, params object[] args)
        {
            if (IsCriticalEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelCritical, new SystemStringFormat(provider, format, args), null);
            }
        }
        /// <summary>
        /// Uses the configured Critical level cached by ReloadLevels.
        /// </summary>
        virtual public bool IsCriticalEnabled
        {
            get
            {
                return Logger.IsEnabledFor(m_levelCritical);
            }
        }
		#endregion
		
		#region Severe
        /// <summary>
        /// Severe has the same structure, writing at m_levelSevere.
        /// </summary>
        virtual public void Severe(object message)
        {
            Logger.Log(ThisDeclaringType, m_levelSevere, message, null);
        }
        virtual public void Severe(object message, Exception exception)
        {
            Logger.Log(ThisDeclaringType, m_levelSevere, message, exception);
        }
        /// <summary>
        /// The level check comes before the SystemStringFormat is built; invariant-culture
        /// formatting as in the other levels.
        /// </summary>
        virtual public void SevereFormat(string format, params object[] args)
        {
            if (IsSevereEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelSevere, new SystemStringFormat(System.Globalization.CultureInfo.InvariantCulture, format, args), null);
            }
        }
        virtual public void SevereFormat(string format, object arg0)
        {
            if (IsSevereEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelSevere, new SystemStringFormat(System.Globalization.CultureInfo.InvariantCulture, format, arg0), null);
            }
        }
        virtual public void SevereFormat(string format, object arg0, object arg1)
        {
            if (IsSevereEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelSevere, new SystemStringFormat(System.Globalization.CultureInfo.InvariantCulture, format, arg0, arg1), null);
            }
        }
        virtual public void SevereFormat(string format, object arg0, object arg1, object arg2)
        {
            if (IsSevereEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelSevere, new SystemStringFormat(System.Globalization.CultureInfo.InvariantCulture, format, arg0, arg1, arg2), null);
            }
        }
        virtual public void SevereFormat(IFormatProvider provider, string format, params object[] args)
        {
            if (IsSevereEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelSevere, new SystemStringFormat(provider, format, args), null);
            }
        }
        /// <summary>
        /// Uses the configured Severe level cached by ReloadLevels.
        /// </summary>
        virtual public bool IsSevereEnabled
        {
            get
            {
                return Logger.IsEnabledFor(m_levelSevere);
            }
        }
		#endregion
		
		#region Notice
        /// <summary>
        /// Notice has the same structure, writing at m_levelNotice.
        /// </summary>
        virtual public void Notice(object message)
        {
            Logger.Log(ThisDeclaringType, m_levelNotice, message, null);
        }
        virtual public void Notice(object message, Exception exception)
        {
            Logger.Log(ThisDeclaringType, m_levelNotice, message, exception);
        }
        /// <summary>
        /// Skips formatting entirely when Notice is below the logger's threshold.
        /// </summary>
        virtual public void NoticeFormat(string format, params object[] args)
        {
            if (IsNoticeEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelNotice, new SystemStringFormat(System.Globalization.CultureInfo.InvariantCulture, format, args), null);
            }
        }
        virtual public void NoticeFormat(string format, object arg0)
        {
            if (IsNoticeEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelNotice, new SystemStringFormat(System.Globalization.CultureInfo.InvariantCulture, format, arg0), null);
            }
        }
        virtual public void NoticeFormat(string format, object arg0, object arg1)
        {
            if (IsNoticeEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelNotice, new SystemStringFormat(System.Globalization.CultureInfo.InvariantCulture, format, arg0, arg1), null);
            }
        }
        virtual public void NoticeFormat(string format, object arg0, object arg1, object arg2)
        {
            if (IsNoticeEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelNotice, new SystemStringFormat(System.Globalization.CultureInfo.InvariantCulture, format, arg0, arg1, arg2), null);
            }
        }
        virtual public void NoticeFormat(IFormatProvider provider, string format, params object[] args)
        {
            if (IsNoticeEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelNotice, new SystemStringFormat(provider, format, args), null);
            }
        }
        /// <summary>
        /// With log4net's default values Notice ranks below Warn, so a logger whose effective level
        /// is Warn returns false here and NoticeFormat returns without formatting.
        /// </summary>
        virtual public bool IsNoticeEnabled
        {
            get
            {
                return Logger.IsEnabledFor(m_levelNotice);
            }
        }
		#endregion
		
		#region Trace
        /// <summary>
        /// Trace has the same structure, writing at m_levelTrace.
        /// </summary>
        virtual public void Trace(object message)
        {
            Logger.Log(ThisDeclaringType, m_levelTrace, message, null);
        }
        virtual public void Trace(object message, Exception exception)
        {
            Logger.Log(ThisDeclaringType, m_levelTrace, message, exception);
        }
        /// <summary>
        /// The level check comes before the SystemStringFormat is built; invariant-culture
        /// formatting.
        /// </summary>
        virtual public void TraceFormat(string format, params object[] args)
        {
            if (IsTraceEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelTrace, new SystemStringFormat(System.Globalization.CultureInfo.InvariantCulture, format, args), null);
            }
        }
        virtual public void TraceFormat(string format, object arg0)
        {
            if (IsTraceEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelTrace, new SystemStringFormat(System.Globalization.CultureInfo.InvariantCulture, format, arg0), null);
            }
        }
        virtual public void TraceFormat(string format, object arg0, object arg1)
        {
            if (IsTraceEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelTrace, new SystemStringFormat(System.Globalization.CultureInfo.InvariantCulture, format, arg0, arg1), null);
            }
        }
        virtual public void TraceFormat(string format, object arg0, object arg1, object arg2)
        {
            if (IsTraceEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelTrace, new SystemStringFormat(System.Globalization.CultureInfo.InvariantCulture, format, arg0, arg1, arg2), null);
            }
        }
        virtual public void TraceFormat(IFormatProvider provider, string format, params object[] args)
        {
            if (IsTraceEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelTrace, new SystemStringFormat(provider, format, args), null);
            }
        }
        /// <summary>
        /// With default level values Trace sits below Debug, so a logger set to Debug reports false
        /// here.
        /// </summary>
        virtual public bool IsTraceEnabled
        {
            get
            {
                return Logger.IsEnabledFor(m_levelTrace);
            }
        }
		#endregion
		
		#region Verbose
        /// <summary>
        /// Verbose has the same structure, writing at m_levelVerbose.
        /// </summary>
        virtual public void Verbose(object message)
        {
            Logger.Log(ThisDeclaringType, m_levelVerbose, message, null);
        }
        virtual public void Verbose(object message, Exception exception)
        {
            Logger.Log(ThisDeclaringType, m_levelVerbose, message, exception);
        }
        /// <summary>
        /// Verbose is usually off, so the early level check is what keeps these calls cheap.
        /// </summary>
        virtual public void VerboseFormat(string format, params object[] args)
        {
            if (IsVerboseEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelVerbose, new SystemStringFormat(System.Globalization.CultureInfo.InvariantCulture, format, args), null);
            }
        }
        virtual public void VerboseFormat(string format, object arg0)
        {
            if (IsVerboseEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelVerbose, new SystemStringFormat(System.Globalization.CultureInfo.InvariantCulture, format, arg0), null);
            }
        }
        virtual public void VerboseFormat(string format, object arg0, object arg1)
        {
            if (IsVerboseEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelVerbose, new SystemStringFormat(System.Globalization.CultureInfo.InvariantCulture, format, arg0, arg1), null);
            }
        }
        virtual public void VerboseFormat(string format, object arg0, object arg1, object arg2)
        {
            if (IsVerboseEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelVerbose, new SystemStringFormat(System.Globalization.CultureInfo.InvariantCulture, format, arg0, arg1, arg2), null);
            }
        }
        virtual public void VerboseFormat(IFormatProvider provider, string format, params object[] args)
        {
            if (IsVerboseEnabled)
            {
                Logger.Log(ThisDeclaringType, m_levelVerbose, new SystemStringFormat(provider, format, args), null);
            }
        }
        /// <summary>
        /// By default Verbose is the lowest of these levels, so this is true only when the logger's
        /// threshold is at Verbose or lower, such as All.
        /// </summary>
        virtual public bool IsVerboseEnabled
        {
            get
            {
                return Logger.IsEnabledFor(m_levelVerbose);
            }
        }
		#endregion
		#endregion Implementation of ILog
    }
}
