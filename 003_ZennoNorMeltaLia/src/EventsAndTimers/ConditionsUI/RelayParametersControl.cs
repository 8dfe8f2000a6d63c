/*
 * Relay form of the on-level condition editor. Its constructor passes true to the base, so the
 * base limits the levels to 100 and 0 percent and presets the "=" operator. After that, this class
 * runs its own InitializeComponent.
 */
using System.Windows.Forms;

namespace ZennoNor.MeltaLia.EventsAndTimers.ConditionsUI
{
    public class RelayParametersControl : OnLevelParametersControl
    {
        private System.ComponentModel.IContainer components;
        private ZennoNor.MeltaLia.UIElements.OnLevelSelector cbxOnLevel;
        private ComboBox cbxRelationalOperators;

        public RelayParametersControl()
            : base(true)
        {
            this.InitializeComponent();
        }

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
            this.cbxOnLevel = new ZennoNor.MeltaLia.UIElements.OnLevelSelector();
            this.cbxRelationalOperators = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // cbxOnLevel
            // 
            this.cbxOnLevel.DisplayMember = "DisplayName";
            this.cbxOnLevel.FormattingEnabled = true;
            this.cbxOnLevel.Location = new System.Drawing.Point(51, 6);
            this.cbxOnLevel.Margin = new System.Windows.Forms.Padding(0);
            this.cbxOnLevel.Name = "cbxOnLevel";
            this.cbxOnLevel.SelectedLevel = null;
            this.cbxOnLevel.Size = new System.Drawing.Size(121, 21);
            this.cbxOnLevel.TabIndex = 3;
            // 
            // cbxRelationalOperators
            // 
            this.cbxRelationalOperators.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxRelationalOperators.FormattingEnabled = true;
            this.cbxRelationalOperators.Items.AddRange(new object[] {
            "=",
            ">",
            "<",
            ">=",
            "<=",
            "<>"});
            this.cbxRelationalOperators.Location = new System.Drawing.Point(6, 6);
            this.cbxRelationalOperators.Name = "cbxRelationalOperators";
            this.cbxRelationalOperators.Size = new System.Drawing.Size(39, 21);
            this.cbxRelationalOperators.TabIndex = 2;
            // 
            // RelayParametersControls
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbxOnLevel);
            this.Controls.Add(this.cbxRelationalOperators);
            this.Name = "RelayParametersControls";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
