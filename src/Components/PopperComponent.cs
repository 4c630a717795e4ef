/*
 * Attaches a floating element, the popper, to a reference node using the Floating UI library,
 * which is loaded from an embedded script. On each render the component checks whether a popper is
 * supplied. Only when that differs from the previous render does it attach run-JS to the
 * reference: either a script that starts Floating UI autoUpdate positioning, or one that runs the
 * stored cleanup. The popper node gets a per-instance class name that the script uses to find it
 * in the document. It is rendered under the DOM parent keyed by DomParentKey.
 */
using System;
using System.Reflection;
using static ALBELOR.UI.React.DOM;
using ALBELOR.UI.React;

namespace ALBELOR.MUI.Components
{
	public class PopperComponent : IResettableComponent
	{
		public enum Placement
		{
			Auto,
			AutoStart,
			AutoEnd,
			Top,
			TopStart,
			TopEnd,
			Bottom,
			BottomStart,
			BottomEnd,
			Right,
			RightStart,
			RightEnd,
			Left,
			LeftStart,
			LeftEnd
		}

		/// <summary>
		/// Script shared by all instances, read once in the static constructor; a missing or empty
		/// resource makes type initialization throw.
		/// </summary>
		private static readonly JSFunc JSCode;

		/// <summary>
		/// Class name made of an underscore plus a new Guid, unique per instance; the pop script
		/// locates the popper with a selector on this class.
		/// </summary>
		private readonly string PopperReference;

		/// <summary>
		/// False until the first pop script is generated after construction or Reset; that first
		/// script also assigns main.OnReferenceLost to the cleanup function.
		/// </summary>
		private bool IsInitialized;
		private bool PreviouslyPopped;

		static PopperComponent()
		{
			var jsPopperOffsetFlip = ALBELOR.Sys.IO.GetResourceString(Assembly.GetExecutingAssembly(), "js.popper.min.js");
			if (string.IsNullOrEmpty(jsPopperOffsetFlip))
			{
				throw new Exception($"missing embedded resource js.popper.min.js");
			}

			JSCode = new(jsPopperOffsetFlip);
		}

		public static string DomParentKey => "PopperDomRoot";

		// https://floating-ui.com/docs/offset - "main axis" and "cross axis"
		// https://floating-ui.com/docs/flip#main-axis-define-which-axis-should-be-evaluated-for-overflow
		private string GetPopJS(Placement placement)
		{
			bool wasPreviousStateClosed = !this.IsInitialized;
			this.IsInitialized = true;

			return @$"function(main){{
    {(wasPreviousStateClosed ? @"main.OnReferenceLost = () => " + CleanUpFuncBody + ";" : null)}
    if (!main.popperCleanup){{
        console.log(""initializing popper {PopperReference}"");
        var p = window.FloatingUIDOM;
        var popper = document.querySelector("".{PopperReference}"");
        main.popperCleanup = p.autoUpdate(main, popper, function(){{
            p.computePosition(main, popper, {{
                placement: '{GetPlacementString(placement)}',
                middleware: [p.offset(6), p.flip(), p.shift({{padding: 5}})],
            }}).then(({{x, y}}) => {{
                Object.assign(popper.style, {{
                    left: `${{x}}px`,
                    top: `${{y}}px`,
                }});
            }});
        }})
    }}
}}";
		}

		private string GetCloseJS()
		{
			return @"function(main)" + CleanUpFuncBody;
		}

		/// <summary>
		/// Shared by the close script and OnReferenceLost: it calls the autoUpdate stop function
		/// kept on the reference element and nulls it, so the next pop script's popperCleanup check
		/// sets up positioning again.
		/// </summary>
		private string CleanUpFuncBody => @"{
    if (main.popperCleanup){
        console.log(""cleaning up popper " + PopperReference + @""");
        main.popperCleanup();
        main.popperCleanup = null;
    }
}";

		public void Reset()
		{
			this.IsInitialized = false;
            this.PreviouslyPopped = false;
        }

        public PopperComponent()
		{
			PopperReference = $"_{Guid.NewGuid()}";
		}

		public static VNode Use(VNode reference, VNode? popper, Placement placement, object? key = null)
		{
			return new ComponentNode<PopperComponent>(state =>
			{
				if (reference.NodeType == VNodeType.Fragment)
				{
					throw new ArgumentException("fragments can not be the reference for a popper");
				}

				if (popper?.NodeType == VNodeType.Fragment)
				{
					throw new ArgumentException("fragments can not be popped");
				}

				var isPopped = popper != null;
				if (isPopped != state.PreviouslyPopped) // prevent the popper js code from executing constantly
				{
					state.PreviouslyPopped = isPopped;

					reference = reference
						.WithRegisterJS(JSCode)
						.WithRunJS(isPopped
							? () => state.GetPopJS(placement)
							: state.GetCloseJS);
				}
				
				return DOM.Fragment(
					reference.WithKey(state),
					popper?
						.AndStyle(BasicStyles.Absolute & BasicStyles.WidthMaxContent & new Style(state.PopperReference))
						.WithKey(state.PopperReference)
						.WithDOMParentKey(DomParentKey)
				);
			}, key);
		}

		/// <summary>
		/// Maps each enum member to its Floating UI placement string; a value outside the declared
		/// members throws.
		/// </summary>
		private static string GetPlacementString(Placement placement)
		{
			switch (placement)
			{
				case Placement.Auto:
					return "auto";

				case Placement.AutoStart:
					return "auto-start";

				case Placement.AutoEnd:
					return "auto-end";

				case Placement.Top:
					return "top";

				case Placement.TopStart:
					return "top-start";

				case Placement.TopEnd:
					return "top-end";

				case Placement.Bottom:
					return "bottom";

				case Placement.BottomStart:
					return "bottom-start";

				case Placement.BottomEnd:
					return "bottom-end";

				case Placement.Right:
					return "right";

				case Placement.RightStart:
					return "right-start";

				case Placement.RightEnd:
					return "right-end";

				case Placement.Left:
					return "left";

				case Placement.LeftStart:
					return "left-start";

				case Placement.LeftEnd:
					return "left-end";

				default:
					throw new NotImplementedException($"{placement} not handled");
			}
		}
	}
}
