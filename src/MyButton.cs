using System.Windows.Forms;

namespace CustomerFirmwareUpdater
{
    /// <summary>
    /// The pages' image button. Its focus rectangle shows only once ShowFocusRect is set, which
    /// the pages do at the first Tab.
    /// </summary>
    public class MyButton : Button
    {
        public bool EnabledSet { get; set; }

        public bool ShowFocusRect { get; set; }

        protected override bool ShowFocusCues
        {
            get { return ShowFocusRect && base.ShowFocusCues; }
        }
    }
}
