/*
 * Editable drop-down that turns a byte LED level into text and back: 0 shows as "Off", 1 as "On",
 * and other values as a percentage chosen from the list that Populate builds.
 */
using System.Windows.Forms;

using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.UIElements
{
    public class LEDLevelSelector : ComboBox
    {
        public LEDLevelSelector()
        {
            DropDownStyle = ComboBoxStyle.DropDown;

            Populate(true);
        }

        public void Populate(bool dimmable)
        {
            Items.Clear();

            Items.Add("On");
            Items.Add("Off");

            // Dimmable lists add 100% down to 10% in steps of 5, then 8%, 6%, 4% and 2%; otherwise
            // only On and Off are offered.
            if (dimmable)
            { 
                //Populate dimmer steps in intervals of 5
                for (int step = 100; step > 9; step -= 5)
                    Items.Add(string.Format("{0}%", step));
                //Populate dimmer steps in intervals of 2
                for (int step = 8; step > 0; step -= 2)
                    Items.Add(string.Format("{0}%", step));
            }
        }

        public byte LEDLevel
        {    
            get
            {                
                byte dim = 100;

                if (Text == "On")
                {                    
                    dim = 1;
                }
                else if (Text == "Off")
                {
                    dim = 0;
                }
                else
                {
                    // Text that doesn't parse as 0 to 255, such as "abc" or "300%", leaves dim at
                    // 0 because TryParse sets it to 0 on failure, so it reads as Off.
                    byte.TryParse(Text.Replace("%", string.Empty), out dim);
                }

                return dim;
            }

            set
            {
                if (value == 0)
                {
                    Text = "Off";
                }
                else if (value == 1)
                {
                    Text = "On";
                }
                else
                {
                    string levelstr = string.Format("{0}%", value);
                    // A level shows only if it is listed: 50 finds "50%", while 7 is not listed
                    // and falls back to index 0, which is "On".
                    if (Items.Contains(levelstr))
                    {
                        Text = levelstr;
                    }
                    else
                    {
                        //Unknown level
                        SelectedIndex = 0;
                    }
                }
            }
        }
    }
}
