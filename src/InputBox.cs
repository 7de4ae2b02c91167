using System;
using System.Windows.Forms;
using System.Drawing;

namespace ESRI.SensorModel.CSM.View
{
    /// <summary>
    /// This Class provides a popup to enter strings
    /// </summary>
    public sealed class InputBox
    {
        #region Constructors and Destructors

        /// <summary>
        /// Disables the default parameterless constructor for this class type
        /// so that it cannot be instantiated via this default constructor.
        /// </summary>
        private InputBox()
        {
        }

        #endregion

        /// <summary>
        /// Displays a user interface (UI) for the value via a secondary window.
        /// </summary>
        /// <param name="aInputValue">The input value which gets prompted to the user. 
        /// This is an IN/OUT parameter which can be modified in the functioned and
        /// returned to the caller</param>
        /// <param name="aInputBoxTitle">The title of the popup window</param>
        /// <param name="aInputPromptTxt">The input box popup text prompt</param>
        /// <returns>The response to the input prompt.</returns>
        public static DialogResult Show(ref string aInputValue, string aInputBoxTitle, string aInputPromptTxt)
        {
            // Null arguments become empty strings and all three are trimmed, so leading and
            // trailing spaces in the initial value are not shown in the text box.
            string strInputBoxTitle = null == aInputBoxTitle ? "" : aInputBoxTitle.Trim();
            string strInputPromptTxt = null == aInputPromptTxt ? "" : aInputPromptTxt.Trim();
            string strInputValue = null == aInputValue ? "" : aInputValue.Trim();
            
            // A title that is empty or only whitespace falls back to the default caption.
            if (0 == strInputBoxTitle.Length)
            {
                strInputBoxTitle = "Input Box";
            }

            if (0 == strInputPromptTxt.Length)
            {
                strInputPromptTxt = "Please enter requested data in the text field below";
            }

            Button okButton = new Button();
            Button cancelButton = new Button();
            Form oInputForm = new Form();
            Label oInputPromptTxtLabel = new Label();
            TextBox oInputTextBox = new TextBox();

            // The caller's value is reset before the dialog opens. It is overwritten with the text
            // box contents after the dialog closes, whether the user chose OK or Cancel, so
            // callers must check the returned result.
            aInputValue = "";

            if (null != okButton && null != cancelButton && null != oInputPromptTxtLabel &&
                null != oInputTextBox && null != oInputForm)
            {
                cancelButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
                cancelButton.DialogResult = DialogResult.Cancel;
                cancelButton.Text = "Cancel";

                okButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
                okButton.DialogResult = DialogResult.OK;
                okButton.Text = "OK";

                oInputPromptTxtLabel.AutoSize = true;
                oInputPromptTxtLabel.Text = strInputPromptTxt;

                oInputTextBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
                oInputTextBox.Text = strInputValue;

                // Enter triggers OK and Esc triggers Cancel. Each closes the modal dialog with
                // that button's DialogResult.
                oInputForm.AcceptButton = okButton;
                oInputForm.CancelButton = cancelButton;
                oInputForm.ClientSize = new Size(396, 107);
                oInputForm.FormBorderStyle = FormBorderStyle.FixedDialog;
                oInputForm.MaximizeBox = false;
                oInputForm.MinimizeBox = false;
                oInputForm.StartPosition = FormStartPosition.CenterScreen;
                oInputForm.Text = strInputBoxTitle;

                cancelButton.SetBounds(309, 72, 75, 23);
                okButton.SetBounds(228, 72, 75, 23);
                oInputPromptTxtLabel.SetBounds(9, 20, 372, 13);
                oInputTextBox.SelectAll();
                
                oInputTextBox.SetBounds(12, 36, 372, 20);

                // The client width is at least 300 and grows to the label's right edge plus 10. A
                // label ending at x=381 gives a width of 391, and a longer auto-sized prompt
                // widens the form.
                oInputForm.ClientSize = new Size(Math.Max(300, oInputPromptTxtLabel.Right + 10), oInputForm.ClientSize.Height);
                oInputForm.Controls.AddRange(new Control[] { oInputPromptTxtLabel, oInputTextBox, okButton, cancelButton });
                
                // Blocks until the user closes the dialog.
                DialogResult oRet = oInputForm.ShowDialog();
                aInputValue = oInputTextBox.Text;

                // Disposing the form also disposes the controls it holds.
                oInputForm.Dispose();

                return oRet;
            }
            else 
            {
                return DialogResult.Cancel;
            }
        }
    }
}
