using System;
using System.Collections.Generic;
using ZennoNor.Logging;
using ZennoNor.Settings;

namespace ZennoNor.Gallalix
{
    /// <summary>
    /// Process-wide singleton that owns all scenes. It registers as the notify sink for all
    /// addresses, so network messages can trigger scenes.
    /// </summary>
    public sealed class SceneManager : IGallalixNotify
    {
        public event SceneNameChangedEventHandler SceneTriggered;

        private static readonly ILog log = ZennoNor.Logging.LogManager.GetLogger("AppLog");

        private Dictionary<uint, Scene> _sceneList;
        private bool _loaded = false;
        /// <summary>
        /// Built during type initialization, so the first access to Instance needs
        /// GallalixCore.IGallalix to be usable already.
        /// </summary>
        private static readonly SceneManager _instance = new SceneManager();
        private uint _nextSceneID = 1;

        /// <summary>
        /// Return the single instance of this class.
        /// </summary>
        public static SceneManager Instance
        {
            get { return _instance; }
        }


        private SceneManager()
        {
            _sceneList = new Dictionary<uint, Scene>();
            GallalixCore.IGallalix.RegisterNotificationSink(GallalixAddress.AllAddresses, this);
        }


        /// <summary>
        /// Clean up the scene manager - call before shutdown.
        /// </summary>        
        public void Shutdown()
        {
            GallalixCore.IGallalix.UnregisterNotificationSink(this);
        }


        /// <summary>
        /// Returns the number of scenes defined.
        /// </summary>
        public int SceneCount
        {
            get
            {
                int count = 0;

                // Every access to _sceneList locks on the dictionary itself; any new code must do
                // the same.
                lock (_sceneList)
                {
                    count = _sceneList.Count;
                }

                return count;
            }
        }


        /// <summary>
        /// Return information on all defined scenes.
        /// </summary>
        /// <returns>An array of information on all the defined scenes.</returns>
        public Scene[] GetAllScenes()
        {
            List<Scene> scenes = new List<Scene>();


            lock (_sceneList)
            {
                scenes.AddRange(_sceneList.Values);
            }


            // Returns a snapshot array; adding or removing scenes later does not change it.
            return scenes.ToArray();
        }


        /// <summary>
        /// Create a new scene and add it to the manager's list of scenes.
        /// </summary>
        /// <returns>A new Scene object representing the scene.</returns>
        public Scene CreateNewScene(string name)
        {
            // The counter is incremented outside the lock, so two concurrent calls can get the
            // same ID, and the later one overwrites the earlier entry.
            Scene s = new Scene(_nextSceneID++);


            lock (_sceneList)
            {
                // The name is made unique and the scene stored under one lock, so no other scene
                // can take the name between the check and the add.
                s.Name = GenerateUniqueSceneName(name);
                _sceneList[s.ID] = s;
            }


            return s;
        }


        public void AddScene(Scene s)
        {
            if (s != null)
            {
                lock (_sceneList)
                {
                    // An ID of 0 means no ID has been assigned yet. A non-zero ID is kept, and any
                    // scene already stored under it is replaced.
                    if (s.ID == 0)
                        s.SetID(_nextSceneID++);

                    _sceneList[s.ID] = s;
                }
            }
        }

        /// <summary>
        /// Always assigns a fresh ID; forceChangeID is not read. The increment happens before the
        /// lock.
        /// </summary>
        public void AddScene(Scene s, bool forceChangeID)
        {
            if (s != null)
            {
                s.SetID(_nextSceneID++);

                lock (_sceneList)
                {
                    _sceneList[s.ID] = s;
                }
            }
        }


        /// <summary>
        /// Remove the specified scene.
        /// </summary>
        /// <param name="sceneID">The ID of the scene to be removed.</param>
        public void RemoveScene(uint sceneID)
        {
            lock (_sceneList)
            {
                if (_sceneList.ContainsKey(sceneID) == true)
                {
                    Scene s = _sceneList[sceneID];

                    log.Debug("Deleting scene " + s.Name);
                    // Members are cleared before the scene leaves the list; a missing ID does
                    // nothing.
                    s.RemoveAllMembers(true);
                    _sceneList.Remove(sceneID);
                }
            }
        }


        /// <summary>
        /// Returns the scene associated with the specified scene ID.
        /// </summary>
        /// <param name="sceneID">The scene ID.</param>
        /// <returns>Null if the scene ID is not a defined scene; otherwise, it returns the scene 
        /// associated with the scene ID.</returns>
        public Scene GetScene(uint sceneID)
        {
            Scene s = null;


            lock (_sceneList)
            {
                if (_sceneList.ContainsKey(sceneID) == true)
                {
                    s = _sceneList[sceneID];
                }
            }


            return s;
        }

        /// <summary>
        /// Load the list of scenes from the system settings.
        /// </summary>
        /// <param name="scenesNode">The setting node containing the scenes.</param>
        public bool LoadFromSettings(ISettingNode scenesNode)
        {
            bool rc = false;

            if (scenesNode != null)
            {
                // Loaded first because Scene.LoadFromSettings can advance it by ref when it
                // assigns IDs to scenes with none. Defaults to 1 when the value is absent.
                _nextSceneID = scenesNode.GetValue<uint>("nextSceneID", 1);
                // The core loads the scenes on every start, also after a Shutdown let go of the
                // messages.
                GallalixCore.IGallalix.UnregisterNotificationSink(this);
                GallalixCore.IGallalix.RegisterNotificationSink(GallalixAddress.AllAddresses, this);

                ISettingNode[] sceneNodes = scenesNode.GetChildren("scene");

                lock (_sceneList)
                {
                    // Replaces every existing scene. A null node leaves the current scenes
                    // untouched and _loaded false.
                    _sceneList.Clear();

                    foreach (ISettingNode sceneNode in sceneNodes)
                    {
                        Scene s = Scene.LoadFromSettings(sceneNode, ref _nextSceneID);

                        if (s != null)
                        {
                            _sceneList[s.ID] = s;
                        }
                    }
                }

                _loaded = true;
            }


            // Always returns false, even after a successful load.
            return rc;
        }


        /// <summary>
        /// Save the list of scenes to the system settings.
        /// </summary>
        /// <param name="scenesNode">The setting node to save the settings in.</param>
        public bool SaveToSettings(ISettingNode scenesNode)
        {
            bool rc = false;


            // Saving before a load does nothing, so a store that was never read is not wiped by an
            // empty list.
            if (_loaded == true)
            {
                lock (_sceneList)
                {
                    // The old children are cleared first so scenes that were deleted don't survive
                    // in the settings.
                    scenesNode.RemoveAllChildren();
                    scenesNode.SetValue<uint>("nextSceneID", _nextSceneID);


                    foreach (Scene s in _sceneList.Values)
                    {
                        ISettingNode sceneNode;


                        sceneNode = scenesNode.AddChild("scene");
                        s.SaveToSettings(sceneNode);
                    }
                }

                rc = true;
            }


            return rc;
        }


        /// <summary>
        /// Handle a device being deleted.
        /// </summary>
        /// <param name="deviceID">The address of the device that was deleted.</param>
        public void OnDeviceDeleted(GallalixAddress deviceID)
        {
            string deviceAddress = deviceID.StringAddress();

            lock (_sceneList)
            {
                foreach (Scene s in _sceneList.Values)
                {
                    s.RemoveDevice(deviceAddress);
                }
            }
        }


        /// <summary>
        /// Generates a unique scene name from the desired name.
        /// </summary>
        public string GenerateUniqueSceneName(string desireName)
        {
            // Suffixes start at " (2)". num is a byte, so after " (255)" it wraps to 0 and
            // suffixes repeat; with that many clashes the loop never ends.
            byte num = 2;
            bool found;
            // A null desireName throws NullReferenceException on Equals if any scene has a null
            // Name; a scene with a null Name also throws here.
            string ret = desireName;

            lock (_sceneList)
            {
                do
                {
                    found = false;

                    foreach (Scene scene in _sceneList.Values)
                    {
                        // Exact, case-sensitive match, so "Kitchen" and "kitchen" can both exist.
                        if (scene.Name.Equals(ret))
                        {
                            found = true;
                            break;
                        }
                    }

                    // Always builds from the original name, not the previous try: "A" becomes "A
                    // (2)", then "A (3)", never "A (2) (3)".
                    if (found)
                        ret = string.Format("{0} ({1})", desireName, num++);

                } while (found);
            }

            return ret;
        }
        #region IGallalixNotify Members

        /// <summary>
        /// Called by the Gallalix device to notify network managers of messages received.
        /// </summary>
        /// <param name="message">The message received.</param>
        public void OnGallalixMessage(GallalixMessage message)
        {
            // The upper nibble of Flags must be 0xC0; only those messages are matched against
            // scenes.
            if (message != null && (message.Flags & 0xf0) == 0xc0)
            {
                try
                {
                    // Key is the sender's address plus the low target byte as two hex digits, e.g.
                    // sender address + ".0A" for group 10.
                    string address = string.Format("{0}.{1:X2}", message.FromAddress.StringAddress(), message.ToAddress.AddressLow);

                    lock (_sceneList)
                    {
                        foreach (Scene scene in _sceneList.Values)
                        {
                            if (scene.UpdateStatus(address, message))
                            {
                                // The event fires while the lock is held, so handlers that call
                                // back into this manager from another thread can deadlock.
                                if (SceneTriggered != null)
                                {
                                    SceneTriggered(new SceneChangedEventArgs(scene.ID));
                                }
                                // Only the first matching scene fires, and in dictionary order,
                                // which is not guaranteed.
                                break;
                            }
                        }
                    }
                }
                catch { }
            }
        }


        /// <summary>
        /// Called by the Gallalix device to notify network managers of extended messages received.
        /// </summary>
        /// <param name="message">The extended message received.</param>
        public void OnGallalixExtendedMessage(GallalixExtendedMessage message)
        {
            // Ignore.
        }

        #endregion
    }
}
