using System;

namespace ZennoNor.Gallalix
{
    /// <summary>
    /// Scene changed event arguments.
    /// </summary>
    public class SceneChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Scene IDs are handed out by SceneManager starting at 1; 0 means no ID has been assigned.
        /// </summary>
        private uint _sceneID;              // The ID of the changed scene.


        /// <summary>
        /// Constructs a new instance of the SceneChangedEventArgs class.
        /// </summary>
        /// <param name="sceneID">The ID of the changed scene.</param>
        public SceneChangedEventArgs(uint sceneID)
        {
            _sceneID = sceneID;
        }


        /// <summary>
        /// Gets the ID of the changed scene.
        /// </summary>
        public uint SceneID
        {
            get { return _sceneID; }
        }
    }
}
