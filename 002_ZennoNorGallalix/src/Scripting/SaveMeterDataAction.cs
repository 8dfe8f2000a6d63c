/*
 * Holds one file path, stored as "csvFile" on the settings node it is given and shown in the
 * display text. The same string is what CsvFile returns and what Clone copies.
 */
namespace ZennoNor.Gallalix.Scripting
{
    # region using declarations

    using System;
    using System.IO;

    using ZennoNor.Gallalix;

    using Settings = ZennoNor.Settings;

    #endregion

    public class SaveMeterDataAction : Action
    {
        #region data members

        private string _csvFile = string.Empty;

        #endregion

        #region IScriptingItem members

        public SaveMeterDataAction()
        {
        }

        public SaveMeterDataAction(ScriptingItemDescriptor descriptor, ScriptingSourceID source)
            : base(descriptor, source)
        {
        }

        protected override bool OnLoad(Settings.ISettingNode node)
        {
            // A null node skips the read but is still passed on to the base OnLoad.
            if (node != null)
            {
                _csvFile = node.GetStringValue("csvFile");
            }

            return base.OnLoad(node);
        }

        protected override bool OnSave(Settings.ISettingNode node)
        {
            if (node != null)
            {
                node.SetStringValue("csvFile", _csvFile);
            }
            
            return base.OnSave(node);
        }

        #endregion

        #region public members

        public string CsvFile
        {
            get { return _csvFile; }
            set { _csvFile = value; }
        }

        public override string DisplayName
        {
            get
            {
                // Reading the display text has a side effect: an empty or null path is replaced
                // with iMeterData.csv in the user's Personal folder. From then on, that path is
                // what CsvFile returns and what OnSave writes.
                if (string.IsNullOrEmpty(_csvFile))
                {
                    _csvFile = global::System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "iMeterData.csv");
                }
                return "Save data to: " + _csvFile;
            }
        }

        
        public override Action Clone()
        {
            SaveMeterDataAction clone = new SaveMeterDataAction(Descriptor, SourceID);
            // The path is copied as it stands, so a clone made before DisplayName was read still
            // has an empty path.
            clone._csvFile = _csvFile;
            return clone;
        }

        #endregion 
    }
}
