/*
 * Describes a creation modal held behind a non-generic base, so callers can keep modals with
 * different form types. Opening creates a fresh form, and the modal is visible only while a form
 * exists. Cancel or dismissal clears the form. Create asks ApplyForm for a command and a select
 * action, then runs the command through a CommandAction. On completion the item is selected, the
 * form is dropped and close is called. A failure stores the exception message as Error.
 */
using ALBELOR.MQ;
using ALBELOR.UI.React;
using System;

namespace ALBELOR.MUI.Components {
    public abstract record DropdownPickerModal {
        public abstract void OpenModal();
        public abstract VNode RenderModal(Action close);
    }

    public record DropdownPickerModal<TForm>(Func<TForm> CreateForm, Func<TForm, VNode> RenderForm, Func<TForm, (ICommand, Action)> ApplyForm) : DropdownPickerModal
        where TForm : class {

        private TForm? Form;
        private string? Error;

        public override void OpenModal() {
            Form = CreateForm();
            // Clears an error left over from an earlier failed attempt.
            Error = null;
        }

        public override VNode RenderModal(Action close) {
            return DOM.Modal(Form is not null, T.Create, () => Form is not null ? RenderForm(Form) : null, new[] {
                DOM.Button(T.Create, DOM.ButtonType.Primary, () => {
                    // Guards against a click after the form was already cleared.
                    if (Form is null) return null;

                    (var cmd, var selectItem) = ApplyForm(Form);
                    return new CommandAction(cmd, e => Error = e.Message, () => {
                        selectItem();
                        Form = null;
                        close();
                    });
                }),
                DOM.Button(T.Cancel, DOM.ButtonType.OutlineAttention, () => {
                    Form = null;
                })
            }, Error, DOM.ModalSize.Regular, () => Form = null);
        }
    }
}
