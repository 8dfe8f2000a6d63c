/*
 * Link editor whose content panel holds mode, fan and set-point dropdowns. It adds no logic of its
 * own.
 */
using System.Linq.Expressions;
using System.Windows.Forms;

using ZennoNor.Gallalix.Devices;

namespace ZennoNor.MeltaLia.LinksUI {
    public partial class TempLincLinkEdit : LinkEditControl {
        public TempLincLinkEdit() {
            InitializeComponent();
        }
    }
}
