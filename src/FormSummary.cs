using System.Drawing;
using System.Windows.Forms;
using CustomerFirmwareUpdater;

namespace AtherisCustomerFWU
{
    /// <summary>
    /// The last page: says whether the mouse's firmware was updated. Its button ends the program.
    /// </summary>
    public class FormSummary : Form
    {
        private readonly Label labelHeader = new Label();
        private readonly Label labelResult = new Label();
        private readonly MyButton buttonClose = new MyButton();

        public FormSummary()
        {
            labelHeader.AutoSize = true;
            labelHeader.BackColor = Color.Transparent;
            labelHeader.Font = new Font("Microsoft Sans Serif", 14.25F);
            labelHeader.ForeColor = Common.greendarktheme;
            labelHeader.Location = new Point(36, 28);
            labelHeader.Text = string.Format(ResourceStr.Title.ToUpper(), Common.updateInfo.GetProductName().ToUpper());

            labelResult.BackColor = Color.Transparent;
            labelResult.Font = new Font("Microsoft Sans Serif", 11.25F);
            labelResult.ForeColor = Color.White;
            labelResult.Location = new Point(37, 313);
            labelResult.Name = "labelResult";
            labelResult.Size = new Size(681, 40);
            labelResult.Text = Common.MousePass ? ResourceStr.updatecomplete : ResourceStr.nodevupdated;

            buttonClose.BackColor = Color.Transparent;
            buttonClose.BackgroundImage = Properties.Resources.button_update_normal;
            buttonClose.BackgroundImageLayout = ImageLayout.Center;
            buttonClose.FlatAppearance.BorderSize = 0;
            buttonClose.FlatStyle = FlatStyle.Flat;
            buttonClose.Font = new Font("Microsoft Sans Serif", 11.25F);
            buttonClose.ForeColor = Common.btnfontcolor;
            buttonClose.Name = "buttonClose";
            buttonClose.Size = new Size(104, 41);
            buttonClose.Text = ResourceStr.close;
            buttonClose.Click += (sender, e) => Close();

            BackgroundImage = Properties.Resources.blank;
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new Size(730, 574);
            Controls.AddRange(new Control[] { buttonClose, labelResult, labelHeader });
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            Text = labelHeader.Text;
            buttonClose.Location = new Point(Width - buttonClose.Width - 40, Height - buttonClose.Height - Common.hspacebtnbottom);
            Shown += (sender, e) => Common.NextPage = PageIndex.Close;
        }
    }
}
