/*
 * Drop-down of relational operator symbols that converts the selected symbol to and from a
 * RelationalOperator through RelationalOperatorHelper.
 */
using System.Windows.Forms;

using ZennoNor.Gallalix.Scripting;

namespace ZennoNor.MeltaLia.UIElements
{
    public class RelationalOperatorSelector : ComboBox
    {
        #region Constructor
        public RelationalOperatorSelector()
        {
            DropDownStyle = ComboBoxStyle.DropDown;
        }
        #endregion

        protected override void  OnHandleCreated(System.EventArgs e)
        {
            base.OnHandleCreated(e);
        }

        public void Populate()
        {
            SetAvailableOperators(RelationalOperatorHelper.GetAllSymbols());
        }

        public void SetAvailableOperators(string[] availableOps)
        {
            // A null or empty array is ignored, so the symbols already listed stay in place.
            if (availableOps != null && availableOps.Length > 0)
            {
                Items.Clear();
                Items.AddRange(availableOps);
            }
        }
        #region Public Properties  
        public RelationalOperator SelectedOperator
        {
            // Requires an item to be selected, because SelectedItem is dereferenced directly.
            get { return RelationalOperatorHelper.FromString(SelectedItem.ToString()); }
            set { SelectedItem = RelationalOperatorHelper.FromOperator(value); }
        }
        #endregion
    }
}    
