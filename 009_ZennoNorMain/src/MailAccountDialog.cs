/*
 * Edits the account held by the EmailAccountManager singleton. The constructor builds a two-column
 * form, reloads the account from file and copies its fields into the controls. Ok_Click copies the
 * edited values back onto the same Instance and saves it. Cancel only closes the dialog and writes
 * nothing.
 */
using System;
using System.Windows.Forms;

using ZennoNor.Gallalix.Scripting;

namespace ZennoNor.Main
{
    /// <summary>
    /// The mail account that alerts, change reports and the log collector send with: OK saves it
    /// through the account manager (the global settings and hled.bin in the data folder).
    /// </summary>
    public class MailAccountDialog : Form
    {
        private readonly TextBox _server = new TextBox();
        /// <summary>
        /// The range is that of TCP ports. Setting Value outside Minimum..Maximum throws, so the
        /// loaded port is clamped into this range before it is shown.
        /// </summary>
        private readonly NumericUpDown _port = new NumericUpDown { Minimum = 1, Maximum = 65535 };
        private readonly CheckBox _ssl = new CheckBox();
        private readonly TextBox _login = new TextBox();
        private readonly TextBox _password = new TextBox { UseSystemPasswordChar = true };
        private readonly TextBox _senderName = new TextBox();
        private readonly TextBox _senderAddress = new TextBox();

        public MailAccountDialog()
        {
            Text = "Mail account";
            Width = 420;
            Height = 320;
            FormBorderStyle = FormBorderStyle.FixedDialog;

            TableLayoutPanel fields = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
            fields.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120));
            fields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            Field(fields, "SMTP server", _server);
            Field(fields, "Port", _port);
            Field(fields, "Use SSL", _ssl);
            Field(fields, "Login", _login);
            Field(fields, "Password", _password);
            Field(fields, "Sender name", _senderName);
            Field(fields, "Sender address", _senderAddress);

            // Because DialogResult is OK, the dialog closes once Ok_Click has returned, so the
            // account is saved before the caller sees OK.
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.Click += Ok_Click;
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            // With RightToLeft flow the first control added sits at the right edge, so Cancel ends
            // up rightmost and OK just to its left.
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            // Enter clicks OK, which runs Ok_Click. Escape clicks Cancel, which closes without
            // saving.
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(fields);
            Controls.Add(buttons);

            EmailAccountManager account = EmailAccountManager.Instance;
            account.ReadFromFile();
            _server.Text = account.SmtpServer;
            // A stored port of 0 shows as 1, and 70000 shows as 65535. Without the clamp such a
            // value would throw ArgumentOutOfRangeException and the dialog would fail to open.
            _port.Value = Math.Max(1, Math.Min(65535, account.ServerPort));
            _ssl.Checked = account.SSLRequired;
            _login.Text = account.Login;
            // An empty stored password is shown as empty without calling DecryptPassword. Any
            // other value is decrypted, so the box holds the plain text.
            _password.Text = account.Password.Length > 0 ? account.DecryptPassword(account.Password) : string.Empty;
            _senderName.Text = account.DisplayName;
            _senderAddress.Text = account.Email;
        }

        /// <summary>
        /// Each call puts a caption label and its control into the next two cells of the two-column
        /// table, so one call fills one row with the label on the left.
        /// </summary>
        private static void Field(TableLayoutPanel fields, string caption, Control box)
        {
            box.Name = caption;
            box.Dock = DockStyle.Fill;
            fields.Controls.Add(new Label { Text = caption, Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft });
            fields.Controls.Add(box);
        }

        /// <summary>
        /// The account keeps its password encrypted with this machine's key, as its senders
        /// decrypt it.
        /// </summary>
        private void Ok_Click(object sender, EventArgs e)
        {
            EmailAccountManager account = EmailAccountManager.Instance;
            account.SmtpServer = _server.Text.Trim();
            account.ServerPort = (int)_port.Value;
            account.SSLRequired = _ssl.Checked;
            account.Login = _login.Text.Trim();
            // Unlike the other fields, the password is not trimmed, so surrounding spaces are
            // kept. It is encrypted even when empty.
            account.Password = account.EncryptPassword(_password.Text);
            account.DisplayName = _senderName.Text.Trim();
            account.Email = _senderAddress.Text.Trim();
            account.SaveToFile();
        }
    }
}
