/*
 * Renders a delete button that opens a modal asking for a deletion reason and calls the given
 * delete handler with it. Both public overloads pass the handler as an object to one private
 * builder, which picks the confirm behaviour by the handler's runtime type. The reason lives on
 * the component's state object and is written by the modal's input field on each edit. The confirm
 * button either calls the action directly or wraps the command in a CommandAction, and then closes
 * the modal and runs the optional extra action.
 */
using ALBELOR.MQ;
using ALBELOR.UI.React;
using System;

namespace ALBELOR.MUI.Components
{
    public class DeletionConfirmationComponent
    {
        private string? Reason;

        public static VNode Use(Action<string> delete, string? caption = null, Action? additionalAction = null, Func<Action, VNode>? openButton = null, VNode? additionalRender = null)
        {
            // The cast to object routes this overload to the shared private builder.
            return Use((object)delete, caption, additionalAction, openButton, additionalRender);
        }

        public static VNode Use(Func<string, ICommand> delete, string? caption = null, Action? additionalAction = null, Func<Action, VNode>? openButton = null, VNode? additionalRender = null)
        {
            return Use((object)delete, caption, additionalAction, openButton, additionalRender);
        }

        /// <summary>
        /// Any delete that is neither Action&lt;string&gt; nor Func&lt;string, ICommand&gt; throws
        /// ArgumentException, though only the two public overloads call this method.
        /// </summary>
        private static VNode Use(object delete, string? caption, Action? additionalAction, Func<Action, VNode>? openButton, VNode? additionalRender = null)
        {
            return new ComponentNode<DeletionConfirmationComponent>(state =>
            {
                Func<Action, VNode> confirmButton;
                var action = delete as Action<string>;
                if (action is not null) {
                    // The delete runs first, then close, then additionalAction, all synchronously
                    // in the click handler.
                    confirmButton = close => DOM.Button(caption ?? T.Delete, DOM.ButtonType.Danger, () => {
                        action(state.Reason!);
                        close();
                        additionalAction?.Invoke();
                    });
                } else {
                    var func = delete as Func<string, ICommand>;
                    if (func is null) throw new ArgumentException("delete has wrong type");
                    // close and additionalAction go to the CommandAction as its third callback and
                    // are not called directly. The error handler is null.
                    confirmButton = close => DOM.Button(caption ?? T.Delete, DOM.ButtonType.Danger, () => new CommandAction(func(state.Reason!), null, () => {
                        close();
                        additionalAction?.Invoke();
                    }));
                }

                // Without an openButton, the opener is an outline-danger button with the same
                // caption. The footer holds ModalComponent.Cancel followed by the confirm button.
                return ModalComponent.Use(openButton ?? (open => DOM.Button(caption ?? T.Delete, DOM.ButtonType.OutlineDanger, open)), caption ?? T.Delete, () => DOM.Div(BasicStyles.Section,
                        DOM.Text(T.DeleteConfirmation),
                        DOM.InputField(T.DeletionReason, state.Reason, s => state.Reason = s),
                        additionalRender
                    ), new Func<Action, VNode>[] {
                        ModalComponent.Cancel,
                        confirmButton
                    }
                );
            });
        }
    }
}
