using System;
using System.Windows.Forms;

namespace AtherisCustomerFWU
{
    /// <summary>
    /// A LinkLabel whose focus rectangle shows only once ShowFocusRect is set, at the first Tab.
    /// </summary>
    public class UILinkLabel : LinkLabel
    {
        public bool ShowFocusRect { get; set; }

        protected override bool ShowFocusCues
        {
            get { return ShowFocusRect && base.ShowFocusCues; }
        }

        /// <summary>
        /// Mono's LinkLabel keeps the index of its focused link when the pages replace the text
        /// and link area, and throws when it then loses focus; there is no link left to unfocus.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            try
            {
                base.OnLostFocus(e);
            }
            catch (IndexOutOfRangeException)
            {
            }
        }
    }
}
