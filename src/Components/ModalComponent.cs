/*
 * Builds modal dialogs as stateful component nodes. The opening control gets a show callback, and
 * visibility and the last error message are kept in per-component state. Each button factory gets
 * a hide callback, and its click handler is wrapped so that a thrown exception or a command error
 * becomes the message shown in the modal. The generic variant uses a state object instead of a
 * visibility flag: opening stores the object, and the modal is rendered only while it is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALBELOR.MUI.Controller;
using ALBELOR.UI.React;

namespace ALBELOR.MUI.Components
{
	public class ModalComponent
	{
		/// <summary>
		/// Message of the most recent failed button click, passed to the modal for display; only a
		/// plain Action click that completes without throwing resets it to null.
		/// </summary>
		private string? LastException;
		private bool IsVisible;

		private void Show()
		{
			IsVisible = true;
		}

		private void Hide()
		{
			IsVisible = false;
		}

		public static VNode Use(
			Func<Action, VNode>? open,
			string titleText,
			Func<VNode> body,
			IEnumerable<Func<Action, VNode>> buttons,
			DOM.ModalSize size = DOM.ModalSize.Regular,
			bool closable = true,
			object? key = null)
		{
			return new ComponentNode<ModalComponent>(state =>
			{
				return DOM.Fragment(
					open?.Invoke(state.Show),
					DOM.Modal(
						state.IsVisible,
						titleText,
						body,
						buttons.Select(b => WrapButtonOnClick(b?.Invoke(state.Hide), s => state.LastException = s)).ToArray(),
						state.LastException,
						size,
						closable
							? state.Hide
							: null));
			}, key);
		}
		
		public static VNode Cancel(Action close)
		{
			return DOM.Text(T.Cancel, Styles.BtnLink & Styles.BtnSizeDefault, close);
		}
		
		public static VNode Close(Action close)
		{
			return DOM.Text(T.Close, Styles.BtnLink & Styles.BtnSizeDefault, close);
		}

		/// <summary>
		/// Returns the same node with its OnClick replaced. A plain Action runs inside try/catch
		/// and reports null on success or the exception message on failure. A
		/// Func&lt;CommandAction&gt; is wrapped so the returned command's OnError first records the
		/// message and then calls any original handler. Other OnClick types are left unchanged, and
		/// a null button yields null.
		/// </summary>
		internal static VNode? WrapButtonOnClick(VNode? button, Action<string?> setException)
		{
			if (button == null)
			{
				return null;
			}
			
			if (button.OnClick is Action work)
			{
				button.OnClick = () =>
				{
					try
					{
						work();
						setException(null);
					}
					catch (Exception error)
					{
						setException(error.Message);
					}
				};
			}
			else if (button.OnClick is Func<CommandAction> commandActionFunc)
			{
				button.OnClick = () =>
				{
					var orig = commandActionFunc();
					return orig with
					{
						OnError = error =>
						{
							setException(error.Message);
							orig.OnError?.Invoke(error);
						}
					};
				};
			}

			return button;
		}
	}

	// same as the above, but exposes the state object to the buttons and the body, not just the opening button
	public class ModalComponent<TState> where TState : class
	{
		private string? LastException;
		/// <summary>
		/// Non-null while the modal is open; Hide clears it, which both closes the modal and drops
		/// the object handed to the body and buttons.
		/// </summary>
		private TState? StateObject;

		private void Hide()
		{
			StateObject = null;
		}

		public static VNode Use(
			Func<Action<TState>, VNode>? open,
			string titleText,
			Func<TState, VNode> body,
			IEnumerable<Func<TState, Action, VNode>> buttons,
			DOM.ModalSize size = DOM.ModalSize.Regular,
			bool closable = true,
			object? key = null)
		{
			return new ComponentNode<ModalComponent<TState>>(state =>
			{
				return DOM.Fragment(
					open?.Invoke(s => state.StateObject = s),
					state.StateObject is not { } s ? null :
					DOM.Modal(
						true,
						titleText,
						() => body(s),
						buttons.Select(b => ModalComponent.WrapButtonOnClick(b?.Invoke(s, state.Hide), ss => state.LastException = ss)).ToArray(),
						state.LastException,
						size,
						closable
							? state.Hide
							: null));
			}, key);
		}
	}
}
