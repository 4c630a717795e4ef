/*
 * Shows a form in a modal picker: opening creates a fresh form, and confirming turns it into a
 * command plus the item to pick. Success passes the item to the selection callback and closes the
 * modal; failure keeps the form open and shows the error message.
 */
using ALBELOR.MQ;
using ALBELOR.UI.React;
using System;
using ALBELOR.Sys;
using ALBELOR.UI.Common;
using ALBELOR.Sys.Cache;

namespace ALBELOR.MUI.Components
{
    public record DropdownPickerModal<TForm, TPickerItem>(
			Func<TForm> CreateForm,
			Func<TForm, VNode> RenderForm,
			Func<TForm, (ICommand, TPickerItem)> ApplyForm
        ) : DropdownPickerModal<TPickerItem> where TForm: class
    {
        /// <summary>
        /// A null form means the modal is hidden; both cancel and a successful command set it back
        /// to null.
        /// </summary>
        TForm Form;
		string Error;

        public override void OpenModal()
        {
			Form = CreateForm();
			Error = null;
		}
		public override VNode RenderModal(Action<TPickerItem> selectItem)
		{
			void CancelForm() => Form = null;

            CommandAction CreateCommand()
            {
                // No command is built while no form is open.
                if (Form is null) return null;
                var (command, selectedItem) = ApplyForm(Form);

				return new CommandAction(
					command,
                    e => Error = e.Message,
                    () => {
						selectItem(selectedItem);
                        Form = null;
                    });
			}

			return DOM.Modal(
				Form is not null,
				T.Create,
                () => RenderForm(Form),
				[DOM.Button(
                    T.Create,
					DOM.ButtonType.Primary,
					CreateCommand),

				DOM.Button(
                    T.Cancel,
					DOM.ButtonType.OutlineAttention,
					CancelForm)],
				Error,
				DOM.ModalSize.Regular,
				CancelForm);
		}
	}
}
