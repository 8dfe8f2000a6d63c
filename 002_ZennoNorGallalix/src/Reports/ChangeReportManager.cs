/*
 * Runs one change report and keeps its rows. CreateReport writes the live settings to a temporary
 * snapshot file and has a ChangeReport compare it with the base snapshot file. Each reported
 * change is collected into a list through the event handler, and the list is written as a CSV file
 * under the application's Logs folder. The base file is then replaced with the new snapshot, so
 * each run compares against the snapshot taken by the run before it. Close detaches the handler
 * and drops the ChangeReport, and the next CreateReport builds a fresh one.
 */
using System;
using System.Collections.Generic;
using System.IO;

using ZennoNor;
using ZennoNor.Logging;
using ZennoNor.Settings;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Scripting;

namespace ZennoNor.Gallalix.Reports
{
    public class ChangeReportManager 
    {
        //private data
        private ChangeReport _changeReport = null;
        /// <summary>
        /// Filled only by the event handler during Compare and cleared at the start of each
        /// CreateReport, so it holds the rows of the latest run.
        /// </summary>
        private List<SettingChange> _changes = null;
        /// <summary>
        /// Set by SaveResult on every run, even when writing the file fails, so a non-empty path
        /// does not prove the file exists.
        /// </summary>
        private string _reportFile = string.Empty;

        private static readonly ILog _log = LogManager.GetLogger("AppLog");

        public ChangeReportManager()
        {

        }
      
        //returns number of chnage items found
        public int ChangeCount
        {
            // Zero before the first report is created.
            get 
             {
                 if (_changes != null)
                 {
                     return _changes.Count;
                 }
                 return 0;
            }
        }

        //compare methonds
        public bool CreateReport()
        {
            // Created on first use and reused across runs until Close.
            if (_changeReport == null)
            {
                _changeReport = new ChangeReport();
                // The handler goes with the instance, so a report made again before Close hears
                // each change once.
                _changeReport.FoundSettingChangeEvent += new OnSettingChangeFound(changeReport_FoundSettingChangeEvent);
            }

            //setup the changes object
            if (_changes == null)
            {
                _changes = new List<SettingChange>();
            }
            _changes.Clear();
            _reportFile = string.Empty;

            // The snapshot is written before the comparison because Compare reads both sides from
            // files.
            string masterSettings = TakeMasterSettingsSnapshot();
            //compare it against last snapshot
            string lastSettingsFile = SLSettings.GetSettingsBaseFileName();
            bool result = _changeReport.Compare(lastSettingsFile, masterSettings);
            // Runs even when the comparison failed, so every run produces a CSV, holding the rows
            // raised before the failure or the no-changes line.
            SaveResult();
            // After this block the base file is replaced by the new snapshot whatever the result,
            // so after a failed run the ".err" copy is the only remaining copy of the old base.
            if (!result)
            {
                //if the comparison fails then backup the the last good snapshot imediately
                try
                {
                    // The copy takes the base name with ".xml" replaced by ".err" and overwrites
                    // an earlier copy; failures are ignored.
                    string backup = lastSettingsFile.Replace(".xml", ".err");
                    File.Copy(lastSettingsFile, backup, true);
                }
                catch (Exception)
                {
                }
            }

            //now create a new base file
            CreateBaseSettingsFile(masterSettings, lastSettingsFile);
            return result;    
        }

        public string ReportFile
        {
            get { return _reportFile;}
        }
        //helper method to save the results in a csv file.
        private void SaveResult()
        {
            StreamWriter writer = null;
            // The name is built from local time down to the second, so two runs in the same second
            // use the same file, and the later run overwrites it because append is false.
            _reportFile = Path.Combine(Path.Combine(GlobalSettings.Instance.GetAppDataFolder(), "Logs"),
                                       DateTime.Now.ToString("'Change.'yyyy.MM.dd.HH.mm.ss'.csv'"));

            try
            {
                writer = new StreamWriter(_reportFile, false);
                writer.WriteLine("Device ID,Device Name,What Changed,Was,Now,TimeStamp");
                if (_changes.Count > 0)
                {
                    foreach (SettingChange change in _changes)
                    {
                        // Device name, Was, Now and TimeStamp are wrapped in quotes, while the ID
                        // and What columns are written as they are.
                        string line = string.Format("{0},\"{1}\",{2},\"{3}\",\"{4}\",\"{5}\"",
                                                 change.DeviceID, change.DeviceName, change.What, change.Was, change.Now, change.TimeStamp);

                        writer.WriteLine(line);
                    }
                }
                else
                {
                    // A run with no changes still gets the header line plus this line.
                    writer.WriteLine("HouseLinc did not find any changes");
                }
            }
            catch (Exception e)
            {
                _log.Error("Exception while saving change report.", e);
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// After this, a new CreateReport builds a new ChangeReport and subscribes again, so no
        /// handler is left attached to the old one.
        /// </summary>
        public void Close()
        {
            if (_changeReport != null)
            {
                _changeReport.FoundSettingChangeEvent -= new OnSettingChangeFound(changeReport_FoundSettingChangeEvent);
                _changeReport = null;
            }
        }
       
        #region ChangeReport event handlers
        /// <summary>
        /// Null changes are skipped. The list always exists here because CreateReport creates it
        /// before comparing.
        /// </summary>
        void changeReport_FoundSettingChangeEvent(SettingChange change)
        {
            if (change != null)
            {
                _changes.Add(change);
            }
        }
        #endregion

        #region Helper methods

        //this method creates a new base settings snapshot from current cache
        private string TakeMasterSettingsSnapshot()
        {
            // The temporary snapshot sits next to the base file, named with "hs" appended. A stale
            // one is deleted first, and a failed delete is only logged.
            string fileName = SLSettings.GetSettingsBaseFileName() + "hs";
            try
            {
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
            }
            catch (Exception e)
            {
                _log.Error("Exception while deleting temp master setting file.", e);
            }
            // The gallalix and scripts nodes are filled from the core and the script manager
            // before the settings are saved and written out, so the file reflects the current
            // in-memory state.
            ISettingNode root = SLSettings.GetNodeAt("gallalix", true);
            GallalixCore.IGallalixCore.SaveSettings(root, false);
            ISettingNode scriptNode = SLSettings.GetNodeAt("scripts", true);
            ScriptManager.Instance.SaveSettings(scriptNode);
            SLSettings.Save(true);
            SLSettings.SaveToFile(fileName, true);

            return fileName;
        }

        /// <summary>
        /// Deletes baseFile, then copies currentFile over it. A failed delete is ignored because
        /// the copy overwrites anyway. A failed copy is only logged, and after a successful delete
        /// it leaves no base file for the next run.
        /// </summary>
        private void CreateBaseSettingsFile(string currentFile, string baseFile)
        {
            //backup current db for checking if needed
            if (File.Exists(baseFile))
            {
                try
                {
                    File.Delete(baseFile);
                }
                catch (Exception )
                {
                }
            }
            try
            {
                File.Copy(currentFile, baseFile, true);
            }
            catch (Exception e)
            {
                _log.Error("Exception while save master settings to base settings.", e);
            }
        }
        #endregion
    }
}
