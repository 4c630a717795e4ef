/*
 * Defines click strategies for menu elements, each deciding what a click does and whether the
 * element shows as active. SetControllerClickStrategy passes its lazy controller to a setter and
 * reports active when a getter returns that same instance. GenericClickStrategy delegates both to
 * caller functions.
 */
using ALBELOR.MUI.Controller;

namespace ALBELOR.MUI.Components;

public class MenuClasses
{
	public interface IClickable
	{
		IClickStrategy ClickStrategy { get; set; }
	}

	public record SetControllerClickStrategy(Lazy<IController> Controller, Action<Lazy<IController>>? SetActiveController, Func<Lazy<IController>>? GetActiveController) : IClickStrategy
	{
		/// <summary>
		/// With only a controller, both callbacks are null, so Click does nothing and IsActive
		/// stays false.
		/// </summary>
		public SetControllerClickStrategy(Lazy<IController> Content) : this(Content, null, null) { }

		void IClickStrategy.Click() => SetActiveController?.Invoke(Controller);

		/// <summary>
		/// Lazy&lt;T&gt; is a class without its own == operator, so this compares references.
		/// </summary>
		bool IClickStrategy.IsActive() => GetActiveController != null && GetActiveController() == Controller;
	}

	public record GenericClickStrategy(Func<bool> IsActive, Action Onclick) : IClickStrategy
	{
		void IClickStrategy.Click() => Onclick();

		bool IClickStrategy.IsActive() => IsActive();
	}

	public interface IClickStrategy
	{
		bool IsActive();
		void Click();
	}

	public interface IMenuElement
	{
		VNode Render(Func<bool>? showIcon = null);
	}
}
