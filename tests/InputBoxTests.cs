using System;
using System.Linq;
using System.Windows.Forms;
using ESRI.SensorModel.CSM.View;
using Xunit;

namespace ESRI.SensorModel.CSM.Tests
{
    /// <summary>
    /// Tests the input box through InputBox.Show, with a timer acting as the user on the open dialog.
    /// </summary>
    public class InputBoxTests
    {
        /// <summary>
        /// Shows the input box and hands its dialog to the user's action once it is open.
        /// </summary>
        /// <param name="aInputValue">The value handed to and returned by the input box.</param>
        /// <param name="aInputBoxTitle">The title handed to the input box.</param>
        /// <param name="aInputPromptTxt">The prompt handed to the input box.</param>
        /// <param name="aUserAction">What the user does on the open dialog.</param>
        /// <returns>The input box's result.</returns>
        private static DialogResult ShowAndAct(ref String aInputValue, String aInputBoxTitle, String aInputPromptTxt, Action<Form> aUserAction)
        {
            using (Timer oTimer = new Timer())
            {
                oTimer.Interval = 100;
                oTimer.Tick += (aSender, aEvent) =>
                {
                    Form oForm = Application.OpenForms.Cast<Form>().FirstOrDefault(aForm => aForm.Visible);

                    if (null != oForm)
                    {
                        oTimer.Stop();
                        aUserAction(oForm);
                    }
                };
                oTimer.Start();

                return InputBox.Show(ref aInputValue, aInputBoxTitle, aInputPromptTxt);
            }
        }

        /// <summary>
        /// Finds the dialog's control of the given type.
        /// </summary>
        /// <typeparam name="T">The control's type.</typeparam>
        /// <param name="aForm">The open dialog.</param>
        /// <returns>The dialog's only control of that type.</returns>
        private static T ControlOf<T>(Form aForm) where T : Control
        {
            return aForm.Controls.OfType<T>().Single();
        }

        /// <summary>
        /// Typing and pressing Enter gives OK and the typed text; typing and pressing Esc gives Cancel and still the text.
        /// The dialog is disposed once it has closed.
        /// </summary>
        [Fact]
        public void EnterReturnsOKAndEscReturnsCancelWithTheTypedText()
        {
            Form shownForm = null;
            String value = "initial";
            DialogResult result = ShowAndAct(ref value, "Title", "Prompt", aForm =>
            {
                shownForm = aForm;
                ControlOf<TextBox>(aForm).Text = "typed";
                aForm.AcceptButton.PerformClick();
            });
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("typed", value);
            Assert.True(shownForm.IsDisposed);

            result = ShowAndAct(ref value, "Title", "Prompt", aForm =>
            {
                ControlOf<TextBox>(aForm).AppendText(" more");
                aForm.CancelButton.PerformClick();
            });
            Assert.Equal(DialogResult.Cancel, result);
            Assert.Equal("typed more", value);
        }

        /// <summary>
        /// A null title and a blank prompt fall back to the defaults, and the initial value is shown trimmed.
        /// </summary>
        [Fact]
        public void MissingTitleAndPromptFallBackAndTheValueIsTrimmed()
        {
            String caption = null;
            String prompt = null;
            String shownValue = null;
            String value = "  initial  ";

            ShowAndAct(ref value, null, "   ", aForm =>
            {
                caption = aForm.Text;
                prompt = ControlOf<Label>(aForm).Text;
                shownValue = ControlOf<TextBox>(aForm).Text;
                aForm.CancelButton.PerformClick();
            });

            Assert.Equal("Input Box", caption);
            Assert.Equal("Please enter requested data in the text field below", prompt);
            Assert.Equal("initial", shownValue);
        }
    }
}
