/*
 * Edits the operator and on-level of a DimmerCondition through two drop-downs. The constructor
 * creates the controls, then InitControls fills them. In relay mode it offers only 100% and 0%
 * with a fixed "=" operator; otherwise it offers six comparison operators and the selector's own
 * level list. SetValues copies a condition into the controls and GetValues writes them back, with
 * the operator converted to and from text.
 */
using System.Windows.Forms;

using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Scripting;

namespace ZennoNor.MeltaLia.EventsAndTimers.ConditionsUI
{
    public class OnLevelParametersControl : ScriptingParametersControl
    {
        private System.ComponentModel.IContainer components;
        private ComboBox cbxRelationalOperators;
        private ZennoNor.MeltaLia.UIElements.OnLevelSelector cbxOnLevel;

        /// <summary>
        /// InitControls must run after InitializeComponent, because it fills the controls that
        /// method creates.
        /// </summary>
        public OnLevelParametersControl(bool relayCondition)
        {
            this.InitializeComponent();
            InitControls(relayCondition);
        }

        // Private implementations
        private void InitControls(bool relayCondition)
        {
            // In relay mode the level list shrinks to 100 and 0 percent and the operator list to a
            // single "=". That operator is preselected, so one is set without any user choice.
            if (relayCondition)
            {
                GallalixOnLevel[] relayOptions = new GallalixOnLevel[] { GallalixOnLevel.FromPercent(100), GallalixOnLevel.FromPercent(0) };

                cbxOnLevel.SetAvailableLevels(relayOptions);
                cbxRelationalOperators.Items.Clear();
                cbxRelationalOperators.Items.Add("=");
                cbxRelationalOperators.SelectedIndex = 0;
            }
            else
            {
                string[] list = { 
                                    "=",
                                    ">",
                                    "<",
                                    ">=",
                                    "<=",
                                    "<>" 
                                };


                // Clear comes first because InitializeComponent already added these six operators,
                // and AddRange alone would list each one twice. No operator is preselected in this
                // branch.
                cbxRelationalOperators.Items.Clear();
                cbxRelationalOperators.Items.AddRange(list);
                cbxOnLevel.Populate();
            }
        }

        #region ScriptingParametersControl Members
        public override void SetValues(ZennoNor.Gallalix.Scripting.ScriptingItem item)
        {
            // Only a DimmerCondition is read; a null item or any other ScriptingItem leaves the
            // controls unchanged.
            if (item != null)
            {
                DimmerCondition condition = item as DimmerCondition;

                if (condition != null)
                {
                    // FromOperator turns the operator into text for the box, and GetValues parses
                    // that text back with FromString, so the two conversions must match each
                    // other.
                    cbxRelationalOperators.Text = RelationalOperatorHelper.FromOperator(condition.Operator);
                    cbxOnLevel.SelectedLevel = condition.OnLevel;
                }
            }
        }

        /// <summary>
        /// Fills a DimmerCondition from the controls; a null item or any other item type is
        /// ignored.
        /// </summary>
        public override void GetValues(ZennoNor.Gallalix.Scripting.ScriptingItem item)
        {
            if (item != null)
            {
                DimmerCondition condition = item as DimmerCondition;

                if (condition != null)
                {
                    condition.Operator = RelationalOperatorHelper.FromString(cbxRelationalOperators.Text);
                    condition.OnLevel = cbxOnLevel.SelectedLevel;
                }
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region InitializeComponent
        private void InitializeComponent()
        {
            this.cbxRelationalOperators = new System.Windows.Forms.ComboBox();
            this.cbxOnLevel = new ZennoNor.MeltaLia.UIElements.OnLevelSelector();
            this.SuspendLayout();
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
            this.cbxRelationalOperators.Location = new System.Drawing.Point(7, 6);
            this.cbxRelationalOperators.Name = "cbxRelationalOperators";
            this.cbxRelationalOperators.Size = new System.Drawing.Size(39, 21);
            this.cbxRelationalOperators.TabIndex = 0;
            // 
            // cbxOnLevel
            // 
            this.cbxOnLevel.DisplayMember = "DisplayName";
            this.cbxOnLevel.FormattingEnabled = true;
            this.cbxOnLevel.Location = new System.Drawing.Point(52, 6);
            this.cbxOnLevel.Margin = new System.Windows.Forms.Padding(0);
            this.cbxOnLevel.Name = "cbxOnLevel";
            this.cbxOnLevel.Size = new System.Drawing.Size(121, 21);
            this.cbxOnLevel.TabIndex = 1;
            // 
            // DeviceOnLevelControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbxOnLevel);
            this.Controls.Add(this.cbxRelationalOperators);
            this.Name = "DeviceOnLevelControl";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
