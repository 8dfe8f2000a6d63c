/*
 * Keeps an in-memory list of per-device task reports and saves it as XML in reports.xml under the
 * app data folder's Logs directory. One shared instance loads that file when it is built, if the
 * file exists. Add turns background tasks into numbered DeviceReport entries with a status text.
 * StartNewHouseSync archives the current file as reports.old.xml, saves the current list and
 * clears it only if the save worked, then stamps a new start time. Serialize and Deserialize
 * swallow every exception and return success as a boolean.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace ZennoNor.Gallalix.Reports
{
    using ZennoNor.Logging;
    using ZennoNor.Gallalix.Tasks;

    public sealed class ReportManager
    {
        private static readonly ILog log = LogManager.GetLogger("AppLog");

        /// <summary>
        /// Created on the first read of Instance and returned on every later read.
        /// </summary>
        private static ReportManager _instance = null;

        public static ReportManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ReportManager();
                }
                return _instance;
            }
        }

        private string _fileName = string.Empty;
        public Reports _reports = new Reports();

        public ReportManager() 
        {
           // The backslash is part of the literal, so the path becomes, for example,
           // <appdata>\Logs\reports.xml.
           _fileName = Path.Combine(ZennoNor.Settings.GlobalSettings.Instance.GetAppDataFolder(), "Logs\\reports.xml");
            // With no file on disk, _reports stays the empty Reports built by the field
            // initializer.
            if (File.Exists(_fileName))
            {
                this.Deserialize();
            }
        }

        public void StartNewHouseSync() 
        {
           // Archiving and saving happen only when at least one report is held; otherwise only the
           // start time is reset.
           if (_reports != null && _reports._taskList.Count > 0)
            {
                if (File.Exists(_fileName))
                {
                    // Replace changes every ".xml" in the path, so ...\Logs\reports.xml becomes
                    // ...\Logs\reports.old.xml.
                    string oldFileName = _fileName.Replace(".xml", ".old.xml");
                    if (File.Exists(oldFileName))
                    {
                        try
                        {
                            // A failed delete is ignored; the Copy below overwrites the old
                            // archive anyway.
                            File.Delete(oldFileName);
                        }
                        catch (Exception) { }
                    }
                    try
                    {
                        // Any copy failure is ignored, so the save below still runs.
                        File.Copy(_fileName, oldFileName, true);
                    }
                    catch { }
                }
                // Cleared only after a successful save, so the finished report survives in reports.xml.
                if (this.Serialize())
                {
                    this.Clear();
                }
            }
            // Stamped after the save and clear, so it marks the next run instead of being written
            // into the saved file.
            _reports._startTime = DateTime.Now;
            
        }
        public Boolean Serialize()
        {
            Boolean succeeded = false;
            try
            {
                // StreamWriter replaces the file's contents. succeeded is set only after the using
                // block, so a failure while flushing or closing also returns false.
                using (TextWriter writer = new StreamWriter(_fileName))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(Reports));

                    serializer.Serialize(writer, _reports);
                }

                succeeded = true;
            }
            catch (Exception)
            {
            }

            return succeeded;
        }

        public Boolean Deserialize() 
        {
            Boolean succeeded = false;

            if (_reports == null)
            {
                _reports = new Reports();
            }
            // If reading fails, _reports stays this reset object, because the assignment below
            // runs only when Deserialize returns.
            _reports.Reset();
            try
            {
                using (TextReader reader = new StreamReader(_fileName))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(Reports));

                    _reports = (Reports)serializer.Deserialize(reader);
                }

                succeeded = true;
            }
            catch (Exception)
            {
            }

            return succeeded;
        }

        public void Add(DeviceReport report) 
        {
            // Order is the 1-based position computed from the current count: with 3 reports held,
            // the new one gets Order 4.
            report.Order = _reports._taskList.Count + 1;
            _reports.AddReport(report);
        }

        public void Add(BackgroundTask task)
        {
            String taskName = task.Title;
            
            // Database sync and properties sync tasks get fixed names; any other task keeps its
            // Title.
            if (task as DeviceDBSyncTask != null)
            {
                taskName = "Database Sync";
            }
            else if (task as SyncPropertiesTask != null)
            {
                taskName = "Properties Sync";
            }

            DeviceTask dt = new DeviceTask(taskName);
            dt.IID = task.DeviceAddress.ToString();
            dt.Room = task.DeviceRoom;
            dt.DeviceName = task.DeviceName;
            dt.TaskInfo.StartTime = task.StartTime;
            dt.TaskInfo.EndTime = task.EndTime;

            // A failed task's text always includes its LastStatus, for example "Failed. Last
            // status: " followed by that value, whether or not Error is set.
            if (task.Status == BackgroundTaskStatus.Failed)
            {
                if (task.Error == null)
                {

                    dt.TaskInfo.Status = "Failed. Last status: " + task.LastStatus;
                }
                else
                {
                    dt.TaskInfo.Status = "Failed. Last status: " + task.LastStatus;
                }
            }
            else
            {
                // Each remaining status maps to fixed text, and any value not listed becomes
                // "Unknown".
                switch (task.Status)
                {
                    case BackgroundTaskStatus.Canceled:
                        {
                            dt.TaskInfo.Status = "Canceled";
                        }
                        break;
                    case BackgroundTaskStatus.CancelRequested:
                        {
                            dt.TaskInfo.Status = "Canceled requested";
                        }
                        break;
                    case BackgroundTaskStatus.Completed:
                        {
                            dt.TaskInfo.Status = "Completed";

                        }
                        break;
                    case BackgroundTaskStatus.Failed:
                        {
                            dt.TaskInfo.Status = "Failed";
                        }
                        break;
                    case BackgroundTaskStatus.None:
                        {
                            dt.TaskInfo.Status = "None";
                        }
                        break;
                    case BackgroundTaskStatus.Paused:
                        {
                            dt.TaskInfo.Status = "Paused";
                        }
                        break;
                    case BackgroundTaskStatus.Queued:
                        {
                            dt.TaskInfo.Status = "Queued";
                        }
                        break;
                    case BackgroundTaskStatus.Running:
                        {
                            dt.TaskInfo.Status = "Running";
                        }
                        break;
                    case BackgroundTaskStatus.Started:
                        {
                            dt.TaskInfo.Status = "Started";
                        }
                        break;
                    default:
                        {
                            dt.TaskInfo.Status = "Unknown";
                        }
                        break;
                }
            }


            DeviceReport report = new DeviceReport(dt);
            // Numbered the same way as the other Add overload.
            report.Order = _reports._taskList.Count + 1;
            _reports.AddReport(report);

            // Updated on every Add, so it holds the time the latest task was recorded.
            _reports._endTime = DateTime.Now;
        }

        public void Clear()
        {
           _reports.Reset();
        }

        public int Count
        {
            get
            {
                return _reports._taskList.Count;
            }
        }

        /// <summary>
        /// Adds two fixed sample entries straight to _taskList. This skips AddReport and never sets
        /// Order.
        /// </summary>
        public void SetupTest() 
        {
            DeviceTask dt = new DeviceTask();
            dt = new DeviceTask("Database Sync");

            dt.IID = "11.22.33";
            dt.TaskInfo = new TaskInfomation();
            dt.TaskInfo.StartTime = DateTime.Now;
            dt.TaskInfo.EndTime = DateTime.Now.AddMinutes(5);
            dt.TaskInfo.Status = "Passed";
            DeviceReport rep = new DeviceReport(dt);
            _reports._taskList.Add(rep);
             dt = new DeviceTask("Properties Sync");
             dt.IID = "11.22.33";
             // The second sample starts 10.5 hours before now and ends 8 minutes after that start.
             DateTime start = DateTime.Now.Subtract(new TimeSpan(10, 30, 0));
             dt.TaskInfo = new TaskInfomation();
             dt.TaskInfo.StartTime = start;
             dt.TaskInfo.EndTime = start.AddMinutes(8);
             dt.TaskInfo.Status = "Failed";

             rep = new DeviceReport(dt);
             _reports._taskList.Add(rep);
        }
    }
}
