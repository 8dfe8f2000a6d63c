using System.Windows.Forms;
using ZennoNor.Gallalix;
using System.ComponentModel;

namespace ZennoNor.MeltaLia.UIElements
{
    /// <summary>
    /// Drop-down of fan speeds that always yields a FanSpeed. Medium is the default and also the
    /// fallback when nothing is selected.
    /// </summary>
    public class FanSpeedSelector : ComboBox
    {
        private IContainer components;

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public FanSpeedSelector()
        {
            InitializeComponent();
            Setup();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public FanSpeedSelector(IContainer container)
        {
            // The container takes ownership, so the control is disposed along with it.
            container.Add(this);
            InitializeComponent();
            Setup();
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Returns the currently selected speed
        /// </summary>
        public FanSpeed SelectedSpeed
        {
            get
            {
                // SelectedItem is null when nothing is selected. Medium is returned then so
                // callers never get a null cast.
                if (SelectedItem != null)
                    return (FanSpeed)SelectedItem;
                else
                {
                    return FanSpeed.Medium;
                }
            }

            set
            {
                SelectedItem = value;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Setup combo box to list high, medium, low fan speeds
        /// </summary>
        private void Setup()
        {
            // DropDownList blocks typed text, so SelectedItem can only ever be one of the FanSpeed
            // items added below.
            DropDownStyle = ComboBoxStyle.DropDownList;

            // Clear first so that a repeated Setup never leaves duplicate entries.
            Items.Clear();

            Items.Add(FanSpeed.High);
            Items.Add(FanSpeed.Medium);
            Items.Add(FanSpeed.Low);
            Items.Add(FanSpeed.Off);

            // Keep this default the same as the getter's fallback value.
            SelectedItem = FanSpeed.Medium;
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Supports key selection for high, medium, low, OFF
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // The base handler runs first; the shortcuts below then override whatever selection it
            // made.
            base.OnKeyPress(e);

            // Only lowercase keys match. 'H' or 'M' fall through and leave the selection to the
            // base handler.
            switch (e.KeyChar)
            {
                case 'h':
                    SelectedItem = FanSpeed.High;
                    break;
                case 'm':
                    SelectedItem = FanSpeed.Medium;
                    break;
                case 'l':
                    SelectedItem = FanSpeed.Low;
                    break;
                case 'o':
                    SelectedItem = FanSpeed.Off;
                    break;
            }
        }
        #endregion

        #region Component Designer Generate Code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        #endregion
    }
}
